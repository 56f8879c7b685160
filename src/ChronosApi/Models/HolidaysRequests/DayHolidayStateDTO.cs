/*
 * Gives one day, as a string, together with that day's holiday request status.
 */
namespace RalleLia.ChronosApi.Models.HolidaysRequests
{
    public class DayHolidayStateDTO
    {
        public string dayHoliday { get; set; }
        public EHolidaysRequestStatus dayHolidayState { get; set; }
    }
}
