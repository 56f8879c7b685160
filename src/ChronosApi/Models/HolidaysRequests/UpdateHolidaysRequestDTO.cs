/*
 * Sends changes to a holidays request: which request and which user, the year, the requested days
 * as strings, a note and an InternalGuid.
 */
using System.Collections.Generic;

namespace RalleLia.ChronosApi.Models.HolidaysRequests
{
    public class UpdateHolidaysRequestDTO
    {
        public long HolidaysRequestId { get; set; }
        public long RequestedUserId { get; set; }
        public int Year { get; set; }
        public List<string> DaysRequested { get; set; }
        public string Note { get; set; }
        public string InternalGuid { get; set; }
    }
}
