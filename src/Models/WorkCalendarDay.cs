/*
 * One calendar day by day-of-year number, with a numeric day type and a name.
 */
namespace RalleLia.Models
{
	public class WorkCalendarDay
	{
		public int DayOfYear { get; set; }

		public int TypeOfDay { get; set; }

		public string Name { get; set; }
	}
}
