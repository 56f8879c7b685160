/*
 * Fills a checkout summary from the constructor arguments and, when the purchase button is
 * pressed, runs a store subscription purchase. On success it swaps the menu page's detail to the
 * premium account screen. The product id stored by the constructor is the only state shared
 * between setup and purchase. Handle_Clicked checks the legal-terms switch, hides the button
 * behind a spinner, awaits PurchaseItem and restores the button whatever the outcome. PurchaseItem
 * connects to billing, buys with a verifier built from a fresh identifier and the promotional code
 * box, reloads the licence into global state, raises ProductPurchased and always disconnects.
 */
using RalleLia.ChronosApi.Models;
using RalleLia.Models;
using RalleLia.Models.Enums;
using Plugin.InAppBilling;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalleLia.Pages.InAppPurchase
{
    public partial class ResumePage : ContentPage
    {
        /// <summary>
        /// Set only by the parameterised constructor; the parameterless one leaves it null, and
        /// PurchaseItem passes it straight to the store as the product id.
        /// </summary>
        private string _productId;
        #region constructors
        /// <summary>
        /// Only builds the XAML, so the labels keep their markup values and no product is set.
        /// </summary>
        public ResumePage()
        {
            this.InitializeComponent();
        }

        public ResumePage(ELicenceInterval interval, string productId, int numberLicences, string price, bool isNewPurchase)
        {
            this.InitializeComponent();

            // A single-space title makes the next pushed page, such as the legal terms, show a
            // back arrow without text.
            NavigationPage.SetBackButtonTitle(this, " ");
            
            _productId = productId;

            InitializePage(interval, numberLicences, price, isNewPurchase);
        }
        #endregion
        #region overrides

        /// <summary>
        /// The renewal label is seven days after the current local time, in the culture's short
        /// date format, for either interval; for example, a purchase made on the 1st of a month
        /// shows the 8th.
        /// </summary>
        private void InitializePage(ELicenceInterval interval, int numberLicences, string price, bool isNewPurchase)
        {
            // Actualizando los datos de la suscripción
            if (interval == ELicenceInterval.Year)
            {
                LblSubscription.Text = RalleLia.Resources.AppResources.YearSubscription;
                LblRenewDate.Text = DateTime.Now.AddDays(7).ToString("d");
            }
            else
            {
                LblSubscription.Text = RalleLia.Resources.AppResources.MonthSubscription;
                LblRenewDate.Text = DateTime.Now.AddDays(7).ToString("d");
            }

            LblUsers.Text = numberLicences.ToString();
            LblTotal.Text = price;

            // When the plan is being changed rather than newly bought, the explanation block is
            // hidden and the subtitle says the plan was updated.
            if (!isNewPurchase)
            {
                StackExplanation.IsVisible = false;
                LblSubtitle.Text = RalleLia.Resources.AppResources.ResumePage_UpdatedPlan;
            }
        }
        #endregion
        #region external events
        /// <summary>
        /// Raised only after the store returns a purchase and the licence reload completes; if the
        /// reload throws, it is not raised.
        /// </summary>
        public event EventHandler ProductPurchased;
        #endregion
        /// <summary>
        /// Marshals the alert onto the UI thread; the alert task is not awaited, so callers carry
        /// on at once.
        /// </summary>
        private void ShowMessage(string text)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                this.DisplayAlert(RalleLia.Resources.AppResources.Alert_Warning, text, RalleLia.Resources.AppResources.Ok);
            });
        }
        /// <summary>
        /// Returns true only when the store returns a purchase and the licence refresh completes;
        /// every failure path shows a message and returns false.
        /// </summary>
        private async Task<bool> PurchaseItem()
        {
            bool result = false;
            IInAppBilling billing = CrossInAppBilling.Current;

            try
            {
                // Connecting to the billing service
                if (!await billing.ConnectAsync(true))
                {
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        ShowMessage(RalleLia.Resources.AppResources.ResumePage_ErrorCannotConnect);
                    });

                    // Returning inside the try still runs the finally block, so disconnect is
                    // called even when connecting failed.
                    return false;
                }

                // Declaring the verificator class
                string accountId = Guid.NewGuid().ToString();
                string promotionlCode = TextPromotionalCode.Text;
                // Each attempt gets a new random identifier plus whatever the promotional code box
                // currently holds.
                RalleLia.BL.InAppPurchase.InAppVerifyPurchase verifier = new BL.InAppPurchase.InAppVerifyPurchase(accountId, promotionlCode);

                // Trying to purchase the item
                InAppBillingPurchase purchase = await billing.PurchaseAsync(
                    this._productId,
                    ItemType.Subscription,
                    verifier);

                // Actualización de las variables globales
                if (purchase != null)
                {
                    // The licence is reloaded before success is signalled, so event listeners and
                    // the premium screen see the new state.
                    BL.GlobalVariables.Instance.Licence = await BL.GlobalVariables.Instance.GetLicenceBL().GetLicenceAsync();

                    result = true;
                    ProductPurchased?.Invoke(this, EventArgs.Empty);
                }
            }
            catch (InAppBillingPurchaseException purchaseEx)
            {
                string message = String.Empty;
                result = false;

                // Four store errors map to localized texts, the listed ones show the exception's
                // own message, and any other error also appends the inner exception and the error
                // name.
                switch (purchaseEx.PurchaseError)
                {
                    case PurchaseError.AppStoreUnavailable:
                        message = RalleLia.Resources.AppResources.ResumePage_ErrorAppStoreNotAvailable;
                        break;
                    case PurchaseError.BillingUnavailable:
                        message = RalleLia.Resources.AppResources.ResumePage_ErrorBillingNotAvailable;
                        break;
                    case PurchaseError.PaymentInvalid:
                        message = RalleLia.Resources.AppResources.ResumePage_ErrorPaymentInvalid;
                        break;
                    case PurchaseError.PaymentNotAllowed:
                        message = RalleLia.Resources.AppResources.ResumePage_ErrorPaymentNotAllowed;
                        break;
                    case PurchaseError.AlreadyOwned:
                    case PurchaseError.DeveloperError:
                    case PurchaseError.GeneralError:
                    case PurchaseError.InvalidProduct:
                    case PurchaseError.ItemUnavailable:
                    case PurchaseError.NotOwned:
                    case PurchaseError.ProductRequestFailed:
                    case PurchaseError.RestoreFailed:
                    case PurchaseError.ServiceUnavailable:
                    case PurchaseError.UserCancelled:
                        message = purchaseEx.Message;
                        break;
                    default:
                        message = purchaseEx.Message + " // " + purchaseEx.InnerException?.ToString() + " // " + purchaseEx.PurchaseError.ToString();
                        break;
                }

                Device.BeginInvokeOnMainThread(() =>
                {
                    ShowMessage(message);
                });
            }
            catch (Exception ex)
            {
                result = false;
                Device.BeginInvokeOnMainThread(() =>
                {
                    ShowMessage(RalleLia.Resources.AppResources.ResumePage_ErrorGeneral + ex.Message);
                });
            }
            finally
            {
                // Runs on every path, including the early return and both catch blocks, so the
                // billing connection is always released.
                await billing.DisconnectAsync();
            }

            return result;
        }

        /// <summary>
        /// The purchase starts only when the legal-terms switch is on; otherwise the error label is
        /// shown and nothing else changes.
        /// </summary>
        private async void Handle_Clicked(object sender, EventArgs e)
        {
            if (SwitchLegalConditions.IsToggled)
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    LblErrorLegalConditions.IsVisible = false;
                    BtnPurchase.IsVisible = false;
                    PurchaseIndicator.IsVisible = true;
                    PurchaseIndicator.IsRunning = true;
                });

                bool result = await this.PurchaseItem();

                // Restores the button and hides the spinner on both success and failure, so the
                // user can retry.
                Device.BeginInvokeOnMainThread(() =>
                {
                    BtnPurchase.IsVisible = true;
                    PurchaseIndicator.IsVisible = false;
                    PurchaseIndicator.IsRunning = false;
                });

                if (result)
                {
                    MasterDetailPage masterDetailPage = null;

                    // Getting the parent
                    Element parent = this.Parent;

                    // Walks up from the direct parent until it meets a MasterDetailPage or reaches
                    // the element whose own parent is null; if none is found, the current screen
                    // stays.
                    while (parent.Parent != null && masterDetailPage == null)
                    {
                        if (parent is MasterDetailPage)
                            masterDetailPage = (MasterDetailPage)parent;
                        else
                            parent = parent.Parent;
                    }

                    if (masterDetailPage != null)
                        masterDetailPage.Detail = new NavigationPage(new PremiumAccountPage());
                }
            }
            else
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    LblErrorLegalConditions.IsVisible = true;
                });
            }
        }

        /// <summary>
        /// Logs a screen view every time the page appears, including on return from the legal terms
        /// page.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();

            BL.GlobalVariables.Instance.FirebaseAnalytics.LogScreenView("ResumePage", "inapppurchase");
        }

        private void HandleViewLegalConditions_Clicked(object sender, EventArgs e)
        {
            LegalConditionsDoc legalConditionsPage = new LegalConditionsDoc();
            // The push is not awaited, so navigation finishes after the handler has returned.
            Navigation.PushAsync(legalConditionsPage);
        }
    }
}
