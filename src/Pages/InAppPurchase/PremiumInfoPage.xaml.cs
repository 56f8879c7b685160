/*
 * Presents the premium benefits as a carousel. Its buttons move to the next page, open a
 * plan-selection page for the platform, or close the carousel, and each press is logged as an
 * analytics event. The constructor checks in the background whether the account has been premium
 * before, which changes the second continue button's text when the user moves forward. Background
 * images switch between portrait and landscape files on every size change.
 */
using RalleLia.ChronosAnalytics;
using RalleLia.Pages.ExternalPurchase;
using RalleLia.Resources;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalleLia.Pages.InAppPurchase {
    public partial class PremiumInfoPage : CarouselPage {
        private RalleLia.BL.GlobalVariables _gv;
        /// <summary>
        /// Filled by the background check. It stays false until that check completes, so an early
        /// Continue press keeps the default label.
        /// </summary>
        private bool hasItBeenPremium = false;

        public PremiumInfoPage(bool showReturnButton) {
            InitializeComponent();
            BtnReturn.IsVisible = showReturnButton;
            BtnReturn2.IsVisible = showReturnButton;

            _gv = RalleLia.BL.GlobalVariables.Instance;

            Task.Run(async () => {
                await GetHasItBeenPremiumAsync();
            });
        }

        private async Task GetHasItBeenPremiumAsync() {
            hasItBeenPremium = await _gv.GetLicenceBL().HasItBeenPremiumAsync();
        }

        private void OnSizeChanged(object sender, EventArgs e) {
            LoadImages();
        }

        private void LoadImages() {

            // Height greater than width counts as portrait. A square size uses the landscape file.
            if (this.Height > this.Width) {
                ImgBackground.Source = ImageSource.FromFile("premium_background.jpg");
                ImgBackground2.Source = ImageSource.FromFile("premium_background.jpg");
            }
            else {
                ImgBackground.Source = ImageSource.FromFile("premium_backgroundh.jpg");
                ImgBackground2.Source = ImageSource.FromFile("premium_backgroundh.jpg");
            }
        }

        private void GoToNextPage() {
            int currentPageIndex = this.Children.IndexOf(this.CurrentPage);
            // On the last page, or when the current page is not among the children, the carousel
            // stays where it is.
            if (currentPageIndex >= 0 && currentPageIndex < this.Children.Count - 1) {
                this.CurrentPage = this.Children[currentPageIndex + 1];
            }
        }

        private async void HandleContinue_Clicked(object sender, EventArgs e) {
            _gv.FirebaseAnalytics.LogEvent("premium_list1_continue_button", new FirebaseParams(_gv.LoggedCustomer, _gv.LoggedUser, _gv.Licence).Params, "PremiumInfoPage", "inapppurchase");
            if (hasItBeenPremium) {
                Device.BeginInvokeOnMainThread(() => {
                    BtnContinue2.Text = AppResources.PremiumInfoPage_Continue;
                });
            }
            GoToNextPage();
        }

        private async void Handle_Clicked(object sender, EventArgs e) {
            var gv = RalleLia.BL.GlobalVariables.Instance;

            // The licence is fetched once when none is cached. A null result is still treated like
            // a free plan below.
            if (gv.Licence == null) {
                gv.Licence = await gv.GetLicenceBL().GetLicenceAsync();
            }

            if (gv.Licence == null || gv.Licence.ProductPlan == ChronosApi.Models.EProductPlans.CHRONOS_FREE) {
                // iOS opens the in-app plan selection and Android the external one. Other
                // platforms do nothing.
                switch (Device.RuntimePlatform) {
                    case Device.iOS:
                        SelectPlanPage selectPlanPage = new SelectPlanPage(true);
                        await this.Navigation.PushAsync(selectPlanPage);
                        break;
                    case Device.Android:
                        SelectPlanExternalPage selectPlanExternalPage = new SelectPlanExternalPage();
                        await this.Navigation.PushAsync(selectPlanExternalPage);
                        break;
                }
            }
            else {
                await DisplayAlert(AppResources.Alert_Warning, AppResources.PremiumInfoPage_YouAreAlreadyPremium, AppResources.Alert_Ok);
            }
            // Logged after the navigation or alert completes, with whatever licence is cached by
            // then.
            _gv.FirebaseAnalytics.LogEvent("premium_list2_continue_button", new FirebaseParams(_gv.LoggedCustomer, _gv.LoggedUser, _gv.Licence).Params, "PremiumInfoPage", "inapppurchase");
        }

        private void HandleNotNow_Clicked(object sender, EventArgs e) {
            // One-based position, so pressing on the first page logs premium_list1_not_now_button.
            int currentPage = this.Children.IndexOf(this.CurrentPage) +1 ;
            _gv.FirebaseAnalytics.LogEvent("premium_list" + currentPage + "_not_now_button", new FirebaseParams(_gv.LoggedCustomer, _gv.LoggedUser, _gv.Licence).Params, "PremiumInfoPage", "inapppurchase");
            Navigation.PopAsync();
        }

        protected override void OnAppearing() {
            
            base.OnAppearing();
            RalleLia.BL.GlobalVariables.Instance.FirebaseAnalytics.LogScreenView("PremiumInfoPage", "inapppurchase");
        }
    }
}
