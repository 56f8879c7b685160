/*
 * Lists one user's days, each with its holiday request status, under that user's id.
 */
using System.Collections.Generic;

namespace RalleLia.ChronosApi.Models.HolidaysRequests
{
    public class UserDayHolidayStateListDTO
    {
        public long userId { get; set; }
        public List<DayHolidayStateDTO> daysState { get; set; }
    }
}
