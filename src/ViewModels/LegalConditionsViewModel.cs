/*
 * Loads the URL of the latest general legal conditions into a web view source and controls whether
 * a loading image or the browser is visible. The constructor starts LoadInit on the thread pool
 * without awaiting it; that fetches the URL and then, after a five-second delay, switches the page
 * from the loading image to the browser. OnNavigatedCommand performs the same switch as soon as
 * the web view reports navigation, so whichever comes first reveals the conditions.
 */
using System;
using System.Threading.Tasks;
using RalleLia.BL;
using RalleLia.Exceptions;
using RalleLia.MessageService;
using RalleLia.Models.Enums;
using Xamarin.Forms;

namespace RalleLia.ViewModels
{
    public class LegalConditionsViewModel : BaseViewModel
    {
        private MessagingService messagingService;
        private LegalConditionsBL legalConditionsBL;
        private WebViewSource source;
        private bool imageLoadingIsVisible;
        private bool browserIsVisible;

        public INavigation Navigation { get; set; }
        public WebViewSource Source
        {
            get { return source; }
            set { SetProperty(ref source, value); }
        }
        public bool ImageLoadingIsVisible
        {
            get { return imageLoadingIsVisible; }
            set { SetProperty(ref imageLoadingIsVisible, value); }
        }
        public bool BrowserIsVisible
        {
            get { return this.browserIsVisible; }
            set
            {
                this.SetProperty(ref this.browserIsVisible, value);
            }
        }
        public Command OnAppearingCommand { get; set; }
        public Command OnDisappearingCommand { get; set; }
        public Command OnNavigatedCommand { get; set; }

        public LegalConditionsViewModel(MessagingService _messageService = null, LegalConditionsBL _legalConditionsBL = null)
        {
            messagingService = _messageService;
            legalConditionsBL = _legalConditionsBL;

            Title = Resources.AppResources.PauseOptions_Title;

            OnAppearingCommand = new Command(() => ExecuteOnAppearingCommand());
            OnDisappearingCommand = new Command(() => ExecuteOnDisappearingCommand());
            OnNavigatedCommand = new Command(() => ExecuteOnNavigatedCommand());

            // Not awaited, so the constructor returns at once and the fetch and the delayed reveal
            // run in the background.
            Task.Run(async () =>
            {
                await LoadInit();
            });
        }

        private async Task LoadInit()
        {
            try
            {
                // A failure here is shown as a warning but does not stop the delayed reveal below,
                // so the browser still becomes visible, possibly with no Source.
                await LoadLastVersionAsync();
            }
            catch (Exception ex)
            {
                await messagingService.ShowWarningAsync(ex);
            }
            await CheckInBackgroundAsync();
        }

        private async Task LoadLastVersionAsync()
        {
            var condition = await legalConditionsBL.GetLastVersionAsync(ELegalConditionType.GeneralConditions);
            // With no condition returned, Source keeps its previous value, which is null on a
            // fresh instance.
            if (condition != null)
            {
                this.Source = new UrlWebViewSource() { Url = condition.publicURL };
            }
        }

        private async Task CheckInBackgroundAsync()
        {
            IsBusy = true;

            // Five seconds after loading, the conditions are revealed whether or not the web view
            // has reported navigation.
            await Task.Delay(5000);
            this.ShowConditions();

            IsBusy = false;
        }

        private void ExecuteOnNavigatedCommand()
        {
            this.ShowConditions();
        }

        /// <summary>
        /// Repeated calls set the same values again, which lets the timer and the navigation event
        /// both call it.
        /// </summary>
        private void ShowConditions()
        {
            this.ImageLoadingIsVisible = false;
            this.BrowserIsVisible = true;
        }

        private void ExecuteOnAppearingCommand()
        {

        }

        private void ExecuteOnDisappearingCommand()
        {

        }
    }
}
