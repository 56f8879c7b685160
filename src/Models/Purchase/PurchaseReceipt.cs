/*
 * Holds a store purchase's product id, transaction id and signed data.
 */
namespace RalleLia.Models.Purchase
{
    public class PurchaseReceipt
    {
        public string SignedData { get; set; }
        public string ProductId { get; set; }
        public string TransactionId { get; set; }
    }
}
