/*
 * Pairs a push notification token with its source platform value.
 */
using RalleLia.Models.Enums;


namespace RalleLia.Models
{
    public class NotificationTokenDTO
    {
        public string Token { get; set; }
        public ESourcePlatform NotificationPlatformSource { get; set; }
    }
}
