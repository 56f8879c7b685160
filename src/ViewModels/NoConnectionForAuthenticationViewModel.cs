/*
 * Backs the page from which a failed authentication is retried. Retry logs in again with the
 * credentials held in SessionData. On success it replaces the app's root page. A rejected login
 * sends the user back to the welcome or login page, and any other failure keeps this page open
 * with a connection-help warning. OnAppearing and Retry share the CanExecute flag.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

using Acr.UserDialogs;

using RalleLia.BL;
using Xamarin.Essentials;
using RalleLia.Exceptions;
using RalleLia.MessageService;
using RalleLia.Helpers;
using RalleLia.Resources;
using RalleLia.Views;
using RalleLia.Models.Enums;

namespace RalleLia.ViewModels {
    public class NoConnectionForAuthenticationViewModel : BaseViewModel {
        #region [Atributos]
        private MessagingService messagingService;
        private AuthenticationBL authenticationBL;
        #endregion
        #region [Propiedades]
        public INavigation Navigation { get; set; }
        private bool canExecute = true;
        /// <summary>
        /// The setter re-queries OnAppearingCommand and RetryCommand, so both follow the flag.
        /// </summary>
        public bool CanExecute {
            get { return canExecute; }
            set {
                SetProperty(ref canExecute, value);
                OnAppearingCommand.ChangeCanExecute();
                RetryCommand.ChangeCanExecute();
            }
        }


        #endregion
        #region [Command]
        public Command OnAppearingCommand { get; }
        public Command OnDisappearingCommand { get; }

        public Command RetryCommand { get; }
        #endregion

        /// <summary>
        /// Both dependencies default to null and are used without null checks.
        /// </summary>
        public NoConnectionForAuthenticationViewModel(
            MessagingService _messagingService = null,
            AuthenticationBL _authenticationBL = null) {
            this.messagingService = _messagingService;
            this.authenticationBL = _authenticationBL;

            Title = "Problemas de conexión";

            OnAppearingCommand = new Command(
                execute: async () => await ExecuteOnAppearingCommand(),
                canExecute: () => CanExecute);
            OnDisappearingCommand = new Command(() => ExecuteOnDisappearingCommand());

            RetryCommand = new Command(
                execute: async () => await ExecuteRetryCommand(),
                canExecute: () => CanExecute
            );
        }

        #region [Métodos Privados]
        #endregion

        #region [Métodos públicos comandos]
        /// <summary>
        /// Only clears and then restores CanExecute, which makes both gated commands re-evaluate
        /// their enabled state.
        /// </summary>
        private async Task ExecuteOnAppearingCommand() {
            try {
                CanExecute = false;
                
            } catch (RentariaException ex) {
                await messagingService.ShowWarningAsync(ex);
            } catch (Exception ex) {
                await messagingService.ShowWarningAsync(ex);
            } finally {
                CanExecute = true;
            }
        }

        private void ExecuteOnDisappearingCommand() {
        }


        private async Task ExecuteRetryCommand() {
            try {
                CanExecute = false;
                using (UserDialogs.Instance.Loading(AppResources.Loading, null, null, true)) {

                    // The credentials come from SessionData, not from any input on this page.
                    if (await authenticationBL.AuthenticateAsync(SessionData.Email, SessionData.Password)) {
                        // On success the root page is replaced rather than pushed, so there is no
                        // back navigation to this page. PIN mode opens the PIN screen; otherwise
                        // the menu opens.
                        if (SessionData.InPinMode) {
                            Application.Current.MainPage = new PinView();
                        } else {
                            Application.Current.MainPage = new MenuView();
                        }
                        
                    } else {
                        // AuthResult is read after the failed call to tell a rejected login
                        // (NOAUTH) apart from any other failure.
                        if (SessionData.AuthResult == EAuthResult.NOAUTH) {
                            await messagingService.ShowWarningAsync(AppResources.Login_InvalidUserNameOrPassword);
                            // On the first launch ever the welcome carousel opens; on later
                            // launches the login page opens.
                            if (VersionTracking.IsFirstLaunchEver) Application.Current.MainPage = new WelcomeCarouselView();
                            else Application.Current.MainPage = new LoginView();

                        } else {
                            // Any result other than NOAUTH keeps this page open so the user can
                            // retry.
                            await messagingService.ShowWarningAsync(AppResources.HelpForNoInternetConnection);
                        }
                    }
                }
            } catch (RentariaException ex) {
                await messagingService.ShowMessageAsync(ex);
            } catch (Exception ex) {
                await messagingService.ShowWarningAsync(ex);
            } finally {
                CanExecute = true;
            }
        }

        #endregion
    }
}
