/*
 * Runs the clock-in panel. It loads the logged user's time-record status, then shows either the
 * workday controls (start, pause, resume, end) or a card for an active holiday or work leave.
 * Every workday action passes the same gate. Pending assisted time records come first, then the
 * location permission, then an optional photo taken on a modal camera page. The photo event
 * re-runs the same command with capturedImage set, and that call registers the record. After each
 * registration the status is fetched again and the screen is rebuilt from the shared userStatus
 * field. A repeating Device timer refreshes the elapsed-time labels until the page disappears, and
 * the CanExecute flag disables the commands while an operation runs.
 */
using Acr.UserDialogs;
using RalleLia.BL;
using RalleLia.Dependencies;
using RalleLia.Exceptions;
using RalleLia.Helpers;
using RalleLia.Helpers.DateTimeHelper;
using RalleLia.MessageService;
using RalleLia.Models;
using RalleLia.Models.DTOs;
using RalleLia.Models.Enums;
using RalleLia.Resources;
using RalleLia.Views;
using System;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace RalleLia.ViewModels
{
    /// <summary>
    /// The view model holds all of its state in instance fields. Command handlers, the camera
    /// event, the refresh timer and MessagingCenter callbacks all read and write the same
    /// userStatus, capturedImage, pauseData and firstTime, so changing one path affects the others.
    /// </summary>
    public class TimeRecordPanelViewModel : BaseViewModel
    {
        // Services or layers
        private MessagingService messagingService;
        private UsersBL usersBL;
        /// <summary>
        /// Supplies the user status and registers the start, pause, resume and end time records;
        /// every workday path goes through it.
        /// </summary>
        private TimeRecordsBL timeRecordsBL;
        /// <summary>
        /// Queried only when the licence plan is CHRONOS_PREMIUM. It counts and lists the assisted
        /// time records that must be confirmed before a workday action is allowed.
        /// </summary>
        private AssistedTimeRecordsBL assistedTimeRecordsBL;
        private MyProjectsBL myProjectsBL;
        private MyCustomersBL myCustomersBL;
        private AuthenticationBL authenticationBL;
        /// <summary>
        /// Fetches the active holiday or work leave for partial refreshes, and sends the update
        /// that ends an hourly work leave early.
        /// </summary>
        private WorkLeavesRequestBL workLeavesRequestBL;
        /// <summary>
        /// Loads a holiday request by id and its yearly summary when the user opens the active
        /// holiday from the card.
        /// </summary>
        private HolidaysRequestBL holidaysRequestBL;

        // Local data
        GetUserDefaultProjectDTO _defaultProject;
        /// <summary>
        /// Period of the repeating timer started by RunRefreshTimer. With 10, a running workday
        /// label advances in 10-second steps, and a stop request can take up to 10 seconds to take
        /// effect.
        /// </summary>
        private static int SECONDS_REFRESH = 10;
        /// <summary>
        /// Camera page of the current capture. LauchCapturePhoto sets it, and the photo handler
        /// reads its Photo and closes it. A new capture replaces the reference.
        /// </summary>
        CameraCaptureView _cameraCaptureView;
        PauseOptionsView _pauseOptionsView;
        /// <summary>
        /// Tells the photo handler which command to run again once the picture arrives. It is
        /// assigned after LauchCapturePhoto returns.
        /// </summary>
        EActionToExecute _actionToExecute;
        /// <summary>
        /// Reason and extra text for the pause being registered. It must be set before PauseWorkday
        /// runs, because PauseWorkday reads both members from it.
        /// </summary>
        PauseTimeRecordStatusDTO pauseData;
        /// <summary>
        /// Stop flag polled by the refresh timer. ExecuteOnDisappearingCommand sets it and a later
        /// appearance clears it.
        /// </summary>
        bool endTimer;
        /// <summary>
        /// Set when a timer is scheduled and cleared by the timer callback when it ends, so
        /// RunRefreshTimer never schedules a second one on top of it.
        /// </summary>
        bool timerRunning;
        /// <summary>
        /// Photo bytes carried from the camera event into the re-run command. Non-null makes each
        /// Execute*Command skip the assisted-record and permission checks and register directly. It
        /// is cleared after a successful registration and in the photo handler's finally block.
        /// </summary>
        byte[] capturedImage;
        /// <summary>
        /// Latest status returned by the server. Every label, button flag and layout choice is
        /// derived from it, and the register methods change its WorkdayStatus locally before
        /// reloading it.
        /// </summary>
        GetUserStatusForTimeRecordsDTO userStatus;
        CancellationTokenSource cancellationTokenSource;
        CancellationToken cancellationToken;
        
        /// <summary>
        /// Hook to the view, invoked with true when the Other pause reason opens the description
        /// overlay.
        /// </summary>
        public Action<bool> OnOverlayIsVisible { get; set; }
        /// <summary>
        /// Hook to the view that focuses the note entry when the end-work-leave note panel opens.
        /// </summary>
        public Action NoteFocus { get; set; }

        /// <summary>
        /// Which workday command started a photo capture, so the photo handler can finish that same
        /// command.
        /// </summary>
        enum EActionToExecute
        {
            Start, Pause, Resume, End
        }

        #region Atributos públicos

        /// <summary>
        /// Busy flag read by every command's canExecute predicate. Handlers set it false on entry
        /// and true in finally.
        /// </summary>
        bool canExecute = true;
        /// <summary>
        /// Each assignment raises ChangeCanExecute on the listed commands so bound buttons grey out
        /// and return. EndWorkleaveCommand and OnDisappearingCommand read the flag too but are not
        /// notified here.
        /// </summary>
        public bool CanExecute
        {
            get { return canExecute; }
            set
            {
                SetProperty(ref canExecute, value);
                OnAppearingCommand.ChangeCanExecute();
                StartWorkdayCommand.ChangeCanExecute();
                PauseWorkdayCommand.ChangeCanExecute();
                ResumeWorkdayCommand.ChangeCanExecute();
                EndWorkdayCommand.ChangeCanExecute();
                ProjectsCommand.ChangeCanExecute();
                MoreInfoCommand.ChangeCanExecute();
                PauseReasonCommand.ChangeCanExecute();
                ExtraInfoCancelledCommand.ChangeCanExecute();
                ExtraInfoOkCommand.ChangeCanExecute();
                CancelCommand.ChangeCanExecute();
                EndWorkdayCommand.ChangeCanExecute();
                ManageHolidayOrWorkleaveCommand.ChangeCanExecute();
                CancelNoteWorkleaveCommand.ChangeCanExecute();
                AcceptNoteWorkleaveCommand.ChangeCanExecute();
            }
        }

        /// <summary>
        /// Set by the view. It must be present before any command that pushes or pops a page:
        /// projects, more info, camera capture, assisted records, holiday and work leave pages.
        /// </summary>
        public INavigation Navigation { get; set; }

        /// <summary>
        /// InitializeButtons derives the four workday button flags from WorkdayStatus. NotWorking
        /// shows Start, Working shows Pause and End, and Paused shows Resume.
        /// </summary>
        private bool startWorkdayIsVisible;
        public bool StartWorkdayIsVisible { get => startWorkdayIsVisible; set => SetProperty(ref startWorkdayIsVisible, value); }

        private bool resumeWorkdayIsVisible;
        public bool ResumeWorkdayIsVisible { get => resumeWorkdayIsVisible; set => SetProperty(ref resumeWorkdayIsVisible, value); }

        private bool pauseWorkdayIsVisible;
        public bool PauseWorkdayIsVisible { get => pauseWorkdayIsVisible; set => SetProperty(ref pauseWorkdayIsVisible, value); }

        private bool endWorkdayIsVisible = false;
        public bool EndWorkdayIsVisible { get => endWorkdayIsVisible; set => SetProperty(ref endWorkdayIsVisible, value); }

        /// <summary>
        /// Becomes true only on the CHRONOS_PREMIUM plan while the user is Working. Both
        /// InitializeButtons and LoadProjectInformation compute it.
        /// </summary>
        private bool projectIsVisible = false;
        public bool ProjectIsVisible { get => projectIsVisible; set => SetProperty(ref projectIsVisible, value); }

        private bool aiLayoutIsVisible;
        public bool AILayoutIsVisible { get => aiLayoutIsVisible; set => SetProperty(ref aiLayoutIsVisible, value); }

        private bool aiIsRunning;
        public bool AIIsRunning { get => aiIsRunning; set => SetProperty(ref aiIsRunning, value); }

        /// <summary>
        /// Customer line of the default project, filled from ProjectStatusTexts for premium users
        /// only.
        /// </summary>
        private string labelCustomerStatusText;
        public string LabelCustomerStatusText { get => labelCustomerStatusText; set => SetProperty(ref labelCustomerStatusText, value); }

        /// <summary>
        /// Project and task line of the default project. It is empty when no default project
        /// exists.
        /// </summary>
        private string labelProjectStatusText;
        public string LabelProjectStatusText { get => labelProjectStatusText; set => SetProperty(ref labelProjectStatusText, value); }

        /// <summary>
        /// Friendly text of the current WorkdayStatus, rewritten by ShowStatus on every timer tick.
        /// </summary>
        private string labelLastStatusText;
        public string LabelLastStatusText { get => labelLastStatusText; set => SetProperty(ref labelLastStatusText, value); }

        /// <summary>
        /// Elapsed time in the current status, produced by DateUtils.ToReadableString and refreshed
        /// on every tick.
        /// </summary>
        private string labelTimeInStatusText;
        public string LabelTimeInStatusText { get => labelTimeInStatusText; set => SetProperty(ref labelTimeInStatusText, value); }

        private bool labelTimeInStatusIsVisible = false;
        public bool LabelTimeInStatusIsVisible { get => labelTimeInStatusIsVisible; set => SetProperty(ref labelTimeInStatusIsVisible, value); }

        private bool panelMoreInfoIsVisible = false;
        public bool PanelMoreInfoIsVisible { get => panelMoreInfoIsVisible; set => SetProperty(ref panelMoreInfoIsVisible, value); }

        /// <summary>
        /// The main layout and the pause-reason layout swap. The pause command shows the picker and
        /// hides the main layout; CancelCommand, a completed pause and the photo handler swap them
        /// back.
        /// </summary>
        private bool mainLayoutIsVisible;
        public bool MainLayoutIsVisible { get { return mainLayoutIsVisible; } set { SetProperty(ref mainLayoutIsVisible, value); } }

        private bool pauseLayoutIsVisible;
        public bool PauseLayoutIsVisible { get { return pauseLayoutIsVisible; } set { SetProperty(ref pauseLayoutIsVisible, value); } }

        /// <summary>
        /// Free text for the Other pause reason. It is cleared when the overlay opens or is
        /// cancelled, and ExtraInfoOk requires it to be non-empty.
        /// </summary>
        private string descriptionText;
        public string DescriptionText { get { return descriptionText; } set { SetProperty(ref descriptionText, value); } }

        /// <summary>
        /// Overlay that asks for the Other pause description. ExecutePauseReasonCommand opens it;
        /// cancel and a valid OK close it.
        /// </summary>
        private bool overlayIsVisible;
        public bool OverlayIsVisible { get { return overlayIsVisible; } set { SetProperty(ref overlayIsVisible, value); } }

        /// <summary>
        /// InitializeScreen keeps this flag and the next one opposite. The holiday and work leave
        /// stack is shown when either request is active; otherwise the timer panel is shown.
        /// </summary>
        private bool stackTimerRecordPanelIsVisible;
        public bool StackTimerRecordPanelIsVisible { get { return stackTimerRecordPanelIsVisible; } set { SetProperty(ref stackTimerRecordPanelIsVisible, value); } }

        private bool stackHolydaysAndWorkLeavesIsVisible;
        public bool StackHolydaysAndWorkLeavesIsVisible { get { return stackHolydaysAndWorkLeavesIsVisible; } set { SetProperty(ref stackHolydaysAndWorkLeavesIsVisible, value); } }

        /// <summary>
        /// Text to show if there are an holiday or workleave active.
        /// </summary>
        private string holidayOrWorkleaveText;
        public string HolidayOrWorkleaveText { get { return holidayOrWorkleaveText; } set { SetProperty(ref holidayOrWorkleaveText, value); } }

        /// <summary>
        /// Text to show if there are an holiday or workleave active.
        /// </summary>
        private string holidayOrWorkleaveDescription;
        public string HolidayOrWorkleaveDescription { get { return holidayOrWorkleaveDescription; } set { SetProperty(ref holidayOrWorkleaveDescription, value); } }

        /// <summary>
        /// Source of the image to show if there are an holiday or workleave active.
        /// </summary>
        private ImageSource holidayOrWorkleaveSource;
        public ImageSource HolidayOrWorkleaveSource { get { return holidayOrWorkleaveSource; } set { SetProperty(ref holidayOrWorkleaveSource, value); } }

        /// <summary>
        /// Is the workleave button end-workleave enabled and visible.
        /// </summary>
        private bool endWorkleaveButtonIsVisible;
        /// <summary>
        /// Shown only for an hourly work leave. InitializeScreen resets it to false before choosing
        /// the card contents.
        /// </summary>
        public bool EndWorkleaveButtonIsVisible { get { return endWorkleaveButtonIsVisible; } set { SetProperty(ref endWorkleaveButtonIsVisible, value); } }

        /// <summary>
        /// Text to show if there are an holiday or workleave active.
        /// </summary>
        private string holidayWorkleaveExplanation;
        /// <summary>
        /// Hint under the card, with a separate resource for a holiday, an hourly work leave and an
        /// all-day work leave.
        /// </summary>
        public string HolidayWorkleaveExplanation { get { return holidayWorkleaveExplanation; } set { SetProperty(ref holidayWorkleaveExplanation, value); } }
        
        /// <summary>
        /// Note panel opened by EndWorkleaveCommand and closed by the cancel and accept note
        /// commands.
        /// </summary>
        private bool stackEntryNoteIsVisible;
        public bool StackEntryNoteIsVisible { get { return stackEntryNoteIsVisible; } set { SetProperty(ref stackEntryNoteIsVisible, value); } }

        /// <summary>
        /// Note sent with the early-end update of the work leave. It is cleared on cancel and after
        /// a successful update.
        /// </summary>
        private string entryWorkleaveNoteText;
        public string EntryWorkleaveNoteText { get { return entryWorkleaveNoteText; } set { SetProperty(ref entryWorkleaveNoteText, value); } }

        #endregion

        #region Comandos

        public Command StartWorkdayCommand { get; }
        public Command ResumeWorkdayCommand { get; }
        public Command PauseWorkdayCommand { get; }
        public Command EndWorkdayCommand { get; }
        public Command ProjectsCommand { get; }
        public Command MoreInfoCommand { get; }
        public Command OnAppearingCommand { get; }
        /// <summary>
        /// Its only effect is to stop the refresh timer.
        /// </summary>
        public Command OnDisappearingCommand { get; }
        public Command PauseReasonCommand { get; }
        public Command ExtraInfoCancelledCommand { get; }
        public Command ExtraInfoOkCommand { get; }
        public Command CancelCommand { get; }
        public Command EndWorkleaveCommand { get; }
        public Command ManageHolidayOrWorkleaveCommand { get; }
        public Command CancelNoteWorkleaveCommand { get; }
        public Command AcceptNoteWorkleaveCommand { get; }
        #endregion

        /// <summary>
        /// Stays true until the first load succeeds; ExecuteOnAppearingCommand does a full server
        /// load only while it is true. Any failure in LoadData or in a register method sets it
        /// back, so the next appearance reloads from scratch.
        /// </summary>
        bool firstTime = true;

        #region Constructores
        /// <summary>
        /// Every dependency defaults to null and is stored as given. The paths that use
        /// messagingService or a business-layer object need that object supplied.
        /// </summary>
        public TimeRecordPanelViewModel(MessagingService _messagingService = null, UsersBL _usersBL = null, TimeRecordsBL _timeRecordsBL = null, AssistedTimeRecordsBL _assistedTimeRecordsBL = null, MyProjectsBL _myProjectsBL = null, MyCustomersBL _myCustomersBL = null, WorkLeavesRequestBL _workLeavesRequestBL = null, HolidaysRequestBL _holidaysRequestBL = null,
            AuthenticationBL _authenticationBL = null)
        {
            messagingService = _messagingService;
            usersBL = _usersBL;
            timeRecordsBL = _timeRecordsBL;
            assistedTimeRecordsBL = _assistedTimeRecordsBL;
            myProjectsBL = _myProjectsBL;
            myCustomersBL = _myCustomersBL;
            workLeavesRequestBL = _workLeavesRequestBL;
            holidaysRequestBL = _holidaysRequestBL;
            authenticationBL = _authenticationBL;

            // Every canExecute predicate returns the shared CanExecute flag, so while one
            // operation runs the bound buttons of the others are disabled.
            StartWorkdayCommand = new Command(async () => await ExecuteStartWorkdayCommand(), () => { return CanExecute; });
            ResumeWorkdayCommand = new Command(async () => await ExecuteResumeWorkdayCommand(), () => { return CanExecute; });
            PauseWorkdayCommand = new Command(async () => await ExecutePauseWorkdayCommand(), () => { return CanExecute; });
            EndWorkdayCommand = new Command(async () => await ExecuteEndWorkdayCommand(), () => { return CanExecute; });
            ProjectsCommand = new Command(async () => await ExecuteProjectsCommand(), () => { return CanExecute; });
            MoreInfoCommand = new Command(async () => await ExecuteMoreInfoCommand(), () => { return CanExecute; });
            OnAppearingCommand = new Command(async () => await ExecuteOnAppearingCommand(), () => { return CanExecute; });
            OnDisappearingCommand = new Command(async () => await ExecuteOnDisappearingCommand(), () => { return CanExecute; });
            // Generic command whose parameter is the EPauseReason chosen in the pause layout. Its
            // predicate ignores the value and checks only the busy flag.
            PauseReasonCommand = new Command<EPauseReason>(async (EPauseReason PauseReason) => await ExecutePauseReasonCommand(PauseReason), (EPauseReason PauseReason) => { return CanExecute; });
            ExtraInfoCancelledCommand = new Command(async () => await ExecuteExtraInfoCancelledCommand(), () => { return CanExecute; });
            ExtraInfoOkCommand = new Command(async () => await ExecuteExtraInfoOkCommand(), () => { return CanExecute; });
            
            // Leaves the reason picker without registering anything; pauseData and the workday
            // status stay as they were.
            CancelCommand = new Command(() => {
                MainLayoutIsVisible = true;
                PauseLayoutIsVisible = false;
            }, () => { return CanExecute; });
            EndWorkleaveCommand = new Command(async () => await ExecuteEndWorkleaveCommand(), () => { return CanExecute; });
            ManageHolidayOrWorkleaveCommand = new Command(async () => await ExecuteManageHolidayOrWorkleaveCommand(), () => { return CanExecute; });
            CancelNoteWorkleaveCommand = new Command(async () => await ExecuteCancelNoteWorkleaveCommand(), () => { return CanExecute; });
            AcceptNoteWorkleaveCommand = new Command(async () => await ExecuteAcceptNoteWorkleaveCommand(), () => { return CanExecute; });

            Title = AppResources.TimeRecordPanel_Title;

            // Another page asks for a repaint. The session's logged user replaces userStatus.User
            // and the screen is rebuilt without a server call, so userStatus must already be
            // loaded when the message arrives.
            MessagingCenter.Subscribe<object>(this, "TimeRecordPanel_UpdateScreen", (obj) => {
                userStatus.User = SessionData.LoggedUser;
                InitializeScreen();
            });

            // Fetches only the active holiday or work leave and rebuilds the screen; the rest of
            // userStatus is kept.
            MessagingCenter.Subscribe<object>(this, "TimeRecordPanel_UpdateHolidayWorkleave", async (obj) => {
                await UpdateHolidayWorkleave();
            });

            // Starting state: no timer scheduled, stop flag cleared, main layout shown and pause
            // picker hidden.
            endTimer = false;
            timerRunning = false;
            MainLayoutIsVisible = true;
            PauseLayoutIsVisible = false;
            // A token source and its token are created once per view model instance.
            cancellationTokenSource = new CancellationTokenSource();
            cancellationToken = cancellationTokenSource.Token;

            // getting a first position, improves the quality of first location getted by the user. 
            // by doing this the quality of location is so much more accurate than without retrieving a first coordinates.
            Task.Run(async () => {
                // This task is not awaited. The constructor returns at once, and the location
                // attempts run in the background for the session's logged user.
                await LocationUtils.GetLocationsAttemptsAsync(SessionData.LoggedUser);
            });

        }

        #endregion Constructores

        #region Comandos

        /// <summary>
        /// Later appearances only restart the timer and repaint from the cached userStatus. The
        /// first appearance, or the first one after a failed load, fetches from the server behind a
        /// loading dialog. Errors are shown through messagingService and rethrown, and the outer
        /// catch absorbs them, so the command completes either way. CanExecute returns in finally.
        /// </summary>
        private async Task ExecuteOnAppearingCommand()
        {
            if (!firstTime)
            {
                // The stop flag is cleared before RunRefreshTimer. If the old timer has not yet
                // ticked and reset timerRunning, RunRefreshTimer does nothing and the old timer
                // simply keeps going with the flag cleared.
                endTimer = false;
                ShowStatus();
                RunRefreshTimer();
                return;
            }
            // Cleared before the load starts, so an appearance during the load takes the quick
            // path. LoadData sets it back to true if the load fails.
            firstTime = false;
            try
            {
                CanExecute = false;
                using (UserDialogs.Instance.Loading(AppResources.TimeRecordPanel_LoadingWorkdayData))
                {
                    try
                    {
                        await LoadData();
                    }
                    catch (DidntHaveGoodCoverage ex)
                    {
                        // A coverage failure is replaced by an exception carrying the
                        // load-specific no-connection text, which is both shown and rethrown.
                        DidntHaveGoodCoverage ex2 = new DidntHaveGoodCoverage(AppResources.NoConnection_FailedLoadWorkdatData);
                        await messagingService.ShowMessageAsync(ex2);
                        throw ex2;
                    }
                    catch (RentariaException ex)
                    {
                        await messagingService.ShowMessageAsync(ex);
                        throw ex;
                    }
                    catch (Exception ex)
                    {
                        await messagingService.ShowWarningAsync(ex);
                        throw ex;
                    }
                }
            }
            catch (Exception ex)
            {

            }
            finally
            {
                CanExecute = true;
            }
        }

        /// <summary>
        /// Fetches the status by the logged user's id and treats a null answer as missing coverage.
        /// It then starts the timer, which does nothing if one is already scheduled, and paints the
        /// screen. On any failure firstTime returns to true so a later appearance retries.
        /// </summary>
        private async Task LoadData()
        {
            try
            {
                // delete message when user select a project but clock in, clock out, clock pause does not happend yet.
                MessagingCenter.Unsubscribe<object>(this, "TimeRecordPanel_UpdateProject");

                // The status carries the user with its workday dates, the default project, the
                // total pause time and any active holiday or work leave; every rendering method
                // reads from it.
                userStatus = await timeRecordsBL.GetUserStatusForTimeRecords(SessionData.LoggedUser.Id);
                if (userStatus == null)
                {
                    throw new DidntHaveGoodCoverage();
                }
                // RunRefreshTimer only schedules the timer; its first tick comes SECONDS_REFRESH
                // later. InitializeScreen paints right away.
                RunRefreshTimer();
                InitializeScreen();
            }
            catch (Exception ex)
            {
                firstTime = true;
                throw ex;
            }
        }

        /// <summary>
        /// Chooses between the holiday and work leave card and the timer panel. A holiday wins when
        /// both requests are set. userStatus.HolidayOrWorkLeaveActive must be non-null, because
        /// both request fields are read from it directly.
        /// </summary>
        private void InitializeScreen()
        {
            try
            {
                if (userStatus.HolidayOrWorkLeaveActive.HolidayRequest != null || userStatus.HolidayOrWorkLeaveActive.WorkLeaveRequest != null)
                {
                    StackHolydaysAndWorkLeavesIsVisible = true;
                    StackTimerRecordPanelIsVisible = false;
                    // Reset first; only the hourly work leave branch turns it back on.
                    EndWorkleaveButtonIsVisible = false;

                    if (userStatus.HolidayOrWorkLeaveActive.HolidayRequest != null)
                    {
                        HolidayOrWorkleaveText = AppResources.PinClockIn_OngoingHolidays;
                        HolidayOrWorkleaveDescription = AppResources.PinClockIn_HolidaysAllDay;
                        // A string converts implicitly to a file-based ImageSource.
                        HolidayOrWorkleaveSource = "manageholidayswhite.png";
                        HolidayWorkleaveExplanation = AppResources.PinClockIn_ManageHolidaysFromHere;
                    }
                    else
                    {
                        HolidayOrWorkleaveSource = "manageworkleaveswhite.png";
                        HolidayOrWorkleaveText = AppResources.PinClockIn_OngoingWorkLeave;
                        // Hourly leave: the description counts from its start. All-day leave: it
                        // shows fixed text and has no end button.
                        if (userStatus.HolidayOrWorkLeaveActive.WorkLeaveRequest.IsPerHours)
                        {
                            // For example, a leave starting at 09:00 read at 10:30 gives a 1:30
                            // span, which ToReadableString formats. ShowTimeInWorkleave keeps it
                            // current on each tick.
                            TimeSpan dif = DateTime.Now - userStatus.HolidayOrWorkLeaveActive.WorkLeaveRequest.FromDateInDateTime;
                            HolidayOrWorkleaveDescription = DateUtils.ToReadableString(dif, false);
                            EndWorkleaveButtonIsVisible = true;
                            HolidayWorkleaveExplanation = AppResources.PinClockIn_ManageWorkleaveFromHere;
                        }
                        else
                        {
                            HolidayOrWorkleaveDescription = AppResources.PinClockIn_WorkLeaveAllDay;
                            HolidayWorkleaveExplanation = AppResources.PinClockIn_ManageWorkleaveFromHeare;
                        }
                    }
                }
                else
                {
                    StackHolydaysAndWorkLeavesIsVisible = false;
                    StackTimerRecordPanelIsVisible = true;

                    // Order matters for ProjectIsVisible. InitializeButtons sets it, and
                    // LoadProjectInformation sets it again for premium users, so the later call's
                    // value stands.
                    InitializeButtons();
                    ShowStatus();
                    LoadProjectInformation();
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
        }

        /// <summary>
        /// Maps WorkdayStatus to the four workday buttons. A status outside the three handled
        /// values hides all four. When SessionData.Licence is null, ProjectIsVisible keeps whatever
        /// value it had before.
        /// </summary>
        private void InitializeButtons()
        {
            try
            {
                StartWorkdayIsVisible = userStatus.User.WorkdayStatus == EWorkDayStatus.NotWorking;
                PauseWorkdayIsVisible = userStatus.User.WorkdayStatus == EWorkDayStatus.Working;
                ResumeWorkdayIsVisible = userStatus.User.WorkdayStatus == EWorkDayStatus.Paused;
                EndWorkdayIsVisible = userStatus.User.WorkdayStatus == EWorkDayStatus.Working;
                if (SessionData.Licence != null)
                {
                    // Only the CHRONOS_PREMIUM plan offers project selection, and only while
                    // Working.
                    if (SessionData.Licence.ProductPlan == EProductPlans.CHRONOS_PREMIUM)
                    {
                        ProjectIsVisible = userStatus.User.WorkdayStatus == EWorkDayStatus.Working;
                    }
                    else
                    {
                        ProjectIsVisible = false;
                    }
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
        }

        /// <summary>
        /// The timer calls it on every tick, so it does nothing while userStatus or its user is
        /// null. An unhandled status only updates the status label.
        /// </summary>
        private void ShowStatus()
        {
            try
            {
                if (userStatus?.User != null)
                {
                    LabelLastStatusText = userStatus.User.WorkdayStatus.ToFriendlyString();

                    switch (userStatus.User.WorkdayStatus)
                    {
                        case EWorkDayStatus.NotWorking:
                            ShowInfoNotWorking();
                            break;
                        case EWorkDayStatus.Working:
                            ShowInfoWorking();
                            break;
                        case EWorkDayStatus.Paused:
                            ShowInfoPaused();
                            break;
                        default:
                            break;
                    }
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
        }

        /// <summary>
        /// Not working: the elapsed-time label and the more-info panel are hidden.
        /// </summary>
        private void ShowInfoNotWorking()
        {
            try
            {
                LabelTimeInStatusIsVisible = false;
                PanelMoreInfoIsVisible = false;
            }
            catch (RentariaException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Working time is now minus the later of the last start and last end, minus
        /// TotalTimeInPause. For example, a start at 08:00, an end from the previous day, 12:00 now
        /// and 30 minutes of pause give 08:00 as the reference and 4:00 − 0:30 = 3:30.
        /// </summary>
        private void ShowInfoWorking()
        {
            try
            {
                PanelMoreInfoIsVisible = true;
                LabelTimeInStatusIsVisible = true;

                DateTime lastStart = DateTime.MinValue;
                if (userStatus.User.LastStartWorkdayDateLocal.HasValue)
                {
                    lastStart = userStatus.User.LastStartWorkdayDateLocal.Value;
                }
                DateTime lastEnd = DateTime.MinValue;
                if (userStatus.User.LastEndWorkdayDateLocal.HasValue)
                {
                    lastEnd = userStatus.User.LastEndWorkdayDateLocal.Value;
                }
                DateTime lastUpOrDown = DateTime.MinValue;
                // Whichever of the two dates is later becomes the reference. A missing date counts
                // as DateTime.MinValue, so it never wins over a real one.
                if (lastStart > lastEnd)
                {
                    lastUpOrDown = lastStart;
                }
                else
                {
                    lastUpOrDown = lastEnd;
                }
                // With both dates missing the reference stays MinValue and the label is hidden,
                // instead of showing a span measured from year 1.
                if (lastUpOrDown > DateTime.MinValue)
                {
                    TimeSpan dif = DateTime.Now - lastUpOrDown - userStatus.TotalTimeInPause;
                    LabelTimeInStatusText = DateUtils.ToReadableString(dif, false);
                }
                else
                {
                    LabelTimeInStatusIsVisible = false;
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
        }

        /// <summary>
        /// Paused time runs from LastStartPauseDateLocal to now with nothing subtracted; for
        /// example, a pause from 13:00 read at 13:20 shows 0:20. LastStartPauseDateLocal must have
        /// a value here, because Nullable.Value throws InvalidOperationException when it is empty.
        /// </summary>
        private void ShowInfoPaused()
        {
            try
            {
                DateTime lastStart = userStatus.User.LastStartPauseDateLocal.Value;
                TimeSpan dif = DateTime.Now - lastStart;
                LabelTimeInStatusText = DateUtils.ToReadableString(dif, false);
                PanelMoreInfoIsVisible = true;
                LabelTimeInStatusIsVisible = true;
            }
            catch (RentariaException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Drops the project-update subscriptions registered under these two sender types. For
        /// premium users it then recomputes ProjectIsVisible and fills the customer and project
        /// lines; for other plans both labels keep their previous text.
        /// </summary>
        private void LoadProjectInformation()
        {
            try
            {
                // delete message when user modifies the project to work on
                MessagingCenter.Unsubscribe<SelectPredefinedTaskViewModel>(this, "TimeRecordPanel_UpdateProject");
                MessagingCenter.Unsubscribe<ProjectsInitialOptionsViewModel>(this, "TimeRecordPanel_UpdateProject");
                if (SessionData.Licence != null)
                {
                    if (SessionData.Licence.ProductPlan == EProductPlans.CHRONOS_PREMIUM)
                    {
                        ProjectIsVisible = userStatus.User.WorkdayStatus == EWorkDayStatus.Working;

                        (LabelCustomerStatusText, LabelProjectStatusText) = ProjectStatusTexts(userStatus.DefaultProject);
                    }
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
        }

        /// <summary>The customer and project lines the panel shows for the user's default project.</summary>
        internal static (string Customer, string Project) ProjectStatusTexts(UserDefaultProject project)
        {
            // No default project: the customer line shows the no-project text and the project line
            // is empty.
            if (project == null)
                return (AppResources.TimeRecordPanel_NoProjectAssigned, "");

            // For example, a project Alpha with task type Other and description "setup" gives
            // "Alpha - " plus the friendly Other text plus " (setup)". Other task types, or Other
            // with an empty description, omit the brackets. A null customer name becomes an empty
            // string.
            string text = project.ProjectName + " - " + ETaskTypeTypeExtension.ToFriendlyString(project.TaskType);
            if (project.TaskType == ETaskType.Other && !string.IsNullOrEmpty(project.TaskDescription))
            {
                text += " (" + project.TaskDescription + ")";
            }
            return (project.CustomerName ?? "", text);
        }

        /// <summary>
        /// First pass, with no photo: pending assisted records open their confirmation page
        /// instead. Otherwise the location permission is required, and then a photo is captured
        /// (and start resumes in the photo handler) or the start is registered directly. The second
        /// pass, run from the photo handler with capturedImage set, registers with the photo.
        /// Failures are shown inside the helpers and absorbed here; CanExecute returns in finally.
        /// </summary>
        private async Task ExecuteStartWorkdayCommand()
        {
            Console.WriteLine("*************************** Execute start workday ************************");
            try
            {
                CanExecute = false;
                using (UserDialogs.Instance.Loading(AppResources.Loading))
                {
                    if (capturedImage == null)
                    {
                        // The count is always zero on non-premium plans, so those users skip
                        // straight to the permission check.
                        if (await GetNumberAssistedTimeTecords() > 0)
                        {
                            await ShowPendingAssitanceTimeRecordsScreenAsync();
                        }
                        else
                        {
                            if (await CheckLocationPermissions())
                            {
                                if (userStatus.User.RequestPhotoOnTimeRecord)
                                {
                                    await LauchCapturePhoto();
                                    // Recorded so the photo handler re-runs start. If the camera
                                    // permission was refused, no photo event follows and nothing
                                    // is registered.
                                    _actionToExecute = EActionToExecute.Start;
                                }
                                else
                                {
                                    await StartWorkday();
                                }
                            }
                            else
                            {
                                await messagingService.ShowWarningAsync(AppResources.NoGPSDetected);
                            }
                        }
                    }
                    else
                    {
                        // Reached from the photo handler. The checks already passed before the
                        // capture, so only the registration runs.
                        await StartWorkday(capturedImage);
                    }
                }
            }
            catch (Exception e)
            {

            }
            finally
            {
                CanExecute = true;
            }
        }

        /// <summary>
        /// Registers the start with the local current time and the optional photo. It then marks
        /// the user Working locally, shows a 5-second toast, reloads the server status in a second
        /// loading dialog and repaints. Each stage maps coverage errors to its own no-connection
        /// text, shows the error and rethrows. The outer catch sets firstTime so the next
        /// appearance reloads everything.
        /// </summary>
        private async Task StartWorkday(byte[] photoData = null)
        {
            try
            {
                using (UserDialogs.Instance.Loading(AppResources.TimeRecordPanel_RegisteringTimeRecord))
                {
                    DateTime executedDate = DateTime.Now;
                    try
                    {
                        await timeRecordsBL.RegisterStartWorkdayAsync(SessionData.LoggedUser, executedDate, photoData);
                        // The photo is cleared only after success; on failure the photo handler's
                        // finally block clears it.
                        capturedImage = null;
                        // Local update: if the reload below fails, the timer still paints from
                        // this status.
                        userStatus.User.WorkdayStatus = EWorkDayStatus.Working;
                        UserDialogs.Instance.Toast(new ToastConfig("")
                        {
                            Icon = "startworkday20.png",
                            Message = AppResources.TimeRecordPanel_StartWorkdaySuccessfully,
                            BackgroundColor = Color.White,
                            Duration = new TimeSpan(0, 0, 5),
                            MessageTextColor = Color.Black,
                            Position = ToastPosition.Bottom
                        });
                    }
                    catch (DidntHaveGoodCoverage ex)
                    {
                        DidntHaveGoodCoverage ex2 = new DidntHaveGoodCoverage(AppResources.NoConnection_StartWorkday);
                        await messagingService.ShowMessageAsync(ex2);
                        throw ex2;
                    }
                    catch (RentariaException ex)
                    {
                        await messagingService.ShowMessageAsync(ex);
                        throw ex;
                    }
                    catch (Exception ex)
                    {
                        await messagingService.ShowWarningAsync(ex);
                        throw ex;
                    }

                    using (UserDialogs.Instance.Loading(AppResources.TimeRecordPanel_LoadingWorkdayData))
                    {
                        try
                        {
                            // Replaces userStatus and repaints only when the server returns a
                            // status; a null answer keeps the current screen.
                            await LoadWordayStatus();
                        }
                        catch (DidntHaveGoodCoverage ex)
                        {
                            DidntHaveGoodCoverage ex2 = new DidntHaveGoodCoverage(AppResources.NoConnection_FailedLoadWorkdatData);
                            await messagingService.ShowMessageAsync(ex2);
                            throw ex2;
                        }
                        catch (RentariaException ex)
                        {
                            await messagingService.ShowMessageAsync(ex);
                            throw ex;
                        }
                        catch (Exception ex)
                        {
                            await messagingService.ShowWarningAsync(ex);
                            throw ex;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                firstTime = true;
                throw ex;
            }
        }

        /// <summary>
        /// Unlike start, resume and end, the first pass registers nothing; after the same
        /// assisted-record and location checks it only opens the reason picker. The reason command
        /// then sets pauseData and captures a photo or pauses. The second pass, run from the photo
        /// handler, pauses using the pauseData stored before the capture.
        /// </summary>
        private async Task ExecutePauseWorkdayCommand()
        {
            Console.WriteLine("*************************** Execute pause workday ************************");
            try
            {
                CanExecute = false;
                using (UserDialogs.Instance.Loading(AppResources.Loading))
                {
                    if (capturedImage == null)
                    {
                        if (await GetNumberAssistedTimeTecords() > 0)
                        {
                            await ShowPendingAssitanceTimeRecordsScreenAsync();
                        }
                        else
                        {
                            if (await CheckLocationPermissions())
                            {
                                PauseLayoutIsVisible = true;
                                MainLayoutIsVisible = false;
                            }
                            else
                            {
                                await messagingService.ShowWarningAsync(AppResources.NoGPSDetected);
                            }
                        }
                    }
                    else
                    {
                        // Uses the pauseData kept from the reason step; the photo is passed with
                        // it.
                        await PauseWorkday(capturedImage);
                    }
                }
            }
            catch (Exception ex)
            {

            }
            finally
            {
                CanExecute = true;
            }
        }

        /// <summary>
        /// Same two-stage flow as StartWorkday, but it sends pauseData's reason and extra text,
        /// which must already be set, and marks the user Paused locally.
        /// </summary>
        private async Task PauseWorkday(byte[] photoData = null)
        {
            try
            {
                using (UserDialogs.Instance.Loading(AppResources.TimeRecordPanel_RegisteringTimeRecord))
                {
                    DateTime executedDate = DateTime.Now;
                    try
                    {
                        await timeRecordsBL.RegisterPauseWorkdayAsync(SessionData.LoggedUser, executedDate, pauseData.Reason, pauseData.ExtraInformation, photoData);
                        capturedImage = null;
                        userStatus.User.WorkdayStatus = EWorkDayStatus.Paused;
                        UserDialogs.Instance.Toast(new ToastConfig("")
                        {
                            Icon = "pauseworkday20.png",
                            Message = AppResources.TimeRecordPanel_PauseWorkdaySuccessfully,
                            BackgroundColor = Color.White,
                            Duration = new TimeSpan(0, 0, 5),
                            MessageTextColor = Color.Black,
                            Position = ToastPosition.Bottom
                        });
                    }
                    catch (DidntHaveGoodCoverage ex)
                    {
                        DidntHaveGoodCoverage ex2 = new DidntHaveGoodCoverage(AppResources.NoConnection_PauseWorkday);
                        await messagingService.ShowMessageAsync(ex2);
                        throw ex2;
                    }
                    catch (RentariaException ex)
                    {
                        await messagingService.ShowMessageAsync(ex);
                        throw ex;
                    }
                    catch (Exception ex)
                    {
                        await messagingService.ShowWarningAsync(ex);
                        throw ex;
                    }

                    using (UserDialogs.Instance.Loading(AppResources.TimeRecordPanel_LoadingWorkdayData))
                    {
                        try
                        {
                            await LoadWordayStatus();
                        }
                        catch (DidntHaveGoodCoverage ex)
                        {
                            DidntHaveGoodCoverage ex2 = new DidntHaveGoodCoverage(AppResources.NoConnection_FailedLoadWorkdatData);
                            await messagingService.ShowMessageAsync(ex2);
                            throw ex2;
                        }
                        catch (RentariaException ex)
                        {
                            await messagingService.ShowMessageAsync(ex);
                            throw ex;
                        }
                        catch (Exception ex)
                        {
                            await messagingService.ShowWarningAsync(ex);
                            throw ex;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                firstTime = true;
                throw ex;
            }
        }

        /// <summary>
        /// The Other reason opens the description overlay and stops there; ExtraInfoOk continues
        /// later. Any other reason stores pauseData with empty extra information and continues at
        /// once, with a photo capture or a direct pause. Errors are shown here and not rethrown.
        /// </summary>
        private async Task ExecutePauseReasonCommand(EPauseReason PauseReason)
        {
            try
            {
                CanExecute = false;
                if (PauseReason == EPauseReason.Other)
                {
                    // Cleared so the overlay never opens with text left over from an earlier
                    // pause.
                    DescriptionText = "";
                    OverlayIsVisible = true;
                    OnOverlayIsVisible?.Invoke(true);
                }
                else
                {
                    pauseData = new PauseTimeRecordStatusDTO() { Reason = PauseReason, ExtraInformation = "" };
                    if (SessionData.LoggedUser.RequestPhotoOnTimeRecord)
                    {
                        await LauchCapturePhoto();
                        // The photo handler re-runs the pause command, whose capturedImage branch
                        // calls PauseWorkday with this pauseData.
                        _actionToExecute = EActionToExecute.Pause;
                    }
                    else
                    {
                        using (UserDialogs.Instance.Loading(AppResources.Loading))
                        {
                            await PauseWorkday();
                            // The layouts switch back only after the pause succeeds; if
                            // PauseWorkday throws, the picker stays on screen.
                            PauseLayoutIsVisible = false;
                            MainLayoutIsVisible = true;
                        }
                    }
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

        /// <summary>
        /// Closes the overlay and discards the text. The reason picker stays open, so another
        /// reason can be chosen.
        /// </summary>
        private async Task ExecuteExtraInfoCancelledCommand()
        {
            try
            {
                CanExecute = false;
                OverlayIsVisible = false;
                DescriptionText = "";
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
        /// An empty description shows a warning and leaves the overlay open. Otherwise the overlay
        /// closes and the pause continues with reason Other and the typed text as extra
        /// information.
        /// </summary>
        private async Task ExecuteExtraInfoOkCommand()
        {
            try
            {
                CanExecute = false;
                if (!string.IsNullOrEmpty(DescriptionText))
                {
                    OverlayIsVisible = false;
                    await UpdatePauseInformation(new PauseTimeRecordStatusDTO() { Reason = EPauseReason.Other, ExtraInformation = DescriptionText });
                }
                else
                {
                    await messagingService.ShowWarningAsync(AppResources.PauseOptions_PleaseInsertDescription);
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

        /// <summary>
        /// Hides the picker before continuing and stores the given data in the field, which the
        /// parameter of the same name shadows. It then captures a photo or pauses directly. Errors
        /// are shown here and not rethrown.
        /// </summary>
        private async Task UpdatePauseInformation(PauseTimeRecordStatusDTO pauseData)
        {
            try
            {
                PauseLayoutIsVisible = false;
                MainLayoutIsVisible = true;
                this.pauseData = pauseData;
                if (userStatus.User.RequestPhotoOnTimeRecord)
                {
                    await LauchCapturePhoto();
                    _actionToExecute = EActionToExecute.Pause;
                }
                else
                {
                    await PauseWorkday();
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
        }

        /// <summary>
        /// Same gate as start: pending assisted records, then the location permission, then a photo
        /// capture or a direct resume. The capturedImage branch is the second pass from the photo
        /// handler.
        /// </summary>
        private async Task ExecuteResumeWorkdayCommand()
        {
            Console.WriteLine("*************************** Execute resume workday ************************");
            try
            {
                CanExecute = false;
                using (UserDialogs.Instance.Loading(AppResources.Loading))
                {
                    if (capturedImage == null)
                    {
                        if (await GetNumberAssistedTimeTecords() > 0)
                        {
                            await ShowPendingAssitanceTimeRecordsScreenAsync();
                        }
                        else
                        {
                            if (await CheckLocationPermissions())
                            {
                                if (userStatus.User.RequestPhotoOnTimeRecord)
                                {
                                    await LauchCapturePhoto();
                                    _actionToExecute = EActionToExecute.Resume;
                                }
                                else
                                {
                                    await ResumeWorkday();
                                }
                            }
                            else
                            {
                                await messagingService.ShowWarningAsync(AppResources.NoGPSDetected);
                            }
                        }
                    }
                    else
                    {
                        await ResumeWorkday(capturedImage);
                    }
                }
            }
            catch (Exception ex)
            {

            }
            finally
            {
                CanExecute = true;
            }
        }

        /// <summary>
        /// Same two-stage flow as StartWorkday, with its own no-connection text. It marks the user
        /// Working locally after the server accepts the resume.
        /// </summary>
        private async Task ResumeWorkday(byte[] photoData = null)
        {
            try
            {
                using (UserDialogs.Instance.Loading(AppResources.TimeRecordPanel_RegisteringTimeRecord))
                {
                    DateTime executedDate = DateTime.Now;
                    try
                    {
                        await timeRecordsBL.RegisterResumeWorkdayAsync(SessionData.LoggedUser, executedDate, photoData);
                        capturedImage = null;
                        userStatus.User.WorkdayStatus = EWorkDayStatus.Working;
                        UserDialogs.Instance.Toast(new ToastConfig("")
                        {
                            Icon = "resumeworkday20.png",
                            Message = AppResources.TimeRecordPanel_ResumeWorkdaySuccessfully,
                            BackgroundColor = Color.White,
                            Duration = new TimeSpan(0, 0, 5),
                            MessageTextColor = Color.Black,
                            Position = ToastPosition.Bottom
                        });
                    }
                    catch (DidntHaveGoodCoverage ex)
                    {
                        DidntHaveGoodCoverage ex2 = new DidntHaveGoodCoverage(AppResources.NoConnection_ResumeWorkday);
                        await messagingService.ShowMessageAsync(ex2);
                        throw ex2;
                    }
                    catch (RentariaException ex)
                    {
                        await messagingService.ShowMessageAsync(ex);
                        throw ex;
                    }
                    catch (Exception ex)
                    {
                        await messagingService.ShowWarningAsync(ex);
                        throw ex;
                    }

                    using (UserDialogs.Instance.Loading(AppResources.TimeRecordPanel_LoadingWorkdayData))
                    {
                        try
                        {
                            await LoadWordayStatus();
                        }
                        catch (DidntHaveGoodCoverage ex)
                        {
                            DidntHaveGoodCoverage ex2 = new DidntHaveGoodCoverage(AppResources.NoConnection_FailedLoadWorkdatData);
                            await messagingService.ShowMessageAsync(ex2);
                            throw ex2;
                        }
                        catch (RentariaException ex)
                        {
                            await messagingService.ShowMessageAsync(ex);
                            throw ex;
                        }
                        catch (Exception ex)
                        {
                            await messagingService.ShowWarningAsync(ex);
                            throw ex;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                firstTime = true;
                throw ex;
            }
        }

        /// <summary>
        /// Same gate as start and resume. It ends with EndWorkday, directly or after a photo.
        /// </summary>
        private async Task ExecuteEndWorkdayCommand()
        {
            Console.WriteLine("*************************** Execute end workday ************************");
            try
            {
                CanExecute = false;
                using (UserDialogs.Instance.Loading(AppResources.Loading))
                {
                    if (capturedImage == null)
                    {
                        if (await GetNumberAssistedTimeTecords() > 0)
                        {
                            await ShowPendingAssitanceTimeRecordsScreenAsync();
                        }
                        else
                        {
                            if (await CheckLocationPermissions())
                            {
                                if (userStatus.User.RequestPhotoOnTimeRecord)
                                {
                                    await LauchCapturePhoto();
                                    _actionToExecute = EActionToExecute.End;
                                }
                                else
                                {
                                    await EndWorkday();
                                }
                            }
                            else
                            {
                                await messagingService.ShowWarningAsync(AppResources.NoGPSDetected);
                            }
                        }
                    }
                    else
                    {
                        await EndWorkday(capturedImage);
                    }
                }
            }
            catch (Exception ex)
            {

            }
            finally
            {
                CanExecute = true;
            }
        }

        /// <summary>
        /// Same two-stage flow as StartWorkday. It marks the user NotWorking locally, which hides
        /// the timer labels on the next repaint.
        /// </summary>
        private async Task EndWorkday(byte[] photoData = null)
        {
            try
            {
                using (UserDialogs.Instance.Loading(AppResources.TimeRecordPanel_RegisteringTimeRecord))
                {
                    DateTime executedDate = DateTime.Now;
                    try
                    {
                        await timeRecordsBL.RegisterEndWorkdayAsync(SessionData.LoggedUser, executedDate, photoData);
                        capturedImage = null;
                        userStatus.User.WorkdayStatus = EWorkDayStatus.NotWorking;
                        UserDialogs.Instance.Toast(new ToastConfig("")
                        {
                            Icon = "endworkday20.png",
                            Message = AppResources.TimeRecordPanel_EndWorkdaySuccessfully,
                            BackgroundColor = Color.White,
                            Duration = new TimeSpan(0, 0, 5),
                            MessageTextColor = Color.Black,
                            Position = ToastPosition.Bottom
                        });
                    }
                    catch (DidntHaveGoodCoverage ex)
                    {
                        DidntHaveGoodCoverage ex2 = new DidntHaveGoodCoverage(AppResources.NoConnection_EndWorkday);
                        await messagingService.ShowMessageAsync(ex2);
                        throw ex2;
                    }
                    catch (RentariaException ex)
                    {
                        await messagingService.ShowMessageAsync(ex);
                        throw ex;
                    }
                    catch (Exception ex)
                    {
                        await messagingService.ShowWarningAsync(ex);
                        throw ex;
                    }

                    using (UserDialogs.Instance.Loading(AppResources.TimeRecordPanel_LoadingWorkdayData))
                    {
                        try
                        {
                            await LoadWordayStatus();
                        }
                        catch (DidntHaveGoodCoverage ex)
                        {
                            DidntHaveGoodCoverage ex2 = new DidntHaveGoodCoverage(AppResources.NoConnection_FailedLoadWorkdatData);
                            await messagingService.ShowMessageAsync(ex2);
                            throw ex2;
                        }
                        catch (RentariaException ex)
                        {
                            await messagingService.ShowMessageAsync(ex);
                            throw ex;
                        }
                        catch (Exception ex)
                        {
                            await messagingService.ShowWarningAsync(ex);
                            throw ex;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                firstTime = true;
                throw ex;
            }
        }

        /// <summary>
        /// Makes sure the camera permission is granted, asking and then offering the settings page
        /// if not. With permission it pushes a new camera page and starts a capture. It returns
        /// normally even when permission stays refused; nothing is pushed then, so no photo event
        /// follows.
        /// </summary>
        private async Task LauchCapturePhoto()
        {
            try
            {
                using (UserDialogs.Instance.Loading(AppResources.Loading))
                {
                    // we verifies when the application needs to access to the camera of the device if the permission is unabled.
                    // if the permission is already unabled, execute the capture photo code.
                    var status = await Permissions.CheckStatusAsync<Permissions.Camera>();
                    if (status != PermissionStatus.Granted)
                    {
                        await messagingService.ShowInfoAsync("Al tener activo en tu usuario el fichaje con fotografía deberías permitir acceder a la cámara del terminal. Si no se habilita, no se podrá realizar el fichaje.");
                        // if the permission is not enabled, show the system dialog to allow user enable it.
                        status = await Permissions.RequestAsync<Permissions.Camera>();

                        // here verifies again if the permission is unabled, if not, show a message to allow user go directly to settings, 
                        // in case user wants to enable it or wants to cancel.
                        if (status != PermissionStatus.Granted)
                        {
                            if (await UserDialogs.Instance.ConfirmAsync("Tienes fichajes con cámara y no has dado permisos para usar la cámara por lo que el fichaje no se realizará.", "Permisos", "Cambiar permisos", AppResources.Cancel))
                            {
                                AppInfo.ShowSettingsUI();
                            }
                        }
                    }
                    // this code is executed only if the lest code was success, the permission was enabled by the user.
                    if (status == PermissionStatus.Granted)
                    {
                        // A new page per capture. The handler attached here is removed in
                        // CloseCapturePhoto, so earlier pages do not fire into this view model
                        // again.
                        _cameraCaptureView = new CameraCaptureView();

                        _cameraCaptureView.PhotoTakenEvent += _cameraCapturePage_PhotoTakenEvent;
                        await Navigation.PushModalAsync(_cameraCaptureView);

                        // Called after the modal push completes. The picture arrives later through
                        // PhotoTakenEvent, not as a result of this call.
                        _cameraCaptureView.CapturePhoto();
                    }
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
        }

        /// <summary>
        /// Copies the photo before closing the camera page, then re-runs the recorded command,
        /// which now takes its capturedImage branch. The finally block clears the photo and shows
        /// the main layout whatever happened, so a failed registration needs a fresh capture.
        /// </summary>
        private async void _cameraCapturePage_PhotoTakenEvent(object sender, EventArgs e)
        {
            try
            {
                using (UserDialogs.Instance.Loading(AppResources.Loading))
                {
                    capturedImage = _cameraCaptureView.Photo;
                    // CloseCapturePhoto returns before its pop completes, so closing the page and
                    // the command below run at the same time.
                    CloseCapturePhoto();
                    switch (_actionToExecute)
                    {
                        case EActionToExecute.Start:
                            await ExecuteStartWorkdayCommand();
                            break;
                        case EActionToExecute.Pause:
                            await ExecutePauseWorkdayCommand();
                            break;
                        case EActionToExecute.Resume:
                            await ExecuteResumeWorkdayCommand();
                            break;
                        case EActionToExecute.End:
                            await ExecuteEndWorkdayCommand();
                            break;
                        default:
                            break;
                    }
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
                capturedImage = null;
                PauseLayoutIsVisible = false;
                MainLayoutIsVisible = true;
            }
        }

        /// <summary>
        /// Detaches the photo handler before popping the modal page, so a later event from that
        /// page cannot re-run the action.
        /// </summary>
        private async void CloseCapturePhoto()
        {
            try
            {
                _cameraCaptureView.PhotoTakenEvent -= _cameraCapturePage_PhotoTakenEvent;
                await Navigation.PopModalAsync();
            }
            catch (RentariaException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <returns>Number of Assisted Time Records for this user.</returns>
        private async Task<int> GetNumberAssistedTimeTecords()
        {
            try
            {
                // Non-premium plans return zero without a server call. SessionData.Licence must be
                // non-null here, because its ProductPlan is read directly.
                int result = 0;
                if (SessionData.Licence.ProductPlan == EProductPlans.CHRONOS_PREMIUM)
                {
                    using (UserDialogs.Instance.Loading(AppResources.TimeRecordPanel_GettingAssistedTimeRecords))
                    {
                        result = await assistedTimeRecordsBL.GetNumberAssistedTimeRecordsGeneratedAsync();
                    }
                }
                return result;
            }
            catch (RentariaException ex)
            {
                await messagingService.ShowMessageAsync(ex);
                throw ex;
            }
            catch (Exception ex)
            {
                await messagingService.ShowWarningAsync(ex);
                throw ex;
            }
        }

        /// <summary>
        /// Loads the assisted records of the first pending workday and opens their confirmation
        /// page modally. The subscription is registered before the push, so that page's view model
        /// can report the user's return.
        /// </summary>
        private async Task ShowPendingAssitanceTimeRecordsScreenAsync()
        {
            try
            {
                AssistedTimeRecordConfirmationView assistedTimeWebView = new AssistedTimeRecordConfirmationView(await assistedTimeRecordsBL.GetAssistedTimeRecordsGeneratedFirstWorkdayAsync(), SessionData.LoggedUser.Id, false, true);
                MessagingCenter.Subscribe<AssistedTimeRecordConfirmationViewModel>(this, "TimeRecordPanel_AssistedTimeRecordsReturnSelected", async (obj) => {
                    await AssistedTimeRecordsReturnSelected();
                });
                await Navigation.PushModalAsync(assistedTimeWebView);
            }
            catch (RentariaException ex)
            {
                await messagingService.ShowMessageAsync(ex);
                throw ex;
            }
            catch (Exception ex)
            {
                await messagingService.ShowWarningAsync(ex);
                throw ex;
            }
        }

        /// <summary>
        /// Unsubscribes first so this callback runs once per opening, then reloads the whole status
        /// and closes the modal page. If LoadData fails, the page stays open and the error is shown
        /// here.
        /// </summary>
        private async Task AssistedTimeRecordsReturnSelected()
        {
            try
            {

                CanExecute = false;
                using (UserDialogs.Instance.Loading(AppResources.Loading))
                {
                    MessagingCenter.Unsubscribe<AssistedTimeRecordConfirmationViewModel>(this, "TimeRecordPanel_AssistedTimeRecordsReturnSelected");

                    await LoadData();

                    await Navigation.PopModalAsync();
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

        /// <summary>
        /// Without a default project it opens customer selection; otherwise it opens the options
        /// page for the current default project. Either way a TimeRecordPanel_UpdateProject
        /// subscription reloads the status when that page sends the message, and LoadData removes
        /// the subscription again on that reload.
        /// </summary>
        private async Task ExecuteProjectsCommand()
        {
            try
            {
                CanExecute = false;
                if (userStatus.DefaultProject == null)
                {
                    MessagingCenter.Subscribe<object>(this, "TimeRecordPanel_UpdateProject", async (obj) => {
                        await LoadData();
                    });
                    MyCustomersSelectView customerSelectView = new MyCustomersSelectView(SessionData.LoggedUser);
                    await Navigation.PushAsync(customerSelectView);
                }
                else
                {
                    // Stored in the field and handed to the options page as its starting project.
                    _defaultProject = userStatus.ToDefaultProject;
                    MessagingCenter.Subscribe<object>(this, "TimeRecordPanel_UpdateProject", async (obj) => {
                        await LoadData();
                    });
                    ProjectsInitialOptionsView projectSelectView = new ProjectsInitialOptionsView(_defaultProject, SessionData.LoggedUser);
                    await Navigation.PushAsync(projectSelectView);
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

        /// <summary>
        /// Pushes the more-info page onto the navigation stack; the panel keeps its state
        /// underneath.
        /// </summary>
        private async Task ExecuteMoreInfoCommand()
        {
            try
            {
                CanExecute = false;
                TimeRecordMoreInfoView timeRecordMoreInfoPage = new TimeRecordMoreInfoView();
                await Navigation.PushAsync(timeRecordMoreInfoPage);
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

        private void TimeRecordMoreInfoPageEvent_Backed(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Acts only when RateStatus says the prompt is due. On Android it asks first with an
        /// alert; other platforms launch the rating dialog directly. Displayed() is recorded
        /// whether or not the user agreed.
        /// </summary>
        private async Task CalculateRate()
        {
            RateStatus rateStatus = RateStatus.Instance;
            if (rateStatus.MustBeDisplayed)
            {
                bool rate = true;
                if (Device.RuntimePlatform == Device.Android)
                {
                    rate = await Application.Current.MainPage.DisplayAlert(AppResources.Alert_Informative, AppResources.Rate_Description, AppResources.Rate_OfCourse, AppResources.Rate_NotNow);
                }
                if (rate)
                {
                    DependencyService.Get<IRateApp>().LaunchRateDialog();
                }
                rateStatus.Displayed();
            }
        }

        /// <summary>
        /// Only raises the stop flag. The running timer notices it on its next tick, up to
        /// SECONDS_REFRESH later, and ends then.
        /// </summary>
        private async Task ExecuteOnDisappearingCommand()
        {
            endTimer = true;
        }

        #endregion

        /// <summary>
        /// Returns true at once when the user's time records need no location. Otherwise it checks
        /// LocationWhenInUse. If that is missing, it explains, requests it, and on a second refusal
        /// offers the settings page and returns false. Exceptions propagate to the caller.
        /// </summary>
        private async Task<bool> CheckLocationPermissions()
        {
            try
            {
                if (!SessionData.LoggedUser.RequestLocationOnTimeRecord)
                {
                    return true;
                }
                else
                {
                    var status = await Permissions.CheckStatusAsync<Permissions.LocationWhenInUse>();
                    if (status != PermissionStatus.Granted)
                    {
                        await messagingService.ShowInfoAsync("Al tener activo en tu usuario el fichaje con GPS deberías permitir acceder a la localización del terminal. Si no se habilita, no se podrá realizar el fichaje.");

                        status = await Permissions.RequestAsync<Permissions.LocationWhenInUse>();

                        // here verifies again if the permission is unabled, if not, show a message to allow user go directly to settings, 
                        // in case user wants to enable it or wants to cancel.
                        if (status != PermissionStatus.Granted)
                        {
                            if (await UserDialogs.Instance.ConfirmAsync("Tienes fichajes con localización GPS y no has dado permisos para usar el posicionamiento GPS por lo que el fichaje no se realizará.", "Permisos", "Cambiar permisos", AppResources.Cancel))
                            {
                                AppInfo.ShowSettingsUI();
                            }
                            // False whether or not the user opened settings, so the action is
                            // cancelled and must be retried once the permission is granted.
                            return false;
                        }
                        else
                        {
                            return true;
                        }
                    }
                    else
                    {
                        return true;
                    }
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
        }

        /// <summary>
        /// Tries a medium-accuracy fix with a 10-second timeout. Any result means true; a null
        /// result or any exception, including unsupported, disabled or denied location, means
        /// false.
        /// </summary>
        private async Task<bool> IsGeolocationEnabled()
        {
            try
            {
                GeolocationRequest request = new GeolocationRequest(GeolocationAccuracy.Medium, TimeSpan.FromSeconds(10));

                var cancellationTokenSource = new CancellationTokenSource();

                var result = await Geolocation.GetLocationAsync(request, cancellationTokenSource.Token);

                if (result != null)
                {
                    return true;
                }
                return false;
            }
            // Catch features not supported on device
            catch (FeatureNotSupportedException)
            {
                return false;
            }
            // Catch if GPS is turned of 
            catch (FeatureNotEnabledException)
            {
                return false;
            }
            // Catch permissions or other exceptions
            catch (PermissionException)
            {
                return false;
            }
            // Catch other exceptions if thrown
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Device.StartTimer repeats while the callback returns true. On the stop flag the callback
        /// clears timerRunning and returns false, which ends the timer and lets a later call start
        /// a new one. Each tick repaints the status labels and the hourly work leave time.
        /// </summary>
        private void RunRefreshTimer()
        {
            TimeSpan span = TimeSpan.FromSeconds(SECONDS_REFRESH);
            if (!timerRunning)
            {
                timerRunning = true;
                Device.StartTimer(span, () =>
                {
                    if (endTimer)
                    {
                        timerRunning = false;
                        return false;
                    }
                    ShowStatus();
                    ShowTimeInWorkleave();
                    return true;
                });
            }
        }

        /// <summary>
        /// Same status labels as ShowStatus, without its null guard, followed by the button flags.
        /// </summary>
        private void LoadStatus()
        {
            LabelLastStatusText = userStatus.User.WorkdayStatus.ToFriendlyString();

            switch (userStatus.User.WorkdayStatus)
            {
                case EWorkDayStatus.NotWorking:
                    ShowInfoNotWorking();
                    break;
                case EWorkDayStatus.Working:
                    ShowInfoWorking();
                    break;
                case EWorkDayStatus.Paused:
                    ShowInfoPaused();
                    break;
                default:
                    break;
            }
            InitializeButtons();
        }

        /// <summary>
        /// Shows placeholder text in the elapsed-time label, then fetches the status. A null answer
        /// keeps the old status and screen. Otherwise the field is replaced and the screen rebuilt;
        /// the local variable shadows the field, hence this.userStatus.
        /// </summary>
        private async Task LoadWordayStatus()
        {
            try
            {
                // The placeholder stays until a repaint rewrites the label, which the next timer
                // tick does for the Working and Paused states.
                LabelTimeInStatusText = "Calculando...";
                GetUserStatusForTimeRecordsDTO userStatus = await timeRecordsBL.GetUserStatusForTimeRecords(SessionData.LoggedUser.Id);
                if (userStatus != null)
                {
                    this.userStatus = userStatus;
                    InitializeScreen();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Replaces only the holiday and work leave part of userStatus, which must already be
        /// loaded, and rebuilds the screen. Errors propagate to the caller.
        /// </summary>
        private async Task UpdateHolidayWorkleave()
        {
            try
            {
                userStatus.HolidayOrWorkLeaveActive = await workLeavesRequestBL.GetHolidayAndWorkLeaveActiveAsync();
                InitializeScreen();
            }
            catch (RentariaException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Called on every timer tick. When an hourly work leave has passed its end time, a freshly
        /// constructed active DTO replaces it and the screen is rebuilt. Until then the description
        /// shows the time since it started; for example, a 09:00–11:00 leave read at 10:15 shows
        /// 1:15. All-day leaves and holidays are left alone.
        /// </summary>
        private void ShowTimeInWorkleave()
        {
            if (userStatus != null && userStatus.HolidayOrWorkLeaveActive != null && userStatus.HolidayOrWorkLeaveActive.WorkLeaveRequest != null)
            {
                if (userStatus.HolidayOrWorkLeaveActive.WorkLeaveRequest.IsPerHours)
                {
                    if (DateTime.Now > userStatus.HolidayOrWorkLeaveActive.WorkLeaveRequest.ToDateInDateTime)
                    {
                        userStatus.HolidayOrWorkLeaveActive = new GetHolidayAndWorkLeaveActiveDTO();
                        InitializeScreen();
                    }
                    else
                    {
                        TimeSpan dif = DateTime.Now - userStatus.HolidayOrWorkLeaveActive.WorkLeaveRequest.FromDateInDateTime;
                        HolidayOrWorkleaveDescription = DateUtils.ToReadableString(dif, false);
                    }
                }
            }
        }

        /// <summary>
        /// Only opens the note panel and focuses its entry. The early end is sent by the accept
        /// note command.
        /// </summary>
        private async Task ExecuteEndWorkleaveCommand()
        {
            try
            {
                CanExecute = false;
                StackEntryNoteIsVisible = true;
                NoteFocus?.Invoke();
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
        /// For a holiday it loads the full request by id and the user's summary for that request's
        /// year, then opens the holiday page. For a work leave it renews its update subscription,
        /// removing any earlier one so one handler remains, and opens the work leave page with the
        /// active request.
        /// </summary>
        private async Task ExecuteManageHolidayOrWorkleaveCommand()
        {
            try
            {
                CanExecute = false;
                using (UserDialogs.Instance.Loading(AppResources.Loading))
                {
                    if (userStatus.HolidayOrWorkLeaveActive.HolidayRequest != null)
                    {
                        // The active-status entry carries only an id; the page needs the full
                        // request and its year.
                        GetHolidaysRequestDTO holiday = await holidaysRequestBL.GetHolidaysRequestsByIdAsync(userStatus.HolidayOrWorkLeaveActive.HolidayRequest.HolidaysRequestId);

                        var holidaysSummary = await holidaysRequestBL.GetHolidaysRequestSummaryByUserYear(SessionData.LoggedUser.Id, holiday.Year);
                        HolidaysRequestView view = new HolidaysRequestView(holiday, holidaysSummary);
                        await Navigation.PushAsync(view);
                    }
                    else
                    {
                        MessagingCenter.Unsubscribe<WorkLeavesRequestViewModel>(this, "TimeRecordPanel_UpdateWorkLeavesRequest");
                        MessagingCenter.Subscribe<WorkLeavesRequestViewModel>(this, "TimeRecordPanel_UpdateWorkLeavesRequest", async (obj) => {
                            await UpdateHolidayWorkleave();
                        });
                        WorkLeavesRequestView view = new WorkLeavesRequestView(userStatus.HolidayOrWorkLeaveActive.WorkLeaveRequest);
                        await Navigation.PushAsync(view);
                    }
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

        /// <summary>
        /// Closes the note panel and discards the typed note; the work leave stays active.
        /// </summary>
        private async Task ExecuteCancelNoteWorkleaveCommand()
        {
            try
            {
                CanExecute = false;
                StackEntryNoteIsVisible = false;
                EntryWorkleaveNoteText = "";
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
        /// Hides the note panel, then sends an update of the active work leave. The update keeps
        /// its id, name, leave type and start, sets the end to the current time and adds the typed
        /// note. It then refreshes the card. The note is cleared only after success, so a failed
        /// update leaves the text for another attempt.
        /// </summary>
        private async Task ExecuteAcceptNoteWorkleaveCommand()
        {
            try
            {

                CanExecute = false;
                StackEntryNoteIsVisible = false;
                using (UserDialogs.Instance.Loading(AppResources.Loading))
                {
                    WorkLeaveRequest workLeaveRequest = new WorkLeaveRequest
                    {
                        Description = "",
                        Id = userStatus.HolidayOrWorkLeaveActive.WorkLeaveRequest.Id,
                        FromUtcDate = userStatus.HolidayOrWorkLeaveActive.WorkLeaveRequest.FromDateInDateTime,
                        ToUtcDate = DateTime.Now,
                        JustificationSubmitted = false,
                        Name = userStatus.HolidayOrWorkLeaveActive.WorkLeaveRequest.Name,
                        Status = EWorkLeaveRequestStatus.WorkLeaveRequest,
                        WorkLeaveId = userStatus.HolidayOrWorkLeaveActive.WorkLeaveRequest.WorkLeaveId,
                        Note=EntryWorkleaveNoteText,
                        NoteType=EWorkLeaveRequestNoteType.WorkLeaveNoteUpdated
                    };
                    await workLeavesRequestBL.WorkLeaveRequestUpdate(workLeaveRequest);
                    
                    // Refetches the active holiday or work leave so the card reflects the
                    // shortened leave.
                    await UpdateHolidayWorkleave();
                    EntryWorkleaveNoteText = "";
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

    }
}
