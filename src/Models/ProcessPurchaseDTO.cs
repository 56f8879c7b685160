/*
 * Purchase payloads with a promotional code: one carries the receipt as a string, the Android one
 * as an AndroidReceipt object.
 */
using Newtonsoft.Json;

namespace RalleLia.Models
{
    public class ProcessPurchaseDTO
    {
        public  string ReceiptData { get; set; }
        public string PromotionalCode { get; set; }

    }

    public class ProcessPurchaseAndroidDTO
    {
        public AndroidReceipt ReceiptData { get; set; }
        public string PromotionalCode { get; set; }

    }


}
