/*
 * A timeline between a local start and end date holding its entries.
 */
using System;
using System.Collections.Generic;

namespace RalleLia.Models
{
	public class TimeRecordTimeLine
	{
		public DateTime LocalStartDate { get; set; }

		public DateTime LocalEndDate { get; set; }

		/// <summary>
		/// Data is a public field, not a property, and stays null until assigned.
		/// </summary>
		public List<TimeRecordTimeLineData> Data;
	}
}
