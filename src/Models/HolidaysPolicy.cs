/*
 * Describes a holidays policy: its name and type, its days per year, the MaxMonthValid,
 * MaxDayValid and MaxValidDateIsCurrentYear limits, and its approver and assigned user ids.
 */
using RalleLia.Models.Enums;
using System.Collections.Generic;

namespace RalleLia.Models
{
    public class HolidaysPolicy : SwipeAnimation
    {
        public long Id { get; set; }
        public string Name { get; set; }
        public int HolidaysTypeId { get; set; }
        /// <summary>
        /// Casts the stored int to EHolidaysType on every read; an id that matches neither
        /// WorkingDay nor CalendarDay gives an empty name.
        /// </summary>
        public string HolidaysTypeName { get { return EHolidaysTypeExtension.ToFriendlyString((EHolidaysType)HolidaysTypeId); } }
        public int TotalDaysPerYear { get; set; }
        public int MaxMonthValid { get; set; }
        public int MaxDayValid { get; set; }
        public bool MaxValidDateIsCurrentYear { get; set; }
        public List<long> Approvers { get; set; }
        public List<long> AssignedUsers { get; set; }
    }
}
