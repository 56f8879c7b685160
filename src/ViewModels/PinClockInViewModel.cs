/*
 * Drives the clock screen for a user who has just entered a PIN on a shared device. LoadData
 * fetches the user's status into userStatus. It then shows either an ongoing holiday or work-leave
 * panel, or the start, pause, resume and end buttons that fit the user's WorkdayStatus. Each
 * command runs through Execute, which blocks repeat taps, shows a loading dialog and turns
 * exceptions into messages. Clock actions may first open a camera page, and pause first opens a
 * pause-options page. Those pages report back through MessagingCenter subscriptions held by this
 * instance. After a registration succeeds, ReturnToPinView swaps the app's main page back to
 * PinView. User must be set and LoadData must have run before the project and work-leave commands,
 * because they read userStatus.
 */
using RalleLia.BL;
using RalleLia.Exceptions;
using RalleLia.Helpers;
using RalleLia.Helpers.DateTimeHelper;
using RalleLia.MessageService;
using RalleLia.Models;
using RalleLia.Models.DTOs;
using RalleLia.Models.Enums;
using RalleLia.Resources;
using RalleLia.Views;
using Acr.UserDialogs;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace RalleLia.ViewModels
{
    /// <summary>
    /// Clock in, pause, resume and clock out of the user identified by PIN on the shared device.
    /// </summary>
    public class PinClockInViewModel : BaseViewModel
    {
        #region Services
        /// <summary>
        /// The constructor defaults these services to null. A caller must pass real instances, or
        /// every command that uses them fails inside Execute.
        /// </summary>
        private readonly MessagingService messagingService;
        private readonly TimeRecordsBL timeRecordsBL;
        private readonly WorkLeavesRequestBL workLeavesRequestBL;
        #endregion

        /// <summary>
        /// Holds the last status from LoadData. ExecuteProjectCommand,
        /// ExecuteAcceptNoteWorkleaveCommand and ShowStatus read it.
        /// </summary>
        private GetUserStatusForTimeRecordsDTO userStatus;

        #region Properties
        public INavigation Navigation { get; set; }
        /// <summary>
        /// Identifies the person clocking in. LoadData replaces it with the fresher user in the
        /// fetched status when there is one.
        /// </summary>
        public User User { get; set; }
        /// <summary>
        /// The page sets this callback so the view model can move focus to the work-leave note
        /// entry.
        /// </summary>
        public Action NoteFocus { get; set; }

        private bool canExecute = true;
        /// <summary>
        /// Set to false while an Execute action runs, so bound buttons cannot start a second
        /// action.
        /// </summary>
        public bool CanExecute { get => canExecute; set => SetProperty(ref canExecute, value); }

        private bool btnStartWorkdayIsVisible;
        public bool BtnStartWorkdayIsVisible { get => btnStartWorkdayIsVisible; set => SetProperty(ref btnStartWorkdayIsVisible, value); }
        private bool btnPauseWorkdayIsVisible;
        public bool BtnPauseWorkdayIsVisible { get => btnPauseWorkdayIsVisible; set => SetProperty(ref btnPauseWorkdayIsVisible, value); }
        private bool btnResumeWorkdayIsVisible;
        public bool BtnResumeWorkdayIsVisible { get => btnResumeWorkdayIsVisible; set => SetProperty(ref btnResumeWorkdayIsVisible, value); }
        private bool btnEndWorkdayIsVisible;
        public bool BtnEndWorkdayIsVisible { get => btnEndWorkdayIsVisible; set => SetProperty(ref btnEndWorkdayIsVisible, value); }
        private bool projectIsVisible;
        public bool ProjectIsVisible { get => projectIsVisible; set => SetProperty(ref projectIsVisible, value); }
        private string headerTitleText;
        public string HeaderTitleText { get => headerTitleText; set => SetProperty(ref headerTitleText, value); }
        private string userPhotoPhoto;
        public string UserPhotoPhoto { get => userPhotoPhoto; set => SetProperty(ref userPhotoPhoto, value); }
        private string labelCustomerStatusText;
        public string LabelCustomerStatusText { get => labelCustomerStatusText; set => SetProperty(ref labelCustomerStatusText, value); }
        private string labelProjectStatusText;
        public string LabelProjectStatusText { get => labelProjectStatusText; set => SetProperty(ref labelProjectStatusText, value); }
        private string labelLastStatusText;
        public string LabelLastStatusText { get => labelLastStatusText; set => SetProperty(ref labelLastStatusText, value); }
        private string labelTimeInStatusText;
        public string LabelTimeInStatusText { get => labelTimeInStatusText; set => SetProperty(ref labelTimeInStatusText, value); }
        private bool labelTimeInStatusIsVisible;
        public bool LabelTimeInStatusIsVisible { get => labelTimeInStatusIsVisible; set => SetProperty(ref labelTimeInStatusIsVisible, value); }
        private bool stackTimerRecordPanelIsVisible;
        public bool StackTimerRecordPanelIsVisible { get => stackTimerRecordPanelIsVisible; set => SetProperty(ref stackTimerRecordPanelIsVisible, value); }
        private bool stackHolydaysAndWorkLeavesIsVisible;
        public bool StackHolydaysAndWorkLeavesIsVisible { get => stackHolydaysAndWorkLeavesIsVisible; set => SetProperty(ref stackHolydaysAndWorkLeavesIsVisible, value); }
        private string holidayOrWorkleaveText;
        public string HolidayOrWorkleaveText { get => holidayOrWorkleaveText; set => SetProperty(ref holidayOrWorkleaveText, value); }
        private string holidayOrWorkleaveDescription;
        public string HolidayOrWorkleaveDescription { get => holidayOrWorkleaveDescription; set => SetProperty(ref holidayOrWorkleaveDescription, value); }
        private bool endWorkleaveButtonIsVisible;
        public bool EndWorkleaveButtonIsVisible { get => endWorkleaveButtonIsVisible; set => SetProperty(ref endWorkleaveButtonIsVisible, value); }
        private bool stackEntryNoteIsVisible;
        public bool StackEntryNoteIsVisible { get => stackEntryNoteIsVisible; set => SetProperty(ref stackEntryNoteIsVisible, value); }
        private string entryWorkleaveNoteText;
        public string EntryWorkleaveNoteText { get => entryWorkleaveNoteText; set => SetProperty(ref entryWorkleaveNoteText, value); }
        #endregion

        #region Commands
        public Command OnAppearingCommand { get; }
        public Command OnDisappearingCommand { get; }
        public Command StartWorkdayCommand { get; }
        public Command PauseWorkdayCommand { get; }
        public Command ResumeWorkdayCommand { get; }
        public Command EndWorkdayCommand { get; }
        public Command ProjectCommand { get; }
        public Command ReturnCommand { get; }
        public Command EndWorkleaveCommand { get; }
        public Command CancelNoteWorkleaveCommand { get; }
        public Command AcceptNoteWorkleaveCommand { get; }
        #endregion

        public PinClockInViewModel(MessagingService _messagingService = null, TimeRecordsBL _timeRecordsBL = null, WorkLeavesRequestBL _workLeavesRequestBL = null)
        {
            this.messagingService = _messagingService;
            this.timeRecordsBL = _timeRecordsBL;
            this.workLeavesRequestBL = _workLeavesRequestBL;

            // Opening the page loads the status. The start, resume and end commands go straight
            // into Register with their own call to timeRecordsBL.
            OnAppearingCommand = new Command(async () => await Execute(LoadData));
            OnDisappearingCommand = new Command(() => { });
            StartWorkdayCommand = new Command(async () => await Execute(() => Register(photo => timeRecordsBL.RegisterStartWorkdayAsync(User, photo))));
            PauseWorkdayCommand = new Command(async () => await Execute(ExecutePauseWorkdayCommand));
            ResumeWorkdayCommand = new Command(async () => await Execute(() => Register(photo => timeRecordsBL.RegisterResumeWorkdayAsync(User, photo))));
            EndWorkdayCommand = new Command(async () => await Execute(() => Register(photo => timeRecordsBL.RegisterEndWorkdayAsync(User, photo))));
            ProjectCommand = new Command(async () => await Execute(ExecuteProjectCommand));
            ReturnCommand = new Command(() => ReturnToPinView());
            // Ending a work leave takes two steps. This shows the note entry, and
            // AcceptNoteWorkleaveCommand does the update.
            EndWorkleaveCommand = new Command(() => { StackEntryNoteIsVisible = true; NoteFocus?.Invoke(); });
            // Cancelling hides the entry and throws away any text typed so far.
            CancelNoteWorkleaveCommand = new Command(() => { StackEntryNoteIsVisible = false; EntryWorkleaveNoteText = ""; });
            AcceptNoteWorkleaveCommand = new Command(async () => await Execute(ExecuteAcceptNoteWorkleaveCommand));
        }

        #region Command methods

        private async Task Execute(Func<Task> action)
        {
            try
            {
                // CanExecute is restored in finally, so a failed action still lets the buttons
                // work again.
                CanExecute = false;
                // The loading dialog is disposed, and so hidden, as soon as the action finishes or
                // throws.
                using (UserDialogs.Instance.Loading(AppResources.Loading))
                {
                    await action();
                }
            }
            catch (NewWorkdayOverlapsWithaRequestedHolidayException)
            {
                // This exception is checked before the general handlers so that it gets its own
                // warning text.
                await messagingService.ShowWarningAsync(AppResources.TimeRecordPanel_NewWorkdayOverlapsWithaRequestedHolidayException);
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

        private async Task ExecutePauseWorkdayCommand()
        {
            // Unsubscribing first keeps repeated taps from piling up several handlers, each of
            // which would register a pause.
            MessagingCenter.Unsubscribe<PauseOptionsViewModel, PauseTimeRecordStatusDTO>(this, "PinClock_UpdatePause");
            MessagingCenter.Subscribe<PauseOptionsViewModel, PauseTimeRecordStatusDTO>(this, "PinClock_UpdatePause", async (sender, pauseData) =>
            {
                // The pause-options page is closed first. The pause is then registered with the
                // reason and extra information the user picked, through Register, so a photo is
                // still taken when one is required.
                await Navigation.PopAsync();
                await Execute(() => Register(photo => timeRecordsBL.RegisterPauseWorkdayAsync(User, pauseData.Reason, pauseData.ExtraInformation, photo)));
            });
            await Navigation.PushAsync(new PauseOptionsView());
        }

        /// <summary>
        /// Registers the time record, first taking the photo that the user's settings ask for, and returns to the PIN.
        /// </summary>
        private async Task Register(Func<byte[], Task<bool>> register)
        {
            // Without a photo requirement, the record is saved with a null photo and the screen
            // goes straight back to the PIN. If register throws, ReturnToPinView is skipped and
            // the user stays on this page to see the error.
            if (!User.RequestPhotoOnTimeRecord)
            {
                await register(null);
                ReturnToPinView();
                return;
            }

            var cameraCaptureView = new CameraCaptureView();
            // Subscribing before the camera opens makes sure a fast capture is not missed.
            MessagingCenter.Subscribe<CameraCaptureView, byte[]>(this, "PinClockIn_PhotoTaken", async (sender, photo) =>
            {
                // The handler removes itself first, so a second photo message cannot register the
                // same action twice. It then frees the camera and closes the modal before saving.
                MessagingCenter.Unsubscribe<CameraCaptureView, byte[]>(this, "PinClockIn_PhotoTaken");
                cameraCaptureView.ReleaseCamera();
                await Navigation.PopModalAsync();
                // This runs as a new Execute because the outer one has already finished by the
                // time the photo arrives.
                await Execute(async () => { await register(photo); ReturnToPinView(); });
            });
            await Navigation.PushModalAsync(cameraCaptureView);
            // Capture starts only after the modal page has been pushed.
            cameraCaptureView.CapturePhoto();
        }

        private async Task ExecuteProjectCommand()
        {
            // The handler is reset on each tap. Once the project pages publish an update, the
            // status reloads.
            MessagingCenter.Unsubscribe<object>(this, "TimeRecordPanel_UpdateProject");
            MessagingCenter.Subscribe<object>(this, "TimeRecordPanel_UpdateProject", async (obj) => await Execute(LoadData));
            // With no default project, the user first picks a customer. Otherwise the project
            // options open with the current default.
            if (userStatus.DefaultProject == null)
                await Navigation.PushAsync(new MyCustomersSelectView(User));
            else
                await Navigation.PushAsync(new ProjectsInitialOptionsView(userStatus.ToDefaultProject, User));
        }

        private async Task ExecuteAcceptNoteWorkleaveCommand()
        {
            StackEntryNoteIsVisible = false;
            // The work-leave button is shown only while a per-hour work leave is active, so this
            // request is expected to be present.
            var active = userStatus.HolidayOrWorkLeaveActive.WorkLeaveRequest;
            // Sends an update that closes the active leave now. It keeps its id, name, start and
            // leave type, and attaches the typed note as an updated-note entry.
            await workLeavesRequestBL.WorkLeaveRequestUpdate(new WorkLeaveRequest
            {
                Description = "",
                Id = active.Id,
                FromUtcDate = active.FromDateInDateTime,
                ToUtcDate = DateTime.Now,
                JustificationSubmitted = false,
                Name = active.Name,
                Status = EWorkLeaveRequestStatus.WorkLeaveRequest,
                WorkLeaveId = active.WorkLeaveId,
                Note = EntryWorkleaveNoteText,
                NoteType = EWorkLeaveRequestNoteType.WorkLeaveNoteUpdated
            });
            EntryWorkleaveNoteText = "";
            // Reloading shows the clock buttons again once the leave is no longer active.
            await LoadData();
        }

        #endregion

        #region Private methods

        private async Task LoadData()
        {
            userStatus = await timeRecordsBL.GetUserStatusForTimeRecords(User.Id);
            // Falls back to the current User when the status carries none.
            User = userStatus.User ?? User;

            Title = User.Name;
            HeaderTitleText = User.Name;
            UserPhotoPhoto = User.Replicated?.PhotoInfo?.UrlLowResPhoto;

            var active = userStatus.HolidayOrWorkLeaveActive;
            // When any leave is active, the leave panel replaces the clock panel.
            StackHolydaysAndWorkLeavesIsVisible = active?.HolidayRequest != null || active?.WorkLeaveRequest != null;
            StackTimerRecordPanelIsVisible = !StackHolydaysAndWorkLeavesIsVisible;
            EndWorkleaveButtonIsVisible = false;

            // A holiday takes precedence when both a holiday and a work leave are reported.
            if (active?.HolidayRequest != null)
            {
                HolidayOrWorkleaveText = AppResources.PinClockIn_OngoingHolidays;
                HolidayOrWorkleaveDescription = AppResources.PinClockIn_HolidaysAllDay;
            }
            else if (active?.WorkLeaveRequest != null)
            {
                HolidayOrWorkleaveText = AppResources.PinClockIn_OngoingWorkLeave;
                // Only per-hour leaves show the time elapsed since they began and offer the button
                // to end them early. All-day leaves just show fixed text.
                if (active.WorkLeaveRequest.IsPerHours)
                {
                    HolidayOrWorkleaveDescription = DateUtils.ToReadableString(DateTime.Now - active.WorkLeaveRequest.FromDateInDateTime, false);
                    EndWorkleaveButtonIsVisible = true;
                }
                else
                {
                    HolidayOrWorkleaveDescription = AppResources.PinClockIn_WorkLeaveAllDay;
                }
            }
            else
            {
                // Clock buttons are set up only when no leave is active.
                ShowStatus();
            }
        }

        private void ShowStatus()
        {
            // Each status shows its own buttons: NotWorking shows start, Working shows pause and
            // end, and Paused shows resume.
            BtnStartWorkdayIsVisible = User.WorkdayStatus == EWorkDayStatus.NotWorking;
            BtnPauseWorkdayIsVisible = User.WorkdayStatus == EWorkDayStatus.Working;
            BtnResumeWorkdayIsVisible = User.WorkdayStatus == EWorkDayStatus.Paused;
            BtnEndWorkdayIsVisible = User.WorkdayStatus == EWorkDayStatus.Working;
            // Project selection needs the premium plan in SessionData.Licence and a running
            // workday. A null licence hides it.
            ProjectIsVisible = SessionData.Licence?.ProductPlan == EProductPlans.CHRONOS_PREMIUM && User.WorkdayStatus == EWorkDayStatus.Working;

            (LabelCustomerStatusText, LabelProjectStatusText) = TimeRecordPanelViewModel.ProjectStatusTexts(userStatus.DefaultProject);

            LabelLastStatusText = User.WorkdayStatus.ToFriendlyString();

            DateTime startDate = User.LastStartWorkdayDateLocal ?? DateTime.MinValue;
            DateTime endDate = User.LastEndWorkdayDateLocal ?? DateTime.MinValue;
            // Uses the later of the last start and the last end. For example, a start today at
            // 08:00 after yesterday's end at 17:00 gives 08:00. Missing dates become
            // DateTime.MinValue.
            DateTime workingDate = startDate > endDate ? startDate : endDate;
            // The elapsed time shows only while working, and only if at least one real date
            // exists.
            LabelTimeInStatusIsVisible = User.WorkdayStatus == EWorkDayStatus.Working && workingDate > DateTime.MinValue;
            if (LabelTimeInStatusIsVisible)
                LabelTimeInStatusText = DateUtils.ToReadableString(DateTime.Now - workingDate, false);
        }

        private void ReturnToPinView()
        {
            // The swap happens on the UI thread because it can be reached from MessagingCenter
            // callbacks. Replacing MainPage drops this page and its navigation stack.
            Device.BeginInvokeOnMainThread(() => Application.Current.MainPage = new PinView());
        }

        #endregion
    }
}
