/*
 * Lets the user choose how many premium licences to buy and whether to pay monthly or yearly. It
 * shows the total price and hands the choice to RequestBillingInformationPage. The constructor
 * starts three background loads: the enabled-user count, which sets the minimum and the starting
 * selection; the unit prices for both intervals; and whether the account has been premium before,
 * which changes two texts. These loads and the click handlers share _interval, _licencesSelected
 * and MINIMUM_NUMBER_LICENCES. Every label change is posted to the main thread through
 * Device.BeginInvokeOnMainThread.
 */
using RalleLia.Resources;
using System;
using System.Threading.Tasks;
using RalleLia.Styles;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalleLia.Pages.ExternalPurchase
{
    public partial class SelectPlanExternalPage : ContentPage
    {
        private enum EInterval { Month, Year };

        private BL.GlobalVariables _gv;
        /// <summary>
        /// Starts at Year and decides which unit price, suffix, discount block and minimum rule
        /// apply.
        /// </summary>
        private ChronosApi.Models.ELicenceInterval _interval;
        /// <summary>
        /// Zero means the price has not loaded yet, and RefreshLicenceInfo draws nothing while
        /// either price is zero.
        /// </summary>
        private double _unitPriceMonth;
        private double _unitPriceYear;
        private int _licencesSelected;
        /// <summary>
        /// Count of enabled users, filled by DetectMiniumNumberOfLicencesAsync and used again
        /// whenever the interval changes.
        /// </summary>
        private int _usersnumber;        

        private const int MINIMUM_PACKAGE = 5;

        /// <summary>
        /// Lowest selectable count, below which the minus button is hidden. It is the user count on
        /// the yearly plan and the larger of the user count and MINIMUM_PACKAGE on the monthly
        /// plan.
        /// </summary>
        private int MINIMUM_NUMBER_LICENCES = MINIMUM_PACKAGE;        

        private bool hasItBeenPremium;

        /// <summary>
        /// Placeholders that are replaced inside resource strings.
        /// </summary>
        private const string MINIMUM = "%MIN%";
        private const string CURRENTUSERS = "%USERS%";

        public SelectPlanExternalPage()
        {
            InitializeComponent();

            // The text is built once from the package size, and CheckAnualMimimumLicences only
            // toggles its visibility.
            AnnualLicencesMessage.Text = AppResources.SelectPlanExternalPage_MessageAnnualMinimumLicences.Replace(MINIMUM, MINIMUM_PACKAGE.ToString());
            AnnualLicencesMessage.IsVisible = false;

            _unitPriceMonth = 0;
            _unitPriceYear = 0;

            NavigationPage.SetBackButtonTitle(this, " ");
            _gv = BL.GlobalVariables.Instance;


            _interval = ChronosApi.Models.ELicenceInterval.Year;

            NavigationPage.SetBackButtonTitle(this, " ");            
            // None of the three loads is awaited, so the constructor returns at once and the loads
            // can finish in any order; the refresh after each of the first two fills the labels
            // once both prices and the count are in.
            Task.Run(async () => await DetectMiniumNumberOfLicencesAsync());
            Task.Run(async () => await GetPriceAsync());
            Task.Run(async () => await GetHasItBeenPremiumAsync());
        }

        private async Task GetHasItBeenPremiumAsync()
        {
            hasItBeenPremium = await _gv.GetLicenceBL().HasItBeenPremiumAsync();
            // When this is false, the texts from the page markup stay as they are.
            if (hasItBeenPremium)
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    this.BtnContinue.Text = AppResources.SelectPlanExternalPage_ContractPremiumNow;
                    this.LblExplanation.Text = AppResources.SelectPlanExternalPage_ExplanationNotPremium;
                });
            }
        }

        private async Task GetPriceAsync()
        {
            this.ChangeLoadingIndicatorsStatus(true);

            // Both prices are fetched one after the other while the indicators spin.
            _unitPriceMonth = await _gv.GetPaymentBL().GetPlanPriceAsync(ChronosApi.Models.EProductPlans.CHRONOS_PREMIUM, ChronosApi.Models.ELicenceInterval.Month);
            _unitPriceYear = await _gv.GetPaymentBL().GetPlanPriceAsync(ChronosApi.Models.EProductPlans.CHRONOS_PREMIUM, ChronosApi.Models.ELicenceInterval.Year);

            this.ChangeLoadingIndicatorsStatus(false);

            // If the user count has not arrived yet, this shows 0 licences at 0€, and the later
            // refresh from DetectMiniumNumberOfLicencesAsync replaces it.
            this.RefreshLicenceInfo();
        }

        private void RefreshLicenceInfo()
        {            
            if (_unitPriceYear != 0 && _unitPriceMonth != 0)
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    LblNumberLicences.Text = _licencesSelected.ToString();

                    if (_interval == ChronosApi.Models.ELicenceInterval.Year)
                    {
                        // The total is the count times the unit price, for example 7 licences at
                        // 30 per year shows "210€".
                        LblPrice.Text = (_licencesSelected * _unitPriceYear).ToString() + "€";
                        LblSuffix.Text = AppResources.SelectPlanPage_SufixYear;
                    }
                    else
                    {
                        LblPrice.Text = (_licencesSelected * _unitPriceMonth).ToString() + "€";
                        LblSuffix.Text = AppResources.SelectPlanPage_SufixMonth;
                    }

                    UsersNumber.Text = AppResources.SelectPlanExternalPage_UsersNumberMessage.Replace(CURRENTUSERS, _usersnumber.ToString());                    
                    LblDiscount.Text = AppResources.SelectPlanExternalPage_Discount;                    

                    // Hiding minus at the minimum is what stops decrements below it; for example,
                    // with minimum 5 and 5 selected, only the replacement shows.
                    this.BtnMinus.IsVisible = _licencesSelected > this.MINIMUM_NUMBER_LICENCES ? true : false;
                    this.MinusReplacement.IsVisible = !this.BtnMinus.IsVisible;                    

                    // The discount block only shows for the yearly plan.
                    this.StackDiscount.IsVisible = _interval == ChronosApi.Models.ELicenceInterval.Year ? true : false;
                });
            }
        }


        private void ChangeLoadingIndicatorsStatus(bool isVisible)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                PriceIndicator.IsRunning = isVisible;
                PriceIndicator.IsVisible = isVisible;
                NumberLicencesIndicator.IsRunning = isVisible;
                NumberLicencesIndicator.IsVisible = isVisible;

                LblPrice.IsVisible = !isVisible;
                LblNumberLicences.IsVisible = !isVisible;
                // The discount block stays hidden while loading and afterwards only appears for a
                // yearly plan once both prices are known.
                this.StackDiscount.IsVisible = !isVisible && _interval == ChronosApi.Models.ELicenceInterval.Year && _unitPriceYear != 0 && _unitPriceMonth != 0;
            });                        
        }        

        private async Task DetectMiniumNumberOfLicencesAsync()
        {         
            var usersnumber = await _gv.GetUsersBL().GetNumberEnabledAsync();
            _usersnumber = usersnumber;
            // The non-short-circuit | evaluates both sides. Since _interval starts as Year, the
            // minimum becomes the user count even below 5: 3 users gives 3 yearly, while on the
            // monthly plan 3 users gives 5 and 8 users gives 8.
            if (usersnumber > this.MINIMUM_NUMBER_LICENCES | _interval == ChronosApi.Models.ELicenceInterval.Year)
            {
                this.MINIMUM_NUMBER_LICENCES = usersnumber;
            }
            else
            {
                this.MINIMUM_NUMBER_LICENCES = MINIMUM_PACKAGE;
            }

            // The selection starts at the larger of the user count and the minimum, for example 3
            // users on the monthly plan starts at 5.
            if(usersnumber < this.MINIMUM_NUMBER_LICENCES)
            {
                _licencesSelected = this.MINIMUM_NUMBER_LICENCES;
            }
            else
            {
                _licencesSelected = usersnumber;
            }
            
            this.RefreshLicenceInfo();
        }

        private void ChangeIntervalButtonsStatus()
        {
            Device.BeginInvokeOnMainThread(() =>
            {                
                if (_interval == ChronosApi.Models.ELicenceInterval.Month)
                {
                    BtnYear.BackgroundColor = RentariaColors.LightGray;
                    BtnYear.TextColor = RentariaColors.DarkGray;

                    BtnMonth.BackgroundColor = RentariaColors.DarkGray;
                    BtnMonth.TextColor = RentariaColors.WhiteText;
                }
                else
                {
                    BtnYear.BackgroundColor = RentariaColors.DarkGray;
                    BtnYear.TextColor = RentariaColors.WhiteText;

                    BtnMonth.BackgroundColor = RentariaColors.LightGray;
                    BtnMonth.TextColor = RentariaColors.DarkGray;
                }
            });
        }

        /// <summary>
        /// There is no lower-bound check here; the count stays at or above the minimum only because
        /// of the minus button's visibility.
        /// </summary>
        private async void HandleMinus_Clicked(object sender, EventArgs e)
        {
            this.ChangeLoadingIndicatorsStatus(true);

            // The spinner calls around this synchronous update are both queued to the main thread.
            _licencesSelected--;

            this.CheckAnualMimimumLicences();
            this.RefreshLicenceInfo();

            this.ChangeLoadingIndicatorsStatus(false);
        }

        private async void HandlePlus_Clicked(object sender, EventArgs e)
        {
            this.ChangeLoadingIndicatorsStatus(true);

            // There is no upper limit on the count.
            _licencesSelected++;

            this.CheckAnualMimimumLicences();
            this.RefreshLicenceInfo();

            this.ChangeLoadingIndicatorsStatus(false);
        }

        private async void HandleContinue_Clicked(object sender, EventArgs e)
        {
            _gv.FirebaseAnalytics.LogEvent("premium_plan_selection_continue", new Analytics.FirebaseParams(_gv.LoggedCustomer, _gv.LoggedUser, _gv.Licence).Params, "SelectPlanExternal", "externalpurchase");
            // The chosen interval and count are passed as they stand; the push is not awaited.
            RequestBillingInformationPage page = new RequestBillingInformationPage(_interval, _licencesSelected);  
            this.Navigation.PushAsync(page);
        }

        private async void HandleYear_Clicked(object sender, EventArgs e)
        {                        
            // Tapping the interval that is already active does nothing.
            if (this._interval == ChronosApi.Models.ELicenceInterval.Month)
            {
                this._interval = ChronosApi.Models.ELicenceInterval.Year;
                // The yearly minimum has no package floor, and the selection is not lowered, so
                // the user may decrease it back down to the user count.
                this.MINIMUM_NUMBER_LICENCES = _usersnumber;
                this.CheckAnualMimimumLicences();
                this.RefreshLicenceInfo();

                this.ChangeIntervalButtonsStatus();
            }
        }

        private async void HandleMonth_Clicked(object sender, EventArgs e)
        {            
            if(this._interval == ChronosApi.Models.ELicenceInterval.Year)
            {
                this._interval = ChronosApi.Models.ELicenceInterval.Month;               
                // For example, 3 users with 3 selected on the yearly plan gives a monthly minimum
                // of 5, so the selection is raised to 5 and the annual message then shows.
                this.MINIMUM_NUMBER_LICENCES = _usersnumber <= MINIMUM_PACKAGE ? MINIMUM_PACKAGE : _usersnumber;
                this._licencesSelected = _licencesSelected < this.MINIMUM_NUMBER_LICENCES ? this.MINIMUM_NUMBER_LICENCES : _licencesSelected;                
                this.CheckAnualMimimumLicences();
                this.RefreshLicenceInfo();

                this.ChangeIntervalButtonsStatus();
            }                
        }

        private void CheckAnualMimimumLicences()
        {
            // The non-short-circuit & checks both sides. The message only shows on the monthly
            // plan at exactly the package size, so monthly with 6 selected hides it.
            if (_licencesSelected == MINIMUM_PACKAGE & this._interval == ChronosApi.Models.ELicenceInterval.Month)
            {
                this.AnnualLicencesMessage.IsVisible = true;
            }
            else
            {
                this.AnnualLicencesMessage.IsVisible = false;
            }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Logs a screen view each time the page appears, not only when it is created.
            BL.GlobalVariables.Instance.FirebaseAnalytics.LogScreenView(nameof(SelectPlanExternalPage), "externalpurchase");
        }        
    }
}
