/*
 * Shows the logged user's workday status (not working, working or paused) and lets them start,
 * pause, resume or end the workday, with an optional photo taken first. A repeating Device timer
 * redraws the status on every tick and, every few ticks, re-reads the user from the server so that
 * changes made elsewhere appear. Each action handler first checks for pending assisted time
 * records and opens their confirmation page instead when there are any. Otherwise the handler
 * registers the action at once, or opens the camera and stores the action in _actionToExecute so
 * the photo event can run it later. All handlers share the GlobalVariables singleton (LoggedUser,
 * Licence), and the elapsed working time shown has the day's completed pauses subtracted.
 */
using RalleLia.BL;
using RalleLia.ChronosApi.Models;
using RalleLia.Models;
using RalleLia.Models.Enums;
using RalleLia.ChronosApi.Models.MyProjects;
using RalleLia.Dependencies;
using RalleLia.Exceptions;
using RalleLia.Pages.AssistedTimeRecords;
using RalleLia.Pages.MyCustomers;
using RalleLia.Pages.Projects;
using RalleLia.Resources;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace RalleLia.Pages
{
    public partial class TimeRecordPanelPage : ContentPage
    {
        /// <summary>
        /// Holds the transition to register once the camera page reports a photo. The action
        /// handlers set it when they open the camera, and _cameraCapturePage_PhotoTakenEvent reads
        /// it to choose which register method to call.
        /// </summary>
        private enum EActionToExecute
        {
            Start, Pause, Resume, End
        }

        //Cada cuántos ciclos se refrescan los datos del servidor
        private static int NUMBER_CYCLES_REFRESH_DATA = 3;
        //Cada cuántos segundos se ejecuta el método que refresca la información en la pantalla
        private static int SECONDS_REFRESH = 10;

        /// <summary>
        /// Created on the first pause click and then reused, so its ReasonSelected handler is
        /// attached only once. PauseWorkday reads its Reason and ExtraInformation after the user
        /// picks a reason.
        /// </summary>
        private PauseOptionsPage _pauseOptionsPage;
        /// <summary>
        /// RunRefreshTimer clears this flag. The timer callback reads it at the end of each tick,
        /// so after OnDisappearing sets it, one more tick still runs before the timer stops.
        /// </summary>
        private bool _endTimer; //Esta variable indica si hay que parar el timer

        // Esta variable indica si el timer está corriendo. Se necesita porque la llamada a Device.StartTimer no es
        //sincrona y puede darse el caso que un OnAppearing ocurra cuando el endTimer se haya puesto a true y antes de terminar el task. Esta
        // variable luego se utiliza para que el StartRefreshData no ejecute el task de nuevo si ya se está ejecutando
        private bool _timerRunning;
        /// <summary>
        /// Makes the check and set of _timerRunning in RunRefreshTimer one step, so two callers
        /// arriving together cannot both start a timer.
        /// </summary>
        private readonly object _timerLock = new object();

        /// <summary>
        /// Sum of the completed pause intervals in the current workday. CalculatedPauseTime
        /// rebuilds it and ShowInfoWorking subtracts it.
        /// </summary>
        private TimeSpan totalTimeInPause;
        private GlobalVariables _gv;
        /// <summary>
        /// Counts timer ticks since the last server reload and goes back to zero after each reload.
        /// </summary>
        private int _cyclesForRefreshData;
        /// <summary>
        /// A new camera page is created on every capture. The photo handler reads the Photo from
        /// whichever page is current.
        /// </summary>
        private CameraCapturePage _cameraCapturePage;
        private EActionToExecute _actionToExecute;

        /// <summary>
        /// Set only when the licence plan is premium, and it can be null there too. When it is
        /// null, the project button opens customer selection instead of the project options.
        /// </summary>
        private GetUserDefaultProjectDTO _defaultProject;

        /// <summary>
        /// Sets up the counters and flags, then starts loading data and checking the rate prompt on
        /// pool threads. The constructor returns before either of them finishes.
        /// </summary>
        public TimeRecordPanelPage()
        {
            InitializeComponent();
            _gv = GlobalVariables.Instance;
            _cyclesForRefreshData = 0;
            _timerRunning = false;
            _endTimer = false;

            // Returns at once, because the loading work is queued with Task.Run.
            GetInitialInformation();
            Task.Run(async () =>
            {
                CalculateRate();
            });
        }

        /// <summary>
        /// Fire-and-forget wrapper. It is also called after assisted records are processed, so the
        /// whole screen reloads.
        /// </summary>
        private void GetInitialInformation()
        {
            Task.Run(async () =>
            {
                await GetInitialInformationAsync();
            });
        }

        /// <summary>
        /// Runs on a pool thread, and the UI updates reach the main thread through ShowStatus and
        /// ChangeButtonStatus. The buttons are first drawn from the cached user, then a server
        /// reload and the timer are started, and the project info loads alongside.
        /// </summary>
        private async Task GetInitialInformationAsync()
        {
            InitializeScreen();
            ReloadData();
            RunRefreshTimer();

            // Pages pushed from this one show a blank back-button title.
            NavigationPage.SetBackButtonTitle(this, " ");

            Task.Run(async () =>
            {
                await LoadProjectInformationAsync();
            });

            // Awaited before ShowStatus so that the first working time shown already has the
            // pauses subtracted.
            await CalculatedPauseTime();
            ShowStatus();
        }

        /// <summary>
        /// Loads the licence when it is not cached yet, and shows project info only on the premium
        /// plan. With no default project, the customer label gets a "no project" message and the
        /// project label is cleared. Otherwise the label reads "Name - TaskType". For example,
        /// project "Alpha" with task type Other and description "Audit" gives "Alpha - &lt;Other
        /// text&gt; (Audit)".
        /// </summary>
        private async Task LoadProjectInformationAsync()
        {
            if (_gv.Licence == null)
                _gv.Licence = await _gv.GetLicenceBL().GetLicenceAsync();

            if (_gv.Licence != null && _gv.Licence.ProductPlan == EProductPlans.CHRONOS_PREMIUM)
            {
                _defaultProject = await _gv.GetMyProjectsBL().GetUserDefaultProjectAsync();

                // Label changes must run on the main thread. The project and customer lookups are
                // awaited inside this callback, so the labels change only after both return.
                Device.BeginInvokeOnMainThread(async () =>
                {
                    // The project stack is visible only while the user is working.
                    ChangeButtonStatus(StackProject, _gv.LoggedUser.WorkdayStatus == EWorkDayStatus.Working);

                    if (_defaultProject == null)
                    {
                        LabelCustomerStatus.Text = AppResources.TimeRecordPanel_NoProjectAssigned;
                        LabelProjectStatus.Text = "";
                    }
                    else
                    {
                        var projectDto = await _gv.GetMyProjectsBL().GetByIdAsync(_defaultProject.ProjectId);
                        var customerDto = await _gv.GetMyCustomersBL().GetByIdAsync(projectDto.MyCustomerId);

                        LabelCustomerStatus.Text = (customerDto.Name ?? "");
                        LabelProjectStatus.Text = _defaultProject.ProjectName + " - " + ETaskTypeTypeExtension.ToFriendlyString(_defaultProject.TaskType);
                        if (_defaultProject.TaskType == ETaskType.Other && !string.IsNullOrEmpty(_defaultProject.TaskDescription))
                        {
                            LabelProjectStatus.Text += " (" + _defaultProject.TaskDescription + ")";
                        }
                    }
                });
            }
        }

        /// <summary>
        /// When RateStatus says the prompt is due, Android users are asked first and the dialog
        /// opens only on a yes. Other platforms open the dialog directly. Displayed() is called
        /// whatever the answer is.
        /// </summary>
        private async void CalculateRate()
        {
            RateStatus data = RateStatus.Instance;

            if (data.MustBeDisplayed)
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    bool rateAppNow = true;

                    if (Device.RuntimePlatform == Device.Android)
                    {
                        rateAppNow = await DisplayAlert(AppResources.Alert_Informative,
                        AppResources.Rate_Description,
                        AppResources.Rate_OfCourse,
                        AppResources.Rate_NotNow);
                    }

                    if (rateAppNow)
                    {
                        var rateApp = DependencyService.Get<IRateApp>();
                        rateApp.LaunchRateDialog();
                    }

                    data.Displayed();
                });
            }
        }

        /// <summary>
        /// Redraws at once and restarts the timer. If the old timer has not ticked since
        /// OnDisappearing, _timerRunning is still true, so RunRefreshTimer only clears _endTimer
        /// and the old timer keeps running.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();

            ShowStatus();
            RunRefreshTimer();
            GlobalVariables.Instance.FirebaseAnalytics.LogScreenView(nameof(TimeRecordPanelPage), "root");
        }

        /// <summary>
        /// Only sets the flag. The timer stops after its next tick, which can be up to
        /// SECONDS_REFRESH seconds later.
        /// </summary>
        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            _endTimer = true; //Paramos el timer
        }

        /// <summary>
        /// Este método ejecuta un BG thread que se encarga de ir actualizando el estado de la pantalla mientras esta esté activa.
        /// </summary>
        private void RunRefreshTimer()
        {
            // With SECONDS_REFRESH at 10, the screen redraws every 10 seconds.
            TimeSpan timerTime = TimeSpan.FromSeconds(SECONDS_REFRESH);
            // Cleared before the check, so an old timer that is still waiting to tick carries on
            // instead of stopping.
            _endTimer = false;

            lock (_timerLock)
            if (!_timerRunning)
            {
                _timerRunning = true;
                // Device.StartTimer repeats for as long as the callback returns true. With
                // NUMBER_CYCLES_REFRESH_DATA at 3, a server reload happens on ticks 3, 6, 9 and so
                // on, which is every 30 seconds.
                Device.StartTimer(timerTime, () =>
                {
                    ShowStatus();

                    _cyclesForRefreshData++;

                    if (_cyclesForRefreshData >= NUMBER_CYCLES_REFRESH_DATA)
                    {
                        ReloadData();
                        _cyclesForRefreshData = 0;
                    }

                    // Clearing _timerRunning when stopping lets the next RunRefreshTimer start a
                    // new timer.
                    _timerRunning = !_endTimer;
                    return !_endTimer;
                });
            }
        }

        /// <summary>
        /// Fetches the user on a pool thread and applies the result only when the workday status
        /// differs from the cached one. If the status is unchanged, other changed fields are not
        /// copied into LoggedUser. On a change it replaces LoggedUser, recomputes the pause total
        /// and redraws the buttons and status.
        /// </summary>
        private void ReloadData()
        {
            Task.Run(async () =>
            {
                var user = await _gv.GetUsersBL().GetByIdAsync(_gv.LoggedUser.Id, true);
                if (user != null && user.WorkdayStatus != _gv.LoggedUser.WorkdayStatus)
                {
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        _gv.LoggedUser = user;
                        await CalculatedPauseTime();

                        InitializeScreen(); //De todos modos, actualizaremos la status.
                    });
                }
            });
        }

        private void ShowInfoNotWorking()
        {
            LabelTimeInStatus.IsVisible = false;
        }

        /// <summary>
        /// Counts from the later of the last start-workday and end-workday times. If both are null,
        /// the reference stays MinValue and the label is hidden. Example: started at 08:00, no end
        /// time, 30 minutes of completed pauses, now 12:00, shows 3 h 30 min without seconds.
        /// </summary>
        private void ShowInfoWorking()
        {
            LabelTimeInStatus.IsVisible = true;

            var startTime = DateTime.MinValue;
            if (_gv.LoggedUser.LastStartWorkdayDateLocal != null)
            {
                startTime = (DateTime)_gv.LoggedUser.LastStartWorkdayDateLocal;
            }

            var pauseTime = DateTime.MinValue;
            if (_gv.LoggedUser.LastEndWorkdayDateLocal != null)
            {
                pauseTime = (DateTime)_gv.LoggedUser.LastEndWorkdayDateLocal;
            }

            var dateRef = DateTime.MinValue;
            if (startTime > pauseTime)
            {
                dateRef = startTime;
            }
            else
            {
                dateRef = pauseTime;
            }

            if (dateRef > DateTime.MinValue)
            {
                TimeSpan timeInStatus = DateTime.Now - dateRef - totalTimeInPause;
                LabelTimeInStatus.Text = timeInStatus.ToReadableString(showSeconds: false);
            }
            else
            {
                LabelTimeInStatus.IsVisible = false;
            }
        }

        /// <summary>
        /// Requires LastStartPauseDateLocal to be set while the status is Paused, because the cast
        /// throws when it is null. Shows the time since the current pause began, with no
        /// subtraction.
        /// </summary>
        private void ShowInfoPaused()
        {
            var startTime = (DateTime)_gv.LoggedUser.LastStartPauseDateLocal;

            TimeSpan timeInStatus = DateTime.Now - startTime;
            LabelTimeInStatus.Text = timeInStatus.ToReadableString(showSeconds: false);

            LabelTimeInStatus.IsVisible = true;
        }

        /// <summary>
        /// Marshals its work to the main thread, so the timer and background callers can call it
        /// safely. Nothing happens without a logged user. Any status outside the three handled ones
        /// only updates the status text.
        /// </summary>
        private void ShowStatus()
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                if (_gv.LoggedUser != null)
                {
                    LabelLastStatus.Text = _gv.LoggedUser.WorkdayStatus.ToFriendlyString();

                    switch (_gv.LoggedUser.WorkdayStatus)
                    {
                        case EWorkDayStatus.NotWorking:
                            PanelMoreInfo.IsVisible = false;
                            ShowInfoNotWorking();
                            break;
                        case EWorkDayStatus.Working:
                            PanelMoreInfo.IsVisible = true;
                            ShowInfoWorking();
                            break;
                        case EWorkDayStatus.Paused:
                            PanelMoreInfo.IsVisible = true;
                            ShowInfoPaused();
                            break;
                        default:
                            break;
                    }
                }
            });
        }

        /// <summary>
        /// The view must be a StackLayout, or the cast throws. Only visibility changes, and the
        /// change is queued on the main thread.
        /// </summary>
        private void ChangeButtonStatus(View view, bool enabled)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                if (enabled)
                {
                    ((StackLayout)view).IsVisible = true;
                }
                else
                {
                    ((StackLayout)view).IsVisible = false;
                }
            });
        }

        /// <summary>
        /// Start is visible only when not working, Resume only when paused, and Pause and End only
        /// when working. If the licence is not loaded yet, the project stack is left as it is until
        /// LoadProjectInformationAsync sets it.
        /// </summary>
        private void InitializeButtons()
        {
            ChangeButtonStatus(BtnStartWorkday, _gv.LoggedUser.WorkdayStatus == EWorkDayStatus.NotWorking);
            ChangeButtonStatus(BtnPauseWorkday, _gv.LoggedUser.WorkdayStatus == EWorkDayStatus.Working);
            ChangeButtonStatus(BtnResumeWorkday, _gv.LoggedUser.WorkdayStatus == EWorkDayStatus.Paused);
            ChangeButtonStatus(BtnEndWorkday, _gv.LoggedUser.WorkdayStatus == EWorkDayStatus.Working);

            if (_gv.Licence != null)
            {
                if (_gv.Licence.ProductPlan == EProductPlans.CHRONOS_PREMIUM)
                    ChangeButtonStatus(StackProject, _gv.LoggedUser.WorkdayStatus == EWorkDayStatus.Working);
                else
                    ChangeButtonStatus(StackProject, false);
            }
        }

        private void InitializeScreen()
        {
            InitializeButtons();
            ShowStatus();
        }

        private void ShowMessageIndicatingErrorRegisteringTimeRecord()
        {
            DisplayAlert(AppResources.Alert_Warning, AppResources.TimeRecordPanel_ErrorRegisteringTimeRecord, AppResources.Ok);
        }

        /// <summary>
        /// Disables the button and shows the spinner while registering. Only the holiday-overlap
        /// and no-internet exceptions become alerts, and finally restores the button and spinner in
        /// every case.
        /// </summary>
        private async void StartWorkday(byte[] photoData = null)
        {
            try
            {
                BtnStartWorkday.IsEnabled = false;
                Indicator.IsRunning = true;
                await _gv.GetTimeRecordBL().RegisterStartWorkdayAsync(photoData);
                InitializeScreen();
            }
            catch (NewWorkdayOverlapsWithaRequestedHolidayException)
            {
                await DisplayAlert(AppResources.Alert_Warning,
                                   AppResources.TimeRecordPanel_NewWorkdayOverlapsWithaRequestedHolidayException,
                                   AppResources.Ok);
            }
            catch (NoInternetConnectionException)
            {
                await DisplayAlert(AppResources.Alert_Informative,
                                   AppResources.ExceptionInternetConnection,
                                   AppResources.Alert_Ok);
            }
            finally
            {
                Indicator.IsRunning = false;
                BtnStartWorkday.IsEnabled = true;
            }
        }

        /// <summary>
        /// Unsubscribes from the page before it is dropped, so that page can no longer call the
        /// photo handler.
        /// </summary>
        private async void CloseCapturePhoto()
        {
            _cameraCapturePage.PhotoTakenEvent -= _cameraCapturePage_PhotoTakenEvent;

            Navigation.PopModalAsync();
        }

        /// <summary>
        /// Makes no server call when the user has no assistance enabled and simply returns false.
        /// </summary>
        private async Task<bool> HasPendingAssistanceTimeRecordsAsync()
        {
            int pendingTimeRecords = 0;
            if (_gv.LoggedUser.HasTimeRecordAssistance)
                pendingTimeRecords = await _gv.GetAssistedTimeRecordsBL().GetNumberAssistedTimeRecordsGeneratedAsync();

            return (pendingTimeRecords > 0);
        }

        /// <summary>
        /// Opens a modal showing the assisted records of the first workday, with handlers for both
        /// the processed and the return outcomes. The push is queued on the main thread.
        /// </summary>
        private async Task ShowPendingAssitanceTimeRecordsScreenAsync()
        {
            var assistedTimeRecordsGenerated = await _gv.GetAssistedTimeRecordsBL().GetAssistedTimeRecordsGeneratedFirstWorkdayAsync();
            var assistedTimeRecordConfirmationPage = new AssistedTimeRecordConfirmationPage(assistedTimeRecordsGenerated, _gv.LoggedUser.Id, false, true);
            assistedTimeRecordConfirmationPage.AssistedTimeRecordsProcessed += AssistedTimeRecordConfirmationPage_AssistedTimeRecordsProcessed;
            assistedTimeRecordConfirmationPage.AssistedTimeRecordsReturnSelected += AssistedTimeRecordConfirmationPage_AssistedTimeRecordsReturnSelected;
            Device.BeginInvokeOnMainThread(() =>
            {
                Navigation.PushModalAsync(assistedTimeRecordConfirmationPage);
            });
        }

        /// <summary>
        /// Processing may change the workday state, so the whole screen is reloaded. The
        /// RunRefreshTimer call inside that reload finds _timerRunning set and does not start a
        /// second timer.
        /// </summary>
        private void AssistedTimeRecordConfirmationPage_AssistedTimeRecordsProcessed(object sender, EventArgs e)
        {
            Navigation.PopModalAsync();

            GetInitialInformation();
        }

        private void AssistedTimeRecordConfirmationPage_AssistedTimeRecordsReturnSelected(object sender, EventArgs e)
        {
            Navigation.PopModalAsync();
        }

        /// <summary>
        /// Pending assisted records take priority and end the click there. Otherwise a required
        /// photo sends the user to the camera first, or the start is registered at once. A
        /// NoInternetConnectionException from the pending check is shown on the application's main
        /// page.
        /// </summary>
        private async void Handle_StartWorkdayClicked(object sender, EventArgs e)
        {
            try
            {
                if (await HasPendingAssistanceTimeRecordsAsync())
                {
                    await ShowPendingAssitanceTimeRecordsScreenAsync();
                    return;
                }

                if (_gv.LoggedUser.RequestPhotoOnTimeRecord)
                {
                    LauchCapturePhoto();
                    _actionToExecute = EActionToExecute.Start;
                }
                else
                {
                    StartWorkday();
                }
            }
            catch (NoInternetConnectionException)
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    Application.Current.MainPage.DisplayAlert(AppResources.Alert_Informative,
                                                    AppResources.ExceptionInternetConnection,
                                                    AppResources.Alert_Ok);
                });
            }
        }

        /// <summary>
        /// No photo is taken here. The user first picks a reason on PauseOptionsPage, and
        /// HandleReasonSelected continues from there. The button is enabled again as soon as the
        /// push completes, not when the page closes.
        /// </summary>
        private async void Handle_PauseWorkdayClicked(object sender, EventArgs e)
        {
            try
            {
                if (await HasPendingAssistanceTimeRecordsAsync())
                {
                    await ShowPendingAssitanceTimeRecordsScreenAsync();
                    return;
                }

                BtnPauseWorkday.IsEnabled = false;
                if (_pauseOptionsPage == null)
                {
                    _pauseOptionsPage = new PauseOptionsPage();
                    _pauseOptionsPage.ReasonSelected += HandleReasonSelected;
                }

                // Clears the text left from an earlier pause, because the options page is reused.
                _pauseOptionsPage.ExtraInformation = "";

                await Navigation.PushAsync(_pauseOptionsPage);
                BtnPauseWorkday.IsEnabled = true;
            }
            catch (NoInternetConnectionException)
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    Application.Current.MainPage.DisplayAlert(AppResources.Alert_Informative,
                                                    AppResources.ExceptionInternetConnection,
                                                    AppResources.Alert_Ok);
                });
            }
        }

        /// <summary>
        /// The pause total is recomputed after registering, because the pause just closed adds a
        /// new interval to it.
        /// </summary>
        private async void ResumeWorkday(byte[] photoData = null)
        {
            BtnResumeWorkday.IsEnabled = false;

            Indicator.IsRunning = true;
            try
            {
                await _gv.GetTimeRecordBL().RegisterResumeWorkdayAsync(photoData);
                await CalculatedPauseTime();
                InitializeScreen();
            }
            catch (NoInternetConnectionException)
            {
                await DisplayAlert(AppResources.Alert_Informative,
                                   AppResources.ExceptionInternetConnection,
                                   AppResources.Alert_Ok);
            }
            finally
            {
                Indicator.IsRunning = false;

                BtnResumeWorkday.IsEnabled = true;
            }
        }

        private async void Handle_ResumeWorkdayClicked(object sender, EventArgs e)
        {
            try
            {
                if (await HasPendingAssistanceTimeRecordsAsync())
                {
                    await ShowPendingAssitanceTimeRecordsScreenAsync();
                    return;
                }

                if (_gv.LoggedUser.RequestPhotoOnTimeRecord)
                {
                    LauchCapturePhoto();
                    _actionToExecute = EActionToExecute.Resume;
                }
                else
                {
                    ResumeWorkday();
                }
            }
            catch (NoInternetConnectionException)
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    Application.Current.MainPage.DisplayAlert(AppResources.Alert_Informative,
                                                AppResources.ExceptionInternetConnection,
                                                AppResources.Alert_Ok);
                });
            }
        }

        /// <summary>
        /// Same steps as ResumeWorkday except for the pause recalculation, with the End button
        /// disabled while the call runs.
        /// </summary>
        private async void EndWorkday(byte[] photoData = null)
        {
            BtnEndWorkday.IsEnabled = false;

            Indicator.IsRunning = true;
            try
            {
                await _gv.GetTimeRecordBL().RegisterEndWorkdayAsync(photoData);
                InitializeScreen();
            }
            catch (NoInternetConnectionException)
            {
                await DisplayAlert(AppResources.Alert_Informative,
                                   AppResources.ExceptionInternetConnection,
                                   AppResources.Alert_Ok);
            }
            finally
            {
                Indicator.IsRunning = false;

                BtnEndWorkday.IsEnabled = true;
            }
        }

        /// <summary>
        /// Same flow as the start handler, with End stored as the pending action when a photo is
        /// required.
        /// </summary>
        private async void Handle_EndWorkdayClicked(object sender, EventArgs e)
        {
            try
            {
                if (await HasPendingAssistanceTimeRecordsAsync())
                {
                    await ShowPendingAssitanceTimeRecordsScreenAsync();
                    return;
                }

                if (_gv.LoggedUser.RequestPhotoOnTimeRecord)
                {
                    LauchCapturePhoto();
                    _actionToExecute = EActionToExecute.End;
                }
                else
                {
                    EndWorkday();
                }
            }
            catch (NoInternetConnectionException)
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    Application.Current.MainPage.DisplayAlert(AppResources.Alert_Informative,
                                                AppResources.ExceptionInternetConnection,
                                                AppResources.Alert_Ok);
                });
            }
        }

        /// <summary>
        /// Pops the pause options page first; it stays on the stack until then, even after a modal
        /// camera page closes. The reason and extra text are read from that reused page. No pause
        /// total is recomputed, since the paused view counts from the pause start.
        /// </summary>
        private async void PauseWorkday(byte[] photoData = null)
        {
            await Navigation.PopAsync();

            Indicator.IsRunning = true;
            try
            {
                await _gv.GetTimeRecordBL().RegisterPauseWorkdayAsync(_pauseOptionsPage.Reason, _pauseOptionsPage.ExtraInformation, photoData);
                InitializeScreen();
            }
            catch (NoInternetConnectionException)
            {
                await DisplayAlert(AppResources.Alert_Informative,
                                   AppResources.ExceptionInternetConnection,
                                   AppResources.Alert_Ok);
            }
            finally
            {
                Indicator.IsRunning = false;
            }
        }

        /// <summary>
        /// Raised by the options page when a reason is picked. It then takes the photo route or
        /// registers the pause directly.
        /// </summary>
        private async void HandleReasonSelected(object sender, EventArgs e)
        {
            if (_gv.LoggedUser.RequestPhotoOnTimeRecord)
            {
                LauchCapturePhoto();
                _actionToExecute = EActionToExecute.Pause;
            }
            else
            {
                PauseWorkday();
            }
        }

        /// <summary>
        /// Each click creates a new page and attaches the handler to that new instance. Both pages
        /// raise an event that reloads the project labels.
        /// </summary>
        private void Handle_ProjectTimeClicked(object sender, EventArgs e)
        {
            if (_defaultProject == null)
            {
                var myCustomersSelectPage = new MyCustomersSelectPage(_gv.LoggedUser);
                myCustomersSelectPage.CustomerSelectedEvent += MyCustomersSelectPage_CustomerSelectedEvent;
                Navigation.PushAsync(myCustomersSelectPage);
            }
            else
            {
                var projectsCustomerPage = new ProjectsInitialOptionsPage(_defaultProject, _gv.LoggedUser);
                projectsCustomerPage.ProjectChangedEvent += ProjectsInitialOptionsPage_ProjectChangedEvent;
                Navigation.PushAsync(projectsCustomerPage);
            }
        }

        private async void MyCustomersSelectPage_CustomerSelectedEvent(object sender, EventArgs e)
        {
            await LoadProjectInformationAsync();
        }

        private async void ProjectsInitialOptionsPage_ProjectChangedEvent(object sender, EventArgs e)
        {
            await LoadProjectInformationAsync();
        }

        /// <summary>
        /// Asks for camera permission before opening the camera. When location is required, it
        /// starts the location lookup without awaiting it. It then shows the camera modally and
        /// starts the capture.
        /// </summary>
        private async void LauchCapturePhoto()
        {
            await DependencyService.Get<IAppPermissions>().RequestCameraPermissionsAsync();

            if (_gv.LoggedUser.RequestLocationOnTimeRecord)
                LocationUtils.GetLocationInformationAsync(false);

            _cameraCapturePage = new CameraCapturePage();
            _cameraCapturePage.PhotoTakenEvent += _cameraCapturePage_PhotoTakenEvent;
            Navigation.PushModalAsync(_cameraCapturePage);

            _cameraCapturePage.CapturePhoto();
        }

        /// <summary>
        /// Reads the photo bytes before closing the camera page, then runs the stored action. If no
        /// action was ever set, the enum default is Start.
        /// </summary>
        private void _cameraCapturePage_PhotoTakenEvent(object sender, EventArgs e)
        {
            byte[] photoData = _cameraCapturePage.Photo;

            CloseCapturePhoto();

            switch (_actionToExecute)
            {
                case EActionToExecute.Start:
                    StartWorkday(photoData);
                    break;
                case EActionToExecute.Pause:
                    PauseWorkday(photoData);
                    break;
                case EActionToExecute.Resume:
                    ResumeWorkday(photoData);
                    break;
                case EActionToExecute.End:
                    EndWorkday(photoData);
                    break;
            }
        }

        /// <summary>
        /// Shows a loading overlay until the push of the detail page completes.
        /// </summary>
        private async void Handle_MoreInfoClicked(object sender, EventArgs e)
        {
            ai.IsRunning = true;
            aiLayout.IsVisible = true;

            await Navigation.PushAsync(new TimeRecordMoreInfoPage());

            aiLayout.IsVisible = false;
            ai.IsRunning = false;
        }

        /// <summary>
        /// Pairs each resume with the most recent pause before it. Example: pause 10:00, resume
        /// 10:15, pause 13:00, resume 13:45 gives 15 + 45 = 60 minutes. A pause still open adds
        /// nothing, and of two pauses in a row the later one is used.
        /// </summary>
        private async Task CalculatedPauseTime()
        {
            //Cojemos esta información porque a veces la información que tenemos en memoria no está actualizada
            totalTimeInPause = TimeSpan.Zero;
            List<TimeRecord> timeRecordsToday = await _gv.GetTimeRecordBL().GetCurrentWorkDayAsync(_gv.LoggedUser.Id);
            if (timeRecordsToday.Count > 0)
            {
                var mintime = DateTime.MinValue;
                // Sorting by LocalTime makes the pairing follow real time order, whatever order
                // the records arrive in.
                timeRecordsToday = timeRecordsToday.Where(w => w.Type == ETimeRecordType.PauseWorkday ||
                                                          w.Type == ETimeRecordType.ResumeWorkday).OrderBy(o => o.LocalTime).ToList();
                foreach (TimeRecord tr in timeRecordsToday)
                {
                    if (tr.Type == ETimeRecordType.ResumeWorkday)
                    {
                        var ts = tr.LocalTime - mintime;
                        totalTimeInPause = totalTimeInPause + ts;
                    }
                    else
                    {
                        mintime = tr.LocalTime;
                    }
                }
            }
        }
    }
}
