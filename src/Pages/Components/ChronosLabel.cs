/*
 * A Label whose text colour follows the LabelTextColor resource, with a FontStyle that sets
 * FontFamily through SharedFunctions.SetFontStyle.
 */
using Xamarin.Forms;

namespace RalleLia.Pages.Components
{
    public class ChronosLabel : Label
    {
        public ChronosLabel()
        {
            SetDynamicResource(TextColorProperty, "LabelTextColor");
        }
        EFontStyle _fontStyle;

        public EFontStyle FontStyle
        {
            get => _fontStyle;
            set
            {
                _fontStyle = value;
                FontFamily = SharedFunctions.SetFontStyle(_fontStyle);
            }
        }
    }
}
