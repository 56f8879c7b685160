/*
 * An OK button with localized text and colors and size taken from dynamic resources.
 */
using RalleLia.Resources;
using Xamarin.Forms;

namespace RalleLia.Components
{
    public class ChronosButtonOk : ChronosButton
    {
        public ChronosButtonOk()
        {
            Text = AppResources.Ok;
            SetDynamicResource(BackgroundColorProperty, "OkButtonBackgroundColor");
            SetDynamicResource(TextColorProperty, "OkButtonTextColor");
            SetDynamicResource(FontSizeProperty, "OkButtonFontSize");
        }
    }
}
