/*
 * Backs the password-recovery page. It checks the entered email, asks UsersBL to start recovery,
 * shows the outcome in the explanation text, and offers a command that goes back to the login
 * page. Both commands depend on a CanExecute flag that each one clears while it runs and restores
 * in finally; the setter re-queries both commands so their buttons follow the flag.
 */
using RalleLia.BL;
using RalleLia.Exceptions;
using RalleLia.Helpers;
using RalleLia.MessageService;
using RalleLia.Resources;
using RalleLia.Views;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;


namespace RalleLia.ViewModels
{
    public class RecoverPasswordViewModel: BaseViewModel
    {
        private MessagingService messagingService = null;
        private UsersBL usersBL = null;
        #region Properties

        /// <summary>
        /// Each change re-evaluates both commands' can-execute lambdas.
        /// </summary>
        public bool CanExecute
        {
            get { return canExecute; }
            set
            {
                SetProperty(ref canExecute, value);

                RecoverPasswordCommand.ChangeCanExecute();
                GoToLoginCommand.ChangeCanExecute();
            }
        }

        public INavigation Navigation { get; set; }
        public string EmailText
        {
            get { return emailText; }
            set { SetProperty(ref emailText, value); }
        }

        public bool EmailErrorIsVisible
        {
            get { return emailErrorIsVisble; }
            set { SetProperty(ref emailErrorIsVisble, value); }
        }

        public string EmailErrorText
        {
            get { return emailErrorText; }
            set { SetProperty(ref emailErrorText, value); }
        }
        
        public bool ExplanationIsVisible
        {
            get { return explanationIsVisible; }
            set { SetProperty(ref explanationIsVisible, value); }
        }

        public string ExplanationText
        {
            get { return explanationText; }
            set { SetProperty(ref explanationText, value); }
        }

       
        public Command OnAppearingCommand { get; }
        public Command OnDisappearingCommand { get; }
        public Command RecoverPasswordCommand { get; }
        public Command GoToLoginCommand { get; }
        #endregion

        #region Commands

        /// <summary>
        /// Starts as true and is set directly at declaration, so the setter does not touch commands
        /// before the constructor creates them.
        /// </summary>
        private bool canExecute = true;
        private string emailText;
        private bool emailErrorIsVisble;
        private string emailErrorText;
        
        private string explanationText;
        private bool explanationIsVisible;
        #endregion

        #region Constructors
        public RecoverPasswordViewModel(MessagingService _messagingService = null, UsersBL _usersBL = null)
        {
            this.messagingService = _messagingService;
            this.usersBL = _usersBL;

            Title = AppResources.PauseOptions_Title;

            // These wrap synchronous empty methods, unlike the async wrappers used by the other
            // two commands.
            OnAppearingCommand = new Command(() => ExecuteOnAppearingCommand());
            OnDisappearingCommand = new Command(() => ExecuteOnDisappearingCommand());
            RecoverPasswordCommand = new Command(async () => await ExecuteRecoverPasswordCommand(), () => { return CanExecute; });
            GoToLoginCommand = new Command(async () => await ExecuteGoToLoginCommand(), () => { return CanExecute; });
        }

        #endregion

        #region Methods
        private async Task ExecuteRecoverPasswordCommand()
        {
            try
            {
                CanExecute = false;
                // The loading dialog is disposed at the end of the using block, before any catch
                // block shows a message.
                using (Acr.UserDialogs.UserDialogs.Instance.Loading(AppResources.Loading))
                {

                    // Acts as a gate: validation sets it to false to skip the service call, and it
                    // is then reused to hold the service result.
                    bool recoverMyPasswordResult = true;
                    //HIDE ERRORDS
                    EmailErrorIsVisible = false;

                    // Not trimmed, so an email of only spaces skips this branch and is rejected by
                    // the IsEmail check instead.
                    if (string.IsNullOrEmpty(this.EmailText))
                    {
                        this.EmailErrorText = AppResources.RecoverPassword_EmailRequired;
                        this.EmailErrorIsVisible = true;
                        recoverMyPasswordResult = false;
                    }
                    else if (!EmailUtils.IsEmail(this.EmailText))
                    {
                        this.EmailErrorText = AppResources.RecoverPassword_EmailIncorrect;
                        this.EmailErrorIsVisible = true;
                        recoverMyPasswordResult = false;
                    }

                    if (recoverMyPasswordResult)
                    {
                        // Called only after both validation checks pass.
                        recoverMyPasswordResult = await usersBL.RecoverPasswordAsync(this.EmailText);

                        if (recoverMyPasswordResult)
                        {
                            // Both outcomes are shown in the explanation text; the email error
                            // label is used only for validation failures.
                            this.ExplanationIsVisible = true;
                            this.ExplanationText = AppResources.RecoverPassword_Instructions;
                        }
                        else
                        {
                            this.ExplanationIsVisible = true;
                            this.ExplanationText = AppResources.RecoverPassword_EmailIncorrect;
                        }
                    }
                }
            }
            catch (RentariaException ex)
            {
                // Exceptions are reported, and finally then re-enables both commands.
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
        /// Replaces the root page with a bare LoginView, with no NavigationPage around it.
        /// </summary>
        private async Task ExecuteGoToLoginCommand()
        {
            try
            {
                CanExecute = false;
                Application.Current.MainPage = new LoginView();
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
        #endregion

        #region AperationMethods
        private void ExecuteOnAppearingCommand()
        {
        }
        private void ExecuteOnDisappearingCommand()
        {
        }
        #endregion
    }
}
