/*
 * Pairs one holiday request with one work-leave request; either may be null.
 */
namespace RalleLia.Models
{
    public class GetHolidayAndWorkLeaveActiveDTO
    {
        public GetHolidaysRequestDTO HolidayRequest { get; set; }
        public GetWorkLeavesRequestDTO WorkLeaveRequest { get; set; }
    }
}
