/*
 * Lists the holiday state of each day for one user.
 */
using System.Collections.Generic;

namespace RalleLia.Models
{
    public class UserDayHolidayStateListDTO
    {
        public long userId { get; set; }
        public List<DayHolidayStateDTO> daysState { get; set; }
    }
}
