/*
 * The base button for the Chronos buttons, which adds a FontStyle that picks the font family.
 */
using Xamarin.Forms;

namespace RalleLia.Components
{
    public class ChronosButton : Button
    {
        private EFontStyle _fontStyle;

        public EFontStyle FontStyle
        {
            get { return _fontStyle; }
            set
            {
                _fontStyle = value;
                // FontStyle is a plain property, not a bindable one, so it cannot be data-bound.
                // Setting FontFamily directly afterwards overrides the choice made here.
                FontFamily = SharedFunctions.SetFontStyle(_fontStyle);
            }
        }
    }
}
