/*
 * Base purchase receipt with id, bundle id, product id and the provider's transaction id.
 */
namespace RalleLia.Models
{
    public class Receipt
    {
        public string Id { get; set; }

        public string BundleId { get; set; }

        public string ProductId { get; set; }

        public string ProviderTransactionId { get; set; }
    }
}
