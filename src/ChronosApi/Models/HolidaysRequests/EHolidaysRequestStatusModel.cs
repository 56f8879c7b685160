/*
 * Pairs a request status's integer value with its display text;
 * EHolidaysRequestStatusExtension.ToList builds these.
 */
namespace RalleLia.ChronosApi.Models.HolidaysRequests
{
    public class EHolidaysRequestStatusModel
    {
        public int Value { get; set; }
        public string Text { get; set; }
    }
}
