/*
 * Maps an EFontStyle to the font name Xamarin.Forms needs on the current platform. SetFontStyle
 * branches on Device.RuntimePlatform and hands off to an iOS or an Android lookup, and each lookup
 * returns one of three Lato faces.
 */
using RalleLia.Styles;
using Xamarin.Forms;

namespace RalleLia.Components
{
    public static class SharedFunctions
    {
        /// <summary>
        /// Define el estilo de fuente de la aplicación según el sistema operativo
        /// </summary>
        /// <param name="fontStyle"></param>
        /// <returns></returns>
        internal static string SetFontStyle(EFontStyle fontStyle)
        {
            // Any platform other than iOS or Android gets an empty string. So does a style with no
            // case in the platform lookup, so callers get an empty name instead of an exception.
            switch (Device.RuntimePlatform)
            {
                case Device.iOS:
                    return SetFontTypeiOS(fontStyle);
                case Device.Android:
                    return SetFontTypeAndroid(fontStyle);
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// On iOS the bare face name is returned. Bold is served by the Black face, not a face
        /// named Bold.
        /// </summary>
        private static string SetFontTypeiOS(EFontStyle fontStyle)
        {
            switch (fontStyle)
            {
                case EFontStyle.Bold:
                    return "Lato-Black";

                case EFontStyle.Regular:
                    return "Lato-Regular";

                case EFontStyle.Semibold:
                    return "Lato-Semibold";

                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Android names take the form file#face: the bundled .ttf file, then the face name inside
        /// it.
        /// </summary>
        private static string SetFontTypeAndroid(EFontStyle fontStyle)
        {
            switch (fontStyle)
            {
                case EFontStyle.Bold:
                    return "Lato-Black.ttf#Lato-Black";

                case EFontStyle.Regular:
                    return "Lato-Regular.ttf#Lato-Regular";

                case EFontStyle.Semibold:
                    return "Lato-Semibold.ttf#Lato-Semibold";

                default:
                    return string.Empty;
            }
        }
    }
}
