/*
 * Shows the latest general-conditions document in a web view, with a loading image standing in for
 * the browser until the page has loaded. When the page appears, both gated commands are disabled
 * and a loading dialog is shown. A background task then switches to the loading image while the
 * newest document version is fetched and its public URL becomes the browser source. When the web
 * view reports navigation, NavigatedCommand swaps the loading image for the browser. Business
 * exceptions are shown as messages and other exceptions as warnings through the messaging service.
 */
using System;
using System.Threading.Tasks;
using Acr.UserDialogs;
using RalleLia.BL;
using RalleLia.Exceptions;
using RalleLia.Helpers;
using RalleLia.MessageService;
using RalleLia.Models.Enums;
using RalleLia.Resources;
using Xamarin.Forms;

namespace RalleLia.ViewModels
{
    public class LegalConditionsDocViewModel : BaseViewModel
    {
        #region Services
        private MessagingService messagingService;
        #endregion

        #region Bindable Properties
        public INavigation Navigation { get; set; }
        private bool canExecute = true;
        /// <summary>
        /// The setter re-evaluates the two commands whose can-execute predicate reads this flag, so
        /// bound controls enable or disable right away; OnDisappearingCommand has no predicate and
        /// is not affected.
        /// </summary>
        public bool CanExecute
        {
            get { return canExecute; }
            set
            {
                SetProperty(ref canExecute, value);
                OnAppearingCommand.ChangeCanExecute();
                NavigatedCommand.ChangeCanExecute();
            }
        }

        /// <summary>
        /// Replaced as a whole object rather than having its Url changed, so SetProperty raises the
        /// change notification the web view binds to.
        /// </summary>
        private Xamarin.Forms.UrlWebViewSource browserSource;
        public Xamarin.Forms.UrlWebViewSource BrowserSource
        {
            get { return browserSource; }
            set { SetProperty(ref browserSource, value); }
        }

        /// <summary>
        /// Kept opposite to BrowserIsVisible by ShowConditions.
        /// </summary>
        private bool imgLoadingIsVisible;
        public bool ImgLoadingIsVisible
        {
            get { return imgLoadingIsVisible; }
            set { SetProperty(ref imgLoadingIsVisible, value); }
        }

        private bool browserIsVisible;
        public bool BrowserIsVisible
        {
            get { return browserIsVisible; }
            set { SetProperty(ref browserIsVisible, value); }
        }
        #endregion

        #region Navigation Properties
        #endregion

        #region Commands
        public Command OnAppearingCommand { get; }
        public Command OnDisappearingCommand { get; }
        public Command NavigatedCommand { get; }
        #endregion

        #region Other Properties
        private LegalConditionsBL legalConditionsBL;
        #endregion

        /// <summary>
        /// Both dependencies default to null and are used without null checks, so callers must pass
        /// them for the commands to work.
        /// </summary>
        public LegalConditionsDocViewModel(MessagingService _messagingService = null, LegalConditionsBL _legalConditionsBL = null)
        {
            messagingService = _messagingService;
            legalConditionsBL = _legalConditionsBL;

            Title = AppResources.LegalConditionsDoc_Title;

            this.OnAppearingCommand = new Command(async () => await ExecuteOnAppearingCommand(), () => { return CanExecute; });
            OnDisappearingCommand = new Command(() => ExecuteOnDisappearingCommand());
            NavigatedCommand = new Command(async () => await ExecuteNavigatedCommand(), () => { return CanExecute; });
        }

        async Task ExecuteOnAppearingCommand()
        {
            try
            {
                // Disables both gated commands while loading; the finally block turns them back on
                // even if the load throws.
                CanExecute = false;
                using (UserDialogs.Instance.Loading(AppResources.Loading))
                {
                    // Started without being awaited, so it runs alongside LoadLastVersionAsync.
                    Task.Run(async () => await CheckInBackgroundAsync());
                    await LoadLastVersionAsync();
                }
            }
            catch (RentariaException biex)
            {
                await messagingService.ShowMessageAsync(biex);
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

        async Task ExecuteNavigatedCommand()
        {
            try
            {
                // Called once the web view has navigated, i.e. once the document has loaded, to
                // hide the loading image and show the browser.
                ShowConditions(true);
            }
            catch (RentariaException biex)
            {
                await messagingService.ShowMessageAsync(biex);
            }
            catch (Exception ex)
            {
                await messagingService.ShowWarningAsync(ex);
            }
        }

        private void ExecuteOnDisappearingCommand()
        {
        }

        async Task LoadLastVersionAsync()
        {
            try
            {
                var lastVersion = await legalConditionsBL.GetLastVersionAsync(ELegalConditionType.GeneralConditions);

                // A null version leaves the previous BrowserSource in place, so the browser stays
                // hidden until a navigation happens.
                if (lastVersion != null)
                {
                    BrowserSource = new UrlWebViewSource()
                    {
                        Url = lastVersion.publicURL,
                    };
                }
            }
            catch (RentariaException biex)
            {
                throw biex;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        async Task CheckInBackgroundAsync()
        {
            ShowConditions(false);
            await Task.Delay(5000);
        }

        /// <summary>
        /// true shows the browser and hides the loading image; false does the reverse.
        /// </summary>
        void ShowConditions(bool value)
        {
            try
            {
                ImgLoadingIsVisible = !value;
                BrowserIsVisible = value;
            }
            catch (RentariaException biex)
            {
                throw biex;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
