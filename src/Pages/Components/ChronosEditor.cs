/*
 * An Editor that takes its colours from dynamic resources and offers a FontStyle that sets
 * FontFamily through SharedFunctions.SetFontStyle when assigned.
 */
using Xamarin.Forms;

namespace RalleLia.Pages.Components
{
    public class ChronosEditor : Editor
    {
        public ChronosEditor()
        {
            SetDynamicResource(BackgroundColorProperty, "EditorBackgroundColor");
            SetDynamicResource(TextColorProperty, "EditorTextColor");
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
