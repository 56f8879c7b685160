/*
 * Holds one project work entry for display: project, task type and description, customer, start
 * and end as dates and display strings, and the duration both as seconds and as text, plus an
 * image name.
 */
using RalleLia.ChronosApi.Models.MyProjects;
using RalleLia.Models.Enums;
using System;

namespace RalleLia.Pages.Workdays
{
    public class ProjectItem
    {
        public int WorkItemId { get; set; }

        public long projectId { get; set; }

        public string projectName { get; set; }

        public string startDateInString { get; set; }

        public DateTime startDate { get; set; }

        public string endDateInString { get; set; }

        public DateTime endDate { get; set; }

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
