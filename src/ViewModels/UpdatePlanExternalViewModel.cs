/*
 * View model for a page where a premium subscriber changes the number of licences and the billing
 * interval (monthly or yearly) of their plan. On appearing it loads the count of enabled users,
 * derives the minimum licence count from it, loads unit prices and the discount, and then replaces
 * the selection with the current licence's values. The plus, minus, year and month commands edit
 * licencesSelected, interval and the minimum, and RefreshLicenceInfo rebuilds every bound label
 * from those fields. Continue sends the chosen values as a subscription change, and
 * convert-to-free opens a modal reason page and waits for its message. While any gated command
 * runs, CanExecute is false, which disables the other buttons.
 */
using Acr.UserDialogs;
using RalleLia.BL;
using RalleLia.Exceptions;
using RalleLia.Helpers;
using RalleLia.MessageService;
using RalleLia.Models;
using RalleLia.Models.Enums;
using RalleLia.Resources;
using RalleLia.Styles;
using RalleLia.Views;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace RalleLia.ViewModels {

    public class UpdatePlanExternalViewModel : BaseViewModel {

        #region PRIVATE ATTRIBUTES

        /// <summary>
        /// Each service is stored exactly as the constructor receives it; no null check is made
        /// here.
        /// </summary>
        private readonly MessagingService messagingService;
        private readonly UsersBL usersBL;
        private readonly PaymentsBL paymentsBL;
        private readonly LicencesBL licencesBL;

        private const string MINIMUM = "%MIN%";
        private const string CURRENTUSERS = "%USERS%";

        private const int MINIMUM_PACKAGE = 5;
        /// <summary>
        /// Lowest count the minus button may reach. It is static, so a value set by one instance is
        /// seen by every other instance and carries over to the next time the page opens.
        /// </summary>
        private static int MINIMUM_NUMBER_LICENCES = MINIMUM_PACKAGE;
        /// <summary>
        /// Number of enabled users, as returned by usersBL when the page appears.
        /// </summary>
        private int usersnumber;
        private ELicenceInterval interval;

        private double unitPriceMonth;
        private double unitPriceYear;
        /// <summary>
        /// Yearly saving as a whole percentage, computed in GetPriceAsync.
        /// </summary>
        private double discount;
        private int licencesSelected;

        /// <summary>
        /// Snapshot of Licence taken on appearing; SetActualLicenceInfoAsync reads its count and
        /// interval.
        /// </summary>
        private Licence actualLicence;

        #endregion

        #region PUBLIC ATTRIBUTES

        public INavigation Navigation { get; set; }

        /// <summary>
        /// The caller sets this before the page appears. Its LicenceInterval is read through
        /// .Value, so a null interval throws InvalidOperationException, which the appearing command
        /// shows as a warning.
        /// </summary>
        public Licence Licence { get; set; }

        private bool canExecute = true;
        public bool CanExecute {
            get { return canExecute; }
            set {
                SetProperty(ref canExecute, value);

                // Makes bound buttons re-query their canExecute delegates, so they disable while a
                // command runs and enable again in its finally block.
                OnAppearingCommand.ChangeCanExecute();
                MinusCommand.ChangeCanExecute();
                PlusCommand.ChangeCanExecute();
                ContinueCommand.ChangeCanExecute();

                YearCommand.ChangeCanExecute();
                MonthCommand.ChangeCanExecute();
            }
        }

        private string annualLicencesMessageText;
        public string AnnualLicencesMessageText {
            get { return annualLicencesMessageText; }
            set { SetProperty(ref annualLicencesMessageText, value); }
        }

        private bool annualLicencesMessageIsVisible;
        public bool AnnualLicencesMessageIsVisible {
            get { return annualLicencesMessageIsVisible; }
            set { SetProperty(ref annualLicencesMessageIsVisible, value); }
        }

        /// <summary>
        /// Starts at "5" to match MINIMUM_PACKAGE until the first refresh with loaded prices
        /// replaces it.
        /// </summary>
        private string lblNumberLicencesText = "5";
        public string LblNumberLicencesText {
            get { return lblNumberLicencesText; }
            set { SetProperty(ref lblNumberLicencesText, value); }
        }

        private string lblPriceText;
        public string LblPriceText {
            get { return lblPriceText; }
            set { SetProperty(ref lblPriceText, value); }
        }

        private string lblSuffixText;
        public string LblSuffixText {
            get { return lblSuffixText; }
            set { SetProperty(ref lblSuffixText, value); }
        }

        private string usersNumberText;
        public string UsersNumberText {
            get { return usersNumberText; }
            set { SetProperty(ref usersNumberText, value); }
        }

        private string lblDiscountText;
        public string LblDiscountText {
            get { return lblDiscountText; }
            set { SetProperty(ref lblDiscountText, value); }
        }

        private bool btnMinusIsVisible;
        public bool BtnMinusIsVisible {
            get { return btnMinusIsVisible; }
            set { SetProperty(ref btnMinusIsVisible, value); }
        }

        private bool minusReplacementIsVisible;
        public bool MinusReplacementIsVisible {
            get { return minusReplacementIsVisible; }
            set { SetProperty(ref minusReplacementIsVisible, value); }
        }

        private bool stackDiscountIsVisible;
        public bool StackDiscountIsVisible {
            get { return stackDiscountIsVisible; }
            set { SetProperty(ref stackDiscountIsVisible, value); }
        }

        /// <summary>
        /// These initial colours match the Month branch of ChangeIntervalButtonsStatus, where Year
        /// is dark and Month is light.
        /// </summary>
        private Color btnYearBackgroundColor = RentariaColors.DarkGray;
        public Color BtnYearBackgroundColor {
            get { return btnYearBackgroundColor; }
            set { SetProperty(ref btnYearBackgroundColor, value); }
        }

        private Color btnYearTextColor = RentariaColors.WhiteText;
        public Color BtnYearTextColor {
            get { return btnYearTextColor; }
            set { SetProperty(ref btnYearTextColor, value); }
        }

        private Color btnMonthBackgroundColor = RentariaColors.LightGray;
        public Color BtnMonthBackgroundColor {
            get { return btnMonthBackgroundColor; }
            set { SetProperty(ref btnMonthBackgroundColor, value); }
        }

        private Color btnMonthTextColor = RentariaColors.DarkGray;
        public Color BtnMonthTextColor {
            get { return btnMonthTextColor; }
            set { SetProperty(ref btnMonthTextColor, value); }
        }

        public Command OnAppearingCommand { get; }
        public Command OnDisappearingCommand { get; }

        public Command MinusCommand { get; }
        public Command PlusCommand { get; }
        public Command ContinueCommand { get; }

        public Command YearCommand { get; }
        public Command MonthCommand { get; }

        public Command ConvertToFreeCommand { get; }

        #endregion

        #region CONSTRUCTOR

        /// <summary>
        /// Every dependency defaults to null in the signature and is used later by the commands
        /// without a check.
        /// </summary>
        public UpdatePlanExternalViewModel(MessagingService _messagingService = null, UsersBL _usersBL = null, PaymentsBL _paymentsBL = null, LicencesBL _licencesBL = null) {
            messagingService = _messagingService;
            usersBL = _usersBL;
            paymentsBL = _paymentsBL;
            licencesBL = _licencesBL;

            this.Title = AppResources.UpdatePlanExternalPage_Title;

            // Every command except OnDisappearingCommand is gated on CanExecute, so only one of
            // them runs at a time.
            OnAppearingCommand = new Command(
                           execute: async () => await ExecuteOnAppearingCommand(),
                            canExecute: () => CanExecute == true);

            OnDisappearingCommand = new Command(
                           execute: () => ExecuteOnDisappearingCommand());

            MinusCommand = new Command(
                            execute: async () => await ExecuteMinusCommand(),
                            canExecute: () => CanExecute == true);

            PlusCommand = new Command(
                            execute: async () => await ExecutePlusCommand(),
                            canExecute: () => CanExecute == true);

            ContinueCommand = new Command(
                            execute: async () => await ExecuteContinueCommand(),
                            canExecute: () => CanExecute == true);

            YearCommand = new Command(
                            execute: async () => await ExecuteYearCommand(),
                            canExecute: () => CanExecute == true);

            MonthCommand = new Command(
                            execute: async () => await ExecuteMonthCommand(),
                            canExecute: () => CanExecute == true);

            ConvertToFreeCommand = new Command(
                            execute: async () => await ExecuteConvertToFreeCommand(),
                            canExecute: () => CanExecute == true);
        }
        #endregion

        #region ON APPEARING COMMAND
        private async Task ExecuteOnAppearingCommand() {
            try {
                CanExecute = false;
                using (UserDialogs.Instance.Loading(AppResources.Loading)) {

                    // Puts the package minimum into the message by replacing the %MIN% token, for
                    // example "%MIN%" becomes "5".
                    AnnualLicencesMessageText = AppResources.SelectPlanExternalPage_MessageAnnualMinimumLicences.Replace(MINIMUM, MINIMUM_PACKAGE.ToString());
                    AnnualLicencesMessageIsVisible = false;

                    actualLicence = this.Licence;

                    // The order matters. The minimum and user count come first, and their refresh
                    // does nothing while prices are still zero. GetPriceAsync then fills the
                    // labels. Last, the current licence overwrites licencesSelected and interval.
                    await DetectMiniumNumberOfLicencesAsync();
                    await GetPriceAsync();

                    // This overrides the licencesSelected value that
                    // DetectMiniumNumberOfLicencesAsync just chose, so the page opens on the plan
                    // as it is now.
                    SetActualLicenceInfoAsync();

                }
            } catch (RentariaException e) {
                // RentariaException is shown as a message; any other exception is shown as a
                // warning. The page stays open either way.
                await messagingService.ShowMessageAsync(e);
            } catch (Exception e) {
                await messagingService.ShowWarningAsync(e);
            }
            finally {
                CanExecute = true;
            }
        }
        #endregion

        #region OnDisappearingCommand
        private void ExecuteOnDisappearingCommand() {

        }
        #endregion

        #region PLAN SELECTION COMMANDS

        #region MINUS COMMAND
        /// <summary>
        /// There is no lower bound check here. The limit comes from RefreshLicenceInfo hiding the
        /// minus button once licencesSelected is no longer above MINIMUM_NUMBER_LICENCES. For
        /// example, with a minimum of 5, going from 6 to 5 hides it.
        /// </summary>
        private async Task ExecuteMinusCommand() {

            try {
                CanExecute = false;
                using (UserDialogs.Instance.Loading(AppResources.Loading)) {

                    licencesSelected--;
                    CheckAnualMimimumLicences();
                    RefreshLicenceInfo();

                }
            } catch (RentariaException e) {
                await messagingService.ShowMessageAsync(e);
            } catch (Exception e) {
                await messagingService.ShowWarningAsync(e);
            }
            finally {
                CanExecute = true;
            }
        }
        #endregion

        #region PLUS COMMAND
        /// <summary>
        /// Adds one licence with no upper limit in this class, then refreshes the price and labels.
        /// </summary>
        private async Task ExecutePlusCommand() {

            try {
                CanExecute = false;
                using (UserDialogs.Instance.Loading(AppResources.Loading)) {

                    licencesSelected++;
                    RefreshLicenceInfo();

                }
            } catch (RentariaException e) {
                await messagingService.ShowMessageAsync(e);
            } catch (Exception e) {
                await messagingService.ShowWarningAsync(e);
            }
            finally {
                CanExecute = true;
            }
        }
        #endregion

        #region CONTINUE COMMAND
        private async Task ExecuteContinueCommand() {
            try {
                CanExecute = false;
                using (UserDialogs.Instance.Loading(AppResources.Loading)) {
                    // Nothing is sent if the user cancels. If the request throws, the exception is
                    // shown, SessionData.Licence is not reloaded and the page stays open.
                    if (await UserDialogs.Instance.ConfirmAsync(AppResources.UpdatePlanPage_ConfirmPlanChange,
                                                AppResources.Alert_Warning,
                                                AppResources.Continue,
                                                AppResources.Cancel)) {

                        await paymentsBL.RequestModifySubscriptionAsync(interval, licencesSelected);
                        await messagingService.ShowInfoAsync(AppResources.UpdatePlanExternalPage_ChangesInProgress);
                        // Reloads the licence after the request so that SessionData matches the
                        // server before navigating back to the root.
                        SessionData.Licence = await licencesBL.GetLicenceAsync();
                        await Navigation.PopToRootAsync();
                    }
                }
            } catch (RentariaException e) {
                await messagingService.ShowMessageAsync(e);
            } catch (Exception e) {
                await messagingService.ShowWarningAsync(e);
            }
            finally {
                CanExecute = true;
            }
        }
        #endregion

        #region YEAR COMMAND
        private async Task ExecuteYearCommand() {
            try {
                CanExecute = false;
                using (UserDialogs.Instance.Loading(AppResources.Loading)) {

                    // An early return still runs the finally block, so CanExecute is restored.
                    if (interval == ELicenceInterval.Year) {
                        return;
                    }
                    interval = ELicenceInterval.Year;
                    // In yearly mode the minimum is exactly the enabled user count and can fall
                    // below the package of 5. For example, 3 users gives a minimum of 3.
                    // licencesSelected is not raised here.
                    MINIMUM_NUMBER_LICENCES = usersnumber;

                    CheckAnualMimimumLicences();
                    RefreshLicenceInfo();
                    ChangeIntervalButtonsStatus();

                }
            } catch (RentariaException e) {
                await messagingService.ShowMessageAsync(e);
            } catch (Exception e) {
                await messagingService.ShowWarningAsync(e);
            }
            finally {
                CanExecute = true;
            }
        }
        #endregion

        #region MONTH COMMAND
        private async Task ExecuteMonthCommand() {
            try {
                CanExecute = false;
                using (UserDialogs.Instance.Loading(AppResources.Loading)) {

                    if (interval == ELicenceInterval.Month) {
                        return;
                    }
                    interval = ELicenceInterval.Month;
                    // In monthly mode the minimum is the larger of the user count and
                    // MINIMUM_PACKAGE, and the selection is raised to it. For example, 3 users
                    // with 4 selected gives a minimum of 5 and a selection of 5. 8 users with 6
                    // selected gives 8 and 8.
                    MINIMUM_NUMBER_LICENCES = usersnumber <= MINIMUM_PACKAGE ? MINIMUM_PACKAGE : usersnumber;
                    licencesSelected = licencesSelected < MINIMUM_NUMBER_LICENCES ? MINIMUM_NUMBER_LICENCES : licencesSelected;

                    CheckAnualMimimumLicences();
                    RefreshLicenceInfo();
                    ChangeIntervalButtonsStatus();

                }
            } catch (RentariaException e) {
                await messagingService.ShowMessageAsync(e);
            } catch (Exception e) {
                await messagingService.ShowWarningAsync(e);
            }
            finally {
                CanExecute = true;
            }
        }
        #endregion

        #region CONVERT TO FREE
        private async Task ExecuteConvertToFreeCommand() {
            try {
                CanExecute = false;
                using (UserDialogs.Instance.Loading(AppResources.Loading)) {
                    // The subscription is made before the modal is pushed, so a message sent from
                    // the reason page reaches this instance. ConvertToFreeEventUpdate removes the
                    // subscription again.
                    MessagingCenter.Subscribe<PremiumReturnToFreeReasonViewModel>(this,
                                                                                    "UpdatePlan_BackToFree",
                                                                                    async obj => {
                                                                                        await ConvertToFreeEventUpdate();
                                                                                    });
                    PremiumReturnToFreeReasonView view = new PremiumReturnToFreeReasonView();
                    // CanExecute returns to true as soon as the push completes, not when the modal
                    // closes.
                    await
                    Navigation.PushModalAsync(view);
                }
            } catch (RentariaException e) {
                await messagingService.ShowMessageAsync(e);
            } catch (Exception e) {
                await messagingService.ShowWarningAsync(e);
            }
            finally {
                CanExecute = true;
            }
        }
        #endregion
        #endregion

        #region METHODS
        /// <summary>
        /// Rethrows any exception to the calling command, which shows it. The same pattern is used
        /// in the helpers below.
        /// </summary>
        private async Task DetectMiniumNumberOfLicencesAsync() {
            try {
                // Both operands of the non-short-circuit | are evaluated, and the result is the
                // same as with ||. The minimum becomes the user count when there are more users
                // than the stored minimum or the interval is Year; otherwise it becomes 5. For
                // example, 7 users in Month with a minimum of 5 gives 7, but 7 users with a stored
                // minimum of 10 gives 5.
                int numUsers = await usersBL.GetNumberEnabledAsync();
                usersnumber = numUsers;
                if (numUsers > MINIMUM_NUMBER_LICENCES | interval == ELicenceInterval.Year) {
                    MINIMUM_NUMBER_LICENCES = numUsers;
                } else {
                    MINIMUM_NUMBER_LICENCES = MINIMUM_PACKAGE;
                }

                // Sets licencesSelected to the larger of the user count and the minimum. For
                // example, 3 users with a minimum of 5 selects 5.
                if (numUsers<MINIMUM_NUMBER_LICENCES) {
                    licencesSelected = MINIMUM_NUMBER_LICENCES;
                }
                else {
                    licencesSelected = numUsers;
                }

                RefreshLicenceInfo();

            }
            catch (RentariaException e) {
                throw e;
            }
            catch (Exception e) {
                throw e;
            }
        }

        private void RefreshLicenceInfo() {
            try {
                // Until both unit prices are non-zero, nothing changes. This makes the refresh
                // inside DetectMiniumNumberOfLicencesAsync a no-op on the first load.
                if (unitPriceYear != 0 && unitPriceMonth != 0) {
                    LblNumberLicencesText = licencesSelected.ToString();

                    if (interval == ELicenceInterval.Year) {
                        // Total is the count times the unit price, formatted with the current
                        // culture and suffixed with €. For example, 6 licences at a yearly unit
                        // price of 40 gives "240€".
                        LblPriceText = (licencesSelected * unitPriceYear).ToString() + "€";
                        LblSuffixText = AppResources.UpdatePlanExternalPage_SufixYear;
                    }

                    else {
                        LblPriceText = (licencesSelected * unitPriceMonth).ToString() + "€";
                        LblSuffixText = AppResources.UpdatePlanExternalPage_SufixMonth;
                    }

                    // Replaces the %USERS% token with the enabled user count.
                    UsersNumberText = AppResources.SelectPlanExternalPage_UsersNumberMessage.Replace(CURRENTUSERS, usersnumber.ToString());

                    LblDiscountText = discount.ToString() + "%";

                    // The minus button shows only above the minimum, and the replacement element
                    // fills its place otherwise. The discount block appears only in Year mode.
                    BtnMinusIsVisible = licencesSelected > MINIMUM_NUMBER_LICENCES;
                    MinusReplacementIsVisible = !BtnMinusIsVisible;
                    StackDiscountIsVisible = interval == ELicenceInterval.Year;
                }
            } catch (RentariaException e) {
                throw e;
            } catch (Exception e) {
                throw e;
            }
        }

        private async Task GetPriceAsync() {
            try {

                // Both unit prices are for the CHRONOS_PREMIUM plan, one per interval.
                unitPriceMonth = await paymentsBL.GetPlanPriceAsync(EProductPlans.CHRONOS_PREMIUM, ELicenceInterval.Month);
                unitPriceYear = await paymentsBL.GetPlanPriceAsync(EProductPlans.CHRONOS_PREMIUM, ELicenceInterval.Year);

                double totalYear = unitPriceMonth * 12;
                double relation = unitPriceYear / totalYear;

                // The discount is the percentage saved by paying yearly instead of twelve monthly
                // payments. For example, 5 monthly and 48 yearly gives 48/60 = 0.8, so 20.
                // Math.Round rounds midpoints to even, so 12.5 becomes 12. A monthly price of 0
                // gives an infinite or NaN double rather than an exception, and the refresh guard
                // then leaves the labels unchanged.
                discount = (1 - relation) * 100;
                discount = Math.Round(discount);

                RefreshLicenceInfo();

            } catch (RentariaException e) {
                throw e;
            } catch (Exception e) {
                throw e;
            }
        }

        /// <summary>
        /// Runs synchronously. It takes the count and interval from the current licence without
        /// re-checking them against the minimum, so minus visibility compares against the minimum
        /// found earlier.
        /// </summary>
        private void SetActualLicenceInfoAsync() {
            try {
                licencesSelected = actualLicence.NumberLicences;
                interval = actualLicence.LicenceInterval.Value;
                RefreshLicenceInfo();
                ChangeIntervalButtonsStatus();


            } catch (RentariaException e) {
                throw e;
            } catch (Exception e) {
                throw e;
            }
        }

        private void ChangeIntervalButtonsStatus() {
            try {
                // The selected interval's button gets the light background with dark text, and the
                // other gets the dark background with white text.
                if (interval == ELicenceInterval.Year) {
                    BtnYearBackgroundColor = RentariaColors.LightGray;
                    BtnYearTextColor = RentariaColors.DarkGray;

                    BtnMonthBackgroundColor = RentariaColors.DarkGray;
                    BtnMonthTextColor = RentariaColors.WhiteText;
                } else {
                    BtnYearBackgroundColor = RentariaColors.DarkGray;
                    BtnYearTextColor = RentariaColors.WhiteText;

                    BtnMonthBackgroundColor = RentariaColors.LightGray;
                    BtnMonthTextColor = RentariaColors.DarkGray;
                }
            }
            catch (RentariaException e) {
                throw e;
            }
            catch (Exception e) {
                throw e;
            }
        }

        private void CheckAnualMimimumLicences() {
            try {
                // True only in Month mode at exactly MINIMUM_PACKAGE licences. For example, 5
                // monthly shows the message, while 6 monthly or 5 yearly hides it.
                if (licencesSelected == MINIMUM_PACKAGE && interval == ELicenceInterval.Month)
                    AnnualLicencesMessageIsVisible = true;
                else AnnualLicencesMessageIsVisible = false;
            } catch (RentariaException e) {
                throw e;
            } catch (Exception e) {
                throw e;
            }
        }

        /// <summary>
        /// Runs from the MessagingCenter callback once the reason page reports a return to free.
        /// Unsubscribing first stops a repeated message from running the pop again.
        /// </summary>
        private async Task ConvertToFreeEventUpdate() {
            try {
                CanExecute = false;
                MessagingCenter.Unsubscribe<PremiumReturnToFreeReasonViewModel>(this, "UpdatePlan_BackToFree");
                await Navigation.PopToRootAsync();
            } catch (RentariaException e) {
                await messagingService.ShowMessageAsync(e);
            } catch (Exception e) {
                await messagingService.ShowWarningAsync(e);
            }
            finally {
                CanExecute = true;
            }

        }

        #endregion

    }
}
