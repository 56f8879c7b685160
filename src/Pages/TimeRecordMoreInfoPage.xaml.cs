/*
 * Shows the signed-in user's work-time summary for the current workday. The constructor starts
 * LoadInformation, and pull-to-refresh runs it again. It refreshes the cached user, replays
 * today's time records into worked and paused totals, and fetches the scheduled workday and the
 * user's work calendar. Premium licences then get a comparison of recorded time against the
 * schedule. Other licences get an upsell message, and with no licence the page closes. The user
 * and licence are cached on the shared GlobalVariables singleton, so updating them here also
 * affects other pages.
 */
using RalleLia.BL;
using RalleLia.Models;
using RalleLia.Models.Enums;
using RalleLia.ChronosApi.Models;
using RalleLia.Pages.InAppPurchase;
using RalleLia.Resources;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalleLia.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TimeRecordMoreInfoPage : ContentPage
    {
        /// <summary>
        /// Shared singleton holding the logged user, the licence cache and the business-layer
        /// accessors that every load step goes through.
        /// </summary>
        private GlobalVariables _gv;

        public TimeRecordMoreInfoPage()
        {
            InitializeComponent();

            this._gv = GlobalVariables.Instance;

            // LoadInformation is async void, so the constructor returns before any data arrives;
            // the spinner set at its start covers the wait.
            LoadInformation();
        }

        private enum EActionToExecute { Start, Pause, Resume, End }
        private EActionToExecute _actionToExecute;

        async void LoadInformation()
        {
            ai.IsRunning = true;
            aiLayout.IsVisible = true;

            // The cached user is replaced only when the freshly fetched copy has a different
            // workday status, so the labels below reflect the server state.
            User tempUser = await this._gv.GetUsersBL().GetByIdAsync(this._gv.LoggedUser.Id, true);
            if (tempUser != null && tempUser.WorkdayStatus != this._gv.LoggedUser.WorkdayStatus)
            {
                this._gv.LoggedUser = tempUser;
            }

            if (this._gv.LoggedUser != null)
            {
                this.LabelLastStatus.Text = this._gv.LoggedUser.WorkdayStatus.ToFriendlyString();

                // The image change is queued on the UI thread, so it may run after the labels set
                // synchronously here.
                Device.BeginInvokeOnMainThread(() =>
                {
                    if (this._gv.LoggedUser.WorkdayStatus == EWorkDayStatus.Working)
                    {
                        this.ImgWorkStatus.Source = "button_start_working.png";
                    }
                    else
                    {
                        this.ImgWorkStatus.Source = "button_pause.png";
                    }
                });
            }

            // Lookup today records
            List<TimeRecord> listTr = await this._gv.GetTimeRecordBL()
                .GetCurrentWorkDayAsync(this._gv.LoggedUser.Id);

            // All totals are in seconds. startWorkTime is cleared when a day ends, while
            // _startWorkTime keeps the last start so the schedule and calendar lookups below use
            // that day's year and day of year, falling back to now.
            double totalWorkTime = 0;
            double totalPauseTime = 0;
            DateTime? pauseDateTime = null;
            DateTime? startWorkTime = null;
            DateTime? _startWorkTime = null;
            string currentPauseReason = "";

            // Records are replayed in local-time order, and each End or Resume closes the interval
            // opened by the latest Start or Pause. Example: Start 08:00, Pause 10:00, Resume
            // 10:30, End 12:00 gives 14400 s of work and 1800 s of pause.
            foreach (TimeRecord tr in listTr.OrderBy(o => o.LocalTime))
            {
                if (tr.Type == ETimeRecordType.StartWorkday)
                {
                    startWorkTime = tr.LocalTime;
                    _startWorkTime = tr.LocalTime;
                }
                else if (tr.Type == ETimeRecordType.EndWorkday)
                {
                    totalWorkTime += tr.LocalTime.Subtract(startWorkTime.Value).TotalSeconds;
                    startWorkTime = null;
                }
                else if (tr.Type == ETimeRecordType.PauseWorkday)
                {
                    pauseDateTime = tr.LocalTime;
                    currentPauseReason = tr.PauseReason.Value.ToFriendlyString();
                }
                else if (tr.Type == ETimeRecordType.ResumeWorkday)
                {
                    totalPauseTime += tr.LocalTime.Subtract(pauseDateTime.Value).TotalSeconds;
                    pauseDateTime = null;
                }
            }
            // An open pause is counted up to the current time, and the status label shows that
            // pause's reason instead of the workday status.
            if (pauseDateTime.HasValue) {
                this.LabelLastStatus.Text = currentPauseReason;

                totalPauseTime += DateTime.Now.Subtract(pauseDateTime.Value).TotalSeconds;
            }
            // An unclosed workday likewise counts as work up to now.
            if (startWorkTime.HasValue) {
                totalWorkTime += DateTime.Now.Subtract(startWorkTime.Value).TotalSeconds;
            }

            // Pauses lie inside start-to-end spans, so subtracting them turns gross time into net
            // work. In the example, 14400 - 1800 = 12600 s, shown as "3h 30m 0s", and the total
            // label shows "4h 0m 0s".
            totalWorkTime -= totalPauseTime;

            // The int casts drop fractional seconds. The custom "h" specifier shows only the hours
            // component, so whole days are not displayed.
            TimeSpan tswork = TimeSpan.FromSeconds((int)totalWorkTime);
            TimeSpan tspause = TimeSpan.FromSeconds((int)totalPauseTime);

            this.RegisteredWorkTime.Text = tswork.ToString(@"h'h'\ m'm'\ s's'");
            this.RegisteredWorkPaused.Text = tspause.ToString(@"h'h'\ m'm'\ s's'");
            this.RegisteredTotalTime.Text = (tswork + tspause).ToString(@"h'h'\ m'm'\ s's'");

            // Lookup currentday/user measures
            GetSummaryCurrentWorkdayDTO dtoCurrentWorkday = await this._gv.GetUserSchedulesBL()
                .GetSummaryCurrentUserWorkday((_startWorkTime ?? DateTime.Now).Year, (_startWorkTime ?? DateTime.Now).DayOfYear);

            // Verify if user has no working day from its custom calendar
            bool todayHasNoWorkingCalendar = false;
            // The calendar is looked up for the same year as the schedule summary, so both
            // describe the same day.
            WorkCalendar wc = await this._gv.GetWorkCalendarsBL()
                .GetWorkCalendarAssignedToUserPerYearAsync(this._gv.LoggedUser.Id, (_startWorkTime ?? DateTime.Now).Year);
            if (wc != null)
            {
                WorkCalendarDay wcd = wc.CalendarDays.FirstOrDefault(f => f.DayOfYear == (_startWorkTime ?? DateTime.Now).DayOfYear);
                if (wcd != null)
                {
                    // When the calendar has an entry for the day and its type is anything other
                    // than 3, the flag below zeroes the scheduled work and skips the scheduled
                    // pause sum.
                    if (wcd.TypeOfDay != 3)
                    {
                        todayHasNoWorkingCalendar = true;
                    }
                }
            }

            // The licence is fetched once and cached on the singleton, so later loads skip the
            // call.
            if (this._gv.Licence == null)
            {
                this._gv.Licence = await this._gv.GetLicenceBL().GetLicenceAsync();
            }

            if (this._gv.Licence != null)
            {
                if (this._gv.Licence.ProductPlan == EProductPlans.CHRONOS_PREMIUM)
                {
                    this.BtnPremium.IsVisible = false;

                    // A null summary means no scheduled workday was found, which is handled by the
                    // else branch below.
                    if (dtoCurrentWorkday != null)
                    {
                        this.NoWorkdayTitle.IsVisible = false;
                        this.NoWorkdayButton.IsVisible = false;

                        double pauseScheduled = 0;
                        double workScheduled;

                        if (todayHasNoWorkingCalendar)
                        {
                            workScheduled = 0;
                        }
                        else
                        {
                            // Minutes are converted to seconds to match the recorded totals. For
                            // example, 480 minutes becomes 28800 s and displays as "8h 0m".
                            workScheduled = dtoCurrentWorkday.expectedWorkingMinutes * 60;

                            foreach (pauseScheduleDTO p in dtoCurrentWorkday.pauseList)
                            {
                                pauseScheduled += p.pauseEndDate.Subtract(p.pauseStartDate).TotalSeconds;
                            }
                        }

                        TimeSpan tsWorkScheduled = TimeSpan.FromSeconds((int)workScheduled);
                        TimeSpan tsPauseScheduled = TimeSpan.FromSeconds((int)pauseScheduled);

                        this.ScheduleWorTime.Text = tsWorkScheduled.ToString(@"h'h'\ m'm'");
                        this.SchedulePauseTime.Text = tsPauseScheduled.ToString(@"h'h'\ m'm'");


                        // These differences are negative when the recorded time exceeds the
                        // schedule. The custom TimeSpan format prints no sign, so the choice of
                        // resource text below carries the direction.
                        TimeSpan tsWorkDifference = TimeSpan.FromSeconds((int)workScheduled - (int)totalWorkTime);
                        TimeSpan tsPauseDifference = TimeSpan.FromSeconds((int)pauseScheduled - (int)totalPauseTime);

                        // Under-schedule uses the first text and anything else uses the second.
                        // The time placeholder is replaced by the unsigned difference, e.g. 28800
                        // - 12600 = 16200 s becomes "4h 30m 0s".
                        if (totalWorkTime < workScheduled)
                        {
                            this.DiffWorkTimeText.Text = AppResources.TimeRecordMoreInfo_DiffWorkTime1
                                .Replace("%time%", tsWorkDifference.ToString(@"h'h'\ m'm'\ s's'"));
                        }
                        else
                        {
                            this.DiffWorkTimeText.Text = AppResources.TimeRecordMoreInfo_DiffWorkTime2
                                .Replace("%time%", tsWorkDifference.ToString(@"h'h'\ m'm'\ s's'"));
                        }

                        // Annual schedules compare the pause against the scheduled pauses and show
                        // nothing when none are scheduled.
                        if (dtoCurrentWorkday.scheduleTypeId == ScheduleType.Annual)
                        {
                            if (pauseScheduled > 0)
                            {
                                if (totalPauseTime < pauseScheduled)
                                {
                                    this.DiffPausedTimeText.Text = AppResources.TimeRecordMoreInfo_DiffWorkPause1
                                        .Replace("%time%", tsPauseDifference.ToString(@"h'h'\ m'm'\ s's'"));
                                }
                                else
                                {
                                    this.DiffPausedTimeText.Text = AppResources.TimeRecordMoreInfo_DiffWorkPause2
                                        .Replace("%time%", tsPauseDifference.ToString(@"h'h'\ m'm'\ s's'")); ;
                                }
                            }
                            else
                            {
                                this.DiffPausedTimeText.Text = "";
                            }
                        }
                        else
                        {
                            // Working day system

                            // If user was paused at least once
                            if (totalPauseTime > 0)
                            {
                                this.DiffPausedTimeText.Text = AppResources.TimeRecordMoreInfo_DiffWorkPause3
                                    .Replace("%time%", tsPauseDifference.ToString(@"h'h'\ m'm'\ s's'"));
                            }
                            else
                            {
                                this.DiffPausedTimeText.Text = "";
                            }
                        }
                    }
                    else
                    {
                        // Premium licence but no schedule for the day: only the notice is shown,
                        // with no action button.
                        this.NoWorkdayTitle.Text = AppResources.TimeRecordMoreInfo_NoWorkday;
                        this.NoWorkdayTitle.IsVisible = true;
                        this.NoWorkdayButton.IsVisible = false;
                    }
                }
                else
                {
                    this.BtnPremium.IsVisible = true;

                    // Not premium
                    if (this._gv.LoggedUser.Role == ERole.Manager)
                    {
                        this.NoWorkdayTitle.IsVisible = true;
                        this.NoWorkdayTitle.Text = AppResources.TimeRecordMoreInfo_Premium;
                        this.NoWorkdayButton.IsVisible = true;
                        this.NoWorkdayButton.Text = AppResources.TimeRecordMoreInfo_TestPremium;
                    }
                    else
                    {
                        this.NoWorkdayTitle.IsVisible = true;
                        this.NoWorkdayTitle.Text = AppResources.TimeRecordMoreInfo_PremiumEmployee;
                        this.NoWorkdayButton.IsVisible = false;
                    }
                }
            }
            else
            {
                // No licence available. Cannot load anything, go back
                await this.Navigation.PopAsync();
                this.ai.IsRunning = false;
                this.aiLayout.IsVisible = false;
            }

            // Spinner and pull-to-refresh indicators are cleared on every path that reaches the
            // end, including the one that popped the page.
            this.ai.IsRunning = false;
            this.aiLayout.IsVisible = false;
            this.MainData.IsRefreshing = false;
        }

        /// <summary>
        /// The spinner stays visible until the pop animation finishes.
        /// </summary>
        async void Handle_BackClicked(object sender, EventArgs e)
        {
            this.ai.IsRunning = true;
            this.aiLayout.IsVisible = true;

            await this.Navigation.PopAsync();

            this.aiLayout.IsVisible = false;
            this.ai.IsRunning = false;
        }

        /// <summary>
        /// Sets the refreshing flag before reloading. LoadInformation clears it when done, and its
        /// async void call is not awaited.
        /// </summary>
        void Handle_Refresh(object sender, EventArgs e)
        {
            this.MainData.IsRefreshing = true;
            LoadInformation();
        }

        private async void Handle_PremiumInfo(System.Object sender, System.EventArgs e)
        {
            // Non-managers cannot open the premium page even if the button is visible to them.
            if (this._gv.LoggedUser.Role != ERole.Manager)
                return;

            // Show
            this.ai.IsRunning = true;
            this.aiLayout.IsVisible = true;

            PremiumInfoPage premiumInfoPage = new PremiumInfoPage(true);
            await Navigation.PushAsync(premiumInfoPage);

            // Hide
            this.aiLayout.IsVisible = false;
            this.ai.IsRunning = false;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // Logs a screen view each time the page appears, including when returning from the
            // premium page.
            GlobalVariables.Instance.FirebaseAnalytics.LogScreenView("TimeRecordMoreInfoPage", "root");
        }
    }

    /// <summary>
    /// Inverts a bound boolean in both directions. System.Convert.ToBoolean turns null into false,
    /// so a null value converts to true.
    /// </summary>
    public class NegateBooleanConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return !System.Convert.ToBoolean(value);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return !System.Convert.ToBoolean(value);
        }
    }
}
