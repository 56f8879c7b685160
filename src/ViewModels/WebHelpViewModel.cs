/*
 * Backs the help page. On appearing it reads the app version, picks the help address for the
 * detected language, and binds that address to BrowserSource. The work runs on a thread-pool
 * thread inside a loading dialog. Errors from it are shown through MessagingService.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Essentials;

using Acr.UserDialogs;
using RalleLia.BL;

using RalleLia.Exceptions;
using RalleLia.MessageService;
using RalleLia.Models.Enums;
using RalleLia.Resources;

namespace RalleLia.ViewModels {
    public class WebHelpViewModel : BaseViewModel {
        #region[Atributos]
        private MessagingService messagingService;

        private string labelSoftwareVersionText;

        private string browserSource;
        #endregion
        #region[Propiedades]
        public INavigation Navigation { get; set; }


        public string LabelSoftwareVersionText {
            get {
                return labelSoftwareVersionText;
            }
            set {
                SetProperty(ref labelSoftwareVersionText, value);
            }
        }

        public string BrowserSource {
            get {
                return browserSource;
            }
            set {
                SetProperty(ref browserSource, value);
            }
        }
        #endregion

        #region[Command]
        public Command OnAppearingCommand { get; set; }
        public Command OnDisappearingCommand { get; set; }
        #endregion

        public WebHelpViewModel(
            MessagingService _messagingService = null) {
            // The service defaults to null and is used only to show errors.
            this.messagingService = _messagingService;

            Title = AppResources.PauseOptions_Title;

            OnAppearingCommand = new Command(async () =>
                await ExecuteOnAppearingCommand());
            OnDisappearingCommand = new Command(() => ExecuteOnDisappearingCommand());

            Title = AppResources.Help_Title;
        }


        #region [Métodos Privados]
        private async Task OnInit() {
            try {
                // VersionTracking from Xamarin.Essentials gives the version string of the
                // installed app.
                LabelSoftwareVersionText = VersionTracking.CurrentVersion.ToString();

                string url = "https://help.example/kb/english";
                // Spanish gets its own help address. English and every other language use the same
                // default address.
                ELanguages currentLanguage = LanguageUtils.Detect();
                switch (currentLanguage) {
                    case ELanguages.SPANISH:
                        url = "https://support.example/portal/kb";
                        break;
                    case ELanguages.ENGLISH:
                        url = "https://help.example/kb/english";
                        break;
                    default:
                        url = "https://help.example/kb/english";
                        break;
                }

                // Assigned on a thread-pool thread, because OnInit runs inside Task.Run.
                this.BrowserSource = url;
                    
                // Blocks the worker thread for three seconds before returning. The loading dialog
                // therefore stays visible that long after BrowserSource is set.
                Task.Delay(3000).Wait();
            } catch (RentariaException ex) {
                throw ex;
            } catch (Exception ex) {
                throw ex;
            }
        }
        #endregion

        #region [Métodos públicos comandos]
        private async Task ExecuteOnAppearingCommand() {
            try {
                using (UserDialogs.Instance.Loading(AppResources.Loading, null, null, true)) {
                    // Running OnInit off the UI thread means its blocking wait does not freeze the
                    // interface. Exceptions thrown inside it surface at this await and reach the
                    // catch blocks below.
                    await Task.Run(async () => {
                        await OnInit();
                    });
                }
            } catch (RentariaException ex) {
                await messagingService.ShowMessageAsync(ex);
            } catch (Exception ex) {
                await messagingService.ShowWarningAsync(ex);
            }
        }

        private void ExecuteOnDisappearingCommand() {
        }
        #endregion
    }
}
