/*
 * Reports the outcome of a policy check: an overall Result, plus the ids of users flagged for
 * exceeding max days, for holiday type changes, or for requests past the max date.
 */
using RalleLia.Models.Enums;
using System.Collections.Generic;

namespace RalleLia.Models
{
    public class HolidaysPolicyCheck
    {
        public bool Result { get; set; }
        public List<long> UserIdsExceedMaxDays { get; set; }
        public List<long> UserIdsHolidayTypeChanges { get; set; }
        public List<long> UserIdsRequestExceedMaxDate { get; set; }
    }
}
