/*
 * Backs a page shown while the logged user's email address is still unverified. It offers a resend
 * of the validation email and a check that pops the page once the address is confirmed. Each
 * command clears the shared CanExecute flag at its start and restores it in finally, so bound
 * buttons are disabled while an operation is running. A RentariaException goes to ShowMessageAsync
 * and any other exception to ShowWarningAsync. The injected services default to null, and
 * Navigation must be set by the view before ValidatedCommand runs.
 */
using System;
using System.Threading.Tasks;
using Acr.UserDialogs;
using RalleLia.BL;
using RalleLia.Exceptions;
using RalleLia.Helpers;
using RalleLia.MessageService;
using RalleLia.Views;
using Xamarin.Forms;

namespace RalleLia.ViewModels
{
    public class EmailNotValidatedViewModel : BaseViewModel
    {
        private MessagingService messagingService;
        private UsersBL usersBL;
        private AuthenticationBL authenticationBL;

        public INavigation Navigation { get; set; }

        /// <summary>
        /// Assigned by the field initializer instead of the setter, because the setter touches the
        /// commands, which do not exist until the constructor has built them.
        /// </summary>
        private bool canExecute = true;
        public bool CanExecute
        {
            get { return this.canExecute; }
            // ChangeCanExecute on each command makes bound controls re-query predicates that all
            // return CanExecute; setting this property before the constructor creates the commands
            // would throw a NullReferenceException.
            set
            {
                this.SetProperty(ref canExecute, value);
                this.OnAppearingCommand.ChangeCanExecute();
                this.ResendEmailCommand.ChangeCanExecute();
                this.ValidatedCommand.ChangeCanExecute();
            }
        }

        public Command OnAppearingCommand { get; }
        public Command OnDisappearingCommand { get; }
        public Command ResendEmailCommand { get; }
        public Command ValidatedCommand { get; }

        /// <summary>
        /// The services are stored as given; the resend and validated commands and the error
        /// handlers call into them, so real instances are needed there.
        /// </summary>
        public EmailNotValidatedViewModel(MessagingService _messagingService = null, UsersBL _usersBL = null, AuthenticationBL _authenticationBL = null)
        {
            messagingService = _messagingService;
            usersBL = _usersBL;
            authenticationBL = _authenticationBL;

            Title = Resources.AppResources.EmailNotValidatedView_Title;

            OnAppearingCommand = new Command(async () => await ExecuteOnAppearingCommand(), 
                () => { return CanExecute; });
            OnDisappearingCommand = new Command(() => ExecuteOnDisappearingCommand());

            ResendEmailCommand = new Command(async () => await ExecuteResendEmailCommand(),
                () => { return CanExecute; });
            ValidatedCommand = new Command(async () => await ExecuteValidatedCommand(),
                () => { return CanExecute; }
            );
        }

        /// <summary>
        /// Only clears CanExecute and sets it back, which refreshes the enabled state of the three
        /// commands when the page appears.
        /// </summary>
        private async Task ExecuteOnAppearingCommand()
        {
            try
            {
                CanExecute = false;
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

        private async Task ExecuteResendEmailCommand()
        {
            try
            {
                CanExecute = false;

                using (UserDialogs.Instance.Loading(Resources.AppResources.Loading))
                {
                    // With no logged user, nothing is sent and no message is shown; the loading
                    // dialog simply closes.
                    if (SessionData.LoggedUser != null)
                    {
                        // The boolean result picks the message: true confirms the email was sent
                        // again, false shows the error text.
                        if (await authenticationBL.ResendEmailValidationAsync(SessionData.LoggedUser.Email))
                        {
                            await messagingService.ShowWarningAsync(Resources.AppResources.EmailNotVerified_EmailResend);
                        }
                        else
                        {
                            await messagingService.ShowWarningAsync(Resources.AppResources.EmailNotVerified_Error);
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

        private async Task ExecuteValidatedCommand()
        {
            try
            {
                CanExecute = false;

                using (UserDialogs.Instance.Loading(Resources.AppResources.Loading))
                {
                    // On a confirmed address the page pops itself, so it must have been pushed
                    // onto the Navigation stack.
                    if (await usersBL.IsEmailValidatedAsync())
                    {
                        await Navigation.PopAsync();
                    }
                    else
                    {
                        // An address that is still unconfirmed leaves the page in place and only
                        // shows the not-verified message.
                        await messagingService.ShowWarningAsync(Resources.AppResources.EmailNotVerified_NotVerifiedErrorMessage);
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

        private void ExecuteOnDisappearingCommand()
        {

        }
    }
}
