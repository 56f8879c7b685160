/*
 * Data carriers for a user's time-record status: the user, their default project, the accumulated
 * pause time and any active holiday or work leave.
 */
using RalleLia.Models.Enums;
using System;

namespace RalleLia.Models.DTOs
{
    public class GetUserStatusForTimeRecordsDTO
    {
        public User User { get; set; }
        public UserDefaultProject DefaultProject { get; set; }
        /// <summary>
        /// Builds a new GetUserDefaultProjectDTO on every read from DefaultProject's ids, project
        /// name, task description and task type. DefaultProject must be set first, or the read
        /// throws NullReferenceException.
        /// </summary>
        public GetUserDefaultProjectDTO ToDefaultProject
        {
            get
            {
                return new GetUserDefaultProjectDTO()
                {
                    MyCustomerId = this.DefaultProject.MyCustomerId,
                    ProjectId = this.DefaultProject.ProjectId,
                    ProjectName = this.DefaultProject.ProjectName,
                    TaskDescription = this.DefaultProject.TaskDescription,
                    TaskType = this.DefaultProject.TaskType
                };
            }
        }
        public TimeSpan TotalTimeInPause { get; set; }
        public GetHolidayAndWorkLeaveActiveDTO HolidayOrWorkLeaveActive { get; set; }
    }

    public class UserDefaultProject
    {
        public long MyCustomerId { get; set; }
        public long ProjectId { get; set; }
        public string CustomerName { get; set; }
        public string ProjectName { get; set; }
        public ETaskType TaskType { get; set; }
        public string TaskDescription { get; set; }
    }
}
