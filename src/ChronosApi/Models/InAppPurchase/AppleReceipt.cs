/*
 * A Receipt that also carries the store receipt data as a Base64 string in DataBase64.
 */
namespace RalleLia.ChronosApi.Models.InAppPurchase
{
    public class AppleReceipt : Receipt
    {
        public string DataBase64 { get; set; }
    }
}
