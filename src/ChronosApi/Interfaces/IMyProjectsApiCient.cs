/*
 * Client contract for projects and the time worked on them: project CRUD, starting and ending work
 * on a project for the current user or a supplanted user, default-project handling, and summaries
 * of worked intervals over local date ranges. Work intervals are also read, replaced or deleted
 * per workday, and the pending-request variants return intervals that are awaiting approval.
 */
using RalleLia.Models;
using RalleLia.ChronosApi.Models.MyProjects;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace RalleLia.ChronosApi.Interfaces
{
    public interface IMyProjectsApiCient : IBaseApiClient
    {
        //My Projects
        Task<List<GetAllDTO>> GetAllAsync();
        Task AddAsync(AddMyProjectDTO myProjectDTO);
        Task UpdateAsync(MyProjectDTO myProjectDTO);
        Task DeleteAsync(long myProjectId);
        //BEING WORKING IN PROJECT
        Task StartWorkingInProjectAsync(StartWorkingInProjectDTO dto);
        /// <summary>
        /// Each current-user operation has a ForSupplantedUser twin that carries the other user's
        /// id, either as a long or inside its DTO.
        /// </summary>
        Task StartWorkingInProjectForSupplantedUserAsync(StartWorkingInProjectForSupplantedUserDTO dto);
        Task EndWorkingInProjectAsync();
        Task EndWorkingInProjectForSupplantedUserAsync(long supplantedUserId);
        Task<GetWorkIntervalSummaryInAnyProjectByUserDTO> GetWorkIntervalInAnyProjectSummaryAsync(long userId, DateTime startLocalDate, DateTime endLocalDate);
        Task<GetWorkIntervalSummaryInAnyProjectByUserDTO> GetWorkIntervalInAnyProjectSummaryStartDateBetweenAsync(long userId, DateTime startLocalDate, DateTime endLocalDate);
        Task<WorkIntervalSummaryInProjectDTO> GetWorkIntervalInProjectSummaryAsync(long projectId, DateTime startLocalDate, DateTime endLocalDate);
        Task UnAssignDefaultProjectAsync();
        Task UnassignDefaultProjectForSupplantedUserAsync(long supplantedUserId);
        Task<GetUserDefaultProjectDTO> GetUserDefaultProjectAsync();
        Task<GetUserDefaultProjectDTO> GetUserDefaultProjectForSupplantedUserAsync(long supplantedUserId);

        //myProjects
        Task<MyProjectDTO> GetByIdAsync(long myProjectId);
        Task<List<GetByMyCustomerDTO>> GetByMyCustomerAsync(long myCustomerId);

        // worked projects
        Task<WorkIntervalsDTO> GetWorkIntervalsByWorkdayIdAsync(long workdayId);

        //worked intervals
        Task<WorkIntervalsDTO> GetPendingRequestOrWorkintervalByWorkdayIdAsync(long workdayId);

        Task<List<PendingRequestDTO>> GetPendingWorkIntervalsByPendingRequestIdAsync(long workdayPendingRequestId);

        /// <summary>
        /// Takes a whole WorkIntervalsDTO, the same type that GetWorkIntervalsByWorkdayIdAsync
        /// returns, so a fetched set can be edited and sent back.
        /// </summary>
        Task InsertUpdateCompleteWithWorkdayAsync(WorkIntervalsDTO workIntervalsDTO);

        Task DeleteIntervalsByWorkdayIdAsync(long workdayId);
    }
}
