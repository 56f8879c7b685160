/*
 * Sends text typed by the user to MarketingBL under a loading dialog and reports the outcome.
 * Empty text is refused with a warning before any call is made. A successful send clears the text;
 * a failed send keeps it so it can be sent again. OnAppearing and SendMessage share the CanExecute
 * flag, which blocks a second send while one is running.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Essentials;

using Acr.UserDialogs;
using RalleLia.Models;
using RalleLia.BL;

using RalleLia.Exceptions;
using RalleLia.MessageService;

using RalleLia.Resources;

using RalleLia.Models.Enums;

namespace RalleLia.ViewModels {
    public class SendMessageToMarketingViewModel : BaseViewModel {
        #region [Atributos]
        private MessagingService messagingService;
        private MarketingBL marketingBL;
    
        #endregion
        #region [Propiedades]
        public INavigation Navigation { get; set; }

        private bool canExecute = true;
        /// <summary>
        /// The setter re-queries OnAppearingCommand and SendMessageCommand, so both follow the
        /// flag.
        /// </summary>
        public bool CanExecute {
            get { return canExecute; }
            set {
                SetProperty(ref canExecute, value);
                OnAppearingCommand.ChangeCanExecute();
                SendMessageCommand.ChangeCanExecute();
            }
        }

        private string textMessageText;
        /// <summary>
        /// Holds the message text; it is reset only after a successful send.
        /// </summary>
        public string TextMessageText {
            get {
                return textMessageText;
            }
            set {
                SetProperty(ref textMessageText, value);
            }
        }

        #endregion
        #region [Command]
        public Command OnAppearingCommand { get; }
        public Command OnDisappearingCommand { get; }

        public Command SendMessageCommand { get; }
        #endregion

        /// <summary>
        /// Both dependencies default to null and are used without null checks.
        /// </summary>
        public SendMessageToMarketingViewModel(
            MessagingService _messagingService = null,
            MarketingBL _marketingBL = null) {
            this.messagingService = _messagingService;
            this.marketingBL = _marketingBL;

            Title = AppResources.Menu_WeHearYou;

            OnAppearingCommand = new Command(
                execute: async () => await ExecuteOnAppearingCommand(),
                canExecute: () => CanExecute);
            OnDisappearingCommand = new Command(() => ExecuteOnDisappearingCommand());

            SendMessageCommand = new Command(
                execute: async () => await ExecuteSendMessageCommand(),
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
                await messagingService.ShowMessageAsync(ex);
            } catch (Exception ex) {
                await messagingService.ShowWarningAsync(ex);
            } finally {
                CanExecute = true;
            }
        }

        private void ExecuteOnDisappearingCommand() {
        }
        

        private async Task ExecuteSendMessageCommand() {
            try {
                CanExecute = false;
                using (UserDialogs.Instance.Loading(AppResources.Loading, null, null, true)) {

                    // Null and empty text both count as no message. Text made only of whitespace
                    // passes this check and is sent.
                    if (!String.IsNullOrEmpty(this.TextMessageText)) {
                        // A false result means the service reported the message was not sent.
                        // Exceptions take the catch blocks instead.
                        if (await marketingBL.SendMessageToMarketingAsync(this.TextMessageText)) {
                            await messagingService.ShowInfoAsync(AppResources.SendMessageToMarketing_EmailSent);

                            // Text is cleared only here, so it survives a failed send or an
                            // exception.
                            this.TextMessageText = "";
                        } else {
                            await messagingService.ShowWarningAsync(AppResources.SendMessageToMarketing_CannotSendEmail);
                        }

                    } else {
                        await messagingService.ShowWarningAsync(AppResources.SendMessageToMarketing_EmptyText);
                    }
                }

            } catch (RentariaException ex) {
                await messagingService.ShowMessageAsync(ex);
            } catch (Exception ex) {
                await messagingService.ShowWarningAsync(ex);
            } finally {
                // Runs after every outcome, including the early warnings, so the send button
                // always comes back.
                CanExecute = true;
            }
        }

        #endregion
    }

}
