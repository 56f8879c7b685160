/*
 * Four implicit values, running from APPLE_STORE 0 through ORANGE_API_SPAIN 3.
 */
namespace RalleLia.Models.Enums
{
    public enum ESellerSource
    {
        APPLE_STORE,

        ZOHO_SUBSCRIPTIONS,
        GOOGLE_PLAY,
        ORANGE_API_SPAIN
    }
}
