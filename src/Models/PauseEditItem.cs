/*
 * One pause in a workday editor: start and end time record ids, optional reason, extra text, dates
 * as both string and DateTime, per-edge validate and keep-position flags, display duration and
 * image, plus the inherited swipe flag.
 */
using System;
using RalleLia.Models.Enums;

namespace RalleLia.Models
{
	public class PauseEditItem : SwipeAnimation
	{
		public int PauseItemId { get; set; }

		public long TimerecordIdStart { get; set; }

		public long TimerecordIdEnd { get; set; }

		/// <summary>
		/// Null means no reason has been chosen.
		/// </summary>
		public EPauseReason? PauseReason { get; set; }

		public string PauseExtraInformation { get; set; }

		public string DateStartstring { get; set; }

		public DateTime DateStart { get; set; }

		public bool StartValidate { get; set; }

		public bool PauseStartMaintainPosition { get; set; }

		public string DateEndstring { get; set; }

		public DateTime DateEnd { get; set; }

		public bool EndValidate { get; set; }

		public bool PauseEndMaintainPosition { get; set; }

		public string Duration { get; set; }

		public string Image { get; set; }
	}
}
