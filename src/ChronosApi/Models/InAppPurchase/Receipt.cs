/*
 * Base store receipt holding its own id, the app bundle id, the product id and the store's
 * transaction id.
 */
namespace RalleLia.ChronosApi.Models.InAppPurchase
{
    public class Receipt
    {
        public string Id { get; set; }
        public string BundleId { get; set; }
        public string ProductId { get; set; }
        public string ProviderTransactionId { get; set; }
    }
}
