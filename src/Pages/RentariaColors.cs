/*
 * Defines the app's named colours as public static fields, mostly parsed from six-digit hex
 * strings. Role names such as ButtonBackground or HeaderText reuse base colours declared above
 * them.
 */
using Xamarin.Forms;

namespace RalleLia.Pages
{
    /// <summary>
    /// Static fields initialise in declaration order, so each alias such as OrangeButton must stay
    /// below the colour it copies. Moved above it, the alias would copy a default Color.
    /// </summary>
    public static class RentariaColors
    {
        public static Color DarkGray = Color.FromHex("#575a58");
        public static Color MediumGray = Color.FromHex("#7f7f7f");
        public static Color LightGray = Color.FromHex("#f2f2f2");
        public static Color Orange = Color.FromHex("#F49717");
        public static Color LightOrange = Color.FromHex("#ffeacc");
        public static Color BoxGray = Color.FromHex("#f2f2f2");
        public static Color GraySeparator = Color.FromHex("#bfbfbf");
        public static Color MenuBackground = Color.FromHex("#fafafa");
        public static Color Red = Color.FromHex("#B31320");
        public static Color LightRed = Color.FromHex("#FFCACA");
        public static Color Teal = Color.FromHex("#00b79b");
        public static Color DarkButton = Color.FromHex("#484848");

        public static Color WhiteText = Color.FromHex("#ffffff");
        /// <summary>
        /// Read from the running application's resource dictionary when this class is first used.
        /// Application.Current and its DarkText resource must exist by then, otherwise type
        /// initialisation fails.
        /// </summary>
        public static Color DarkText = (Color)Xamarin.Forms.Application.Current.Resources["DarkText"];
        public static Color DeleteText = Color.FromHex("#FFFFFF");

        /// <summary>
        /// Color is a struct, so aliases hold a copy. Reassigning MediumGray later does not change
        /// ButtonBackground or ButtonPressed.
        /// </summary>
        public static Color ButtonBackground = MediumGray;
        public static Color ButtonText = WhiteText;
        public static Color ButtonPressed = MediumGray;
        public static Color ButtonUnPressed = DarkGray;
        public static Color ButtonSeparator = Color.FromHex("#333333");
        public static Color DeleteBackground = Color.FromHex("#D92020");

        public static Color OrangeButton = Orange;
        public static Color OrangeButtonText = WhiteText;

        public static Color TealButton = Teal;
        public static Color TealButtonText = WhiteText;

        public static Color LinkButton = DarkGray;

        public static Color TitleText = WhiteText;

        public static Color HeaderBackground = DarkGray;
        public static Color HeaderText = WhiteText;

        public static Color StatusWorking = Color.FromHex("#33cc99");
        public static Color StatusPaused = Color.FromHex("#ffcc66");
        public static Color StatusNotWorking = Color.FromHex("#ff7676");


        public static Color TimeLineStartNodeBackground = Color.FromHex("#00ff00");
        public static Color TimeLineStartNodeTextColor = Color.FromHex("#ffffff");

        public static Color TimeLineEndNodeBackground = Color.FromHex("#0000ff");
        public static Color TimeLineEndNodeTextColor = Color.FromHex("#ffffff");

        public static Color TimeLineStartDayBackground = LightGray;
        /// <summary>
        /// Copies DarkText, so it also depends on the application resource lookup above.
        /// </summary>
        public static Color TimeLineStartDayTextColor = DarkText;


        public static Color HelpContentColor = Color.FromHex("#BFBFBF");

        /// <summary>
        /// Uses Xamarin.Forms named colours instead of hex strings.
        /// </summary>
        public static Color ApproveButton = Color.DarkGreen;
        public static Color ApproveButtonText = WhiteText;

        public static Color DenyButton = Color.Red;
        public static Color DenyButtonText = WhiteText;
    }
}
