/*
 * Backs the free sign-up screen. Bound entry fields and error flags feed
 * ExecuteRegisterFreeCommand, which checks every input in one pass and then checks the email
 * against existing accounts. It then provisions a new customer, signs in with the same credentials
 * and, on success, makes the tutorial the app's main page. The shared CanExecute flag is cleared
 * when each guarded command starts and restored in finally, so while one runs the appearing,
 * register and legal-conditions commands report that they cannot execute. Errors of the custom
 * exception type go through ShowMessageAsync, and any other exception goes through
 * ShowWarningAsync.
 */
using Acr.UserDialogs;
using RalleLia.BL;
using RalleLia.Exceptions;
using RalleLia.Helpers;
using RalleLia.MessageService;
using RalleLia.Models.Enums;
using RalleLia.Resources;
using RalleLia.Services;
using RalleLia.Views;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace RalleLia.ViewModels
{
    public class RegisterViewModel : BaseViewModel
    {
        #region Global Variables
        /// <summary>
        /// These collaborators come only from constructor arguments that default to null, and the
        /// command handlers call them without null checks.
        /// </summary>
        private MessagingService messagingService;
        private UsersBL usersBL;
        private ProvisioningBL provisioningBL;
        private AuthenticationMethod authenticationMethod;
        
        private string customerNameText;
        public string CustomerNameText { get { return customerNameText; } set { SetProperty(ref customerNameText, value); } }
        
        private string yourNameText;
        public string YourNameText { get { return yourNameText; } set { SetProperty(ref yourNameText, value); } }
        
        private string emailText;
        public string EmailText { get { return emailText; } set { SetProperty(ref emailText, value); } }
        
        private string passwordText;
        public string PasswordText { get { return passwordText; } set { SetProperty(ref passwordText, value); } }
        
        private string confirmPasswordText;
        public string ConfirmPasswordText { get { return confirmPasswordText; } set { SetProperty(ref confirmPasswordText, value); } }
        
        /// <summary>
        /// Each ErrorIsVisible flag is set true by a failed validation rule and is set false again
        /// by InitLabels before the next attempt.
        /// </summary>
        private bool customerNameErrorIsVisible;
        public bool CustomerNameErrorIsVisible { get { return customerNameErrorIsVisible; } set { SetProperty(ref customerNameErrorIsVisible, value); } }
        
        private bool yourNameErrorIsVisible;
        public bool YourNameErrorIsVisible { get { return yourNameErrorIsVisible; } set { SetProperty(ref yourNameErrorIsVisible, value); } }
        
        private bool emailErrorIsVisible;
        public bool EmailErrorIsVisible { get { return emailErrorIsVisible; } set { SetProperty(ref emailErrorIsVisible, value); } }
        
        /// <summary>
        /// Three password rules share this text. InitLabels does not clear it, so it is only
        /// overwritten when a password rule fails.
        /// </summary>
        private string passwordErrorText;
        public string PasswordErrorText { get { return passwordErrorText; } set { SetProperty(ref passwordErrorText, value); } }
        
        private bool passwordErrorIsVisible;
        public bool PasswordErrorIsVisible { get { return passwordErrorIsVisible; } set { SetProperty(ref passwordErrorIsVisible, value); } }
        
        private bool acceptConditionsErrorIsVisible;
        public bool AcceptConditionsErrorIsVisible { get { return acceptConditionsErrorIsVisible; } set { SetProperty(ref acceptConditionsErrorIsVisible, value); } }
        
        /// <summary>
        /// Bound to the accept-conditions switch. Registration is refused while it is false.
        /// </summary>
        private bool switchAcceptToggle;
        public bool SwitchAcceptToggle { get { return switchAcceptToggle; } set { SetProperty(ref switchAcceptToggle, value); } }
        #endregion

        #region Navigation
        public INavigation Navigation { get; set; }
        #endregion

        #region Commands
        private bool canExecute = true;
        /// <summary>
        /// Calling ChangeCanExecute on each guarded command makes bound controls query the flag
        /// again. OnDisappearingCommand has no predicate and is not refreshed.
        /// </summary>
        public bool CanExecute { get { return canExecute; } set { SetProperty(ref canExecute, value); OnAppearingCommand.ChangeCanExecute(); RegisterFreeCommand.ChangeCanExecute(); ViewLegalConditionsCommand.ChangeCanExecute(); } }

        public Command OnAppearingCommand { get; }
        public Command OnDisappearingCommand { get; }
        public Command RegisterFreeCommand { get; }
        public Command ViewLegalConditionsCommand { get; }
        #endregion

        #region Constructors
        /// <summary>
        /// Dependencies are stored exactly as passed. Navigation is not set here, and
        /// ViewLegalConditionsCommand needs it assigned through its public setter first.
        /// </summary>
        public RegisterViewModel(MessagingService _messagingService = null, AuthenticationMethod _authenticationMethod = null, UsersBL _usersBL = null, ProvisioningBL _provisioningBL = null)
        {
            provisioningBL = _provisioningBL;
            usersBL = _usersBL;
            messagingService = _messagingService;
            authenticationMethod = _authenticationMethod;

            Title = AppResources.Register_Title;

            // The async lambdas are not awaited by Command, so each Execute method catches its own
            // exceptions rather than letting them reach the binding.
            OnAppearingCommand = new Command(async () => await ExecuteOnAppearingCommand(), () => CanExecute);
            OnDisappearingCommand = new Command(() => ExecuteOnDisappearingCommand());
            RegisterFreeCommand = new Command(async () => await ExecuteRegisterFreeCommand(), () => CanExecute);
            ViewLegalConditionsCommand = new Command(async () => await ExecuteViewLegalConditionsCommand(), () => CanExecute);
        }
        #endregion

        #region Methods
        private async Task ExecuteOnAppearingCommand()
        {
            try
            {
                CanExecute = false;
                // The loading dialog is shown for the duration of the using block and hidden when
                // it is disposed, right after the error flags are reset.
                using (UserDialogs.Instance.Loading(AppResources.Loading)) { LoadInit(); };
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
        private async Task ExecuteRegisterFreeCommand()
        {
            try
            {
                CanExecute = false;
                using (UserDialogs.Instance.Loading(AppResources.Loading))
                {
                    // Hides every error flag first, so errors from an earlier attempt do not stay
                    // visible when they no longer apply.
                    InitLabels(false);
                    // Every rule below runs even after one has failed, so all field errors appear
                    // together. OK only records whether any rule failed.
                    bool OK = true;

                    if (SwitchAcceptToggle == false)
                    {
                        OK = false;
                        AcceptConditionsErrorIsVisible = true;
                    }

                    // This uses string equality, so two null values count as matching. The length
                    // rule below still rejects a null password.
                    if (PasswordText != ConfirmPasswordText)
                    {
                        OK = false;
                        PasswordErrorText = AppResources.Login_PasswordDoNotMatch;
                        PasswordErrorIsVisible = true;
                    }

                    if (String.IsNullOrEmpty(YourNameText))
                    {
                        YourNameErrorIsVisible = true;
                        OK = false;
                    }

                    if (String.IsNullOrEmpty(CustomerNameText))
                    {
                        CustomerNameErrorIsVisible = true;
                        OK = false;
                    }

                    // An email fails if it is null, empty or rejected by EmailUtils.IsEmail. The
                    // right side of the OR is only evaluated for non-empty text.
                    if (String.IsNullOrEmpty(EmailText) || !EmailUtils.IsEmail(EmailText))
                    {
                        EmailErrorIsVisible = true;
                        OK = false;
                    }

                    // Later password rules overwrite PasswordErrorText. For example, "ab+" typed
                    // in both boxes first gets the too-short text here (length 3 < 4), and then
                    // the '+' rule replaces it with the invalid-characters text.
                    if (PasswordText == null || PasswordText.Length < 4)
                    {
                        PasswordErrorText = AppResources.Login_PasswordNotLengthEnough;
                        PasswordErrorIsVisible = true;
                        OK = false;
                    }
                    if (PasswordText != null && PasswordText.Contains("+"))
                    {
                        PasswordErrorText = AppResources.Login_PasswordInvalidCharacters;
                        PasswordErrorIsVisible = true;
                        OK = false;
                    }


                    // The server lookup runs whenever an email is present, even if earlier rules
                    // failed. A taken address shows a warning dialog in addition to any inline
                    // flags.
                    if (EmailText != null && await usersBL.IsEmailAlreadyRegisteredAsync(EmailText))
                    {
                        await messagingService.ShowWarningAsync(AppResources.Register_EmailAlreadyRegistered);
                        OK = false;
                    }

                    if(OK)
                    {
                        //Register
                        IsBusy = true;
                        // Each remote step runs only if the previous one returned true:
                        // provisioning, then signing in with the same email and password, then
                        // logging the analytics event and replacing the main page.
                        OK = await provisioningBL.RegisterNewCustomerInProductAsync(CustomerNameText, EmailText, YourNameText, PasswordText);
                        if (OK)
                        {
                            //Login
                            OK = await authenticationMethod.Authenticated(EmailText, PasswordText);
                            if (OK)
                            {
                                SessionData.FirebaseAnalytics.LogEvent("APP_RegistroGratuito",
                                                                         new ChronosAnalytics.FirebaseParams(SessionData.LoggedCustomer, SessionData.LoggedUser, SessionData.Licence).Params,
                                                                         "RegisterView",
                                                                         "RegisterViewModel");
                                // Assigning MainPage replaces the whole current page tree instead
                                // of pushing onto the navigation stack.
                                Application.Current.MainPage = new TutorialView();
                            }
                            else
                            {
                                await messagingService.ShowWarningAsync(AppResources.Register_Error);
                            }
                        }
                        else
                        {
                            await messagingService.ShowWarningAsync(AppResources.Register_Error);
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
                // IsBusy is only set once registration starts, but it is cleared on every exit
                // path, including validation failures.
                IsBusy = false;
                CanExecute = true;
            }
        }
        private async Task ExecuteViewLegalConditionsCommand()
        {
            try
            {
                CanExecute = false;
                // Navigation must be assigned before this runs. CanExecute stays false until the
                // push completes.
                await Navigation.PushAsync(new LegalConditionsDocView());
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
        /// Has no body, so invoking OnDisappearingCommand has no effect.
        /// </summary>
        private void ExecuteOnDisappearingCommand()
        {

        }

        private void LoadInit()
        {
            try
            {
                // Only hides the error flags. Any exception is rethrown to
                // ExecuteOnAppearingCommand, which displays it.
                InitLabels(false);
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
        /// Sets all five visibility flags to the same value. Every caller in this class passes
        /// false.
        /// </summary>
        private void InitLabels(bool value)
        {
            try
            {
                CustomerNameErrorIsVisible = value;
                YourNameErrorIsVisible = value;
                EmailErrorIsVisible = value;
                PasswordErrorIsVisible = value;
                AcceptConditionsErrorIsVisible = value;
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
        #endregion
    }
}
