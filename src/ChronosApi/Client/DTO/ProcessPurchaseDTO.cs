namespace RalleLia.ChronosApi.Client.DTO
{
    public class ProcessPurchaseDTO
    {
        public string ReceiptData { get; set; }
        public string PromotionalCode { get; set; }
    }
}
