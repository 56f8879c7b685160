/*
 * Label whose text colour follows a dynamic resource, so it updates when that resource changes.
 * FontStyle is a plain property whose setter at once maps the enum to FontFamily.
 */
using Xamarin.Forms;

namespace RalleLia.Components
{
    public class ChronosListViewItem : Label
    {
        private EFontStyle _fontStyle;

        public ChronosListViewItem()
        {
            this.SetDynamicResource(TextColorProperty, ChronosConstants.ResourceKey_ListViewItemTextColor);
        }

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
