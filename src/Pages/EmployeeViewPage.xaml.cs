/*
 * Shows one user's profile loaded by id and lets a manager edit it, resend the welcome email or
 * open the activity timeline. The id constructor starts a background load. When the user arrives,
 * the screen is filled on the main thread, and only then is the email-notification flag fetched
 * and its icon set. The edit and timeline actions wait briefly for the user to finish loading.
 * When the edit page reports a change, the user and flag are reloaded and the change is passed on
 * to this page's own subscribers.
 */
using RalleLia.ChronosApi.Models;
using RalleLia.Models;
using RalleLia.Models.Enums;
using RalleLia.Resources;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace RalleLia.Pages
{
    public partial class EmployeeViewPage : ContentPage
    {

        #region Private Variables

        /// <summary>
        /// Icon files used as on/off indicators for the PIN, location, photo and email settings.
        /// </summary>
        private static string IMG_DEACTIVATED = "red_circle.png";
        private static string IMG_ACTIVATED = "green_circle.png";
        /// <summary>
        /// Null until LoadUserAsync completes, so every handler that uses it either checks for null
        /// or polls for it.
        /// </summary>
        private User _user;
        private BL.GlobalVariables _gv;
        /// <summary>
        /// Stays false until LoadIsEmailNotificationEnabledAsync finishes, so an edit opened before
        /// then receives false.
        /// </summary>
        private bool _isEmailEnabled;

        #endregion

        #region Public Events

        public event EventHandler EmployeeModifiedEvent;
        public event EventHandler EmployeeDeletedEvent;

        #endregion

        #region Constructor

        /// <summary>
        /// Builds only the layout: _gv and _user stay null, nothing is loaded and no toolbar item
        /// is added.
        /// </summary>
        public EmployeeViewPage()
        {
            InitializeComponent();
        }

        public EmployeeViewPage(long userId)
        {
            InitializeComponent();
            _gv = BL.GlobalVariables.Instance;
            // Returns at once, so the toolbar is added and the page shown before any data arrives.
            LoadUser(userId);
            InitializeToolBar();
        }

        #endregion

        #region Private Methods

        private void InitializeScreen()
        {
            if (_user != null)
            {
                ProfilePhoto.Photo = _user.Replicated.PhotoInfo.UrlLowResPhoto;
                ProfilePhoto.Status = _user.WorkdayStatus;
                LblName.Text = _user.Name;
                LblEmail.Text = _user.Email;
                if (_user.Role == ERole.Manager)
                {
                    LblRole.Text = AppResources.Manager;
                }
                else
                {
                    LblRole.Text = AppResources.Employee;
                }

                // A null or empty PIN gives a red icon and the bare label; a PIN of 1234 gives a
                // green icon and the label text, a space, then 1234.
                if (string.IsNullOrEmpty(_user.Pin))
                {
                    ImgPin.Source = IMG_DEACTIVATED;
                    LblPin.Text = AppResources.EmployeeViewPage_PIN;
                }
                else
                {
                    ImgPin.Source = IMG_ACTIVATED;
                    LblPin.Text = AppResources.EmployeeViewPage_PIN + " " + _user.Pin;
                }

                if (_user.RequestLocationOnTimeRecord)
                {
                    ImgLocation.Source = IMG_ACTIVATED;
                }
                else
                {
                    ImgLocation.Source = IMG_DEACTIVATED;
                }

                if (_user.RequestPhotoOnTimeRecord)
                {
                    ImgPhoto.Source = IMG_ACTIVATED;
                }
                else
                {
                    ImgPhoto.Source = IMG_DEACTIVATED;
                }
            }
        }

        private void InitializeToolBar()
        {
            ToolbarItem tiEditEmployee = new ToolbarItem(AppResources.Edit, "", new Action(EditEmployeeAsync));
            ToolbarItems.Add(tiEditEmployee);
        }

        private void LoadIsEmailNotificationEnabled(long userId)
        {
            // Fire-and-forget: starts the async load on the thread pool and returns without
            // waiting for it.
            Task.Run(async () =>
            {
                await LoadIsEmailNotificationEnabledAsync(userId);
            });
        }

        private async Task LoadIsEmailNotificationEnabledAsync(long userId)
        {
            _isEmailEnabled = await _gv.GetUsersBL().IsEmailNotificationOnTimeRecordActivatedAsync(userId);

            // The image is set through the main thread because this method runs from a Task.Run
            // worker.
            Device.BeginInvokeOnMainThread(() =>
            {
                if (_isEmailEnabled)
                {
                    ImgSendEmail.Source = IMG_ACTIVATED;
                }
                else
                {
                    ImgSendEmail.Source = IMG_DEACTIVATED;
                }
            });
        }

        private async void EditEmployeeAsync()
        {
            // Polls up to 10 times at 500 ms, about 5 seconds, for the background load to set
            // _user; if it is still null, nothing opens.
            for (int i = 0; i < 10; i++)
            {
                if (_user != null)
                    break;
                await Task.Delay(500);
            }

            if (_user != null)
            {
                // The edit page gets the loaded user and the current email flag in Update mode.
                EmployeeTemplatePage employeeTemplatePage = new EmployeeTemplatePage(EEmployeeOperationType.Update, _user, _isEmailEnabled);
                employeeTemplatePage.EmployeeDeletedEvent += EmployeeTemplatePage_EmployeeDeletedEvent;
                employeeTemplatePage.EmployeeModifiedEvent += EmployeeTemplatePage_EmployeeModifiedEvent;
                await Navigation.PushAsync(employeeTemplatePage);
            }
        }

        private void EmployeeTemplatePage_EmployeeDeletedEvent(object sender, EventArgs e)
        {
            if (EmployeeDeletedEvent != null)
            {
                // Re-raised with this page as sender so subscribers see the view page, not the
                // edit page.
                EmployeeDeletedEvent(this, EventArgs.Empty);
            }
        }

        private void EmployeeTemplatePage_EmployeeModifiedEvent(object sender, EventArgs e)
        {
            // Reloads the user so the screen shows the edits; LoadUserAsync also refetches the
            // email flag, so the next line makes that request a second time.
            LoadUser(_user.Id);
            LoadIsEmailNotificationEnabled(_user.Id);
            if (EmployeeModifiedEvent != null)
            {
                EmployeeModifiedEvent(this, EventArgs.Empty);
            }
        }

        private void LoadUser(long userId)
        {
            Task.Run(async () =>
            {
                try
                {
                    await LoadUserAsync(userId);
                }
                catch (Exception ex)
                {
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        await DisplayAlert(AppResources.Alert_Warning, ex.Message, AppResources.Alert_Ok);
                    });
                }
            });
        }

        private async Task LoadUserAsync(long userId)
        {
            // Runs on a pool thread; the screen must only be touched inside the main-thread
            // callback below.
            _user = await _gv.GetUsersBL().GetByIdAsync(userId, true);
            Device.BeginInvokeOnMainThread(() =>
            {
                InitializeScreen();
                // The flag is fetched only after the user has loaded, using the loaded user's id.
                LoadIsEmailNotificationEnabled(_user.Id);
            });
        }

        private async void BtnResendNewUserEmail_Clicked(object sender, EventArgs e)
        {
            if (_user != null)
            {
                // The spinner replaces the button while the request runs, which also keeps a
                // second tap from starting another send.
                ActivityResendNewUserEmail.IsVisible = true;
                BtnResendNewUserEmail.IsVisible = false;

                bool result = await _gv.GetUsersBL().ResendNewUserEmailAsync(_user.Email);

                ActivityResendNewUserEmail.IsVisible = false;
                BtnResendNewUserEmail.IsVisible = true;

                if (result)
                {
                    await DisplayAlert(AppResources.Alert_Informative, AppResources.EmployeeTemplate_EmailSent, AppResources.Alert_Ok);
                }
                else
                {
                    await DisplayAlert(AppResources.Alert_Warning, AppResources.EmployeeTemplate_CannotSendEmail, AppResources.Alert_Ok);
                }
            }
        }

        private async void BtnTimeLine_Clicked(object sender, EventArgs e)
        {
            int numberRetries = 0;
            // Waits at most 5 times 500 ms, about 2.5 seconds, half as long as the edit action
            // waits.
            while(_user == null && numberRetries < 5)
            {
                numberRetries++;
                await Task.Delay(500);
            }
            
            if (_user != null)
            {
                EmployeeLastActivityPage employeeLastActivityPage = new EmployeeLastActivityPage(_user);
                // The push is not awaited, so the handler returns as soon as navigation starts.
                _ = Navigation.PushAsync(employeeLastActivityPage);
            }
        }


        #endregion

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Logged on every appearance, including each return from a pushed edit or timeline
            // page.
            BL.GlobalVariables.Instance.FirebaseAnalytics.LogScreenView("EmployeeViewPage", "root");
        }
    }
}
