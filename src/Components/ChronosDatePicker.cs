/*
 * Plain DatePicker subclass that adds nothing but its own type.
 */
using RalleLia.Models.Enums;
using Xamarin.Forms;

namespace RalleLia.Components
{
	public class ChronosDatePicker : DatePicker
	{
		public ChronosDatePicker()
		{
		}
	}
}
