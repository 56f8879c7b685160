/*
 * A scheduled change of licence count: its date as string and DateTime, the number of licences and
 * the billing interval.
 */
using RalleLia.Models.Enums;
using System;

namespace RalleLia.Models
{
	public class ScheduleChange
	{
		public string ScheduleDateInString { get; set; }

		public DateTime ScheduleDate { get; set; }

		public int NumberOfLicences { get; set; }

		public ELicenceInterval Interval { get; set; }
	}
}
