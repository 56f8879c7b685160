/*
 * Shows the latest general legal conditions in a web view, with a loading image until the view is
 * revealed. The constructor starts two background tasks: one fetches the last version and, if
 * there is one, subscribes to Navigated and points Browser at its public URL on the main thread,
 * or shows the HTML-encoded error message on failure. The other waits five seconds and reveals the
 * view whatever the state. ShowConditions is the single reveal step, reached from a finished
 * navigation, an error or that timeout.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using RalleLia.Pages.MultimediaControls;
using Xamarin.Forms.Xaml;
using RalleLia.ChronosApi.Models;
using RalleLia.Models;
using RalleLia.Models.Enums;
using RalleLia.BL;
using RalleLia.Resources;

namespace RalleLia.Pages
{
    public partial class LegalConditionsDoc : ContentPage
    {
        public LegalConditionsDoc()
        {
            InitializeComponent();
            // Run off the UI thread so the constructor returns at once; the exception is caught
            // inside the task because nothing awaits it.
            Task.Run(async () =>
            {
                try
                {
                    await LoadLastVersionAsync();
                }
                catch (Exception ex)
                {
                    // Browser is a UI element, so the error page and the reveal are both
                    // marshalled to the main thread.
                    Device.BeginInvokeOnMainThread(
                    () =>
                    {
                        Browser.Source = new HtmlWebViewSource
                        {
                            Html = "<html><body><h4>" + System.Net.WebUtility.HtmlEncode(ex.Message) + "</h4></body></html>"
                        };
                        ShowConditions();
                    });
                }
            });
            Task.Run(async () =>
            {
                await CheckInBackgroundAsync();
            });
        }

        private async Task CheckInBackgroundAsync()
        {
            // Fallback: after 5000 ms the view is shown even if loading is still pending or
            // returned no document, so the loading image never stays forever.
            await Task.Delay(5000);
            Device.BeginInvokeOnMainThread(
            () =>
            {
                ShowConditions();
            });
        }
        protected override void OnAppearing()
        {
            base.OnAppearing();
            GlobalVariables.Instance.FirebaseAnalytics.LogScreenView("LegalConditionsDoc", "root");
        }

        /// <summary>
        /// Wraps the localized loading message in a minimal HTML page for use as a web view source.
        /// </summary>
        private HtmlWebViewSource GenerateLoadingText()
        {
            string HtmlString = "<html><body>" +
                        "<h4>" + AppResources.LegalConditionsDoc_LoadingConditions + "</h4>" +
                        "</body></html>";

            return new HtmlWebViewSource
            {
                Html = HtmlString
            };
        }

        private async Task LoadLastVersionAsync()
        {
            LegalCondition legalCondition = await GlobalVariables.Instance.GetLegalConditionsBL().GetLastVersionAsync(ELegalConditionType.GeneralConditions);
            // A null result sets no source and attaches no handler, so only the five-second
            // fallback reveals the view.
            if (legalCondition != null)
            {
                // Attached before the source is set so the first completed navigation triggers the
                // reveal.
                Browser.Navigated += Browser_Navigated;
                Device.BeginInvokeOnMainThread(
                () =>
                {
                    Browser.Source = new UrlWebViewSource
                    {
                        Url = legalCondition.publicURL
                    };
                });
            }
        }

        private void ShowConditions()
        {
            ImgLoading.IsVisible = false;
            Browser.IsVisible = true;
        }

        private void Browser_Navigated(object sender, WebNavigatedEventArgs e)
        {
            ShowConditions();
        }
    }
}
