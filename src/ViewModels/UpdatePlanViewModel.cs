/*
 * Drives a plan-change screen where the user picks a number of licences and a monthly or yearly
 * interval, then continues to a summary page or goes back to the free plan. On appearing, it reads
 * the count of enabled users from UsersBL as the minimum package, loads ActualLicence into a
 * LicenceManager, and copies the manager's count, price, product id and package bounds into
 * bindable properties. Each async command clears CanExecute while it runs and restores it in
 * finally, so the gated buttons disable together; RentariaException goes to ShowMessageAsync and
 * any other exception to ShowWarningAsync. The fields interval, selectedPrice, selectedProductId
 * and purchaseToken are shared state: RefreshLicenceInfo and HasSubscriptions fill them, and
 * ExecuteContinueCommand hands them to ResumeView.
 */
using Acr.UserDialogs;
using RalleLia.BL;
using RalleLia.Exceptions;
using RalleLia.Helpers;
using RalleLia.MessageService;
using RalleLia.Models;
using RalleLia.Models.Enums;
using RalleLia.Components;
using RalleLia.Resources;
using RalleLia.Styles;
using RalleLia.Views;
using Plugin.InAppBilling;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace RalleLia.ViewModels
{
    public partial class UpdatePlanViewModel : BaseViewModel
    {
        /// <summary>
        /// These three services come from optional constructor parameters that default to null, and
        /// the commands call them without checks, so they must be supplied before any command that
        /// uses them runs.
        /// </summary>
        private MessagingService messagingService;
        private UsersBL usersBL;
        private ProvisioningBL provisioningBL;

        /// <summary>
        /// Holds the current package position, its prices and product ids, and the first and last
        /// bounds that RefreshLicenceInfo reads.
        /// </summary>
        private LicenceManager licenceManager;
        /// <summary>
        /// Selects which of the manager's prices and product ids RefreshLicenceInfo shows, and
        /// which interval button is highlighted.
        /// </summary>
        private ELicenceInterval interval;
        /// <summary>
        /// Written only by RefreshLicenceInfo (and reset on appearing), so these always match the
        /// interval and package last shown.
        /// </summary>
        private string selectedPrice;
        private string selectedProductId;

        /// <summary>
        /// Both must be set by the page before OnAppearingCommand runs, because ActualLicence and
        /// Navigation are dereferenced without null checks.
        /// </summary>
        public INavigation Navigation { get; set; }
        public Licence ActualLicence { get; set; }

        /// <summary>
        /// firstTime and hasSubscriptionsFirst keep the result of the first Android subscription
        /// check in this instance's lifetime, so later checks can compare against it.
        /// </summary>
        private bool firstTime = true;
        private bool hasSubscriptionsFirst;
        /// <summary>
        /// Set only by HasSubscriptions when it finds a matching auto-renewing purchase; a
        /// non-empty value makes the next ResumeView a non-first purchase.
        /// </summary>
        private string purchaseToken;

        /// <summary>
        /// Number of enabled users read on appearing; it is the minimum package, and
        /// ExecuteContinueCommand refuses to continue when the selection equals it.
        /// </summary>
        private int licencesNumber;

        private bool canExecute = true;
        /// <summary>
        /// The setter refreshes seven commands; OnDisappearingCommand is not gated. A new command
        /// that uses CanExecute as its predicate must also be refreshed here, or its button will
        /// not re-enable.
        /// </summary>
        public bool CanExecute { get { return canExecute; } set { SetProperty(ref canExecute, value); OnAppearingCommand.ChangeCanExecute(); MinusCommand.ChangeCanExecute(); PlusCommand.ChangeCanExecute(); ContinueCommand.ChangeCanExecute(); YearCommand.ChangeCanExecute(); MonthCommand.ChangeCanExecute(); ConvertToFreeCommand.ChangeCanExecute(); } }


        private string lblNumberLicencesText;
        public string LblNumberLicencesText { get { return lblNumberLicencesText; } set { SetProperty(ref lblNumberLicencesText, value); } }

        private string lblPriceText;
        public string LblPriceText { get { return lblPriceText; } set { SetProperty(ref lblPriceText, value); } }

        private string lblSuffixText;
        public string LblSuffixText { get { return lblSuffixText; } set { SetProperty(ref lblSuffixText, value); } }


        private bool btnMinusIsVisible;
        public bool BtnMinusIsVisible { get { return btnMinusIsVisible; } set { SetProperty(ref btnMinusIsVisible, value); } }

        private bool minusReplacementIsVisible;
        public bool MinusReplacementIsVisible { get { return minusReplacementIsVisible; } set { SetProperty(ref minusReplacementIsVisible, value); } }

        private bool btnPlusIsVisible;
        public bool BtnPlusIsVisible { get { return btnPlusIsVisible; } set { SetProperty(ref btnPlusIsVisible, value); } }


        private bool stackDiscountIsVisible;
        public bool StackDiscountIsVisible { get { return stackDiscountIsVisible; } set { SetProperty(ref stackDiscountIsVisible, value); } }


        private Color btnYearBackgroundColor;
        public Color BtnYearBackgroundColor { get { return btnYearBackgroundColor; } set { SetProperty(ref btnYearBackgroundColor, value); } }
        private Color btnYearTextColor;
        public Color BtnYearTextColor { get { return btnYearTextColor; } set { SetProperty(ref btnYearTextColor, value); } }
        private Color btnMonthBackgroundColor;
        public Color BtnMonthBackgroundColor
        {
            get { return btnMonthBackgroundColor; }
            set { SetProperty(ref btnMonthBackgroundColor, value); }
        }
        private Color btnMonthTextColor;
        public Color BtnMonthTextColor { get { return btnMonthTextColor; } set { SetProperty(ref btnMonthTextColor, value); } }


        public Command OnAppearingCommand { get; }
        public Command OnDisappearingCommand { get; }
        public Command MinusCommand { get; }
        public Command PlusCommand { get; }
        public Command ContinueCommand { get; }
        public Command YearCommand { get; }
        public Command MonthCommand { get; }
        public Command ConvertToFreeCommand { get; }

        public UpdatePlanViewModel(MessagingService _messagingService = null, UsersBL _usersBL = null, ProvisioningBL _provisioningBL = null)
        {
            this.messagingService = _messagingService;
            this.usersBL = _usersBL;
            this.provisioningBL = _provisioningBL;

            Title = AppResources.UpdatePlanPage_Title;

            // Command runs these lambdas without awaiting them, so each Execute method catches its
            // own exceptions and restores CanExecute itself.
            OnAppearingCommand = new Command(async () => await ExecuteOnAppearingCommand(), () => CanExecute);
            MinusCommand = new Command(async () => await ExecuteMinusCommand(), () => CanExecute);
            PlusCommand = new Command(async () => await ExecutePlusCommand(), () => CanExecute);
            ContinueCommand = new Command(async () => await ExecuteContinueCommand(), () => CanExecute);
            YearCommand = new Command(async () => await ExecuteYearCommand(), () => CanExecute);
            MonthCommand = new Command(async () => await ExecuteMonthCommand(), () => CanExecute);
            ConvertToFreeCommand = new Command(async () => await ExecuteConvertToFreeCommand(), () => CanExecute);
            OnDisappearingCommand = new Command(() => ExecuteOnDisappearingCommand());

            // Placeholder values until OnAppearing loads real data; the initial colours mark Year
            // as selected, and ChangeIntervalButtonsStatus replaces them once the interval is
            // known.
            licenceManager = new LicenceManager();
            LblNumberLicencesText = "5";
            LblPriceText = "€";
            BtnMinusIsVisible = false;
            BtnPlusIsVisible = false;
            StackDiscountIsVisible = false;
            BtnYearBackgroundColor = RentariaColors.DarkGray;
            BtnYearTextColor = RentariaColors.WhiteText;
            BtnMonthBackgroundColor = RentariaColors.LightGray;
            BtnMonthTextColor = RentariaColors.DarkGray;
        }

        #region AsyncCommands
        private async Task ExecuteOnAppearingCommand()
        {
            try
            {
                CanExecute = false;
                // The loading dialog is disposed when the using block ends, including when an
                // exception leaves it.
                using (UserDialogs.Instance.Loading(AppResources.Loading, null, null, true))
                {
                    // A licence with no stored interval is treated as monthly.
                    if (ActualLicence.LicenceInterval.HasValue)
                    {
                        interval = ActualLicence.LicenceInterval.Value;
                    }
                    else
                    {
                        interval = ELicenceInterval.Month;
                    }

                    // Cleared so no stale price survives; SetActualLicenceInfoAsync refills it
                    // through RefreshLicenceInfo.
                    selectedPrice = "";

                    // The minimum package is applied before the licence is loaded and before
                    // RefreshLicenceInfo reads InFirstPackage to decide whether the minus button
                    // shows.
                    await DetectMiniumNumberOfLicencesAsync();
                    await SetActualLicenceInfoAsync();
                }

            }
            catch (RentariaException be)
            {
                await messagingService.ShowMessageAsync(be);
            }
            catch (Exception ex)
            {
                await messagingService.ShowWarningAsync(ex);
            }
            finally
            {
                CanExecute = true;

            }
        }

        private void ExecuteOnDisappearingCommand()
        {

        }

        private async Task ExecuteMinusCommand()
        {
            try
            {
                CanExecute = false;
                using (UserDialogs.Instance.Loading(AppResources.Loading, null, null, true))
                {

                    // After the manager steps the package, RefreshLicenceInfo re-reads count,
                    // price, product id and bound flags so labels and buttons match the new
                    // position.
                    await licenceManager.Previous();
                    RefreshLicenceInfo();
                }
            }
            catch (RentariaException be)
            {
                await messagingService.ShowMessageAsync(be);
            }
            catch (Exception ex)
            {
                await messagingService.ShowWarningAsync(ex);
            }
            finally
            {
                CanExecute = true;
            }
        }

        private async Task ExecutePlusCommand()
        {
            try
            {
                CanExecute = false;
                using (UserDialogs.Instance.Loading(AppResources.Loading, null, null, true))
                {
                    await licenceManager.Next();
                    RefreshLicenceInfo();

                }
            }
            catch (RentariaException be)
            {
                await messagingService.ShowMessageAsync(be);
            }
            catch (Exception ex)
            {
                await messagingService.ShowWarningAsync(ex);
            }
            finally
            {
                CanExecute = true;
            }

        }

        private async Task ExecuteContinueCommand()
        {
            try
            {
                CanExecute = false;
                using (UserDialogs.Instance.Loading(AppResources.Loading, null, null, true))
                {

                    // Example: with 5 enabled users and the manager at 5 licences, a warning is
                    // shown and the method returns; finally still sets CanExecute back to true.
                    if (licenceManager.NumberLicences == licencesNumber)
                    {
                        await messagingService.ShowWarningAsync(AppResources.UpdatePlanPage_SameNumberOfUsers);
                        return;
                    }

                    // Outside Android this check always returns true, so the confirmation is
                    // always shown; on Android it returns true only when HasSubscriptions reports
                    // false. Declining stops before any navigation.
                    if (await CheckSubscriptionsAndroid())
                    {
                        bool result = await UserDialogs.Instance.ConfirmAsync("Tienes una suscripción activa. ¿Quieres actualizarla?", "Suscripción activa", AppResources.Ok, AppResources.Cancel);
                        if (!result)
                        {
                            return;
                        }
                    }

                    // firstPurchase is false exactly when HasSubscriptions has stored a purchase
                    // token.
                    bool firstPurchase = true;
                    if (!string.IsNullOrEmpty(purchaseToken))
                        firstPurchase = false;

                    // ResumeView receives the values stored by the last RefreshLicenceInfo,
                    // together with the current licence count.
                    ResumeView resumePage = new ResumeView(interval, selectedProductId, licenceManager.NumberLicences, selectedPrice, firstPurchase, purchaseToken);
                    await Navigation.PushAsync(resumePage);
                }
            }
            catch (RentariaException be)
            {
                await messagingService.ShowMessageAsync(be);
            }
            catch (Exception ex)
            {
                await messagingService.ShowWarningAsync(ex);
            }
            finally
            {
                CanExecute = true;
            }

        }

        private async Task ExecuteYearCommand()
        {
            try
            {
                CanExecute = false;
                using (UserDialogs.Instance.Loading(AppResources.Loading, null, null, true))
                {

                    // Only a real switch changes state; tapping the interval already selected just
                    // shows the loading dialog and toggles CanExecute.
                    if (interval == ELicenceInterval.Month)
                    {
                        interval = ELicenceInterval.Year;
                        RefreshLicenceInfo();
                        ChangeIntervalButtonsStatus();

                    }
                }
            }
            catch (RentariaException be)
            {
                await messagingService.ShowMessageAsync(be);
            }
            catch (Exception ex)
            {
                await messagingService.ShowWarningAsync(ex);
            }
            finally
            {
                CanExecute = true;

            }
        }

        private async Task ExecuteMonthCommand()
        {
            try
            {
                CanExecute = false;
                using (UserDialogs.Instance.Loading(AppResources.Loading, null, null, true))
                {

                    // Mirror of ExecuteYearCommand: labels are refreshed before the buttons are
                    // recoloured, and nothing changes when Month is already selected.
                    if (interval == ELicenceInterval.Year)
                    {
                        interval = ELicenceInterval.Month;
                        RefreshLicenceInfo();
                        ChangeIntervalButtonsStatus();
                    }
                }
            }
            catch (RentariaException be)
            {
                await messagingService.ShowMessageAsync(be);
            }
            catch (Exception ex)
            {
                await messagingService.ShowWarningAsync(ex);
            }
            finally
            {
                CanExecute = true;

            }

        }

        private async Task ExecuteConvertToFreeCommand()
        {
            try
            {
                CanExecute = false;
                using (UserDialogs.Instance.Loading(AppResources.Loading, null, null, true))
                {
                    // The handler runs when a PremiumReturnToFreeReasonViewModel sends
                    // "UpdatePlan_BackToFree"; BackTofree removes the subscription when that
                    // message arrives.
                    MessagingCenter.Subscribe<PremiumReturnToFreeReasonViewModel>(this, "UpdatePlan_BackToFree", async (obj) =>
                        { await BackTofree(); });
                    PremiumReturnToFreeReasonView backToFreeReasonPage = new PremiumReturnToFreeReasonView();
                    await Navigation.PushModalAsync(backToFreeReasonPage);
                }

            }
            catch (RentariaException be)
            {
                await messagingService.ShowMessageAsync(be);
            }
            catch (Exception ex)
            {
                await messagingService.ShowWarningAsync(ex);
            }
            finally
            {
                CanExecute = true;

            }
        }

        private async Task BackTofree()
        {
            try
            {
                CanExecute = false;
                // Unsubscribing first keeps a later message with the same name from running this
                // handler again.
                MessagingCenter.Unsubscribe<PremiumReturnToFreeReasonViewModel>(this, "UpdatePlan_BackToFree");
                // The flag is set before popping to the root page, so that page can read it once
                // it is shown.
                SessionData.UserBuyPremium = true;
                await Navigation.PopToRootAsync();
            }
            catch (RentariaException be)
            {
                await messagingService.ShowMessageAsync(be);
            }
            catch (Exception ex)
            {
                await messagingService.ShowWarningAsync(ex);
            }
            finally
            {
                CanExecute = true;
            }
        }
        #endregion

        #region

        /// <summary>
        /// This and the helpers below rethrow what they catch, so errors reach the catch blocks of
        /// the command that called them.
        /// </summary>
        private async Task DetectMiniumNumberOfLicencesAsync()
        {
            try
            {
                // Reset before the await so that, if GetNumberEnabledAsync throws, licencesNumber
                // is left at 0 and not at an older value.
                licencesNumber = 0;
                licencesNumber = await usersBL.GetNumberEnabledAsync();
                licenceManager.SetMinimunPackage(licencesNumber);
            }
            catch (RentariaException be)
            {
                throw be;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        private async Task SetActualLicenceInfoAsync()
        {
            try
            {
                await licenceManager.LoadLicenceAsync(ActualLicence);
                RefreshLicenceInfo();
                ChangeIntervalButtonsStatus();
            }
            catch (RentariaException be)
            {
                throw be;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Copies the manager's state into the bound properties and the shared selection fields; it
        /// is called after every change of package or interval.
        /// </summary>
        private void RefreshLicenceInfo()
        {
            try
            {
                LblNumberLicencesText = licenceManager.NumberLicences.ToString();

                if (interval == ELicenceInterval.Year)
                {
                    LblPriceText = licenceManager.YearPrice;
                    LblSuffixText = AppResources.UpdatePlanPage_SufixYear;

                    selectedPrice = licenceManager.YearPrice;
                    selectedProductId = licenceManager.ProductYearId;
                }
                else
                {
                    LblPriceText = licenceManager.MonthPrice;
                    LblSuffixText = AppResources.UpdatePlanPage_SufixMonth;

                    selectedPrice = licenceManager.MonthPrice;
                    selectedProductId = licenceManager.ProductMonthId;
                }

                // Example: at the first package InFirstPackage is true, so the minus button is
                // hidden and its placeholder is shown in its place; at the last package the plus
                // button is hidden.
                BtnMinusIsVisible = !licenceManager.InFirstPackage;
                MinusReplacementIsVisible = !BtnMinusIsVisible;
                BtnPlusIsVisible = !licenceManager.InLastPackage;

                // The discount panel is shown only for the yearly interval.
                StackDiscountIsVisible = interval == ELicenceInterval.Year ? true : false;

            }
            catch (RentariaException be)
            {
                throw be;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// The selected interval gets a dark gray background with white text, and the other gets a
        /// light gray background with dark gray text.
        /// </summary>
        private void ChangeIntervalButtonsStatus()
        {
            try
            {
                if (interval == ELicenceInterval.Month)
                {
                    BtnYearBackgroundColor = RentariaColors.LightGray;
                    BtnYearTextColor = RentariaColors.DarkGray;
                    BtnMonthBackgroundColor = RentariaColors.DarkGray;
                    BtnMonthTextColor = RentariaColors.WhiteText;
                }

                else
                {
                    BtnYearBackgroundColor = RentariaColors.DarkGray;
                    BtnYearTextColor = RentariaColors.WhiteText;
                    BtnMonthBackgroundColor = RentariaColors.LightGray;
                    BtnMonthTextColor = RentariaColors.DarkGray;
                }
            }
            catch (RentariaException be)
            {
                throw be;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Returns true on every non-Android platform; on Android it returns the negation of
        /// HasSubscriptions and may also start a licence conversion.
        /// </summary>
        private async Task<bool> CheckSubscriptionsAndroid()
        {
            try
            {
                bool result = false;
                if (Device.RuntimePlatform == Device.Android)
                {
                    bool hasSubscriptions = await HasSubscriptions();

                    // The first call only records a baseline. Example: the first Continue finds a
                    // subscription, and a later Continue in the same instance finds none, so
                    // ConvertPremiumLicencesToFreeLicencesAsync is called with an empty string.
                    if (firstTime)
                    {
                        firstTime = false;
                        hasSubscriptionsFirst = hasSubscriptions;
                    }
                    else
                    {
                        if (hasSubscriptionsFirst == true && hasSubscriptions == false)
                        {
                            await provisioningBL.ConvertPremiumLicencesToFreeLicencesAsync("");
                        }
                    }

                    // result is the inverse of hasSubscriptions; it is this value that decides
                    // whether ExecuteContinueCommand shows its confirmation.
                    if (hasSubscriptions)
                    {
                        result = false;
                    }
                    else
                    {
                        result = true;
                    }
                }
                else
                {
                    result = true;
                }
                return result;
            }
            catch (RentariaException be)
            {
                throw be;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        private async Task<bool> HasSubscriptions()
        {
            try
            {
                // When the billing service does not connect, the method reports true without
                // looking at purchases.
                if (await CrossInAppBilling.Current.ConnectAsync(true))
                {
                    var purchases = await CrossInAppBilling.Current.GetPurchasesAsync(ItemType.Subscription);


                    // An empty purchase list gives false and leaves purchaseToken unchanged.
                    if (purchases.Count() > 0)
                    {
                        // A match needs a product id containing "chronos" that is auto-renewing;
                        // the token is then taken from the first purchase in the list whose id
                        // contains that text.
                        if (purchases.Any(a => a.ProductId.Contains("chronos") && a.AutoRenewing == true))
                        {
                            List<InAppBillingPurchase> lista = purchases.Where(w => w.ProductId.Contains("chronos")).ToList();
                            purchaseToken = lista[0].PurchaseToken;
                            return true;
                        }
                        return false;
                    }
                    return false;
                }
                else
                {
                    return true;
                }
            }
            catch (Exception)
            {
                return true;
            }
        }
        #endregion
    }
}
