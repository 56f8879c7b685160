namespace RalleLia.ChronosApi.Models
{
    public enum ESellerSource
    {
        APPLE_STORE,

        ZOHO_SUBSCRIPTIONS
    }
}
