/*
 * Exposes the app's fixed colours as static read-only properties built from eight-digit hex
 * strings, alpha first and fully opaque. DarkTheme.xaml reads the two dark login-button colours
 * through x:Static for the button's Normal and Disabled text.
 */
using Xamarin.Forms;

namespace RalleLia.Helpers
{
    public static class RentariaColors
    {
        /// <summary>
        /// Each getter parses its hex string again on every read instead of caching a value.
        /// </summary>
        public static Color PrimaryColorLight { get => Color.FromHex("FF000000"); }
        public static Color PrimaryColorDark { get => Color.FromHex("FF000000"); }
        public static Color SecundaryColorLight { get => Color.FromHex("FFEB7607"); }
        public static Color SecundaryColorDark { get => Color.FromHex("FFEB7607"); }
        public static Color BackgroundColorLight  { get => Color.FromHex("FFFFFFFF"); }
        public static Color BackgroundColorDark { get => Color.FromHex("FF000000"); }
        public static Color TextColor { get => Color.FromHex("FFEB7607"); }
        public static Color TextSecundaryColorDark { get => Color.FromHex("FFFFFFFF"); }
        public static Color TextGrayColor { get => Color.FromHex("FFFFFFFF"); }
        public static Color TextColorLoginButtonEnableLight { get => Color.FromHex("FFFFFFFF"); }
        public static Color TextColorLoginButtonEnableDark { get => Color.FromHex("FF848484"); }
        public static Color TextColorLoginButtonDisableLight { get => Color.FromHex("FF848484"); }
        public static Color TextColorLoginButtonDisableDark { get => Color.FromHex("FF000000"); }

    }
}
