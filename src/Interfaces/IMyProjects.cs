/*
 * Contract for projects and the work intervals logged against them. It covers the default project,
 * customer-scoped listings, interval summaries over local date ranges, and pending requests by
 * workday. It also starts and ends work in a project, unassigns the default, and adds, updates or
 * deletes projects and a workday's intervals. Several calls have a supplanted-user twin.
 */
using RalleLia.Models;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace RalleLia.Interfaces
{
    public interface IMyProjects
    {
        Task<GetUserDefaultProjectDTO> GetUserDefaultProjectAsync();
        /// <summary>
        /// Each supplanted-user twin takes that user's id, or a DTO type of its own, while the
        /// plain version names no user.
        /// </summary>
        Task<GetUserDefaultProjectDTO> GetUserDefaultProjectForSupplantedUserAsync(long supplantedUserId);
        Task<MyProjectDTO> GetByIdAsync(long myProjectId);
        Task<List<GetByMyCustomerDTO>> GetByMyCustomerAsync(long myCustomerId);
        Task<GetWorkIntervalSummaryInAnyProjectByUserDTO> GetWorkIntervalInAnyProjectSummaryAsync(long userId, DateTime startLocalDate, DateTime endLocalDate);
        /// <summary>
        /// Same parameters and return type as the call above; only the StartDateBetween part of the
        /// name tells them apart.
        /// </summary>
        Task<GetWorkIntervalSummaryInAnyProjectByUserDTO> GetWorkIntervalInAnyProjectSummaryStartDateBetweenAsync(long userId, DateTime startLocalDate, DateTime endLocalDate);
        Task<WorkIntervalsDTO> GetPendingRequestOrWorkintervalByWorkdayIdAsync(long workdayId);
        Task<List<PendingRequestDTO>> GetPendingWorkIntervalsByPendingRequestIdAsync(long workdayPendingRequestId);
        Task StartWorkingInProjectAsync(StartWorkingInProjectDTO dto);
        Task StartWorkingInProjectForSupplantedUserAsync(StartWorkingInProjectForSupplantedUserDTO dto);
        Task UnAssignDefaultProjectAsync();
        Task UnassignDefaultProjectForSupplantedUserAsync(long supplantedUserId);
        Task EndWorkingInProjectAsync();
        Task EndWorkingInProjectForSupplantedUserAsync(long supplantedUserId);
        Task AddAsync(AddMyProjectDTO myProject);
        Task UpdateAsync(MyProjectDTO myProject);
        Task DeleteAsync(long myProjectId);
        Task<WorkIntervalsDTO> GetWorkIntervalsByWorkdayIdAsync(long workdayId);
        /// <summary>
        /// Takes a whole WorkIntervalsDTO, the same type that the workday-id getters return.
        /// </summary>
        Task InsertUpdateCompleteWithWorkdayAsync(WorkIntervalsDTO workIntervalsDTO);
        Task DeleteIntervalsByWorkdayIdAsync(long workdayId);
    }
}
