/*
 * Pin-mode page where one user, passed in, starts, pauses, resumes or ends their workday, then
 * hands the app back to a new PinPage. The constructor fills the header and action buttons from
 * the user's WorkdayStatus right away, then loads the licence and, on premium plans, the default
 * project in the background. Each action either registers at once or, when the user must supply a
 * photo, opens a camera page and stores the pending action in _actionToExecute, which the
 * photo-taken handler switches on. Pause goes through a reused PauseOptionsPage whose Reason and
 * ExtraInformation are read when the pause is registered.
 */
using RalleLia.BL;
using RalleLia.Helpers.DateTimeHelper;
using RalleLia.ChronosApi.Models;
using RalleLia.Models;
using RalleLia.Models.Enums;
using RalleLia.Pages.MyCustomers;
using RalleLia.Pages.Projects;
using RalleLia.Resources;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace RalleLia.Pages.PinMode {
    public partial class PinClockInPage : ContentPage {
        GlobalVariables _gv;
        /// <summary>
        /// Created on the first pause click and then reused, so ReasonSelected is subscribed only
        /// once and repeated clicks do not stack handlers.
        /// </summary>
        PauseOptionsPage _pauseOptionsPage;
        RalleLia.ChronosApi.Models.User _user;
        /// <summary>
        /// Replaced on every capture; the photo handler and CloseCapturePhoto act on whichever
        /// instance this field holds at that moment.
        /// </summary>
        CameraCapturePage _cameraCapturePage;

        /// <summary>
        /// Written just after the camera page is opened; the photo-taken handler reads it to pick
        /// which register method receives the bytes.
        /// </summary>
        EActionToExecute _actionToExecute;
        /// <summary>
        /// Stays null without a licence, on non-premium plans or when no default project exists;
        /// Handle_ProjectTimeClicked uses null to choose customer selection over the project
        /// options page.
        /// </summary>
        ChronosApi.Models.MyProjects.GetUserDefaultProjectDTO _defaultProject;

        private enum EActionToExecute {
            Start,
            Pause,
            Resume,
            End
        }

        /// <summary>
        /// Builds no UI and leaves _user and _gv unset.
        /// </summary>
        public PinClockInPage() {
        }

        public PinClockInPage(RalleLia.ChronosApi.Models.User user) {
            InitializeComponent();

            _gv = GlobalVariables.Instance;

            _user = user;

            // Runs before the licence load below, so when no licence is cached yet
            // InitializeButtons leaves StackProject's visibility unchanged until
            // LoadProjectInformationAsync sets it for premium plans.
            InitializeScreen();

            // Started on a pool thread and not awaited, so the constructor returns at once;
            // control updates inside the load are marshalled back to the main thread.
            Task.Run(async () => {
                await LoadProjectInformationAsync();
            });
        }

        async Task LoadProjectInformationAsync() {
            //Licence
            if (_gv.Licence == null) {
                // Stored on the shared GlobalVariables instance, so later loads and
                // InitializeButtons reuse it without fetching again.
                _gv.Licence = await _gv.GetLicenceBL().GetLicenceAsync();
            }

            // With no licence or a non-premium plan nothing below runs: _defaultProject and the
            // labels keep their previous values.
            if (_gv.Licence != null && _gv.Licence.ProductPlan == ChronosApi.Models.EProductPlans.CHRONOS_PREMIUM) {
                _defaultProject = await _gv.GetMyProjectsBL().GetUserDefaultProjectForSupplantedUserAsync(_user.Id);

                Device.BeginInvokeOnMainThread(async () => {
                    // The project panel shows only while Working, the same rule InitializeButtons
                    // applies.
                    ChangeButtonStatus(StackProject, _user.WorkdayStatus == ChronosApi.Models.EWorkDayStatus.Working);

                    if (_defaultProject == null) {
                        LabelCustomerStatus.Text = AppResources.TimeRecordPanel_NoProjectAssigned;
                        LabelProjectStatus.Text = "";
                    }
                    else {
                        // The customer is reached through the project's MyCustomerId, so these two
                        // lookups must run in this order.
                        var _project = await _gv.GetMyProjectsBL().GetByIdAsync(_defaultProject.ProjectId);
                        var _customer = await _gv.GetMyCustomersBL().GetByIdAsync(_project.MyCustomerId);

                        LabelCustomerStatus.Text = _customer.Name ?? "";
                        // Text is the project name, " - ", then the task type's friendly string;
                        // for task type Other with description "Setup" it gains " (Setup)" below.
                        LabelProjectStatus.Text = _defaultProject.ProjectName + " - " + ChronosApi.Models.MyProjects.ETaskTypeTypeExtension.ToFriendlyString(_defaultProject.TaskType);

                        if (_defaultProject.TaskType == ChronosApi.Models.MyProjects.ETaskType.Other && !string.IsNullOrEmpty(_defaultProject.TaskDescription)) {
                            LabelProjectStatus.Text += " (" + _defaultProject.TaskDescription + ")";
                        }
                    }
                });
            }
        }

        void Handle_ProjectTimeClicked(object sender, EventArgs e) {

            // Each click attaches a handler to a fresh page; both pages' events reload the project
            // info so the labels follow the user's choice.
            if (_defaultProject == null) {
                var _myCustomersSelectPage = new MyCustomersSelectPage(_user);
                _myCustomersSelectPage.CustomerSelectedEvent += MyCustomersSelectPage_CustomerSelectedEvent;
                Navigation.PushAsync(_myCustomersSelectPage);
            }
            else {
                var _projectsInitialOptionsPage = new ProjectsInitialOptionsPage(_defaultProject, _user);
                _projectsInitialOptionsPage.ProjectChangedEvent += ProjectsInitialOptionsPage_ProjectChangedEvent;
                Navigation.PushAsync(_projectsInitialOptionsPage);
            }
        }

        /// <summary>
        /// Reloads the licence only if none is cached, then re-reads the default project.
        /// </summary>
        private async void MyCustomersSelectPage_CustomerSelectedEvent(object sender, EventArgs e) {
            await LoadProjectInformationAsync();
        }

        private async void ProjectsInitialOptionsPage_ProjectChangedEvent(object sender, EventArgs e) {
            await LoadProjectInformationAsync();
        }


        void ShowInfoNotWorking() {
            LabelTimeInStatus.IsVisible = false;
        }

        void ShowInfoWorking() {
            LabelTimeInStatus.IsVisible = true;

            // Missing dates stay MinValue so they never win the comparison; the later of last
            // start and last end is the reference. Example: start 08:00, no end, now 10:30 gives a
            // 2h30m span; with neither date the label is hidden.
            DateTime _startDate = DateTime.MinValue, _endDate = DateTime.MinValue, _workingDate;

            if (_user.LastStartWorkdayDateLocal.HasValue) {
                _startDate = _user.LastStartWorkdayDateLocal.Value;
            }

            if (_user.LastEndWorkdayDateLocal.HasValue) {
                _endDate = _user.LastEndWorkdayDateLocal.Value;
            }

            if (_startDate > _endDate) {
                _workingDate = _startDate;
            }
            else {
                _workingDate = _endDate;
            }

            if (_workingDate > DateTime.MinValue) {
                TimeSpan _timeSpan = DateTime.Now - _workingDate;
                LabelTimeInStatus.Text = DateUtils.ToReadableString(_timeSpan, false);
            }
            else {
                LabelTimeInStatus.IsVisible = false;
            }
        }

        void ShowInfoPaused() {

        }

        void ShowStatus() {
            Device.BeginInvokeOnMainThread(() => {
                if (_user != null) {

                    // Any status outside the three cases sets only this text.
                    LabelLastStatus.Text = _user.WorkdayStatus.ToFriendlyString();

                    switch (_user.WorkdayStatus) {
                        case ChronosApi.Models.EWorkDayStatus.NotWorking:
                            ShowInfoNotWorking();
                            break;
                        case ChronosApi.Models.EWorkDayStatus.Working:
                            ShowInfoWorking();
                            break;
                        case ChronosApi.Models.EWorkDayStatus.Paused:
                            ShowInfoPaused();
                            break;
                    }
                }
            });
        }

        /// <summary>
        /// Every view passed must be a StackLayout at run time or the cast throws; the visibility
        /// change is queued on the main thread, so it applies after the caller returns.
        /// </summary>
        void ChangeButtonStatus(View view, bool enabled) {
            Device.BeginInvokeOnMainThread(() => {
                if (enabled) {
                    ((StackLayout)view).IsVisible = true;
                }
                else {
                    ((StackLayout)view).IsVisible = false;
                }
            });
        }

        void InitializeButtons() {
            // Start shows only when NotWorking, pause and end only when Working, resume only when
            // Paused.
            ChangeButtonStatus(BtnStartWorkday, _user.WorkdayStatus == ChronosApi.Models.EWorkDayStatus.NotWorking);
            ChangeButtonStatus(BtnPauseWorkday, _user.WorkdayStatus == ChronosApi.Models.EWorkDayStatus.Working);
            ChangeButtonStatus(BtnResumeWorkday, _user.WorkdayStatus == ChronosApi.Models.EWorkDayStatus.Paused);
            ChangeButtonStatus(BtnEndWorkday, _user.WorkdayStatus == ChronosApi.Models.EWorkDayStatus.Working);

            // Without a cached licence StackProject is left as it is.
            if (_gv.Licence != null) {
                if (_gv.Licence.ProductPlan == ChronosApi.Models.EProductPlans.CHRONOS_PREMIUM) {
                    ChangeButtonStatus(StackProject, _user.WorkdayStatus == ChronosApi.Models.EWorkDayStatus.Working);
                }
                else {
                    ChangeButtonStatus(StackProject, false);
                }
            }
        }

        void InitializeScreen() {
            // Reads through Replicated and PhotoInfo with no null checks, so both must be set on
            // the user.
            UserPhoto.Photo = _user.Replicated.PhotoInfo.UrlLowResPhoto;
            HeaderTitle.Text = _user.Name;

            InitializeButtons();
            ShowStatus();
        }

        /// <summary>
        /// Replaces the app's main page instead of popping, discarding this page and its navigation
        /// stack; Parent.Parent must be the App.
        /// </summary>
        void ReturnToPinPage() {
            //SI ESTAMOS EN MODO PIN, VOLVEMOS AL PIN DE FINALIZACIÓN
            ((App)Parent.Parent).MainPage = new PinPage();
        }

        /// <summary>
        /// On success the app leaves for PinPage; the finally block still resets the indicator and
        /// button. A requested-holiday overlap gets its own localized message, other errors show
        /// the exception text.
        /// </summary>
        async void StartWorkday(byte[] photoData = null) {
            try {
                BtnStartWorkday.IsEnabled = false;
                Indicator.IsRunning = true;

                await _gv.GetTimeRecordBL().RegisterStartWorkdayAsync(_user.Id, photoData);
                ReturnToPinPage();
            }
            catch (RalleLia.Exceptions.NewWorkdayOverlapsWithaRequestedHolidayException) {
                await DisplayAlert(AppResources.Alert_Warning, AppResources.TimeRecordPanel_NewWorkdayOverlapsWithaRequestedHolidayException, AppResources.Ok);
            }
            catch (Exception ex) {
                await DisplayAlert(AppResources.Alert_Warning, ex.Message, AppResources.Ok);
            }
            finally {
                Indicator.IsRunning = false;
                BtnStartWorkday.IsEnabled = true;
            }
        }

        async void Handle_StartWorkdayClicked(object sender, System.EventArgs e) {
            if (_user.RequestPhotoOnTimeRecord) {
                // Opens the camera and records the action; StartWorkday runs later from the photo
                // handler.
                LauchCapturePhoto();
                _actionToExecute = EActionToExecute.Start;
            }
            else {
                StartWorkday(null);
            }
        }

        async void Handle_PauseWorkdayClicked(object sender, System.EventArgs e) {
            try {
                BtnPauseWorkday.IsEnabled = false;

                if (_pauseOptionsPage == null) {
                    _pauseOptionsPage = new PauseOptionsPage();
                    _pauseOptionsPage.ReasonSelected += HandleReasonSelected;
                }

                // Cleared on each open so the note from a previous pause does not carry over.
                _pauseOptionsPage.ExtraInformation = "";
                await Navigation.PushAsync(_pauseOptionsPage);

                // Re-enabled once the push completes, not when a reason is chosen.
                BtnPauseWorkday.IsEnabled = true;
            }
            catch (Exception) {
            }
        }

        /// <summary>
        /// Unlike StartWorkday there is no finally, so the indicator and button are reset in both
        /// branches before navigating away or alerting.
        /// </summary>
        async void ResumeWorkday(byte[] photoData = null) {
            try {
                BtnResumeWorkday.IsEnabled = false;
                Indicator.IsRunning = true;

                await _gv.GetTimeRecordBL().RegisterResumeWorkdayAsync(_user.Id, photoData);

                Indicator.IsRunning = false;
                BtnResumeWorkday.IsEnabled = true;

                ReturnToPinPage();
            }
            catch (Exception ex) {
                Indicator.IsRunning = false;
                BtnResumeWorkday.IsEnabled = true;
                await DisplayAlert(AppResources.Alert_Warning, ex.Message, AppResources.Ok);
            }
        }

        async void Handle_ResumeWorkdayClicked(object sender, System.EventArgs e) {
            if (_user.RequestPhotoOnTimeRecord) {
                LauchCapturePhoto();
                _actionToExecute = EActionToExecute.Resume;
            }
            else {
                ResumeWorkday(null);
            }
        }

        async void EndWorkday(byte[] photoData = null) {
            try {
                BtnEndWorkday.IsEnabled = false;
                Indicator.IsRunning = true;

                await _gv.GetTimeRecordBL().RegisterEndWorkdayAsync(_user.Id, photoData);

                Indicator.IsRunning = false;
                BtnEndWorkday.IsEnabled = true;

                ReturnToPinPage();
            }
            catch (Exception ex) {
                Indicator.IsRunning = false;
                BtnEndWorkday.IsEnabled = true;
                await DisplayAlert(AppResources.Alert_Warning, ex.Message, AppResources.Ok);
            }
        }

        async void Handle_EndWorkdayClicked(object sender, System.EventArgs e) {
            if (_user.RequestPhotoOnTimeRecord) {
                LauchCapturePhoto();
                _actionToExecute = EActionToExecute.End;
            }
            else {
                EndWorkday(null);
            }
        }

        async void PauseWorkday(byte[] photoData = null) {
            try {
                // Pops the pause options page, still on the stack when ReasonSelected fires,
                // before registering the pause.
                await Navigation.PopAsync();
                Indicator.IsRunning = true;
                // Reason and ExtraInformation come from the reused options page as the user left
                // it.
                await _gv.GetTimeRecordBL().RegisterPauseWorkdayAsync(_user.Id, _pauseOptionsPage.Reason, _pauseOptionsPage.ExtraInformation, photoData);

                Indicator.IsRunning = false;
                ReturnToPinPage();
            }
            catch (Exception ex) {
                Indicator.IsRunning = false;
                await DisplayAlert(AppResources.Alert_Warning, ex.Message, AppResources.Ok);
            }
        }

        async void HandleReasonSelected(object sender, EventArgs e) {
            if (_user.RequestPhotoOnTimeRecord) {
                LauchCapturePhoto();
                _actionToExecute = EActionToExecute.Pause;
            }
            else {
                PauseWorkday(null);
            }
        }

        async void Return_Clicked(object sender, System.EventArgs e) {
            ReturnToPinPage();
        }

        async void CloseCapturePhoto() {
            // The handler is detached before the camera is released, so this instance cannot call
            // back into the page again; the modal pop is not awaited.
            _cameraCapturePage.PhotoTakenEvent -= _cameraCapturePage_PhotoTakenEvent;
            _cameraCapturePage.ReleaseCamera();
            Navigation.PopModalAsync();
        }

        async void LauchCapturePhoto() {
            if (_user.RequestLocationOnTimeRecord) {
                // The location lookup is started without awaiting and its result is not used here.
                LocationUtils.GetLocationInformationAsync(false);
            }
            _cameraCapturePage = new CameraCapturePage();
            _cameraCapturePage.PhotoTakenEvent += _cameraCapturePage_PhotoTakenEvent;
            Navigation.PushModalAsync(_cameraCapturePage);
            // Capture is requested right after the modal push, which is not awaited.
            _cameraCapturePage.CapturePhoto();
        }

        void _cameraCapturePage_PhotoTakenEvent(object sender, EventArgs e) {
            // The photo is taken from the page before CloseCapturePhoto releases the camera and
            // detaches the handler.
            byte[] _bytes = _cameraCapturePage.Photo;
            CloseCapturePhoto();

            switch (_actionToExecute) {
                case EActionToExecute.Start:
                    StartWorkday(_bytes);
                    break;
                case EActionToExecute.Pause:
                    PauseWorkday(_bytes);
                    break;
                case EActionToExecute.Resume:
                    ResumeWorkday(_bytes);
                    break;
                case EActionToExecute.End:
                    EndWorkday(_bytes);
                    break;
            }
        }

        protected override void OnAppearing() {
            base.OnAppearing();
            // Logs a screen view under the "pinmode" group each time the page appears.
            GlobalVariables.Instance.FirebaseAnalytics.LogScreenView("PinClockInPage", "pinmode");
        }
    }
}
