/*
 * Empty base type shared by all timeline entry kinds so they can sit in one list.
 */
namespace RalleLia.Models
{
	public class TimeRecordTimeLineData
	{
		public TimeRecordTimeLineData()
		{

		}
	}
}
