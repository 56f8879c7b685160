/*
 * A DatePicker whose background and text colours follow the EntryBackgroundColor and
 * EntryTextColor dynamic resources.
 */
using Xamarin.Forms;

namespace RalleLia.Pages.Components
{
    public class ChronosDatePicker : DatePicker
    {
        public ChronosDatePicker()
        {
            SetDynamicResource(BackgroundColorProperty, "EntryBackgroundColor");
            SetDynamicResource(TextColorProperty, "EntryTextColor");
        }
    }
}
