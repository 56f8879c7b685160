/*
 * A view model for a page comparing today's recorded working time with the user's scheduled time.
 * When the page appears or is refreshed, it reloads the logged-in user, replays the current
 * workday's time records to total work and pause seconds, and formats them as text. For
 * premium-plan licences it also fetches the day's schedule and work calendar and shows how far the
 * recorded times are from the expected ones; other plans get an upgrade message instead. Every
 * command clears CanExecute while it runs and restores it in a finally block, and Navigation must
 * be assigned before any command runs.
 */
using Acr.UserDialogs;
using RalleLia.BL;
using RalleLia.Exceptions;
using RalleLia.Helpers;
using RalleLia.MessageService;
using RalleLia.Models;
using RalleLia.Models.Enums;
using RalleLia.Resources;
using RalleLia.Views;
using System;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace RalleLia.ViewModels
{
    /// <summary>
    /// Page state lives in bindable properties raised through SetProperty. The business-layer
    /// objects are passed to the constructor and LoadInit calls them to fill those properties.
    /// </summary>
    public class TimeRecordMoreInfoViewModel : BaseViewModel
    {
        /// <summary>
        /// All constructor parameters default to null and are stored as given. LoadInit calls each
        /// business object without a null check, and every command reports failures through
        /// messagingService.
        /// </summary>
        MessagingService messagingService;
        UsersBL usersBL;
        TimeRecordsBL timeRecordsBL;
        WorkCalendarsBL workCalendarsBL;
        UsersSchedulesBL usersSchedulesBL;
        LicencesBL licencesBL;

        string lastStatusText;
        string registeredWorkTimeText;
        string registeredWorkPausedText;
        string registeredTotalTimeText;
        bool noWorkdayTitleIsVisible;
        string noWorkdayTitleText;
        bool noWorkdayButtonIsVisible;
        string noWorkdayButtonText;
        bool premiumInfoIsVisible;
        string scheduleWorkTimeText;
        string schedulePauseTimeText;
        string diffWorkTimeText;
        string diffPausedTimeText;
        ImageSource imageWorkStatusSource;

        /// <summary>
        /// Busy gate shared by all five commands. It starts as true so the first OnAppearing can
        /// run.
        /// </summary>
        bool canExecute = true;
        public bool CanExecute
        {
            get => canExecute;
            // Setting the value re-evaluates every command's can-execute predicate, so bound
            // controls disable together while any one command is running and re-enable when it
            // finishes.
            set
            {
                SetProperty(ref canExecute, value);
                OnAppearingCommand.ChangeCanExecute();
                OnDisappearingCommand.ChangeCanExecute();
                PremiumInfoCommand.ChangeCanExecute();
                BackCommand.ChangeCanExecute();
                RefreshCommand.ChangeCanExecute();
            }
        }

        /// <summary>
        /// Assigned from outside after construction. The Back and PremiumInfo commands use it, and
        /// so does LoadInit when no licence can be found.
        /// </summary>
        public INavigation Navigation { get; set; }
        public string LastStatusText
        {
            get => lastStatusText;
            set
            {
                SetProperty(ref lastStatusText, value);
            }
        }
        public string RegisteredWorkTimeText
        {
            get => registeredWorkTimeText;
            set
            {
                SetProperty(ref registeredWorkTimeText, value);
            }
        }
        public string RegisteredWorkPausedText
        {
            get => registeredWorkPausedText;
            set
            {
                SetProperty(ref registeredWorkPausedText, value);
            }
        }
        public string RegisteredTotalTimeText
        {
            get => registeredTotalTimeText;
            set
            {
                SetProperty(ref registeredTotalTimeText, value);
            }
        }
        public bool NoWorkdayTitleIsVisible
        {
            get => noWorkdayTitleIsVisible;
            set
            {
                SetProperty(ref noWorkdayTitleIsVisible, value);
            }
        }
        public string NoWorkdayTitleText
        {
            get => noWorkdayTitleText;
            set
            {
                SetProperty(ref noWorkdayTitleText, value);
            }
        }
        public bool NoWorkdayButtonIsVisible
        {
            get => noWorkdayButtonIsVisible;
            set
            {
                SetProperty(ref noWorkdayButtonIsVisible, value);
            }
        }
        public string NoWorkdayButtonText
        {
            get => noWorkdayButtonText;
            set
            {
                SetProperty(ref noWorkdayButtonText, value);
            }
        }
        public bool PremiumInfoIsVisible
        {
            get => premiumInfoIsVisible;
            set
            {
                SetProperty(ref premiumInfoIsVisible, value);
            }
        }
        public string ScheduleWorkTimeText
        {
            get => scheduleWorkTimeText;
            set
            {
                SetProperty(ref scheduleWorkTimeText, value);
            }
        }
        public string SchedulePauseTimeText
        {
            get => schedulePauseTimeText;
            set
            {
                SetProperty(ref schedulePauseTimeText, value);
            }
        }
        public string DiffWorkTimeText
        {
            get => diffWorkTimeText;
            set
            {
                SetProperty(ref diffWorkTimeText, value);
            }
        }
        public string DiffPausedTimeText
        {
            get => diffPausedTimeText;
            set
            {
                SetProperty(ref diffPausedTimeText, value);
            }
        }
        public ImageSource ImageWorkStatusSource
        {
            get => imageWorkStatusSource;
            set
            {
                SetProperty(ref imageWorkStatusSource, value);
            }
        }

        public Command OnAppearingCommand { get; }
        public Command OnDisappearingCommand { get; }
        public Command PremiumInfoCommand { get; }
        public Command BackCommand { get; }
        public Command RefreshCommand { get; }

        /// <summary>
        /// Each command wraps an async lambda in a synchronous Command, so its task is not awaited
        /// by the caller. That is why each Execute method catches its own exceptions instead of
        /// letting them escape.
        /// </summary>
        public TimeRecordMoreInfoViewModel(MessagingService _messagingService = null, UsersBL _usersBL = null, TimeRecordsBL _timeRecordsBL = null, WorkCalendarsBL _workCalendarsBL = null, UsersSchedulesBL _usersSchedulesBL = null, LicencesBL _licencesBL = null)
        {
            messagingService = _messagingService;
            usersBL = _usersBL;
            timeRecordsBL = _timeRecordsBL;
            workCalendarsBL = _workCalendarsBL;
            usersSchedulesBL = _usersSchedulesBL;
            licencesBL = _licencesBL;

            Title = AppResources.PauseOptions_Title;

            OnAppearingCommand = new Command(
                async () => await ExecuteOnAppearingCommand(),
                () => CanExecute);

            OnDisappearingCommand = new Command(
                () => ExecuteOnDisappearingCommand(),
                () => CanExecute);

            BackCommand = new Command(
                async () => await ExecuteBackCommand(),
                () => CanExecute);

            RefreshCommand = new Command(
                async () => await ExecuteRefreshCommand(),
                () => CanExecute);

            PremiumInfoCommand = new Command(
                async () => await ExecutePremiumInfoCommand(),
                () => CanExecute);
        }

        /// <summary>
        /// Pops the current page with animation. Errors of the app's own exception type go to
        /// ShowMessageAsync, and any other exception goes to ShowWarningAsync.
        /// </summary>
        private async Task ExecuteBackCommand()
        {
            try
            {
                CanExecute = false;
                await Navigation.PopAsync(true);
            }
            catch (RentariaException ex)
            {
                await messagingService.ShowMessageAsync(ex);
            }
            catch (Exception ex)
            {
                await messagingService.ShowWarningAsync(ex);
            }
            finally
            {
                CanExecute = true;
            }
        }

        /// <summary>
        /// Reloads the data without the modal loading dialog. Busy state is shown only through
        /// IsLoadingList, which LoadInit sets.
        /// </summary>
        private async Task ExecuteRefreshCommand()
        {
            try
            {
                CanExecute = false;
                await LoadInit();
            }
            catch (RentariaException ex)
            {
                await messagingService.ShowMessageAsync(ex);
            }
            catch (Exception ex)
            {
                await messagingService.ShowWarningAsync(ex);
            }
            finally
            {
                CanExecute = true;
            }
        }

        /// <summary>
        /// Only managers get through to the premium information page. For any other role the early
        /// return still runs the finally block, so CanExecute is re-enabled.
        /// </summary>
        private async Task ExecutePremiumInfoCommand()
        {
            try
            {
                CanExecute = false;

                // Matches the manager-only button text that LoadInit shows on non-premium plans.
                if (SessionData.LoggedUser.Role != ERole.Manager)
                    return;

                var premiumView = new PremiumInfoView(true);
                await Navigation.PushAsync(premiumView, true);
            }
            catch (RentariaException ex)
            {
                await messagingService.ShowMessageAsync(ex);
            }
            catch (Exception ex)
            {
                await messagingService.ShowWarningAsync(ex);
            }
            finally
            {
                CanExecute = true;
            }
        }

        /// <summary>
        /// The using block closes the loading dialog once LoadInit completes or throws. Any
        /// exception then reaches the handlers below.
        /// </summary>
        private async Task ExecuteOnAppearingCommand()
        {
            try
            {
                CanExecute = false;

                using (UserDialogs.Instance.Loading(AppResources.Loading))
                {
                    await LoadInit();
                }
            }
            catch (RentariaException ex)
            {
                await messagingService.ShowMessageAsync(ex);
            }
            catch (Exception ex)
            {
                await messagingService.ShowWarningAsync(ex);
            }
            finally
            {
                CanExecute = true;
            }
        }

        private void ExecuteOnDisappearingCommand()
        {
        }

        /// <summary>
        /// Recalculates every displayed value. It rethrows all exceptions to the calling command
        /// and always clears IsLoadingList in the finally block. It needs at least one StartWorkday
        /// record today, because _startWorkTime.Value is read unconditionally further down.
        /// </summary>
        private async Task LoadInit()
        {
            try
            {
                IsLoadingList = true;

                // The cached session user is replaced only when the fetched workday status
                // differs. If the lookup returns null, the cached user is kept.
                User user = await usersBL.GetByIdAsync(SessionData.LoggedUser.Id);
                if (user != null)
                {
                    if (user.WorkdayStatus != SessionData.LoggedUser.WorkdayStatus)
                    {
                        SessionData.LoggedUser = user;
                    }
                }

                if (SessionData.LoggedUser != null)
                {
                    LastStatusText = SessionData.LoggedUser.WorkdayStatus.ToFriendlyString();

                    // Any status other than Working, including not started or ended, gets the
                    // pause image.
                    if (SessionData.LoggedUser.WorkdayStatus == EWorkDayStatus.Working)
                    {
                        ImageWorkStatusSource = "button_start_working.png";
                    }
                    else
                    {
                        ImageWorkStatusSource = "button_pause.png";
                    }
                }

                // The records are sorted by LocalTime so that each EndWorkday or ResumeWorkday
                // closes the StartWorkday or PauseWorkday just before it. An End or Resume that
                // has no opening record would make the .Value below throw.
                var timeRecords = await timeRecordsBL.GetCurrentWorkDayAsync(SessionData.LoggedUser.Id);

                double totalWorkTime = 0;
                double totalPauseTime = 0;

                DateTime? startPause = null;
                string pauseReason = "";

                // startWorkTime is cleared when its interval closes. _startWorkTime keeps the most
                // recent StartWorkday, and the schedule and calendar lookups use it as the workday
                // date.
                DateTime? startWorkTime = null;
                DateTime? _startWorkTime = null;

                foreach (TimeRecord record in timeRecords.OrderBy(o => o.LocalTime))
                {
                    if (record.Type == ETimeRecordType.StartWorkday)
                    {
                        startWorkTime = record.LocalTime;
                        _startWorkTime = record.LocalTime;
                    }
                    else if (record.Type == ETimeRecordType.EndWorkday)
                    {
                        totalWorkTime += (record.LocalTime - startWorkTime).Value.TotalSeconds;
                        startWorkTime = null;
                    }
                    else if (record.Type == ETimeRecordType.PauseWorkday)
                    {
                        startPause = record.LocalTime;
                        // The reason is read at each pause, so pauseReason ends up holding the
                        // reason of the most recent pause.
                        pauseReason = record.PauseReason.Value.ToFriendlyString();
                    }
                    else if (record.Type == ETimeRecordType.ResumeWorkday)
                    {
                        totalPauseTime += (record.LocalTime - startPause).Value.TotalSeconds;
                        startPause = null;
                    }
                }

                // An open pause replaces the status text with its reason and runs up to the
                // current local time. An open work interval is extended the same way below.
                if (startPause != null)
                {
                    LastStatusText = pauseReason;

                    totalPauseTime += (DateTime.Now.ToLocalTime() - startPause).Value.TotalSeconds;
                }

                if (startWorkTime != null)
                {
                    totalWorkTime += (DateTime.Now.ToLocalTime() - startWorkTime).Value.TotalSeconds;
                }

                // Pauses fall inside work intervals, so subtracting them gives net work. For
                // example, a start at 08:00, a pause at 10:00 and a resume at 10:30, read at
                // 12:00, give 14400 s of work minus 1800 s of pause, which is 12600 s or 3h 30m
                // 0s.
                totalWorkTime -= totalPauseTime;

                // The cast to int drops fractional seconds. The custom "h" specifier shows only
                // the hours component, so a span of 25 hours would appear as 1h.
                var totalWork = TimeSpan.FromSeconds((int)totalWorkTime);
                var registeredPause = TimeSpan.FromSeconds((int)totalPauseTime);

                RegisteredWorkTimeText = totalWork.ToString("h'h'\\ m'm'\\ s's'");
                RegisteredWorkPausedText = registeredPause.ToString("h'h'\\ m'm'\\ s's'");
                // Net work plus pause gives back the gross time since the workday started. In the
                // example above that is 3h 30m plus 30m, shown as 4h 0m 0s.
                RegisteredTotalTimeText = (totalWork + registeredPause).ToString("h'h'\\ m'm'\\ s's'");

                // The schedule lookup is keyed by the year and day-of-year of the latest workday
                // start, not by today's date.
                var userSchedule = await usersSchedulesBL.GetSummaryCurrentUserWorkdayAsync(_startWorkTime.Value.Year, _startWorkTime.Value.DayOfYear);

                var isNoWorkingDay = false;

                // A missing calendar, or a missing entry for that day, leaves isNoWorkingDay
                // false, so the day counts as a working day.
                WorkCalendar workCalendar = await workCalendarsBL.GetWorkCalendarAssignedToUserPerYearAsync(SessionData.LoggedUser.Id, _startWorkTime.Value.Year);
                if (workCalendar != null)
                {
                    var calendarDay = workCalendar.CalendarDays.FirstOrDefault(f => f.DayOfYear == _startWorkTime.Value.DayOfYear);
                    if (calendarDay != null)
                    {
                        if (calendarDay.TypeOfDay != (int)EWorkCalendarDayType.WorkingDay)
                        {
                            isNoWorkingDay = true;
                        }
                    }
                }

                // The licence is cached in SessionData and fetched only when not yet loaded. If it
                // is still null afterwards, the page is popped at the end of this method.
                if (SessionData.Licence == null)
                {
                    SessionData.Licence = await licencesBL.GetLicenceAsync();
                }

                if (SessionData.Licence != null)
                {
                    if (SessionData.Licence.ProductPlan == EProductPlans.CHRONOS_PREMIUM)
                    {
                        premiumInfoIsVisible = false;

                        if (userSchedule != null)
                        {
                            NoWorkdayTitleIsVisible = false;
                            NoWorkdayButtonIsVisible = false;

                            double totalPause = 0;

                            double expectedWork = 0;

                            // On a non-working day both the expected work and the scheduled pause
                            // stay at 0. Any recorded work then falls into the "at or over
                            // expected" branch below.
                            if (isNoWorkingDay)
                            {
                                expectedWork = 0;
                            }
                            else
                            {
                                // The schedule gives minutes, so they are converted to seconds to
                                // match totalWorkTime. For example, 480 minutes becomes 28800 s.
                                expectedWork = userSchedule.expectedWorkingMinutes * 60;

                                foreach (PauseScheduleDTO pause in userSchedule.pauseList)
                                {
                                    totalPause += (pause.pauseEndDate - pause.pauseStartDate).TotalSeconds;
                                }
                            }

                            var scheduleWork = TimeSpan.FromSeconds((int)expectedWork);
                            var schedulePause = TimeSpan.FromSeconds((int)totalPause);

                            ScheduleWorkTimeText = scheduleWork.ToString("h'h'\\ m'm'");
                            SchedulePauseTimeText = schedulePause.ToString("h'h'\\ m'm'");

                            // The difference can be negative. A custom TimeSpan format prints no
                            // sign, so the branch below picks which resource text explains the
                            // direction. With 28800 s expected and 12600 s worked, the difference
                            // is 16200 s, shown as 4h 30m 0s in the first text.
                            var diffTotalWork = TimeSpan.FromSeconds((int)expectedWork - (int)totalWorkTime);
                            var diffTotalPause = TimeSpan.FromSeconds((int)totalPause - (int)totalPauseTime);

                            if (totalWorkTime < expectedWork)
                            {
                                DiffWorkTimeText = AppResources.TimeRecordMoreInfo_DiffWorkTime1.Replace("%time%", diffTotalWork.ToString("h'h'\\ m'm'\\ s's'"));
                            }
                            else
                            {
                                DiffWorkTimeText = AppResources.TimeRecordMoreInfo_DiffWorkTime2.Replace("%time%", diffTotalWork.ToString("h'h'\\ m'm'\\ s's'"));
                            }

                            // Annual schedules compare recorded pauses with the scheduled pause
                            // total, and only when the schedule has pauses at all. Other schedule
                            // types show the third text whenever any pause was recorded, using the
                            // same scheduled-minus-recorded difference.
                            if (userSchedule.scheduleTypeId == EScheduleType.Annual)
                            {
                                if (totalPause > 0)
                                {
                                    if (totalPauseTime < totalPause)
                                    {
                                        DiffPausedTimeText = AppResources.TimeRecordMoreInfo_DiffWorkPause1.Replace("%time%", diffTotalPause.ToString("h'h'\\ m'm'\\ s's'"));
                                    }
                                    else
                                    {
                                        DiffPausedTimeText = AppResources.TimeRecordMoreInfo_DiffWorkPause2.Replace("%time%", diffTotalPause.ToString("h'h'\\ m'm'\\ s's'"));
                                    }
                                }
                                else
                                {
                                    DiffPausedTimeText = "";
                                }
                            }
                            else
                            {
                                if (totalPauseTime > 0)
                                {
                                    DiffPausedTimeText = AppResources.TimeRecordMoreInfo_DiffWorkPause3.Replace("%time%", diffTotalPause.ToString("h'h'\\ m'm'\\ s's'"));
                                }
                                else
                                {
                                    DiffPausedTimeText = "";
                                }
                            }
                        }
                        else
                        {
                            NoWorkdayTitleText = AppResources.TimeRecordMoreInfo_NoWorkday;
                            NoWorkdayTitleIsVisible = true;
                            NoWorkdayButtonIsVisible = false;
                        }
                    }
                    else
                    {
                        // Non-premium plans always show the premium info. Managers also see a
                        // test-premium button, which matches the role check in
                        // ExecutePremiumInfoCommand, while employees get a text-only message.
                        PremiumInfoIsVisible = true;

                        if (SessionData.LoggedUser.Role == ERole.Manager)
                        {
                            NoWorkdayTitleIsVisible = true;
                            NoWorkdayTitleText = AppResources.TimeRecordMoreInfo_Premium;
                            NoWorkdayButtonIsVisible = true;
                            NoWorkdayButtonText = AppResources.TimeRecordMoreInfo_TestPremium;
                        }
                        else
                        {
                            NoWorkdayTitleIsVisible = true;
                            NoWorkdayTitleText = AppResources.TimeRecordMoreInfo_PremiumEmployee;
                            NoWorkdayButtonIsVisible = false;
                        }
                    }
                }
                else
                {
                    await Navigation.PopAsync(true);
                }
            }
            catch (RentariaException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                IsLoadingList = false;
            }
        }

        /// <summary>
        /// Private nested enum with four actions: start, pause, resume and end.
        /// </summary>
        enum EActionToExecute
        {
            Start,
            Pause,
            Resume,
            End
        }
    }
}
