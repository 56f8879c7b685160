/*
 * One time record event for a user: its type and optional pause reason, UTC and local times, links
 * to customer, workday and interval, location, photo link, and optional validation date and
 * validator.
 */
using RalleLia.Models.Enums;
using System;

namespace RalleLia.Models
{
	public class TimeRecord
	{
		public long Id { get; set; }

		public long UserId { get; set; }

		public long CustomerId { get; set; }

		public long WorkTimeIntervalId { get; set; }

		public long WorkDayId { get; set; }

		public string UserName { get; set; }

		/// <summary>
		/// UtcTime and LocalTime are both stored; nothing here converts one into the other.
		/// </summary>
		public DateTime UtcTime { get; set; }

		public DateTime LocalTime { get; set; }

		public ETimeRecordType Type { get; set; }

		public EPauseReason? PauseReason { get; set; }

		public string PauseExtraInformation { get; set; }

		public GeoInformation GeoInformation { get; set; }

		public string PhotoURL { get; set; }

		public DateTime? ValidationDate { get; set; }

		public long? ValidatedBy { get; set; }
	}
}
