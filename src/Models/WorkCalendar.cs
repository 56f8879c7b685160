/*
 * A named work calendar for one year with its list of typed days, the ids of assigned users and an
 * internal GUID, plus the inherited swipe flag.
 */
using System.Collections.Generic;

namespace RalleLia.Models
{
    public class WorkCalendar : SwipeAnimation
    {
        public long Id { get; set; }

        public int Year { get; set; }

        public string Name { get; set; }

        public List<WorkCalendarDay> CalendarDays { get; set; }

        public List<long> AssignedUserIds { get; set; }

        public string InternalGUID { get; set; }
    }
}
