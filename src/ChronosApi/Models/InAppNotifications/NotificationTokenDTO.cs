/*
 * Pairs a push notification token with the platform it came from.
 */
using Plugin.Settings;

namespace RalleLia.ChronosApi.Models.InAppNotifications
{
    public class NotificationTokenDTO
    {
        public string Token { get; set; }
        public ESourcePlatform NotificationPlatformSource { get; set; }
    }
}
