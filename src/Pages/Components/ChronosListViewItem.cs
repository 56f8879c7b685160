/*
 * A Label for list rows whose text colour follows ListViewItemTextColor and whose FontStyle sets
 * FontFamily through SharedFunctions.SetFontStyle.
 */
using Xamarin.Forms;

namespace RalleLia.Pages.Components
{
    public class ChronosListViewItem : Label
    {
        public ChronosListViewItem()
        {
            SetDynamicResource(TextColorProperty, "ListViewItemTextColor");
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
