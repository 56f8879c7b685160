/*
 * Login screen that validates the email and password fields, authenticates, and loads the user and
 * customer into the shared GlobalVariables before logging analytics. After login it replaces the
 * app root: the initial page if the user has signed the latest legal conditions for their role,
 * otherwise a signing page whose events later set the root. Register, forgot-password and
 * notification links instead push onto a NavigationPage wrapping this page, so back returns here.
 * The hardware back button is swallowed.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using RalleLia.Exceptions;
using RalleLia.Resources;
using RalleLia.BL;
using RalleLia.ChronosApi.Models;
using RalleLia.Models;
using RalleLia.Models.Enums;
using RalleLia.ChronosAnalytics;

namespace RalleLia.Pages
{
    public partial class LoginPage : ContentPage
    {
        private GlobalVariables _gv;
        /// <summary>
        /// Captured before the root is replaced by the signing page, so its event handlers can
        /// still set MainPage afterwards.
        /// </summary>
        private App _app;

        public LoginPage()
        {
            InitializeComponent();
            BtnLogin.IsVisible = true;

            _gv = GlobalVariables.Instance;

            // Pressing completion on the email field moves focus to the password field.
            EntryEmail.Completed += (sender, e) =>
            {
                EntryPassword.Focus();
            };

            //Remove back page title displayed on other pages
            Xamarin.Forms.NavigationPage.SetBackButtonTitle(this, " ");
        }

        /// <summary>
        /// With navigate true, this page becomes the root inside a new NavigationPage with its bar
        /// hidden and the target is pushed on top, so back returns to login; with false the target
        /// becomes the root and login is dropped. Parent.Parent must be the App, otherwise the cast
        /// throws.
        /// </summary>
        private void GoToPage(Page page, bool navigate)
        {
            if (navigate)
            {
                ((App)Parent.Parent).MainPage = new NavigationPage(this);
                NavigationPage.SetHasNavigationBar(this, false);
                // The push is not awaited, so GoToPage returns before the animation completes.
                Navigation.PushAsync(page);
            }
            else
            {
                ((App)Parent.Parent).MainPage = new NavigationPage(page);
            }
        }

        /// <summary>
        /// Employees must have signed UsersData; managers need GeneralConditions and then
        /// PersonalData, the second checked only if the first passes. Any other role counts as
        /// signed.
        /// </summary>
        private async Task<bool> CheckIfSignedLastVersionAsync(User user)
        {
            bool isLastVersion = true;
            if (user.Role == ERole.Employee)
            {
                isLastVersion = await _gv.GetLegalConditionsBL().HasSignedLastVersion(ELegalConditionType.UsersData);
            }
            else if (user.Role == ERole.Manager)
            {
                isLastVersion = await _gv.GetLegalConditionsBL().HasSignedLastVersion(ELegalConditionType.GeneralConditions);
                if (isLastVersion)
                {
                    isLastVersion = await _gv.GetLegalConditionsBL().HasSignedLastVersion(ELegalConditionType.PersonalData);
                }
            }
            return isLastVersion;
        }

        private async void Login_Clicked(object sender, EventArgs e)
        {
            bool continueLogin = true;
            LabelEmailError.IsVisible = false;
            LabelPasswordError.IsVisible = false;
            // Null fields become empty strings; the password is trimmed too, so leading or
            // trailing spaces are never sent.
            string email = (EntryEmail.Text ?? "").Trim();
            string password = (EntryPassword.Text ?? "").Trim();

            // Checks run in order (email empty, email format, password empty) and only the first
            // failure is shown.
            if (string.IsNullOrEmpty(email))
            {
                LabelEmailError.Text = AppResources.Login_EmailRequired;
                LabelEmailError.IsVisible = true;
                continueLogin = false;
            }
            else if (!EmailUtils.IsEmail(email))
            {
                LabelEmailError.Text = AppResources.Login_EmailIncorrect;
                LabelEmailError.IsVisible = true;
                continueLogin = false;
            }
            else if (string.IsNullOrEmpty(password))
            {
                LabelPasswordError.IsVisible = true;
                continueLogin = false;
            }

            if (continueLogin)
            {
                // Hiding the button while the request runs prevents a second submission.
                BtnLogin.IsVisible = false;
                Indicator.IsVisible = true;
                Indicator.IsRunning = true;
                try
                {
                    bool result = await _gv.GetAuthenticationBL().AuthenticateAsync(email, password);
                    if (result)
                    {
                        User user = await _gv.GetUsersBL().GetRequestUserAsync(ENoInternetConnectionResponse.THROW_EXCEPTION);
                        if (user != null)
                        {
                            _gv.LoggedUser = user;
                            _gv.FirebaseAnalytics.SetUserId(user.Email);
                            //Load LoggedCustomer
                            _gv.LoggedCustomer = await _gv.GetCustomersBL().GetCustomerAsync();
                            FirebaseParams userParams = new FirebaseParams(_gv.LoggedCustomer, _gv.LoggedUser, _gv.Licence);
                            _gv.FirebaseAnalytics.SetUserParams(userParams.Params);
                            _gv.FirebaseAnalytics.LogEvent("login_ok", userParams.Params, "LoginPage", "root");

                            // Not awaited; login proceeds without waiting for the token
                            // assignment.
                            _gv.GetInAppNotificationsBL().AssignUserToNotificationTokenAsync();

                            Indicator.IsRunning = false;
                            //Check if signed last version
                            if (await CheckIfSignedLastVersionAsync(user))
                            {
                                //Get initial page
                                GoToPage(await InitialPageManager.GetAsync(), false);
                            }
                            else
                            {
                                _app = (App)Parent.Parent;

                                SignNewLegalConditionsPage signNewLegalConditionsPage =
                                    new SignNewLegalConditionsPage(user.Role == ERole.Manager);
                                signNewLegalConditionsPage.EmployeeSignedEvent += SignNewLegal_EmployeeSigned;
                                signNewLegalConditionsPage.EmployeeDontSignedEvent += SignNewLegal_EmployeeDontSign;

                                GoToPage(signNewLegalConditionsPage, false);
                            }
                        }
                        else//user null: is created new profile and it is not domain
                        {
                            Indicator.IsRunning = false;
                            _gv.FirebaseAnalytics.LogEvent("login_fail", null, "LoginPage", "root");
                            await DisplayAlert(AppResources.Alert_Warning, AppResources.Login_InvalidUserNameOrPassword, AppResources.Alert_Ok);
                        }
                    }
                    else
                    {
                        Indicator.IsRunning = false;
                        _gv.FirebaseAnalytics.LogEvent("login_fail", null, "LoginPage", "root");
                        await DisplayAlert(AppResources.Alert_Warning, AppResources.Login_InvalidUserNameOrPassword, AppResources.Alert_Ok);
                    }
                }
                catch (TrustException)
                {
                    // The null check keeps DisplayAlert from receiving a null message if the
                    // resource is missing.
                    string msg = AppResources.Login_ProblemEstablishSecurityEnvironment ?? "";
                    await DisplayAlert(AppResources.Alert_Warning, msg, AppResources.Alert_Ok);
                }
                catch (NoInternetConnectionException)
                {
                    await DisplayAlert(AppResources.Alert_Warning, AppResources.Login_ProblemNoInternetConnection, AppResources.Alert_Ok);
                }
                catch (Exception ex)
                {
                    // The raw exception message is appended to the localized text.
                    await DisplayAlert(AppResources.Alert_Warning, AppResources.Login_GeneralException + ". " +
                        "Message:" + ex.Message, AppResources.Alert_Ok);
                }
                // Runs after every outcome, including caught errors, so the user can retry.
                BtnLogin.IsVisible = true;
                Indicator.IsRunning = false;
            }
        }

        private async void SignNewLegal_EmployeeSigned(object sender, EventArgs e)
        {
            // After signing, the initial page becomes the new root.
            _app.MainPage = new NavigationPage(await InitialPageManager.GetAsync());
        }

        private async void SignNewLegal_EmployeeDontSign(object sender, EventArgs e)
        {
            //Logout so that they are asked again the next time
            _gv.GetAuthenticationBL().CloseSession();
            // The session is closed before returning to the welcome carousel, so the next login
            // checks the conditions again.
            _app.MainPage = new WelcomeCarouselPage();
        }

        private void Register_Clicked(object sender, EventArgs e)
        {
            _gv.FirebaseAnalytics.LogEvent("sign_up_user_type", null, "LoginPage", "root");
            GoToPage(new SelectCompanyOrEmployeePage(), true);
        }

        private void ForgotPassword_Clicked(object sender, EventArgs e)
        {
            _gv.FirebaseAnalytics.LogEvent("forgot_password", null, "LoginPage", "root");
            GoToPage(new RecoverPassword(), true);
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Resets the analytics user id each time login appears, so later events are not tied
            // to the previous user.
            GlobalVariables.Instance.FirebaseAnalytics.SetUserId("-1");
            GlobalVariables.Instance.FirebaseAnalytics.LogScreenView("LoginPage", "root");
        }

        private void ViewNotifications_Clicked(object sender, EventArgs e)
        {
            InAppNotificationsPage inAppNotificationsPage =
                new InAppNotificationsPage(EDataSource.ReadFromToken);
            GoToPage(inAppNotificationsPage, true);
        }

        protected override bool OnBackButtonPressed()
        {
            // Returning true consumes the back press, so it cannot leave the login screen.
            return true;
        }
    }
}
