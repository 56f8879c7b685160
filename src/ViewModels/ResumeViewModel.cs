/*
 * Shows a summary of a subscription plan chosen earlier and carries out its purchase or change
 * through the in-app billing plugin. The caller fills the parameter properties (Interval,
 * ProductId, NumberLicences, Price, IsNewPurchase, PurchaseToken) before the page appears, and
 * OnAppearingCommand turns them into label texts, with dates moved seven days later for accounts
 * that have never been premium. PurchaseCommand requires the legal conditions switch, runs
 * PurchaseItem, logs an analytics event and swaps the menu detail to the premium account page.
 * PurchaseItem connects to billing, buys or changes the subscription, finalizes and verifies it,
 * refreshes SessionData.Licence and tells the menu to update, disconnecting at the end.
 */
using System;
using System.Threading.Tasks;
using Acr.UserDialogs;
using RalleLia.BL;
using RalleLia.ChronosAnalytics;
using RalleLia.Exceptions;
using RalleLia.Helpers;
using RalleLia.MessageService;
using RalleLia.Models.Enums;
using RalleLia.Purchase;
using RalleLia.Views;
using Plugin.InAppBilling;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalleLia.ViewModels
{
    public class ResumeViewModel : BaseViewModel
    {
        #region Parameters
        private MessagingService messagingService;
        private LicencesBL licencesBL;
        /// <summary>
        /// Filled by OnAppearingCommand from the platform-specific licence query and read only
        /// there to choose between the offer and no-offer date layouts.
        /// </summary>
        private bool hasItBeenPremium;

        public INavigation Navigation { get; set; }

        //Parameters
        public ELicenceInterval Interval { get; set; }
        /// <summary>
        /// Store product identifier passed to the billing calls, both for a new purchase and for a
        /// plan change.
        /// </summary>
        public string ProductId { get; set; }
        public int NumberLicences { get; set; }
        public string Price { get; set; }
        /// <summary>
        /// Chooses between a fresh subscription purchase and a change of an existing one; false
        /// also hides the explanation block and swaps the subtitle when the page appears.
        /// </summary>
        public bool IsNewPurchase { get; set; }
        /// <summary>
        /// Token of the subscription being changed; only read when IsNewPurchase is false.
        /// </summary>
        public string PurchaseToken { get; set; }

        //Properties
        private bool canExecute = true;
        /// <summary>
        /// The setter refreshes the legal-conditions and purchase commands so bound controls
        /// re-query their enabled state; it must not run before the constructor has created them.
        /// </summary>
        public bool CanExecute
        {
            get { return this.canExecute; }
            set
            {
                this.SetProperty(ref canExecute, value);
                this.ViewLegalConditionsCommand.ChangeCanExecute();
                this.PurchaseCommand.ChangeCanExecute();
            }
        }
        /// <summary>
        /// Set inside PurchaseItem to record which billing call was made; it keeps its default
        /// noPurchase until then and decides whether verification runs.
        /// </summary>
        private ResumeViewModel.EPurchaseType purchaseType;
        private string lblSubscriptionText;
        public string LblSubscriptionText
        {
            get { return lblSubscriptionText; }
            set { SetProperty(ref lblSubscriptionText, value); }
        }
        private string lblRenewDateText;
        public string LblRenewDateText
        {
            get { return lblRenewDateText; }
            set { SetProperty(ref lblRenewDateText, value); }
        }
        private string lblUsersText;
        public string LblUsersText
        {
            get { return lblUsersText; }
            set { SetProperty(ref lblUsersText, value); }
        }
        private string lblTotalText;
        public string LblTotalText
        {
            get { return lblTotalText; }
            set { SetProperty(ref lblTotalText, value); }
        }

        private string lblSubtitleText;
        public string LblSubtitleText
        {
            get { return lblSubtitleText; }
            set { SetProperty(ref this.lblSubtitleText, value); }
        }
        private bool stackExplanationIsVisible;
        public bool StackExplanationIsVisible
        {
            get { return stackExplanationIsVisible; }
            set { SetProperty(ref this.stackExplanationIsVisible, value); }
        }
        private bool switchLegalConditionsIsToggled;
        public bool SwitchLegalConditionsIsToggled
        {
            get { return this.switchLegalConditionsIsToggled; }
            set
            {
                this.SetProperty(ref this.switchLegalConditionsIsToggled, value);
            }
        }
        private bool lblErrorLegalConditionsIsVisible;
        public bool LblErrorLegalConditionsIsVisible
        {
            get { return lblErrorLegalConditionsIsVisible; }
            set { SetProperty(ref this.lblErrorLegalConditionsIsVisible, value); }
        }
        private string textPromotionalCodeText;
        public string TextPromotionalCodeText
        {
            get { return this.textPromotionalCodeText; }
            set
            {
                this.SetProperty(ref this.textPromotionalCodeText, value);
            }
        }
        private string lblHiringDateText;
        public string LblHiringDateText
        {
            get { return lblHiringDateText; }
            set { SetProperty(ref this.lblHiringDateText, value); }
        }
        private string lblFirstChargeDateText;
        public string LblFirstChargeDateText
        {
            get { return lblFirstChargeDateText; }
            set { SetProperty(ref this.lblFirstChargeDateText, value); }
        }
        private bool offerAppliedIsVisible;
        public bool OfferAppliedIsVisible
        {
            get { return this.offerAppliedIsVisible; }
            set
            {
                this.SetProperty(ref this.offerAppliedIsVisible, value);
            }
        }

        //Commands
        public Command OnAppearingCommand { get; }
        public Command OnDisappearingCommand { get; }
        public Command ViewLegalConditionsCommand { get; }
        public Command PurchaseCommand { get; }
        public Command CancelCommand { get; }

        #endregion

        /// <summary>
        /// Both services default to null; the appearing, purchase and error paths call into them,
        /// so real instances are needed for those to work.
        /// </summary>
        public ResumeViewModel(MessagingService _messagingService = null, LicencesBL _licencesBL = null)
        {
            messagingService = _messagingService;
            licencesBL = _licencesBL;

            Title = Resources.AppResources.ResumePage_Title;

            OnAppearingCommand = new Command(async () => await ExecuteOnAppearingCommand());
            OnDisappearingCommand = new Command(() => ExecuteOnDisappearingCommand());

            ViewLegalConditionsCommand = new Command(async () => await ExecuteViewLegalConditionsCommandCommand());
            PurchaseCommand = new Command(async () => await ExecutePurchaseCommand());
            CancelCommand = new Command(async () => await ExecuteCancelCommand());

            // Default subtitle for a new purchase; ExecuteOnAppearingCommand replaces it when
            // IsNewPurchase is false.
            this.LblSubtitleText = Resources.AppResources.ResumePage_Summary;

            this.LblErrorLegalConditionsIsVisible = false;

        }

        private async Task ExecuteViewLegalConditionsCommandCommand()
        {
            try
            {
                CanExecute = false;

                using (UserDialogs.Instance.Loading(Resources.AppResources.Loading))
                {
                    // The loading dialog only covers creating and pushing the page and closes as
                    // soon as PushAsync completes.
                    var authView = new LegalConditionsDocView();
                    await Navigation.PushAsync(authView);
                }
            }
            catch (RentariaException ex)
            {
                await messagingService.ShowMessageAsync(ex);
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

        private async Task ExecutePurchaseCommand()
        {
            try
            {
                CanExecute = false;

                using (UserDialogs.Instance.Loading(Resources.AppResources.Loading))
                {
                    // Nothing is bought unless the legal conditions switch is on; otherwise only
                    // the error label is shown.
                    if (this.SwitchLegalConditionsIsToggled)
                    {
                        LblErrorLegalConditionsIsVisible = false;

                        // Any failure inside PurchaseItem, including a billing error turned into a
                        // plain Exception, lands in the catch blocks below, so the analytics event
                        // and the navigation are skipped.
                        await PurchaseItem();

                        //Firebase
                        SessionData.FirebaseAnalytics.LogEvent("APP_AltaPremium", new FirebaseParams(SessionData.LoggedCustomer, SessionData.LoggedUser, SessionData.Licence).Params, "ResumeView", "ResumeViewModel");

                        // If the app already shows a MenuView only its detail page is replaced;
                        // otherwise a new MenuView becomes the main page with the premium account
                        // page as its detail.
                        if (Application.Current.MainPage is MenuView menuView)
                        {
                            menuView.Detail
                                = new NavigationPage(new PremiumAccountView());
                        }
                        else
                        {
                            Application.Current.MainPage
                                = new MenuView
                                {
                                    Detail
                                    = new NavigationPage(new PremiumAccountView())
                                };
                        }
                    }
                    else
                    {
                        //Mensaje de validación de condiciones
                        LblErrorLegalConditionsIsVisible = true;
                    }
                }
            }
            catch (RentariaException ex)
            {
                await messagingService.ShowMessageAsync(ex);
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

        private async Task ExecuteCancelCommand()
        {
            try
            {
                CanExecute = false;

                // Needs a logged user and a MenuView main page; a null user or another page type
                // throws, and the generic catch shows that as a warning. Managers return to their
                // dashboard, everyone else to the time record panel.
                if (SessionData.LoggedUser.Role == ERole.Manager)
                {
                    ((MenuView)Application.Current.MainPage).Detail = new NavigationPage(new ManagerDashboardView());
                }
                else
                {
                    ((MenuView)Application.Current.MainPage).Detail = new NavigationPage(new TimeRecordPanelView());
                }
            }
            catch (RentariaException ex)
            {
                await messagingService.ShowMessageAsync(ex);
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

        private async Task ExecuteOnAppearingCommand()
        {
            try
            {
                CanExecute = false;

                // Any platform other than Android takes the iOS query.
                if(Device.RuntimePlatform == "Android")
                    hasItBeenPremium = await licencesBL.HasItBeenPremiumAndroidAsync();
                else
                    hasItBeenPremium = await licencesBL.HasItBeenPremiumIOSAsync();

                // An account that was premium before gets no offer: the first charge is today and
                // renewal is one interval from now, e.g. a monthly plan renews one month after
                // today.
                if (hasItBeenPremium)
                {
                    if (Interval == ELicenceInterval.Year)
                    {
                        this.LblSubscriptionText = Resources.AppResources.YearSubscription;
                        // Format "d" is the short date pattern of the current culture.
                        this.LblRenewDateText = DateTime.Now.AddYears(1).ToString("d");
                    }
                        
                    else
                    {
                        this.LblSubscriptionText = Resources.AppResources.MonthSubscription;
                        this.LblRenewDateText = DateTime.Now.AddMonths(1).ToString("d");
                    }  

                    this.OfferAppliedIsVisible = false;
                    this.LblFirstChargeDateText = DateTime.Now.ToString("d");
                }
                else
                {
                    // Never premium: the offer is shown and every date moves seven days ahead,
                    // e.g. a yearly plan charges first in seven days and renews one year after
                    // that.
                    if (Interval == ELicenceInterval.Year)
                    {
                        this.LblSubscriptionText = Resources.AppResources.YearSubscription;
                        this.LblRenewDateText = DateTime.Now.AddDays(7).AddYears(1).ToString("d");
                    }
                        
                    else
                    {
                        this.LblSubscriptionText = Resources.AppResources.MonthSubscription;
                        this.LblRenewDateText = DateTime.Now.AddDays(7).AddMonths(1).ToString("d");
                    }

                    this.OfferAppliedIsVisible = true;
                    this.LblFirstChargeDateText = DateTime.Now.AddDays(7).ToString("d");
                }

                // The hiring date is always today, whichever branch set the other dates.
                this.LblHiringDateText = DateTime.Now.ToString("d");
                // Users and total come straight from the parameters; Price is shown exactly as
                // given.
                this.LblUsersText = NumberLicences.ToString();
                this.LblTotalText = Price;

                // For a plan change the explanatory block is hidden and the subtitle says the plan
                // was updated.
                if (!IsNewPurchase)
                {
                    this.StackExplanationIsVisible = false;
                    this.LblSubtitleText = Resources.AppResources.ResumePage_UpdatedPlan;
                }
            }
            catch (RentariaException ex)
            {
                await messagingService.ShowMessageAsync(ex);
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

        /// <summary>
        /// Throws on billing failures so ExecutePurchaseCommand can report them; a null purchase
        /// result instead shows a warning and returns normally, skipping finalization, verification
        /// and the licence refresh.
        /// </summary>
        private async Task PurchaseItem()
        {
            var billing = CrossInAppBilling.Current;

            try
            {
                bool connected = await billing.ConnectAsync(true);
                // A failed connection throws a plain Exception with localized text, which the
                // generic catch below rethrows after the finally block disconnects.
                if (!connected)
                {
                    throw new Exception(Resources.AppResources.ResumePage_ErrorCannotConnect);
                }

                InAppBillingPurchase purchase = null;

                if (IsNewPurchase)
                {
                    // The customer and user ids from the session are passed as the two extra
                    // identifier arguments of the purchase.
                    purchase = await billing.PurchaseAsync(ProductId, ItemType.Subscription, SessionData.LoggedCustomer.Id.ToString(), SessionData.LoggedUser.Id.ToString());
                    this.purchaseType = EPurchaseType.newPurchase;
                }
                else
                {
                    // Asking for fewer licences than the current licence holds is a reduction
                    // changed without proration; an equal or larger count is an extension charged
                    // at a prorated price. Example: current 10, requested 5 gives
                    // licenceReduction; requested 10 or 15 gives licenceExtension.
                    if (SessionData.Licence.NumberLicences > this.NumberLicences)
                    {
                        purchase = await billing.UpgradePurchasedSubscriptionAsync(ProductId, PurchaseToken, SubscriptionProrationMode.ImmediateWithoutProration);
                        this.purchaseType = EPurchaseType.licenceReduction;
                    }
                    else
                    {
                        purchase = await billing.UpgradePurchasedSubscriptionAsync(ProductId, PurchaseToken, SubscriptionProrationMode.ImmediateAndChargeProratedPrice);
                        this.purchaseType = EPurchaseType.licenceExtension;
                    }
                }

                if (purchase == null)
                {
                    await messagingService.ShowWarningAsync(Resources.AppResources.ResumeView_ThePurchaseCouldNotBeMade);
                }
                else
                {
                    // Only a purchase in the Purchased state is finalized with its transaction id;
                    // other states skip this step but still continue below.
                    if (purchase.State == PurchaseState.Purchased)
                    {
                        await CrossInAppBilling.Current.FinalizePurchaseAsync(purchase.TransactionIdentifier);
                    }

                    // New purchases and extensions are sent for verification; reductions are not.
                    if(this.purchaseType == EPurchaseType.licenceExtension || this.purchaseType == EPurchaseType.newPurchase)
                    {
                        // Uses the registered service when a provider exists, otherwise builds one
                        // with a null argument.
                        var inAppVerifyPurchase = Startup.ServiceProvider?.GetService<InAppVerifyPurchase>() ?? new InAppVerifyPurchase(null);
                        // iOS verification sends the app receipt data, other platforms send the
                        // purchase's original JSON.
                        if(Device.RuntimePlatform == "iOS")
                            await inAppVerifyPurchase.VerifyPurchase(CrossInAppBilling.Current.ReceiptData, purchase.ProductId, purchase.TransactionIdentifier);
                        else
                            await inAppVerifyPurchase.VerifyPurchase(purchase.OriginalJson, purchase.ProductId, purchase.TransactionIdentifier);
                    }

                    //Actualizamos licencia
                    SessionData.Licence = await this.licencesBL.GetLicenceAsync();

                    //Llamar a los items del menú
                    MessagingCenter.Send(Application.Current, "MenuViewFlyout_MenuUpdate");
                }
            }
            catch (InAppBillingPurchaseException ex)
            {
                // Four error kinds map to localized texts, the other listed kinds keep the
                // plugin's message, and unknown ones combine the message, inner exception and
                // error code; every case is rethrown as a plain Exception, which the caller shows
                // with ShowWarningAsync.
                string message = string.Empty;

                switch (ex.PurchaseError)
                {
                    case PurchaseError.AppStoreUnavailable:
                        message = Resources.AppResources.ResumePage_ErrorAppStoreNotAvailable;
                        break;
                    case PurchaseError.BillingUnavailable:
                        message = Resources.AppResources.ResumePage_ErrorBillingNotAvailable;
                        break;
                    case PurchaseError.PaymentInvalid:
                        message = Resources.AppResources.ResumePage_ErrorPaymentInvalid;
                        break;
                    case PurchaseError.PaymentNotAllowed:
                        message = Resources.AppResources.ResumePage_ErrorPaymentNotAllowed;
                        break;
                    case PurchaseError.AlreadyOwned:
                        message = ex.Message;
                        break;
                    case PurchaseError.DeveloperError:
                        message = ex.Message;
                        break;
                    case PurchaseError.GeneralError:
                        message = ex.Message;
                        break;
                    case PurchaseError.InvalidProduct:
                        message = ex.Message;
                        break;
                    case PurchaseError.ItemUnavailable:
                        message = ex.Message;
                        break;
                    case PurchaseError.NotOwned:
                        message = ex.Message;
                        break;
                    case PurchaseError.ProductRequestFailed:
                        message = ex.Message;
                        break;
                    case PurchaseError.RestoreFailed:
                        message = ex.Message;
                        break;
                    case PurchaseError.ServiceUnavailable:
                        message = ex.Message;
                        break;
                    case PurchaseError.UserCancelled:
                        message = ex.Message;
                        break;
                    default:
                        message = $"{ex.Message} // {ex.InnerException?.ToString()} // {ex.PurchaseError.ToString()}";
                        break;
                }

                throw new Exception(message);
            }
            catch (RentariaException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // Runs after success and after every failure path, including a failed connection.
                await billing.DisconnectAsync();
            }
        }

        /// <summary>
        /// Names which billing call PurchaseItem made; noPurchase is the field's default value
        /// before any call.
        /// </summary>
        private enum EPurchaseType
        {
            noPurchase = 0,
            newPurchase = 1,
            licenceExtension = 2,
            licenceReduction = 3
        }
    }
}
