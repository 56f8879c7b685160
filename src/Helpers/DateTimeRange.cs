using System;

namespace RalleLia.Helpers
{
    /// <summary>
    /// A period from Start to End, compared with another to validate pauses and projects in a workday.
    /// </summary>
    public class DateTimeRange
    {
        public DateTime Start { get; }
        public DateTime End { get; }

        public DateTimeRange(DateTime start, DateTime end)
        {
            Start = start;
            End = end;
        }

        /// <summary>
        /// True when both ranges share some time; ranges that only touch do not intersect.
        /// </summary>
        public bool Intersects(DateTimeRange range)
        {
            return Start < range.End && range.Start < End;
        }

        /// <summary>
        /// Where the given range lies with respect to this one.
        /// </summary>
        public IntersectionType GetIntersectionType(DateTimeRange range)
        {
            if (range.Start == Start && range.End == End) return IntersectionType.RangesEqauled;
            if (range.Start >= Start && range.End <= End)
            {
                if (range.Start == Start) return IntersectionType.ContainedInRangeAndSameStart;
                if (range.End == End) return IntersectionType.ContainedInRangeAndSameEnd;
                return IntersectionType.ContainedInRange;
            }
            if (range.Start <= Start && range.End >= End) return IntersectionType.ContainsRange;
            if (range.Start > Start && range.Start < End) return IntersectionType.StartsInRange;
            if (range.End > Start && range.End < End) return IntersectionType.EndsInRange;
            return IntersectionType.None;
        }
    }
}
