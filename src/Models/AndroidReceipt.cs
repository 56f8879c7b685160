/*
 * Purchase data: order, package and product ids, purchase time as a number and state as an
 * integer, purchase token, and auto-renewing and acknowledged flags.
 */
namespace RalleLia.Models
{
    public class AndroidReceipt
    {
        public string orderId { get; set; }

        public string packageName { get; set; }
        public string productId { get; set; }
        public long purchaseTime { get; set; }
        public int purchaseState { get; set; }
        public string purchaseToken { get; set; }
        public bool autoRenewing { get; set; }
        public bool acknowledged { get; set; }
    }
}
