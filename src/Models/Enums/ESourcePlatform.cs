/*
 * Declares the same platform order as EOSType, so the numbers line up between the two enums.
 */
namespace RalleLia.Models.Enums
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
