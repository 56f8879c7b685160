/*
 * Backs a modal page titled with the no-connection text. Retry closes the modal under a loading
 * dialog and returns to the page beneath it. OnAppearing only toggles the shared CanExecute flag.
 * ErrorDescription is a bindable text that the constructor sets.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

using Acr.UserDialogs;

using RalleLia.BL;

using RalleLia.Exceptions;
using RalleLia.MessageService;

using RalleLia.Resources;

namespace RalleLia.ViewModels {
    public class NoConnectionViewModel : BaseViewModel {
        #region [Atributos]
        private MessagingService messagingService;
        private CheckConnectionBL checkConnectionBL;

        private string errorDescription;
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
        public string ErrorDescription {
            get {
                return errorDescription;
            }
            set {
                SetProperty(ref errorDescription, value);
            }
        }


        #endregion
        #region [Command]
        public Command OnAppearingCommand { get; }
        public Command OnDisappearingCommand { get; }

        public Command RetryCommand { get; }
        #endregion

        /// <summary>
        /// Both dependencies default to null. messagingService is used without checks when an error
        /// is shown.
        /// </summary>
        public NoConnectionViewModel(
            MessagingService _messagingService = null,
            CheckConnectionBL _checkConnectionBL=null) {
            this.messagingService = _messagingService;
            this.checkConnectionBL = _checkConnectionBL;

            Title = AppResources.NoConnection_Title;
            ErrorDescription = "";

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


        /// <summary>
        /// Pops the modal page while the loading dialog is shown. If the pop throws, the error is
        /// displayed, and finally re-enables the commands.
        /// </summary>
        private async Task ExecuteRetryCommand() {
            try {
                CanExecute = false;
                using (UserDialogs.Instance.Loading(AppResources.Loading, null, null, true)) {

                    await Navigation.PopModalAsync();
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
