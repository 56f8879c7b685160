/*
 * A Receipt that also carries the receipt data as a Base64 string.
 */
namespace RalleLia.Models
{
    public class AppleReceipt : Receipt
    {
        public string DataBase64 { get; set; }
    }
}
