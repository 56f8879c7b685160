/*
 * Sends a free-text message through the support business layer when the toolbar OK item is tapped,
 * then shows a sent, failed or empty-text alert. Controls are created first so the handler can
 * read TextMessage, and each appearance is logged as a screen view.
 */
using System;
using RalleLia.BL;
using RalleLia.Resources;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalleLia.Pages
{
    public partial class SendMessageToSupportPage : ContentPage
    {
        public SendMessageToSupportPage()
        {
            InitializeComponent();
            InitializeToolBar();
        }

        private void InitializeToolBar()
        {
            // The async void send starts and the lambda returns without waiting, so several taps
            // can start several sends.
            ToolbarItem yesButton = new ToolbarItem("OK", "", () => SendMessageAsync());
            ToolbarItems.Add(yesButton);
        }

        private async void SendMessageAsync()
        {
            // A null or empty message gets the empty-text alert and is not sent; text made only of
            // spaces is still sent.
            if (!String.IsNullOrEmpty(TextMessage.Text))
            {
                if (await GlobalVariables.Instance.GetSupportBL().SendMessageToSupportAsync(TextMessage.Text))
                {
                    await DisplayAlert(AppResources.Alert_Informative, AppResources.SendMessageToSupport_EmailSent, AppResources.Alert_Ok);

                    // The box is emptied only when the send returns true, so after a failure the
                    // user can retry the same text.
                    TextMessage.Text = "";
                }
                else
                {
                    await DisplayAlert(AppResources.Alert_Informative, AppResources.SendMessageToSupport_CannotSendEmail, AppResources.Alert_Ok);
                }
            }
            else
            {
                await DisplayAlert(AppResources.Alert_Informative, AppResources.SendMessageToSupport_EmptyText, AppResources.Alert_Ok);
            }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            GlobalVariables.Instance.FirebaseAnalytics.LogScreenView("SendMessageToSupportPage", "root");
        }
    }
}
