/*
 * One project work entry in a workday editor: project, start and end as string and DateTime,
 * duration as seconds and text, optional task type with descriptor and description, customer and
 * image.
 */
using System;
using RalleLia.Models.Enums;

namespace RalleLia.Models
{
	public class ProjectEditItem : SwipeAnimation
	{
		public int WorkItemId { get; set; }

		public long projectId { get; set; }

		public string projectName { get; set; }

		public string startDateInString { get; set; }

		public DateTime startDate { get; set; }

		public string endDateInString { get; set; }

		public DateTime endDate { get; set; }

		/// <summary>
		/// durationInSeconds and Duration are set independently; nothing here derives either from
		/// the dates.
		/// </summary>
		public long durationInSeconds { get; set; }

		public string Duration { get; set; }

		public ETaskType? taskType { get; set; }

		public string taskTypeDescriptor { get; set; }

		public string taskDescription { get; set; }

		public long myCustomerId { get; set; }

		public string myCustomerName { get; set; }

		public string Image { get; set; }
	}
}
