/*
 * A TimePicker coloured by the same EntryBackgroundColor and EntryTextColor resources as the
 * entries.
 */
using Xamarin.Forms;

namespace RalleLia.Pages.Components
{
    public class FenviDorPicker : TimePicker
    {
        public FenviDorPicker()
        {
            SetDynamicResource(BackgroundColorProperty, "EntryBackgroundColor");
            SetDynamicResource(TextColorProperty, "EntryTextColor");
        }
    }
}
