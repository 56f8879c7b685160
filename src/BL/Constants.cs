/*
 * Compile-time settings shared across the app: storage keys for the user, customer, role and
 * last-status values, sentinel zero ids, notification hub settings, the version string, analytics
 * event names and a message-center key. Because these are const, each value is copied into the
 * calling code at compile time, so changing one means rebuilding every assembly that uses it.
 */
using RalleLia.Models;

namespace RalleLia.BL
{
    /// <summary>
    /// App Constants
    /// </summary>
    public static class Constants
    {
        /// <summary>
        /// Indicates if the app must use the mock methods
        /// </summary>
        public const bool MOCK_BACKEND = false;


        /// <summary>
        /// Current user id IS IN ACCESS TOKEN
        /// </summary>
        public const string KEY_USER_ID = "_userId";

        /// <summary>
        /// The unlogged user id DEPRECATED NEVER USED
        /// </summary>
        public const long UNLOGGED_USER_ID = 0;

        /// <summary>
        /// The customer
        /// </summary>
        public const string KEY_CUSTOMER_ID = "_customerId";

        /// <summary>
        /// The unlogged customer id DEPRECATED NEVER USE
        /// </summary>
        public const long UNLOGGED_CUSTOMER_ID = 0;

        /// <summary>
        /// The last status
        /// </summary>
        public const string KEY_LAST_STATUS = "_lastStatus";

        /// <summary>
        /// The last status date
        /// </summary>
        public const string KEY_LAST_STATUS_DATE = "_lastStatusDate";

        /// <summary>
        /// The not defined last status
        /// </summary>
        public const long NOT_DEFINED_LAST_STATUS = 0;

        /// <summary>
        /// The role
        /// </summary>
        public const string KEY_ROLE = "_role";

        /// <summary>
        /// The listen connection string
        /// </summary>
        public const string ListenConnectionString = "Endpoint=sb://bixpesuiteprodns.servicebus.windows.net/;SharedAccessKeyName=ClientConnection;SharedAccessKey=<SHARED_ACCESS_KEY>";

        /// <summary>
        /// The notification hub name
        /// </summary>
        public const string NotificationHubName = "chronos";


        /// <summary>
        /// The version ie 1.0.7
        /// </summary>
        public const string VERSION = "1.23.2";

        /// <summary>
        /// Analytics event names for the free and premium registration flows and for general use.
        /// Any code that compares or groups events by these strings depends on them staying
        /// identical.
        /// </summary>
        public const string ANALYTICS_REGISTER_FREE = "CH Proceso alta free";
        public const string ANALYTICS_REGISTER_PREMIUM = "CH Proceso alta premium";
        public const string ANALYTICS_USE = "CH Uso";
        /// <summary>
        /// Message key for asking subscribers to reload user data. The sender and the subscriber
        /// must use this same string, or the message never reaches the subscriber.
        /// </summary>
        public const string MESSAGECENTER_REFRESHUSERDATA = "MC_RefreshUserData";
    }
}
