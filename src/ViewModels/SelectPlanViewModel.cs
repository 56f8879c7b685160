/*
 * Backs a plan selection screen where the user picks a licence count and a monthly or yearly
 * interval before continuing to a summary page. A LicenceManager created in the constructor holds
 * the current package, prices and product ids. Minus and Plus step through its packages, Year and
 * Month switch the interval, and RefreshLicenceInfo copies its state into the bound labels and
 * into the price and product id that Continue passes on. OnAppearing sizes the package from the
 * enabled user count and checks premium history. Continue checks the Android store for a
 * subscription before pushing ResumeView.
 */
using RalleLia.Components;
using RalleLia.Helpers;
using RalleLia.MessageService;
using RalleLia.Models;
using RalleLia.Exceptions;
using RalleLia.Resources;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Acr.UserDialogs;
using RalleLia.BL;
using RalleLia.Models.Enums;
using Xamarin.Essentials;
using RalleLia.Styles;
using Device = Xamarin.Forms.Device;
using RalleLia.Components;
using Plugin.InAppBilling;
using System.Linq;
using RalleLia.Views;

namespace RalleLia.ViewModels
{
    public class SelectPlanViewModel : BaseViewModel
    {
        #region Services
        /// <summary>
        /// These services come from optional constructor parameters and may be null.
        /// _licenceManager is the only one the class creates itself.
        /// </summary>
        private MessagingService messagingService;
        private UsersBL usersBL;
        private LicencesBL licencesBL;
        private LicenceManager _licenceManager;
        private ProvisioningBL provisioningBL;
        #endregion

        #region Constants

        /// <summary>
        /// Placeholder token inside the Explanation2 resource. RefreshLicenceInfo replaces it with
        /// the displayed price.
        /// </summary>
        private const string PREFIX_AMOUNT = "%AMOUNT%";

        #endregion

        #region Private Enum
        /// <summary>
        /// ExecuteYearCommand and ChangeIntervalButtonsStatus compare ELicenceInterval against this
        /// enum through casts. Those comparisons use the underlying integers, so the two enums
        /// agree only by numeric value (Month 0, Year 1).
        /// </summary>
        private enum EInterval
        {
            Month,
            Year
        }
        #endregion

        #region Constructors

        public SelectPlanViewModel (
            MessagingService _messagingService = null,
            UsersBL _usersBL = null,
            LicencesBL _licencesBL = null,
            ProvisioningBL _provisioningBL = null)
        {
            // firstTime makes the first Android subscription check record a baseline instead of
            // comparing against one. canExecute is assigned to the field because the CanExecute
            // setter calls ChangeCanExecute on commands that do not exist yet at this point.
            firstTime = true;
            canExecute = true;
            messagingService = _messagingService;
            usersBL = _usersBL;
            licencesBL = _licencesBL;
            provisioningBL = _provisioningBL;

            Title = "";

            //Commands definition
            OnAppearingCommand = new Command (execute: async () => await ExecuteOnAppearingCommand (), canExecute: () => CanExecute);
            OnDisappearingCommand = new Command (execute: () => ExecuteOnDisappearingCommand ());
            MinusCommand = new Command (execute: async () => await ExecuteMinusCommand (), canExecute: () => CanExecute);
            PlusCommand = new Command (execute: async () => await ExecutePlusCommand (), canExecute: () => CanExecute);
            YearCommand = new Command (execute: async () => await ExecuteYearCommand (), canExecute: () => CanExecute);
            MonthCommand = new Command (execute: async () => await ExecuteMonthCommand (), canExecute: () => CanExecute);
            ContinueCommand = new Command (execute: async () => await ExecuteContinueCommand (), canExecute: () => CanExecute);
            CancelCommand = new Command (execute: async () => await ExecuteCancelCommand (), canExecute: () => CanExecute);
            _licenceManager = new LicenceManager ();
            // These are display values until OnAppearing computes the real package. The interval
            // button colours match the Year branch of ChangeIntervalButtonsStatus, and OnAppearing
            // repaints them from _interval.
            LblNumberLicencesText = "5";
            LblPriceFontSize = 30;
            LblExplanationText = AppResources.SelectPlanPage_Explanation;
            LblExplanation2Text = AppResources.SelectPlanPage_Explanation2;
            lblExplanation2IsVisible = false;
            MinusReplacementIsVisible = false;
            StackDiscountIsVisible = false;
            BtnContinueText = AppResources.SelectPlanPage_Continue;
            BtnCancelText = AppResources.Cancel;
            BtnYearBackgroundColor = Styles.RentariaColors.DarkGray;
            BtnYearTextColor = Styles.RentariaColors.WhiteText;
            BtnMonthBackgroundColor = Styles.RentariaColors.LightGray;
            BtnMonthTextColor = Styles.RentariaColors.DarkGray;
        }

        #endregion

        #region INavigation

        /// <summary>
        /// Set by the hosting view; Continue pushes ResumeView onto it.
        /// </summary>
        public INavigation Navigation { get; set; }

        #endregion

        #region Properties

        //Property CanExecute
        bool canExecute;
        /// <summary>
        /// Setting this re-evaluates every button command except OnAppearing and OnDisappearing.
        /// Bound buttons therefore disable while an operation runs and re-enable in each finally
        /// block.
        /// </summary>
        public bool CanExecute
        {
            get { return canExecute; }
            set
            {
                SetProperty (ref canExecute, value);

                MinusCommand.ChangeCanExecute ();
                PlusCommand.ChangeCanExecute ();
                YearCommand.ChangeCanExecute();
                MonthCommand.ChangeCanExecute ();
                ContinueCommand.ChangeCanExecute();
                CancelCommand.ChangeCanExecute();
            }
        }

        //Property LblNumberLicencesText
        private string lblNumberLicencesText;
        public string LblNumberLicencesText
        {
            get { return lblNumberLicencesText; }
            set { SetProperty (ref lblNumberLicencesText, value); }
        }

        //Property LblPriceFontSize
        private double lblPriceFontSize;
        /// <summary>
        /// 30 for a normal price. RefreshLicenceInfo drops it to 24 with regular style when the
        /// yearly price is empty and contact-us text is shown instead.
        /// </summary>
        public double LblPriceFontSize
        {
            get { return lblPriceFontSize; }
            set { SetProperty (ref lblPriceFontSize, value); }
        }

        //Property LblPriceFontStyle
        EFontStyle lblPriceFontStyle;
        public EFontStyle LblPriceFontStyle
        {
            get { return lblPriceFontStyle; }
            set { SetProperty (ref lblPriceFontStyle, value); }
        }


        //Property LblPriceText
        private string lblPriceText;
        public string LblPriceText
        {
            get { return lblPriceText; }
            set { SetProperty (ref lblPriceText, value); }
        }

        //Property LblDiscountText
        string lblDiscountText;
        public string LblDiscountText
        {
            get { return lblDiscountText; }
            set { SetProperty (ref lblDiscountText, value); }
        }

        //Property LblSuffixText
        string lblSuffixText;
        public string LblSuffixText
        {
            get { return lblSuffixText; }
            set { SetProperty (ref lblSuffixText, value); }
        }

        //Property LblPriceExplainText
        string lblPriceExplainText;
        public string LblPriceExplainText
        {
            get { return lblPriceExplainText; }
            set { SetProperty (ref lblPriceExplainText, value); }
        }

        //Property LblExplanation2Text
        string lblExplanation2Text;
        public string LblExplanation2Text
        {
            get { return lblExplanation2Text; }
            set { SetProperty (ref lblExplanation2Text, value); }
        }

        //Property LblExplanation2IsVisible
        bool lblExplanation2IsVisible;
        public bool LblExplanation2IsVisible
        {
            get { return lblExplanation2IsVisible; }
            set { SetProperty (ref lblExplanation2IsVisible, value); }
        }

        //Property BtnMinusIsVisible
        bool btnMinusIsVisible;
        /// <summary>
        /// After RefreshLicenceInfo this is always the opposite of MinusReplacementIsVisible, so
        /// exactly one of the two is shown.
        /// </summary>
        public bool BtnMinusIsVisible
        {
            get { return btnMinusIsVisible; }
            set { SetProperty (ref btnMinusIsVisible, value); }
        }

        //Property MinusReplacementIsVisible
        bool minusReplacementIsVisible;
        public bool MinusReplacementIsVisible
        {
            get { return minusReplacementIsVisible; }
            set { SetProperty (ref minusReplacementIsVisible, value); }
        }

        //Property BtnPlusIsVisible
        bool btnPlusIsVisible;
        public bool BtnPlusIsVisible
        {
            get { return btnPlusIsVisible; }
            set { SetProperty (ref btnPlusIsVisible, value); }
        }

        //Property StackDiscountIsVisible
        bool stackDiscountIsVisible;
        /// <summary>
        /// Visible only while the yearly interval is selected.
        /// </summary>
        public bool StackDiscountIsVisible
        {
            get { return stackDiscountIsVisible; }
            set { SetProperty (ref stackDiscountIsVisible, value); }
        }

        //Property LblExplanationText
        string lblExplanationText;
        public string LblExplanationText
        {
            get { return lblExplanationText; }
            set { SetProperty (ref lblExplanationText, value); }
        }

        //Property BtnContinueText
        string btnContinueText;
        public string BtnContinueText
        {
            get { return btnContinueText; }
            set { SetProperty (ref btnContinueText, value); }
        }

        //Property BtnCancelText
        string btnCancelText;
        public string BtnCancelText
        {
            get { return btnCancelText; }
            set { SetProperty (ref btnCancelText, value); }
        }

        //Property BtnYearBackgroundColor
        Color btnYearBackgroundColor;
        public Color BtnYearBackgroundColor
        {
            get { return btnYearBackgroundColor; }
            set { SetProperty (ref btnYearBackgroundColor, value); }
        }


        //Property BtnYearTextColor
        Color btnYearTextColor;
        public Color BtnYearTextColor
        {
            get { return btnYearTextColor; }
            set
            {
                SetProperty (ref btnYearTextColor, value);

            }
        }

        //Property BtnMonthBackgroundColor
        Color btnMonthBackgroundColor;
        public Color BtnMonthBackgroundColor
        {
            get { return btnMonthBackgroundColor; }
            set { SetProperty (ref btnMonthBackgroundColor, value); }
        }


        //Property BtnMonthTextColor
        Color btnMonthTextColor;
        public Color BtnMonthTextColor
        {
            get { return btnMonthTextColor; }
            set
            {
                SetProperty (ref btnMonthTextColor, value);

            }
        }


        #endregion

        #region Commands

        public Command OnAppearingCommand { get; }
        public Command OnDisappearingCommand { get; }
        public Command MinusCommand { get; }
        public Command PlusCommand { get; }
        public Command YearCommand { get; }
        public Command MonthCommand { get; }
        public Command ContinueCommand { get; }
        public Command CancelCommand { get; }

        #endregion

        #region Events

        #endregion

        #region Private Methods

        /// <summary>
        /// Steps the licence manager back one package and refreshes the labels. The loading dialog
        /// is disposed before the finally block re-enables the commands.
        /// </summary>
        private async Task ExecuteMinusCommand ()
        {
            try
            {
                CanExecute = false;
                using (UserDialogs.Instance.Loading (AppResources.Loading, null, null, true, null))
                {
                    await _licenceManager.Previous ();



                    RefreshLicenceInfo ();


                }
            }
            catch (RentariaException exception)
            {
                await messagingService.ShowMessageAsync (exception);
            }
            catch (Exception exception)
            {
                await messagingService.ShowWarningAsync (exception);
            }
            finally
            {
                CanExecute = true;
            }
        }

        /// <summary>
        /// Mirror of the minus command, stepping forward one package. The plus button is hidden in
        /// the last package, so this is not reachable from the UI there.
        /// </summary>
        private async Task ExecutePlusCommand ()
        {
            try
            {
                CanExecute = false;
                using (UserDialogs.Instance.Loading (AppResources.Loading, null, null, true, null))
                {
                    await _licenceManager.Next ();


                    RefreshLicenceInfo ();


                }

            }
            catch (RentariaException exception)
            {
                await messagingService.ShowMessageAsync (exception);
            }
            catch (Exception exception)
            {
                await messagingService.ShowWarningAsync (exception);
            }
            finally
            {
                CanExecute = true;
            }
        }

        /// <summary>
        /// Billing interval currently in effect. It starts at the enum's default value, changes
        /// only through the Year and Month commands, and is passed to ResumeView on Continue.
        /// </summary>
        ELicenceInterval _interval;

        private async Task ExecuteYearCommand ()
        {
            try
            {
                CanExecute = false;
                using (UserDialogs.Instance.Loading (AppResources.Loading, null, null, true, null))
                {
                    // Acts only when the current value has the same number as EInterval.Month.
                    // Repeated taps on Year therefore do nothing and do not refresh the labels.
                    if ((int)_interval == (int)EInterval.Month)
                    {
                        _interval = ELicenceInterval.Year;
                        RefreshLicenceInfo ();
                        ChangeIntervalButtonsStatus ();
                    }
                }

            }
            catch (RentariaException exception)
            {
               await messagingService.ShowMessageAsync (exception);
            }
            catch (Exception exception)
            {
                await messagingService.ShowWarningAsync (exception);
            }
            finally
            {
                CanExecute = true;
            }
        }

        private async Task ExecuteMonthCommand ()
        {
            try
            {
                CanExecute = false;
                using (UserDialogs.Instance.Loading (AppResources.Loading, null, null, true, null))
                {
                    // Compares against ELicenceInterval directly, unlike the year branch. It
                    // likewise ignores the tap when Month is already selected.
                    if (_interval == ELicenceInterval.Year)
                    {
                        _interval = ELicenceInterval.Month;
                        RefreshLicenceInfo ();
                        ChangeIntervalButtonsStatus ();
                    }
                }

            }
            catch (RentariaException exception)
            {
                await messagingService.ShowMessageAsync (exception);
            }
            catch (Exception exception)
            {
                await messagingService.ShowWarningAsync (exception);
            }
            finally
            {
                CanExecute = true;
            }
        }

        private async Task ExecuteContinueCommand ()
        {
            try
            {
                CanExecute = false;
                using (UserDialogs.Instance.Loading (AppResources.Loading, null, null, true, null))
                {
                    // CheckSubscriptionsAndroid returns true when purchase may go ahead. Off
                    // Android that is always the case; on Android it happens only when no matching
                    // auto-renewing subscription is found.
                    if (await CheckSubscriptionsAndroid ())
                    {
                        // Passes the interval, product id, licence count and price that
                        // RefreshLicenceInfo last stored, so a refresh must have run before
                        // Continue.
                        ResumeView page = new ResumeView (_interval, _selectedProductId, _licenceManager.NumberLicences, _selectedPrice, isNewPurchase: true, "");
                        await Navigation.PushAsync (page);
                    }
                    else
                    {
                        // When a subscription already exists, the user is warned and then taken to
                        // the Google Play subscriptions page instead of proceeding.
                        await messagingService.ShowWarningAsync (AppResources.UpdatePlanPage_SubcriptionsError);
                        await Launcher.OpenAsync (new Uri ("https://play.google.com/store/account/subscriptions"));
                    }
                }

            }
            catch (RentariaException exception)
            {
                await messagingService.ShowMessageAsync (exception);
            }
            catch (Exception exception)
            {
                await messagingService.ShowWarningAsync (exception);
            }
            finally
            {
                CanExecute = true;
            }
        }

        private async Task ExecuteCancelCommand ()
        {
            try
            {
                CanExecute = false;
                // Replaces the root MenuView's Detail with a new NavigationPage, which discards
                // the current stack including this page. Managers land on the dashboard and every
                // other role on the time record panel.
                if (SessionData.LoggedUser.Role == ERole.Manager)
                {
                    ((MenuView)Application.Current.MainPage).Detail = new NavigationPage (new ManagerDashboardView ());
                }
                else
                {
                    ((MenuView)Application.Current.MainPage).Detail = new NavigationPage (new TimeRecordPanelView ());
                }
            }
            catch (RentariaException exception)
            {
                await messagingService.ShowMessageAsync (exception);
            }
            catch (Exception exception)
            {
                await messagingService.ShowWarningAsync (exception);
            }
            finally
            {
                CanExecute = true;
            }
        }

        /// <summary>
        /// hasItBeenPremium caches the licence BL answer obtained during OnAppearing. firstTime and
        /// hasSubscriptionsFirst let CheckSubscriptionsAndroid remember the store state seen on its
        /// first call.
        /// </summary>
        private bool hasItBeenPremium;
        private bool firstTime;
        private bool hasSubscriptionsFirst;
        private async Task ExecuteOnAppearingCommand ()
        {
            try
            {
                CanExecute = false;
                using (UserDialogs.Instance.Loading (AppResources.Loading, null, null, true, null))
                {

                    // Order: the package is sized from the user count first, which also refreshes
                    // labels and the selected price. Premium history then adjusts the continue and
                    // explanation text, and the interval buttons are painted last.
                    await DetectMiniumNumberOfLicencesAsync ();

                    await GetHasItBeenPremiumAsync ();

                    ChangeIntervalButtonsStatus ();
                }

            }
            catch (RentariaException exception)
            {
                await messagingService.ShowMessageAsync (exception);
            }
            catch (Exception exception)
            {
                await messagingService.ShowWarningAsync (exception);
            }
            finally
            {
                CanExecute = true;
            }
        }

        private void ExecuteOnDisappearingCommand ()
        {

        }

        /// <summary>
        /// On Android, the first call stores the store result as a baseline. A later call that sees
        /// no subscription after the baseline had one converts licences to free. For example, true
        /// on the first call and false on the second triggers the conversion. Both catch blocks
        /// rethrow, so errors reach ExecuteContinueCommand's handlers.
        /// </summary>
        private async Task<bool> CheckSubscriptionsAndroid ()
        {
            try
            {
                bool retorno = false;
                if (Device.RuntimePlatform == Device.Android)
                {
                    bool hasSubscriptions = await HasSubscriptions ();

                    if (firstTime)
                    {
                        firstTime = false;
                        hasSubscriptionsFirst = hasSubscriptions;
                    }
                    else
                    {
                        if (hasSubscriptionsFirst && !hasSubscriptions)
                        {
                            //The subscription in Google store, was canceled, in order to stop billing
                            await provisioningBL.ConvertPremiumLicencesToFreeLicencesAsync("");
                        }
                    }
                    

                    // Android result is the inverse of hasSubscriptions. An existing subscription
                    // blocks Continue.
                    if (hasSubscriptions)
                    {
                        retorno = false;
                    }
                    else
                    {
                        retorno = true;
                    }
                }
                else
                {
                    retorno = true;

                }

                return retorno;
            }
            catch (RentariaException exception)
            {
                throw exception;
            }
            catch (Exception exception)
            {
                throw exception;
            }
        }

        /// <summary>
        /// Looks for an auto-renewing subscription whose product id contains the marker string
        /// checked below. Returns false when there are no subscriptions or none match. Returns true
        /// when the connection fails or any exception is thrown, so Continue then behaves as if a
        /// subscription exists.
        /// </summary>
        private async Task<bool> HasSubscriptions ()
        {
            try
            {
                // ConnectAsync is called with true here. A false result goes to the else branch,
                // which reports a subscription.
                if (await CrossInAppBilling.Current.ConnectAsync (true))
                {
                    var purchasedItems = await CrossInAppBilling.Current.GetPurchasesAsync (ItemType.Subscription);
                    int subscriptionsCounter = purchasedItems.Count ();
                    if (subscriptionsCounter > 0)
                    {
                        //Search for one subscription that has chronos in the productId and where AutoRenewing = true
                        if (purchasedItems.Any (a => a.ProductId.Contains ("chronos") && a.AutoRenewing))
                        {
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return true;
                }

            }
            catch (Exception exception)
            {
                return true;
            }
        }

        private string _selectedPrice;
        private string _selectedProductId;

        /// <summary>
        /// Casts _interval to the local enum. Month makes the month button dark with white text and
        /// the year button light. Year and any other value fall to the default branch and highlight
        /// the year button.
        /// </summary>
        private void ChangeIntervalButtonsStatus ()
        {
            //voy a cambiar el status del componente en el front del intervalo seleccionado. La funcionalidad está en ExecuteYearCommand y en ExecuteMonthCommand
            switch ((EInterval)_interval)
            {
                case EInterval.Month:
                    BtnYearBackgroundColor = RentariaColors.LightGray;
                    BtnYearTextColor = RentariaColors.DarkGray;
                    BtnMonthBackgroundColor = RentariaColors.DarkGray;
                    BtnMonthTextColor = RentariaColors.WhiteText;
                    break;
                case EInterval.Year:
                default:
                    BtnYearBackgroundColor = RentariaColors.DarkGray;
                    BtnYearTextColor = RentariaColors.WhiteText;
                    BtnMonthBackgroundColor = RentariaColors.LightGray;
                    BtnMonthTextColor = RentariaColors.DarkGray;
                    break;
            }
        }

        /// <summary>
        /// Android and every other platform use different licence queries. A past premium changes
        /// both the continue button text and the price explanation. Otherwise only the explanation
        /// is set, and the continue text keeps its constructor value.
        /// </summary>
        private async Task GetHasItBeenPremiumAsync ()
        {
            try
            {
                switch (Device.RuntimePlatform)
                {
                    case Device.Android:
                        hasItBeenPremium = await licencesBL.HasItBeenPremiumAndroidAsync ();
                        break;
                    default:
                        hasItBeenPremium = await licencesBL.HasItBeenPremiumIOSAsync ();
                        break;
                }

                if (hasItBeenPremium)
                {
                    BtnContinueText = AppResources.SelectPlanExternalPage_ContractPremiumNow;
                    LblPriceExplainText = AppResources.UpdatePlanPage_PriceExplainWasPremium;
                }
                else
                {
                    LblPriceExplainText = AppResources.UpdatePlanPage_PriceExplain;
                }
            }
            catch (RentariaException exception)
            {

                throw exception;
            }
            catch (Exception exception)
            {

                throw exception;
            }
        }

        /// <summary>
        /// Asks the licence manager for the package that fits the number of enabled users. It then
        /// refreshes the labels so that a price and product id exist before Continue can run.
        /// </summary>
        private async Task DetectMiniumNumberOfLicencesAsync ()
        {
            try
            {
                int numberOfUsers = await usersBL.GetNumberEnabledAsync ();

                await _licenceManager.SetOptimalPackage(numberOfUsers);

                RefreshLicenceInfo ();
            }
            catch (RentariaException exception)
            {

                throw exception;
            }
            catch (Exception exception)
            {

                throw exception;
            }

        }

        /// <summary>
        /// Rebuilds every price-related label for the current interval. It also stores
        /// _selectedPrice and _selectedProductId, which Continue hands to ResumeView.
        /// </summary>
        private void RefreshLicenceInfo ()
        {
            LblNumberLicencesText = _licenceManager.NumberLicences.ToString ();
            LblPriceFontSize = 30;
            LblPriceFontStyle = EFontStyle.Bold;
            // Cleared on every refresh so the discount text appears only for a priced yearly plan.
            LblDiscountText = "";
            if (_interval == ELicenceInterval.Year)
            {
                // An empty yearly price means no listed price for this package. Contact-us text
                // replaces the price and explanation, the suffix is cleared, and the price becomes
                // 24 regular. _selectedPrice is still set below, to that empty string.
                if (_licenceManager.YearPrice == "")
                {
                    LblPriceText = AppResources.SelectPlanPage_ContactUs;
                    LblSuffixText = "";
                    LblPriceFontSize = 24;
                    LblPriceFontStyle = EFontStyle.Regular;
                    LblExplanation2Text = AppResources.SelectPlanPage_ContactUs;
                }
                else
                {
                    LblPriceText = _licenceManager.YearPrice;
                    LblSuffixText = AppResources.SelectPlanPage_SufixYear;
                    LblDiscountText = AppResources.SelectPlanPage_Discount;
                    // Hypothetical example: a resource reading "Pay %AMOUNT%" with price "10" and
                    // suffix "/year" yields "Pay 10/year".
                    LblExplanation2Text = AppResources.SelectPlanPage_Explanation2.Replace (PREFIX_AMOUNT, LblPriceText) + LblSuffixText;
                }
                _selectedPrice = _licenceManager.YearPrice;
                _selectedProductId = _licenceManager.ProductYearId;
            }
            else
            {
                // The monthly branch has no empty-price case and leaves the discount text cleared.
                LblPriceText = _licenceManager.MonthPrice;
                LblSuffixText = AppResources.SelectPlanPage_SufixMonth;
                _selectedPrice = _licenceManager.MonthPrice;
                _selectedProductId = _licenceManager.ProductMonthId;
                LblExplanation2Text = AppResources.SelectPlanPage_Explanation2.Replace (PREFIX_AMOUNT, LblPriceText) + LblSuffixText;
            }

            LblExplanation2IsVisible = true;

            // Minus hides in the first package and plus in the last, so the UI cannot step past
            // the manager's bounds.
            BtnMinusIsVisible = !_licenceManager.InFirstPackage;
            MinusReplacementIsVisible = !BtnMinusIsVisible;
            BtnPlusIsVisible = !_licenceManager.InLastPackage;
            StackDiscountIsVisible = _interval == ELicenceInterval.Year;
        }

        #endregion        
    }
}
