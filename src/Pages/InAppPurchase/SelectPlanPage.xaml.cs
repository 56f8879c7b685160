/*
 * Lets the user pick a licence count and a monthly or yearly billing interval, then hands the
 * choice to a purchase summary page. The constructor starts two background tasks that run
 * concurrently. One asks LicenceManager for a starting package from the number of enabled users.
 * The other checks whether the customer was premium before and changes the wording if so.
 * RefreshLicenceInfo is the single place that turns the manager's current package and _interval
 * into label text and into _selectedPrice and _selectedProductId, which the continue handler
 * passes on. Every UI change goes through Device.BeginInvokeOnMainThread, so background callers
 * can use these helpers and their updates run in the order queued.
 */
using RalleLia.BL;
using RalleLia.ChronosApi.Models;
using RalleLia.Models;
using RalleLia.Models.Enums;
using RalleLia.Components;
using Plugin.InAppBilling;
using System.Threading.Tasks;
using RalleLia.Styles;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalleLia.Pages.InAppPurchase
{
    public partial class SelectPlanPage : ContentPage
    {
        enum EInterval {
            Month,
            Year
        }

        GlobalVariables _gv;
        bool _closeOnPurchase;
        LicenceManager _licenceManager;

        /// <summary>
        /// Selects which of the manager's prices and product ids RefreshLicenceInfo copies into the
        /// selection. It starts as Year.
        /// </summary>
        ELicenceInterval _interval;
        /// <summary>
        /// _selectedPrice and _selectedProductId are written only by RefreshLicenceInfo and read by
        /// HandleContinue_Clicked. They therefore always describe the package and interval last
        /// rendered.
        /// </summary>
        string _selectedPrice;
        string _selectedProductId;

        /// <summary>
        /// Placeholder token in the SelectPlanPage_Explanation2 resource that is swapped for the
        /// displayed price.
        /// </summary>
        const string PREFIX_AMOUNT = "%AMOUNT%";

        /// <summary>
        /// Written by the background task started in the constructor, off the UI thread.
        /// </summary>
        bool hasItBeenPremium;

        public SelectPlanPage()
        {
            InitializeComponent();
        }
        public SelectPlanPage(bool closeOnPurchase)
        {
            InitializeComponent();

            NavigationPage.SetBackButtonTitle(this, " ");

            this._gv = GlobalVariables.Instance;
            this._licenceManager = new LicenceManager();
            this._closeOnPurchase = closeOnPurchase;
            this._interval = ELicenceInterval.Year;
            this._selectedPrice = "";

            NavigationPage.SetBackButtonTitle(this, " ");

            // Both tasks are fire-and-forget, so their UI updates can arrive in either order.
            // Exceptions they throw are not observed here.
            _ = Task.Run(async () => await DetectMiniumNumberOfLicencesAsync());
            _ = Task.Run(async () => await GetHasItBeenPremiumAsync());
        }

        async Task GetHasItBeenPremiumAsync() {
            hasItBeenPremium = await _gv.GetLicenceBL().HasItBeenPremiumAsync();

            // Only a true result changes the texts. Otherwise the button and explanation keep
            // their default wording.
            if (hasItBeenPremium) {
                Device.BeginInvokeOnMainThread(() => {
                    BtnContinue.Text = Resources.AppResources.SelectPlanExternalPage_ContractPremiumNow;
                    LblExplanation.Text = Resources.AppResources.SelectPlanExternalPage_ExplanationNotPremium;
                });
            }
        }

        /// <summary>
        /// Reads the manager's current package at the moment the queued block runs on the main
        /// thread, not when this method is called.
        /// </summary>
        void RefreshLicenceInfo() 
        {
            Device.BeginInvokeOnMainThread(() => {

                this.LblNumberLicences.Text = this._licenceManager.NumberLicences.ToString();
                this.LblPrice.FontSize = 30;
                this.LblPrice.FontStyle = EFontStyle.Bold;
                // Font and discount are reset first because an earlier call may have set them for
                // the contact-us case.
                this.LblDiscount.Text = "";

                if (this._interval == ELicenceInterval.Year) {
                    // An empty YearPrice means no yearly price for this package. The price label
                    // then shows the contact-us text in a smaller, regular font, and the selection
                    // still stores the empty price.
                    if (this._licenceManager.YearPrice == "") {
                        this.LblPrice.Text = Resources.AppResources.SelectPlanPage_ContactUs;
                        this.LblSuffix.Text = "";
                        this.LblPrice.FontSize = 24;
                        this.LblPrice.FontStyle = EFontStyle.Regular;
                        this.LblExplanation2.Text = Resources.AppResources.SelectPlanPage_ContactUs;
                    }
                    else {
                        this.LblPrice.Text = this._licenceManager.YearPrice;
                        this.LblSuffix.Text = Resources.AppResources.SelectPlanPage_SufixYear;
                        this.LblDiscount.Text = Resources.AppResources.SelectPlanPage_Discount;
                        // Builds the explanation line. For a template "Pay %AMOUNT%" with price P
                        // and suffix S, the result is "Pay P" followed directly by S.
                        this.LblExplanation2.Text = Resources.AppResources.SelectPlanPage_Explanation2.Replace(PREFIX_AMOUNT, this.LblPrice.Text) + this.LblSuffix.Text;
                    }

                    this._selectedPrice = this._licenceManager.YearPrice;
                    this._selectedProductId = this._licenceManager.ProductYearId;
                }
                else {
                    this.LblPrice.Text = this._licenceManager.MonthPrice;
                    this.LblSuffix.Text = Resources.AppResources.SelectPlanPage_SufixMonth;
                    this._selectedPrice = this._licenceManager.MonthPrice;
                    this._selectedProductId = this._licenceManager.ProductMonthId;
                    this.LblExplanation2.Text = Resources.AppResources.SelectPlanPage_Explanation2.Replace(PREFIX_AMOUNT, this.LblPrice.Text) + this.LblSuffix.Text;
                }

                this.LblExplanation2.IsVisible = true;
                // On the first package the minus button is hidden and MinusReplacement is shown in
                // its place. Plus is hidden on the last package.
                this.BtnMinus.IsVisible = !this._licenceManager.InFirstPackage;
                this.MinusReplacement.IsVisible = !this.BtnMinus.IsVisible;
                this.BtnPlus.IsVisible = !this._licenceManager.InLastPackage;
                this.StackDiscount.IsVisible = this._interval == ELicenceInterval.Year;
            });
        }

        /// <summary>
        /// When true, the spinners show and the price and count labels hide. When false, the
        /// reverse. The discount row appears only when not loading and the interval is yearly.
        /// </summary>
        void ChangeLoadingIndicatorsStatus(bool isVisible) 
        {
            //in this function it use the reverse
            Device.BeginInvokeOnMainThread(() => {

                this.PriceIndicator.IsRunning = isVisible;
                this.PriceIndicator.IsVisible = isVisible;

                this.NumberLicencesIndicator.IsRunning = isVisible;
                this.NumberLicencesIndicator.IsVisible = isVisible;

                this.LblPrice.IsVisible = !isVisible;
                this.LblNumberLicences.IsVisible = !isVisible;
                this.StackDiscount.IsVisible = !isVisible && this._interval == ELicenceInterval.Year;
            });
        }

        /// <summary>
        /// The steps go show spinners, fetch the enabled user count, let the manager pick a
        /// package, render, then hide spinners. Because both UI helpers queue their work on the
        /// main thread in this order, the labels are filled before they become visible.
        /// </summary>
        async Task DetectMiniumNumberOfLicencesAsync() {
            ChangeLoadingIndicatorsStatus(true);

            int numberEnabledUsers = await this._gv.GetUsersBL().GetNumberEnabledAsync();
            await _licenceManager.SetOptimalPackage(numberEnabledUsers);
            RefreshLicenceInfo();
            ChangeLoadingIndicatorsStatus(false);
        }

        void ChangeIntervalButtonsStatus()
        {
            Device.BeginInvokeOnMainThread(() => {
                // Highlights the active interval in dark gray with white text and dims the other
                // in light gray.
                if (this._interval == ELicenceInterval.Month) {
                    this.BtnYear.BackgroundColor = RentariaColors.LightGray;
                    this.BtnYear.TextColor = RentariaColors.DarkGray;
                    this.BtnMonth.BackgroundColor = RentariaColors.DarkGray;
                    this.BtnMonth.TextColor = RentariaColors.WhiteText;
                }
                else {
                    this.BtnYear.BackgroundColor = RentariaColors.DarkGray;
                    this.BtnYear.TextColor = RentariaColors.WhiteText;
                    this.BtnMonth.BackgroundColor = RentariaColors.LightGray;
                    this.BtnMonth.TextColor = RentariaColors.DarkGray;
                }
            });
        }

        /// <summary>
        /// Same loading, step, render, unload sequence as the initial detection, moving one package
        /// down. HandlePlus_Clicked moves one package up.
        /// </summary>
        async void HandleMinus_Clicked(object sender, System.EventArgs e)
        {
            ChangeLoadingIndicatorsStatus(true);
            await this._licenceManager.Previous();
            RefreshLicenceInfo();
            ChangeLoadingIndicatorsStatus(false);
        }

        async void HandlePlus_Clicked(object sender, System.EventArgs e)
        {
            ChangeLoadingIndicatorsStatus(true);
            await this._licenceManager.Next();
            RefreshLicenceInfo();
            ChangeLoadingIndicatorsStatus(false);
        }

        async void HandleSubscriptions_Clicked(object sender, System.EventArgs e)
        {
            var page = new ExternalPurchase.SelectPlanExternalPage();
            _ = this.Navigation.PushAsync(page);
        }

        async void HandleContinue_Clicked(object sender, System.EventArgs e)
        {
            _gv.FirebaseAnalytics.LogEvent("premium_plan_selection_continue", new Analytics.FirebaseParams(_gv.LoggedCustomer, _gv.LoggedUser, _gv.Licence).Params, "SelectPlanPage", "inapppurchase");
            // Hands the last rendered selection to ResumePage. The final true argument is passed
            // through unchanged.
            var page = new ResumePage(this._interval, this._selectedProductId, this._licenceManager.NumberLicences, this._selectedPrice, true);
            _ = this.Navigation.PushAsync(page);
        }

        async void HandleYear_Clicked(object sender, System.EventArgs e)
        {
            
            // Acts only on an actual change, so tapping the active interval again does nothing.
            // HandleMonth_Clicked follows the same rule.
            if (this._interval == ELicenceInterval.Month) {

                this._interval = ELicenceInterval.Year;
                RefreshLicenceInfo();
                ChangeIntervalButtonsStatus();
            }
        }

        async void HandleMonth_Clicked(object sender, System.EventArgs e)
        {
            if (this._interval == ELicenceInterval.Year) {
                this._interval = ELicenceInterval.Month;
                RefreshLicenceInfo();
                ChangeIntervalButtonsStatus();
            }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Logged each time the page appears, including when the user navigates back to it.
            GlobalVariables.Instance.FirebaseAnalytics.LogScreenView("SelectPlanPage", "inapppurchase");
        }
    }
}
