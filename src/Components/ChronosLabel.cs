/*
 * Label whose FontStyle bindable property sets its font: every change runs the callback, which
 * maps the enum through SharedFunctions.SetFontStyle into FontFamily.
 */
using Xamarin.Forms;

namespace RalleLia.Components
{
    public class ChronosLabel : Label
    {
        /*** INSTANCE PROPERTIES ***/

        public static readonly BindableProperty FontStyleProperty = BindableProperty.Create("FontStyle", typeof(EFontStyle), typeof(ChronosLabel), defaultValue: EFontStyle.Regular, defaultBindingMode: BindingMode.TwoWay, propertyChanged: FontStylePropertyChanged);
        /// <summary>
        /// The change callback does not fire for the Regular default, so until FontStyle is
        /// assigned the label keeps its ordinary FontFamily.
        /// </summary>
        public EFontStyle FontStyle
        {
            get { return (EFontStyle)GetValue(FontStyleProperty); }
            set { SetValue(FontStyleProperty, value); }
        }


        /*** CONSTRUCTORS ***/

        public ChronosLabel()
        {
        }


        /*** CLASS METHODS ***/

        private static void FontStylePropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (ChronosLabel)(bindable);

            if (newValue != null)
            {
                control.FontFamily = SharedFunctions.SetFontStyle((EFontStyle)newValue);
            }
        }
    }
}
