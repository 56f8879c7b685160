/*
 * TimePicker subclass that adds no behaviour; its constructor is empty.
 */
using Xamarin.Forms;

namespace RalleLia.Components
{
    public class FenviDorPicker : TimePicker
    {
        public FenviDorPicker()
        {
        }
    }
}
