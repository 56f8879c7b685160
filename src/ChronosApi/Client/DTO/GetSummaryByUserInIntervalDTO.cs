using System.Collections.Generic;

namespace RalleLia.ChronosApi.Client.DTO
{
    public class GetSummaryByUserInIntervalDTO
    {
        public ScheduleType ScheduleTypeId { get; set; }

        public List<GetSummaryByUserInIntervalDetailDTO> Details { get; set; }
    }
}
