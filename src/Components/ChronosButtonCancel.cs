/*
 * A cancel button with localized text and theme-driven colors and size.
 */
using RalleLia.Resources;
using Xamarin.Forms;

namespace RalleLia.Components
{
    public class ChronosButtonCancel : ChronosButton
    {
        public ChronosButtonCancel()
        {
            Text = AppResources.Cancel;
            // Dynamic resources are looked up by key and follow later changes to those keys.
            SetDynamicResource(BackgroundColorProperty, "CancelButtonBackgroundColor");
            SetDynamicResource(TextColorProperty, "CancelButtonTextColor");
            SetDynamicResource(FontSizeProperty, "CancelButtonFontSize");
        }
    }
}
