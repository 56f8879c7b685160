/*
 * Lets the user type a message and, when the toolbar OK item is tapped, sends it through the
 * marketing business layer and reports the outcome in an alert. The XAML controls are built before
 * the toolbar item is added, because the send handler reads TextMessage. Each time the page
 * appears it logs a screen view to analytics.
 */
using System;
using RalleLia.BL;
using RalleLia.Components;
using RalleLia.Resources;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalleLia.Pages
{
    public partial class SendMessageToMarketingPage : ContentPage
    {
        public SendMessageToMarketingPage()
        {
            InitializeComponent();
            InitializeToolBar();
        }

        private void InitializeToolBar()
        {
            // The lambda starts the async void send and returns at once, so the toolbar item does
            // not wait for the message to go out.
            ToolbarItem yesButton = new ToolbarItem("OK", "", () => SendMessageAsync());
            ToolbarItems.Add(yesButton);
        }

        private async void SendMessageAsync()
        {
            // Null or empty text never reaches the business layer and only shows the empty-text
            // alert, while whitespace-only text passes this check.
            if (!String.IsNullOrEmpty(TextMessage.Text))
            {
                if (await GlobalVariables.Instance.GetMarketingBL().SendMessageToMarketingAsync(TextMessage.Text))
                {
                    await DisplayAlert(AppResources.Alert_Informative, AppResources.SendMessageToMarketing_EmailSent, AppResources.Alert_Ok);

                    // The text is cleared only after a true result, so a failed send keeps the
                    // message for another try.
                    TextMessage.Text = "";
                }
                else
                {
                    await DisplayAlert(AppResources.Alert_Informative, AppResources.SendMessageToMarketing_CannotSendEmail, AppResources.Alert_Ok);
                }
            }
            else
            {
                await DisplayAlert(AppResources.Alert_Informative, AppResources.SendMessageToMarketing_EmptyText, AppResources.Alert_Ok);
            }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            GlobalVariables.Instance.FirebaseAnalytics.LogScreenView("SendMessageToMarketingPage", "root");
        }
    }
}
