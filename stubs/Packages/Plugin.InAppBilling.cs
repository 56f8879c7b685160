// Stand-in for Plugin.InAppBilling, an app store: it connects, but nothing is ever bought here:
// the store holds no purchases and every purchase or upgrade answers none (unpaid). Current can
// be replaced, by a test alone, to reach the branch of a paid purchase.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Plugin.InAppBilling
{
    public enum ItemType { InAppPurchase, Subscription }

    public enum PurchaseState { Unknown, Purchased, Canceled, Pending }

    public enum SubscriptionProrationMode { ImmediateWithTimeProration, ImmediateAndChargeProratedPrice, ImmediateWithoutProration }

    public enum PurchaseError
    {
        AppStoreUnavailable, BillingUnavailable, PaymentInvalid, PaymentNotAllowed, AlreadyOwned, DeveloperError, GeneralError,
        InvalidProduct, ItemUnavailable, NotOwned, ProductRequestFailed, RestoreFailed, ServiceUnavailable, UserCancelled
    }

    public class InAppBillingPurchase
    {
        public string ProductId { get; set; }
        public string TransactionIdentifier { get; set; }
        public string PurchaseToken { get; set; }
        public string OriginalJson { get; set; }
        public bool AutoRenewing { get; set; }
        public PurchaseState State { get; set; }
    }

    public class InAppBillingPurchaseException : Exception
    {
        public InAppBillingPurchaseException(PurchaseError error) : base(error.ToString())
        {
            PurchaseError = error;
        }

        public PurchaseError PurchaseError { get; }
    }

    public interface IInAppBillingVerifyPurchase
    {
        Task<bool> VerifyPurchase(string signedData, string signature, string productId = null, string transactionId = null);
    }

    public interface IInAppBilling
    {
        string ReceiptData { get; }
        Task<bool> ConnectAsync(bool enablePendingPurchases = true);
        Task DisconnectAsync();
        Task<IEnumerable<InAppBillingPurchase>> GetPurchasesAsync(ItemType itemType);
        Task<InAppBillingPurchase> PurchaseAsync(string productId, ItemType itemType, string obfuscatedAccountId = null, string obfuscatedProfileId = null);
        Task<InAppBillingPurchase> PurchaseAsync(string productId, ItemType itemType, IInAppBillingVerifyPurchase verifyPurchase);
        Task<InAppBillingPurchase> UpgradePurchasedSubscriptionAsync(string newProductId, string purchaseTokenOfOriginalSubscription, SubscriptionProrationMode prorationMode);
        Task<bool> FinalizePurchaseAsync(params string[] transactionIdentifier);
    }

    public class InAppBillingImplementation : IInAppBilling
    {
        /// <summary>
        /// Always null, as there is no store receipt to give out.
        /// </summary>
        public string ReceiptData => null;

        /// <summary>
        /// Always reports a connection, even though no store is reached.
        /// </summary>
        public Task<bool> ConnectAsync(bool enablePendingPurchases = true) => Task.FromResult(true);

        public Task DisconnectAsync() => Task.CompletedTask;

        public Task<IEnumerable<InAppBillingPurchase>> GetPurchasesAsync(ItemType itemType) =>
            Task.FromResult(Enumerable.Empty<InAppBillingPurchase>());

        public Task<InAppBillingPurchase> PurchaseAsync(string productId, ItemType itemType, string obfuscatedAccountId = null, string obfuscatedProfileId = null) =>
            NoPurchase(productId);

        public Task<InAppBillingPurchase> PurchaseAsync(string productId, ItemType itemType, IInAppBillingVerifyPurchase verifyPurchase) =>
            NoPurchase(productId);

        public Task<InAppBillingPurchase> UpgradePurchasedSubscriptionAsync(string newProductId, string purchaseTokenOfOriginalSubscription, SubscriptionProrationMode prorationMode) =>
            NoPurchase(newProductId);

        /// <summary>
        /// Always false, whatever transaction ids are passed, because nothing is ever bought to
        /// finalise.
        /// </summary>
        public Task<bool> FinalizePurchaseAsync(params string[] transactionIdentifier) => Task.FromResult(false);

        /// <summary>
        /// Answers null instead of throwing, so callers reach their not-bought branch with no
        /// InAppBillingPurchaseException. Apart from the product id that is printed, every
        /// argument, including a verifier, is ignored.
        /// </summary>
        static Task<InAppBillingPurchase> NoPurchase(string productId)
        {
            Console.WriteLine($"[billing] {productId}: not bought (store stand-in, unpaid)");
            return Task.FromResult<InAppBillingPurchase>(null);
        }
    }

    public static class CrossInAppBilling
    {
        public static bool IsSupported => true;

        public static IInAppBilling Current { get; set; } = new InAppBillingImplementation();
    }
}
