/*
 * Returned by GetSummaryByUserInIntervalAsync: one schedule type plus a Details list of per-day
 * records.
 */
using RalleLia.Models.Enums;
using System.Collections.Generic;

namespace RalleLia.Models
{
    public class GetSummaryByUserInIntervalDTO
    {
        public EScheduleType ScheduleTypeId { get; set; }

        public List<GetSummaryByUserInIntervalDetailDTO> Details { get; set; }
    }
}
