/*
 * An Entry that takes its colours from dynamic resources and offers a FontStyle that sets
 * FontFamily through SharedFunctions.SetFontStyle when assigned.
 */
using Xamarin.Forms;

namespace RalleLia.Pages.Components
{
    public class ChronosEntry : Entry
    {
        public ChronosEntry()
        {
            SetDynamicResource(BackgroundColorProperty, "EntryBackgroundColor");
            SetDynamicResource(TextColorProperty, "EntryTextColor");
        }
        EFontStyle _fontStyle;

        /// <summary>
        /// The getter returns only the stored value, so changing FontFamily directly is not
        /// reflected here.
        /// </summary>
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
