/*
 * Gives one day, as a string, together with that day's holiday request status.
 */
using RalleLia.Models.Enums;

namespace RalleLia.Models
{
    public class DayHolidayStateDTO
    {
        public string dayHoliday { get; set; }
        public EHolidaysRequestStatus dayHolidayState { get; set; }
    }
}
