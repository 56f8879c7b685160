using RalleLia.Models.Enums;
using System.Globalization;

namespace RalleLia.BL
{
    public static class LanguageUtils
    {
        /// <summary>
        /// The app's language from the device's UI culture; English when the app has no such language.
        /// </summary>
        public static ELanguages Detect()
        {
            switch (CultureInfo.CurrentUICulture.TwoLetterISOLanguageName)
            {
                case "es": return ELanguages.SPANISH;
                case "fr": return ELanguages.FRENCH;
                case "ca": return ELanguages.CATALAN;
                default: return ELanguages.ENGLISH;
            }
        }
    }
}
