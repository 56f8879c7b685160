/*
 * Runs the login page. It validates the typed email and password, authenticates through
 * AuthenticationMethod and checks that the logged user has signed the latest legal conditions. It
 * then replaces the root page with the menu or with the legal-conditions flow. A shared CanExecute
 * flag is cleared at the start of each command and restored in finally, and its setter re-queries
 * the four gated commands so their buttons stay disabled while one runs. When new conditions must
 * be signed, a MessagingCenter subscription waits for the signing page's reply and removes itself
 * once the reply arrives.
 */
using RalleLia.BL;
using RalleLia.Exceptions;
using RalleLia.Helpers;
using RalleLia.MessageService;
using RalleLia.Models;
using RalleLia.Models.Enums;
using RalleLia.Resources;
using RalleLia.Services;
using RalleLia.Views;
using System;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;


namespace RalleLia.ViewModels
{
    public class LoginViewModel : BaseViewModel
    {
        private MessagingService messagingService = null;
        private LegalConditionsBL legalConditionsBL = null;

        /// <summary>
        /// Has no access modifier, so it is private; its Authenticated call is the only
        /// authentication step in the login command.
        /// </summary>
        AuthenticationMethod authenticationMethod = null;

        private bool loginIsBusy;
        private bool registerFreeIsBusy;

        private string emailText;
        private bool emailErrorIsVisible;
        private string emailErrorText;

        private bool passwordErrorIsVisible;
        private string passwordErrorText;
        private string passwordText;

        #region Properties

        /// <summary>
        /// Every command handler sets this to false and back to true, and each change re-queries
        /// all four commands. Because the backing field starts as true at its declaration without
        /// going through this setter, no command is touched before the constructor creates them.
        /// </summary>
        public bool CanExecute
        {
            get { return canExecute; }
            set
            {
                SetProperty(ref canExecute, value);

                ForgotPasswordCommand.ChangeCanExecute();
                LoginCommand.ChangeCanExecute();
                RegisterFreeCommand.ChangeCanExecute();
                HelpCommand.ChangeCanExecute();
            }
        }

        public INavigation Navigation { get; set; }

        public bool LoginIsBusy
        {
            get { return loginIsBusy; }
            set
            {
                SetProperty(ref loginIsBusy, value);
            }
        }

        public bool RegisterFreeIsBusy
        {
            get { return registerFreeIsBusy; }
            set
            {
                SetProperty(ref registerFreeIsBusy, value);
            }
        }

        /// <summary>
        /// Re-queries LoginCommand on each keystroke so the button turns on as soon as LoginAllowed
        /// becomes true.
        /// </summary>
        public string EmailText
        {
            get { return emailText; }
            set
            {
                SetProperty(ref emailText, value);
                LoginCommand.ChangeCanExecute();
            }
        }

        public bool EmailErrorIsVisible
        {
            get { return emailErrorIsVisible; }
            set { SetProperty(ref emailErrorIsVisible, value); }
        }

        public string EmailErrorText
        {
            get { return emailErrorText; }
            set { SetProperty(ref emailErrorText, value); }
        }

        public bool PasswordErrorIsVisible
        {
            get { return passwordErrorIsVisible; }
            set { SetProperty(ref passwordErrorIsVisible, value); }
        }

        public string PasswordErrorText
        {
            get { return passwordErrorText; }
            set { SetProperty(ref passwordErrorText, value); }
        }

        /// <summary>
        /// Like EmailText, a change here re-evaluates LoginAllowed.
        /// </summary>
        public string PasswordText
        {
            get { return passwordText; }
            set
            {
                SetProperty(ref passwordText, value);
                LoginCommand.ChangeCanExecute();
            }
        }
        public Command OnAppearingCommand { get; }
        public Command OnDisappearingCommand { get; }
        public Command RegisterFreeCommand { get; }
        public Command LoginCommand { get; }
        public Command ForgotPasswordCommand { get; }
        public Command HelpCommand { get; }

        #endregion

        #region Commands

        private bool canExecute = true;
        #endregion

        #region Constructors 

        /// <summary>
        /// The dependencies default to null and are used without null checks in the handlers.
        /// </summary>
        public LoginViewModel(MessagingService _messagingService = null, AuthenticationMethod _authenticationMethod = null, LegalConditionsBL _legalConditionsBL = null, InAppNotificationsBL _inAppNotificationsBL = null)
        {
            this.messagingService = _messagingService;
            this.authenticationMethod = _authenticationMethod;
            this.legalConditionsBL = _legalConditionsBL;

            this.emailErrorIsVisible = false;
            this.passwordErrorIsVisible = false;

            OnAppearingCommand = new Command(async () => await ExecuteOnAppearingCommand());
            OnDisappearingCommand = new Command(async () => await ExecuteOnDisappearingCommand());
            // Register and Login use named predicates; Forgot-password and Help use inline lambdas
            // that read only CanExecute.
            RegisterFreeCommand = new Command(ExecuteRegisterFreeCommand, RegisterAllowed);
            LoginCommand = new Command(ExecuteLoginCommand, LoginAllowed);
            ForgotPasswordCommand = new Command(async () => await ExecuteForgotPasswordCommand(), () => { return CanExecute; });
            HelpCommand = new Command(async () => await ExecuteHelpCommand(), () => { return CanExecute; });
        }

        #endregion

        #region Methods

        /// <summary>
        /// This is async void because Command calls it directly, so every exception has to be
        /// handled inside; the finally block restores CanExecute even after the return in the
        /// general catch.
        /// </summary>
        private async void ExecuteLoginCommand(object obj)
        {
            try
            {
                CanExecute = false;
                // Any exception leaves this using block first, so the loading dialog is closed
                // before a catch block shows its message.
                using (Acr.UserDialogs.UserDialogs.Instance.Loading(AppResources.Logging))
                {
                    // Clears errors left over from a previous attempt before validating again.
                    EmailErrorIsVisible = false;
                    PasswordErrorIsVisible = false;
                    #region ErrorsHandlerRelatedWithEmailAndPassword
                    // The checks run in order (empty email, bad format, empty password) and only
                    // the first failure is shown; no authentication is attempted. For example, a
                    // password of three spaces passes LoginAllowed, which does not trim, but is
                    // caught here after Trim.
                    if (string.IsNullOrEmpty(EmailText.Trim()))
                    {
                        EmailErrorIsVisible = true;
                        emailErrorText = AppResources.Login_EmailRequired;
                    }
                    else if (!EmailUtils.IsEmail(EmailText))
                    {
                        EmailErrorIsVisible = true;
                        EmailErrorText = AppResources.Login_EmailIncorrect;
                    }
                    else if (string.IsNullOrEmpty(PasswordText.Trim()))
                    {
                        PasswordErrorIsVisible = true;
                        PasswordErrorText = AppResources.Login_PasswordError;
                    }
                    #endregion
                    else
                    {
                        if (await authenticationMethod.Authenticated(EmailText, PasswordText))
                        {
                            // Only reached when authentication succeeded, so LoggedUser is
                            // expected to be set by that call.
                            if (await CheckIfSignedLastVersionAsync(SessionData.LoggedUser))
                            {
                                Device.BeginInvokeOnMainThread(() =>
                                {
                                    Application.Current.MainPage = new MenuView();
                                });

                            }
                            else
                            {
                                // The subscription is keyed by this string and this instance, and
                                // SignedNewLegalConditions removes it when the bool reply arrives.
                                MessagingCenter.Subscribe<SignNewLegalConditionsViewModel, bool>(this, "LoginViewModel_UpdateSignLegalConditions", (view, hasSigned) =>
                                {
                                    SignedNewLegalConditions(hasSigned);
                                });

                                // The flag tells the signing page whether the user is a Manager.
                                SignNewLegalConditionsView signNewLegalConditionsView = new SignNewLegalConditionsView(SessionData.LoggedUser.Role == ERole.Manager);

                                Application.Current.MainPage = new NavigationPage(signNewLegalConditionsView);
                            }

                            // Runs after the new root page is set in both branches and before the
                            // first-launch event below reads SessionData.
                            SessionData.Init();

                            // Logged only on the very first launch of the app.
                            if (VersionTracking.IsFirstLaunchEver)
                            {
                                SessionData.FirebaseAnalytics.LogEvent(
                                    "APP_PrimeraApertura",
                                    new ChronosAnalytics.FirebaseParams(SessionData.LoggedCustomer, SessionData.LoggedUser, SessionData.Licence).Params,
                                    "LoginView",
                                    "LoginViewModel");
                            }

                        }
                        else
                        {
                            // NOTVERIFIED is shown as a coverage problem rather than as wrong
                            // credentials.
                            if (SessionData.AuthResult == Models.Enums.EAuthResult.NOTVERIFIED)
                            {
                                await Application.Current.MainPage.DisplayAlert(AppResources.Alert_Warning, AppResources.DidntHaveGoodCoverageInLoginException, AppResources.Alert_Ok);
                            }
                            else
                            {
                                await Application.Current.MainPage.DisplayAlert(AppResources.Alert_Warning, AppResources.Login_InvalidUserNameOrPassword, AppResources.Alert_Ok);
                            }
                        }
                    }
                }
            }
            catch (RentariaException ex)
            {
                // Application exceptions are shown as messages, while any other exception is shown
                // as a warning.
                await messagingService.ShowMessageAsync(ex);
            }
            catch (Exception ex)
            {
                await messagingService.ShowWarningAsync(ex);
                return;
            }
            finally
            {
                CanExecute = true;
            }
        }

        /// <summary>
        /// Also async void for Command. It replaces the root page only when an Application instance
        /// exists.
        /// </summary>
        private async void ExecuteRegisterFreeCommand(object obj)
        {
            try
            {
                CanExecute = false;

                if (Application.Current != null)
                {
                    Application.Current.MainPage = new NavigationPage(new SelectCompanyOrEmployeeView());
                }
            }
            catch (RentariaException ex)
            {
                await messagingService.ShowMessageAsync(ex);
                return;
            }
            catch (Exception ex)
            {
                await messagingService.ShowWarningAsync(ex);
                return;
            }
            finally
            {
                CanExecute = true;
            }
        }

        /// <summary>
        /// Replaces the whole root page with a navigation page around RecoverPasswordView rather
        /// than pushing onto Navigation.
        /// </summary>
        private async Task ExecuteForgotPasswordCommand()
        {
            try
            {
                this.CanExecute = false;

                Application.Current.MainPage = new NavigationPage(new RecoverPasswordView());
            }
            catch (RentariaException ex)
            {
                await messagingService.ShowMessageAsync(ex);
                return;
            }
            catch (Exception ex)
            {
                await messagingService.ShowWarningAsync(ex);
                return;
            }
            finally
            {
                CanExecute = true;
            }
        }

        /// <summary>
        /// Sends the user back to the welcome carousel.
        /// </summary>
        private async Task ExecuteHelpCommand()
        {
            try
            {
                this.CanExecute = false;

                Application.Current.MainPage = new WelcomeCarouselView();
            }
            catch (RentariaException ex)
            {
                await messagingService.ShowMessageAsync(ex);
                return;
            }
            catch (Exception ex)
            {
                await messagingService.ShowWarningAsync(ex);
                return;
            }
            finally
            {
                CanExecute = true;
            }
        }

        /// <summary>
        /// Al volver de las nuevas condiciones legales, si el ha aceptado o no.
        /// </summary>
        /// <param name="hasSigned">Si ha aceptado las nuevas condiciones legales.</param>
        private void SignedNewLegalConditions(bool hasSigned)
        {
            // The subscription is removed before acting, so a repeated message cannot run this
            // again.
            MessagingCenter.Unsubscribe<SignNewLegalConditionsViewModel, bool>(this, "LoginViewModel_UpdateSignLegalConditions");

            if (hasSigned)
            {
                Application.Current.MainPage = new MenuView();
            }
            else
            {
                // If the user declines, SessionData.Init is called before returning to the
                // carousel.
                SessionData.Init();
                Application.Current.MainPage = new WelcomeCarouselView();
            }
        }

        #endregion

        #region AperationMethods

        private async Task ExecuteOnAppearingCommand()
        {

        }

        private async Task ExecuteOnDisappearingCommand()
        {

        }

        /// <summary>
        /// Employees need only PersonalData signed. Managers need GeneralConditions and then
        /// PersonalData, and the second check runs only if the first passed. Any other role returns
        /// true without calling the service. For example, a manager who has not signed
        /// GeneralConditions gets false after a single call.
        /// </summary>
        private async Task<bool> CheckIfSignedLastVersionAsync(User user)
        {
            try
            {
                bool result = true;

                if (user.Role == ERole.Employee)
                {
                    result = await legalConditionsBL.HasSignedLastVersionAsync(ELegalConditionType.PersonalData);
                }
                else if (user.Role == ERole.Manager)
                {
                    result = await legalConditionsBL.HasSignedLastVersionAsync(ELegalConditionType.GeneralConditions);
                    if (result)
                    {
                        result = await legalConditionsBL.HasSignedLastVersionAsync(ELegalConditionType.PersonalData);
                    }
                }

                return result;

            }
            catch (RentariaException be)
            {
                throw be;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion

        #region External Methods

        /// <summary>
        /// Requires CanExecute, a non-empty email that passes IsEmail, and a non-empty password;
        /// values are not trimmed here.
        /// </summary>
        public bool LoginAllowed(object obj)
        {
            bool result = CanExecute &&
                !(string.IsNullOrEmpty(EmailText)) &&
                EmailUtils.IsEmail(EmailText) &&
                !(string.IsNullOrEmpty(PasswordText));

            return result;
        }

        /// <summary>
        /// Depends only on the shared busy flag.
        /// </summary>
        public bool RegisterAllowed(object obj)
        {
            return CanExecute;
        }

        #endregion

    }
}
