namespace RalleLia.ChronosApi.Models.InAppNotifications
{
    public enum ESourcePlatform
    {
        /// <summary>
        /// 0
        /// </summary>
        IOS,

        /// <summary>
        /// 1
        /// </summary>
        ANDROID
    }
}
