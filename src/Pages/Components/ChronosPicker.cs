/*
 * A Picker whose background and text colours follow the PickerBackgroundColor and PickerTextColor
 * resources.
 */
using Xamarin.Forms;

namespace RalleLia.Pages.Components
{
    public class ChronosPicker : Picker
    {
        public ChronosPicker()
        {
            SetDynamicResource(BackgroundColorProperty, "PickerBackgroundColor");
            SetDynamicResource(TextColorProperty, "PickerTextColor");
        }
    }
}
