/*
 * Shows a web page for a notification's url and keeps a loading panel up until the WebView reports
 * that navigation finished or five seconds pass, whichever comes first. ShowDetail only sets
 * visibility, so running it from both paths is harmless.
 */
using System;
using Xamarin.Forms;

namespace RalleLia.Pages
{
    public partial class InAppNotificationsDetailPage : ContentPage
    {
        public InAppNotificationsDetailPage(string url)
        {
            InitializeComponent();
            // The timeout covers pages that never raise Navigated.
            System.Threading.Tasks.Task.Run(async () => await CheckInBackgroundAsync());

            // The handler is attached before Source is set so the first navigation is not missed.
            Browser.Navigated += Browser_Navigated;
            Browser.Source = url;
        }

        private async System.Threading.Tasks.Task CheckInBackgroundAsync()
        {
            await System.Threading.Tasks.Task.Delay(5000);

            Device.BeginInvokeOnMainThread(() =>
            {
                ShowDetail();
            });
        }

        private void ShowDetail()
        {
            StackLoading.IsVisible = false;
            StackContent.IsVisible = true;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            BL.GlobalVariables.Instance.FirebaseAnalytics.LogScreenView("InAppNotificationsDetailPage", "root");
        }

        private void Browser_Navigated(object sender, WebNavigatedEventArgs e)
        {
            ShowDetail();
        }
    }
}
