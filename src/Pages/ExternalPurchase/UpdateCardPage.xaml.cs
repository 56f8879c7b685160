/*
 * Lets the user change the licence count and billing interval of an existing externally purchased
 * subscription and submit the change. The licence-taking constructor starts three background tasks
 * that load the enabled user count, the monthly and yearly unit prices, and the current licence.
 * These tasks run concurrently with no fixed order between them, and each ends by calling
 * RefreshLicenceInfo, which draws nothing until both prices are non-zero. The tasks and the button
 * handlers share _licencesSelected, _interval and the static MINIMUM_NUMBER_LICENCES, and then
 * redraw. Continue sends the chosen plan, reloads the global licence and returns to the root page.
 */
using System;
using RalleLia.Styles;
using Xamarin.Forms;
using RalleLia.BL;
using RalleLia.ChronosApi.Models;
using RalleLia.Models;
using RalleLia.Models.Enums;
using RalleLia.Pages.InAppPurchase;

namespace RalleLia.Pages.ExternalPurchase
{
    public partial class UpdatePlanExternalPage : ContentPage
    {
        private GlobalVariables _gv;
        private ELicenceInterval _interval;
        private double _unitPriceMonth = 0;
        private double _unitPriceYear = 0;
        private double _discount = 0;
        /// <summary>
        /// Licence count currently shown and sent by Continue.
        /// </summary>
        private int _licencesSelected;
        private Licence _actualLicence;
        /// <summary>
        /// Count of enabled users, used as a floor for the selectable count.
        /// </summary>
        private int _usersnumber;

        /// <summary>
        /// Placeholder tokens replaced inside localized resource strings.
        /// </summary>
        private const string MINIMUM = "%MIN%";
        private const string CURRENTUSERS = "%USERS%";

        private const int MINIMUM_PACKAGE = 5;

        /// <summary>
        /// Static, so one value is shared by every instance of this page; it starts at
        /// MINIMUM_PACKAGE and is reassigned by the loaders and interval handlers.
        /// </summary>
        private static int MINIMUM_NUMBER_LICENCES = MINIMUM_PACKAGE;

        enum EInterval
        {
            Month = 0,
            Year = 1
        }

        /// <summary>
        /// Sets only the minimum-package message; it leaves _gv unset and starts no loading.
        /// </summary>
        public UpdatePlanExternalPage()
        {
            InitializeComponent();
            AnnualLicencesMessage.Text = RalleLia.Resources.AppResources.SelectPlanExternalPage_MessageAnnualMinimumLicences.Replace(MINIMUM, MINIMUM_PACKAGE.ToString());
            AnnualLicencesMessage.IsVisible = false;
            NavigationPage.SetBackButtonTitle(this, " ");
        }

        public UpdatePlanExternalPage(Licence actualLicence)
        {
            InitializeComponent();
            AnnualLicencesMessage.Text = RalleLia.Resources.AppResources.SelectPlanExternalPage_MessageAnnualMinimumLicences.Replace(MINIMUM, MINIMUM_PACKAGE.ToString());
            AnnualLicencesMessage.IsVisible = false;
            NavigationPage.SetBackButtonTitle(this, " ");
            _gv = GlobalVariables.Instance;
            _actualLicence = actualLicence;

            // Each task runs on the thread pool; UI writes inside them go through
            // Device.BeginInvokeOnMainThread.
            System.Threading.Tasks.Task.Run(async () => await DetectMiniumNumberOfLicencesAsync());
            System.Threading.Tasks.Task.Run(async () => await GetPriceAsync());
            System.Threading.Tasks.Task.Run(async () => await SetActualLicenceInfoAsync());
        }

        /// <summary>
        /// Sets the floor and the initial count from the enabled user count; for example, with 8
        /// users the floor and count become 8, while with 3 users on a non-yearly interval the
        /// floor is 5 and the count 5.
        /// </summary>
        private async System.Threading.Tasks.Task DetectMiniumNumberOfLicencesAsync()
        {
            _usersnumber = await _gv.GetUsersBL().GetNumberEnabledAsync();

            // The single | evaluates both sides; the comparison is against the current static
            // value, which an earlier page may have changed.
            if (_usersnumber > MINIMUM_NUMBER_LICENCES | _interval == ELicenceInterval.Year)
            {
                MINIMUM_NUMBER_LICENCES = _usersnumber;
            }
            else
            {
                MINIMUM_NUMBER_LICENCES = MINIMUM_PACKAGE;
            }

            // After the branch above, the count ends up as the larger of the user count and the
            // floor.
            if (_usersnumber < MINIMUM_NUMBER_LICENCES)
            {
                _licencesSelected = MINIMUM_NUMBER_LICENCES;
            }
            else
            {
                _licencesSelected = _usersnumber;
            }

            RefreshLicenceInfo();
        }

        /// <summary>
        /// Loads both unit prices and derives the yearly discount; for example, 10 per month and 96
        /// per year gives 96 / 120 = 0.8, so the discount is 20 after rounding to a whole percent.
        /// </summary>
        private async System.Threading.Tasks.Task GetPriceAsync()
        {
            _unitPriceMonth = await _gv.GetPaymentBL().GetPlanPriceAsync(EProductPlans.CHRONOS_PREMIUM, ELicenceInterval.Month);
            _unitPriceYear = await _gv.GetPaymentBL().GetPlanPriceAsync(EProductPlans.CHRONOS_PREMIUM, ELicenceInterval.Year);

            var anualPriceWithoutDiscount = _unitPriceMonth * 12;
            var yearPercentage = _unitPriceYear / anualPriceWithoutDiscount;
            _discount = (1 - yearPercentage) * 100;
            _discount = Math.Round(_discount);

            RefreshLicenceInfo();
        }

        /// <summary>
        /// Does nothing until both prices are loaded, so calls made by the other loaders before
        /// GetPriceAsync finishes leave the labels unchanged.
        /// </summary>
        private async void RefreshLicenceInfo()
        {
            if (_unitPriceYear != 0 && _unitPriceMonth != 0)
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    LblNumberLicences.Text = _licencesSelected.ToString();

                    if (_interval == ELicenceInterval.Year)
                    {
                        // Total is count times unit price, for example 7 yearly licences at 96
                        // shows "672€".
                        LblPrice.Text = (_licencesSelected * _unitPriceYear).ToString() + "€";
                        LblSuffix.Text = RalleLia.Resources.AppResources.UpdatePlanExternalPage_SufixYear;
                    }
                    else
                    {
                        LblPrice.Text = (_licencesSelected * _unitPriceMonth).ToString() + "€";
                        LblSuffix.Text = RalleLia.Resources.AppResources.UpdatePlanExternalPage_SufixMonth;
                    }

                    UsersNumber.Text = RalleLia.Resources.AppResources.SelectPlanExternalPage_UsersNumberMessage.Replace(CURRENTUSERS, _usersnumber.ToString());
                    LblDiscount.Text = _discount.ToString() + "%";

                    // Hiding the minus button at the floor is what keeps HandleMinus_Clicked from
                    // going below it; MinusReplacement is shown in its place.
                    BtnMinus.IsVisible = _licencesSelected > MINIMUM_NUMBER_LICENCES;
                    MinusReplacement.IsVisible = !BtnMinus.IsVisible;

                    StackDiscount.IsVisible = _interval == ELicenceInterval.Year;
                });
            }
        }

        /// <summary>
        /// Swaps the spinners and the value labels; the discount block shows only for Year and only
        /// when not loading.
        /// </summary>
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

                StackDiscount.IsVisible = _interval == ELicenceInterval.Year && !isVisible;
            });
        }

        /// <summary>
        /// Overwrites the count and interval with the values of the current licence; the cast
        /// relies on LicenceInterval holding a value of ELicenceInterval.
        /// </summary>
        private async System.Threading.Tasks.Task SetActualLicenceInfoAsync()
        {
            ChangeLoadingIndicatorsStatus(true);
            _licencesSelected = _actualLicence.NumberLicences;
            _interval = (ELicenceInterval)_actualLicence.LicenceInterval;
            RefreshLicenceInfo();
            ChangeIntervalButtonsStatus();
            ChangeLoadingIndicatorsStatus(false);
        }

        /// <summary>
        /// The selected interval button gets the dark background with white text, and the other
        /// gets the light one.
        /// </summary>
        private void ChangeIntervalButtonsStatus()
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                if (_interval == ELicenceInterval.Month)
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
        /// No bound check here; the visibility set in RefreshLicenceInfo limits how far the count
        /// can fall.
        /// </summary>
        async void HandleMinus_Clicked(object sender, EventArgs e)
        {
            ChangeLoadingIndicatorsStatus(true);
            _licencesSelected--;
            CheckAnualMimimumLicences();
            RefreshLicenceInfo();
            ChangeLoadingIndicatorsStatus(false);
        }

        /// <summary>
        /// Shows the message only for a monthly plan at exactly MINIMUM_PACKAGE licences; the
        /// single &amp; evaluates both operands.
        /// </summary>
        private void CheckAnualMimimumLicences()
        {
            if (_licencesSelected == MINIMUM_PACKAGE & _interval == ELicenceInterval.Month)
            {
                AnnualLicencesMessage.IsVisible = true;
            }
            else
            {
                AnnualLicencesMessage.IsVisible = false;
            }
        }

        /// <summary>
        /// Has no upper limit on the count.
        /// </summary>
        async void HandlePlus_Clicked(object sender, EventArgs e)
        {
            ChangeLoadingIndicatorsStatus(true);
            _licencesSelected++;
            RefreshLicenceInfo();
            ChangeLoadingIndicatorsStatus(false);
        }

        /// <summary>
        /// After confirmation, hides Continue behind an activity indicator while the change request
        /// runs, then restores it.
        /// </summary>
        async void HandleContinue_Clicked(object sender, EventArgs e)
        {
            if (await DisplayAlert(RalleLia.Resources.AppResources.Alert_Warning, RalleLia.Resources.AppResources.UpdatePlanPage_ConfirmPlanChange, RalleLia.Resources.AppResources.Continue, RalleLia.Resources.AppResources.Cancel))
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    BtnContinue.IsVisible = false;
                    ActivityChangingPlan.IsVisible = true;
                });

                // Sends the interval and count currently on screen.
                await _gv.GetPaymentBL().RequestModifySubscriptionAsync(_interval, _licencesSelected);

                Device.BeginInvokeOnMainThread(() =>
                {
                    BtnContinue.IsVisible = true;
                    ActivityChangingPlan.IsVisible = false;
                });

                await DisplayAlert(RalleLia.Resources.AppResources.Alert_Informative, RalleLia.Resources.AppResources.UpdatePlanExternalPage_ChangesInProgress, RalleLia.Resources.AppResources.Alert_Ok);

                // Reloads the shared licence so other pages see the result of the request.
                _gv.Licence = await _gv.GetLicenceBL().GetLicenceAsync();

                // Not awaited, so the handler ends without waiting for the navigation to finish.
                Navigation.PopToRootAsync();
            }
        }

        /// <summary>
        /// Acts only on an actual switch from monthly; the yearly floor becomes the user count,
        /// even when that is below MINIMUM_PACKAGE, and the count is left as is.
        /// </summary>
        async void HandleYear_Clicked(object sender, EventArgs e)
        {
            if (_interval == ELicenceInterval.Month)
            {
                _interval = ELicenceInterval.Year;
                MINIMUM_NUMBER_LICENCES = _usersnumber;
                CheckAnualMimimumLicences();
                RefreshLicenceInfo();
                ChangeIntervalButtonsStatus();
            }

        }

        /// <summary>
        /// The monthly floor is the larger of the user count and MINIMUM_PACKAGE, and the count is
        /// raised to it; for example, 3 users with 4 selected gives floor 5 and count 5.
        /// </summary>
        async void HandleMonth_Clicked(object sender, EventArgs e)
        {
            if (_interval == ELicenceInterval.Year)
            {
                _interval = ELicenceInterval.Month;
                MINIMUM_NUMBER_LICENCES = _usersnumber <= MINIMUM_PACKAGE ? MINIMUM_PACKAGE : _usersnumber;
                _licencesSelected = _licencesSelected < MINIMUM_NUMBER_LICENCES ? MINIMUM_NUMBER_LICENCES : _licencesSelected;
                CheckAnualMimimumLicences();
                RefreshLicenceInfo();
                ChangeIntervalButtonsStatus();
            }
        }

        /// <summary>
        /// Logs the analytics event, then opens the reason page modally and listens for its
        /// conversion event.
        /// </summary>
        async void HandleConvertToFree_Clicked(object sender, EventArgs e)
        {
            _gv.FirebaseAnalytics.LogEvent("free_back_plan_free", new Analytics.FirebaseParams(_gv.LoggedCustomer, _gv.LoggedUser, _gv.Licence).Params, "UpdatePlanExternalPage", "externalpurchase");
            var modal = new PremiumReturnToFreeReasonPage();
            modal.ConvertedToFreeEvent += ReasonPage_ConvertedToFreeEvent;
            await Navigation.PushModalAsync(modal);
        }

        /// <summary>
        /// Returns to the root page once the reason page reports the plan was converted to free.
        /// </summary>
        async void ReasonPage_ConvertedToFreeEvent(object sender, EventArgs e)
        {
            Navigation.PopToRootAsync();
        }

        /// <summary>
        /// Logs a screen view every time the page appears, not only on first display.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();
            GlobalVariables.Instance.FirebaseAnalytics.LogScreenView("UpdatePlanExternalPage", "externalpurchase");
        }
    }
}
