/*
 * Flat time record form in which both times are yyyyMMddHHmmss strings, built from a TimeRecord by
 * FromTimeRecord.
 */
using RalleLia.Models.Enums;
using System.Globalization;

namespace RalleLia.Models
{
    public class TimeRecordDTO
    {
        public long Id { get; set; }
        public long UserId { get; set; }
        public long CustomerId { get; set; }
        public long WorkTimeIntervalId { get; set; }
        public long WorkDayId { get; set; }
        public string UserName { get; set; }
        /// <summary>
        /// UtcTime and LocalTime hold 14-digit invariant strings; for example, a time of 09:05:07
        /// ends in 090507.
        /// </summary>
        public string UtcTime { get; set; }
        public string LocalTime { get; set; }
        public ETimeRecordType Type { get; set; }
        public EPauseReason? PauseReason { get; set; }
        public string PauseExtraInformation { get; set; }
        public GeoInformation GeoInformation { get; set; }

        /// <summary>
        /// Copies each field one to one and formats the two times with the invariant culture, so
        /// the digits and calendar do not depend on the device locale. A null timeRecord throws
        /// NullReferenceException.
        /// </summary>
        public static TimeRecordDTO FromTimeRecord(TimeRecord timeRecord)
        {
            return new TimeRecordDTO
            {
                Id = timeRecord.Id,
                UserId = timeRecord.UserId,
                CustomerId = timeRecord.CustomerId,
                WorkTimeIntervalId = timeRecord.WorkTimeIntervalId,
                WorkDayId = timeRecord.WorkDayId,
                UserName = timeRecord.UserName,
                UtcTime = timeRecord.UtcTime.ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture),
                LocalTime = timeRecord.LocalTime.ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture),
                Type = timeRecord.Type,
                PauseReason = timeRecord.PauseReason,
                PauseExtraInformation = timeRecord.PauseExtraInformation,
                GeoInformation = timeRecord.GeoInformation,
            };

        }

    }
}
