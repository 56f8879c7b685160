/*
 * Edit request for a whole workday: start and end record ids with their times, validate and
 * keep-position flags, a note for the approver, and the lists of pause and project items being
 * edited.
 */
using System;
using System.Collections.Generic;

namespace RalleLia.Models
{
	public class WorkdayEditItem
	{
		public long workdayId { get; set; }

		public long startWorkdayId { get; set; }

		public DateTime startWorkday { get; set; }

		public bool startValidate { get; set; }

		public bool startWorkdayKeepPosition { get; set; }

		public long endWorkdayId { get; set; }

		public DateTime endWorkday { get; set; }

		public bool endValidate { get; set; }

		public bool endWorkdayKeepPosition { get; set; }

		public string noteToApprover { get; set; }

		/// <summary>
		/// Both lists stay null until assigned.
		/// </summary>
		public List<PauseEditItem> pauses { get; set; }

		public List<ProjectEditItem> projects { get; set; }
	}
}
