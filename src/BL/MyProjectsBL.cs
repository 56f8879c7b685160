/*
 * Passes project and work-interval operations to an injected IMyProjects store. Many calls come in
 * pairs: one acts for the current user with no user id, and a "ForSupplantedUser" variant takes an
 * explicit user id or a DTO for another user. Work intervals are read, replaced or deleted by
 * workday id, and pending requests by request id. No state is kept besides the store, and every
 * method returns the store's result or rethrows its failure.
 */
using RalleLia.Exceptions;
using RalleLia.Interfaces;
using RalleLia.Models;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace RalleLia.BL
{
    public class MyProjectsBL
    {
        /// <summary>
        /// Set only by the constructor and used by every method.
        /// </summary>
        IMyProjects myProjectsStore;
        /// <summary>
        /// This constructor, unlike the others in the layer, has no default value, so a store must
        /// be passed explicitly.
        /// </summary>
        public MyProjectsBL(IMyProjects _myProjectsStore)
        {
            myProjectsStore = _myProjectsStore;
        }

        /// <summary>
        /// Takes no user id, so the store decides whose default project to return.
        /// </summary>
        public async Task<GetUserDefaultProjectDTO> GetUserDefaultProjectAsync()
        {
            try
            {
                return await myProjectsStore.GetUserDefaultProjectAsync();
            }
            catch (RentariaException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Same result type as GetUserDefaultProjectAsync, but for the user named by userId.
        /// </summary>
        public async Task<GetUserDefaultProjectDTO> GetUserDefaultProjectForSupplantedUserAsync(long userId)
        {
            try
            {
                return await myProjectsStore.GetUserDefaultProjectForSupplantedUserAsync(userId);
            }
            catch (RentariaException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        public async Task<MyProjectDTO> GetByIdAsync(long myProjectId)
        {
            try
            {
                return await myProjectsStore.GetByIdAsync(myProjectId);
            }
            catch (RentariaException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        public async Task<List<GetByMyCustomerDTO>> GetByMyCustomerAsync(long myCustomerId)
        {
            try
            {
                return await myProjectsStore.GetByMyCustomerAsync(myCustomerId);
            }
            catch (RentariaException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Both summary methods take the same user and date range and return the same type. They
        /// differ only in which store query they call.
        /// </summary>
        public async Task<GetWorkIntervalSummaryInAnyProjectByUserDTO> GetWorkIntervalInAnyProjectSummaryAsync(long userId, DateTime startLocalDate, DateTime endLocalDate)
        {
            try
            {
                return await myProjectsStore.GetWorkIntervalInAnyProjectSummaryAsync(userId, startLocalDate, endLocalDate);
            }
            catch (RentariaException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        public async Task<GetWorkIntervalSummaryInAnyProjectByUserDTO> GetWorkIntervalInAnyProjectSummaryStartDateBetweenAsync(long userId, DateTime startLocalDate, DateTime endLocalDate)
        {
            try
            {
                // The dates are forwarded unchanged. How intervals are matched to the range is
                // decided by the store.
                return await myProjectsStore.GetWorkIntervalInAnyProjectSummaryStartDateBetweenAsync(userId, startLocalDate, endLocalDate);
            }
            catch (RentariaException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw e;
            }
        }




        /// <summary>
        /// Returns a WorkIntervalsDTO for the workday, the same type as
        /// GetWorkIntervalsByWorkdayIdAsync, but from a separate store call.
        /// </summary>
        public async Task<WorkIntervalsDTO> GetPendingRequestOrWorkintervalByWorkdayIdAsync(long workdayId)
        {
            try
            {
                return await myProjectsStore.GetPendingRequestOrWorkintervalByWorkdayIdAsync(workdayId);
            }
            catch (RentariaException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Takes a pending request id, not a workday id, and returns a list of PendingRequestDTO.
        /// </summary>
        public async Task<List<PendingRequestDTO>> GetPendingWorkIntervalsByPendingRequestIdAsync(long workdayPendingRequestId)
        {
            try
            {
                return await myProjectsStore.GetPendingWorkIntervalsByPendingRequestIdAsync(workdayPendingRequestId);
            }
            catch (RentariaException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Start for the current user. All the details come in the DTO and are passed on without
        /// checks.
        /// </summary>
        public async Task StartWorkingInProjectAsync(StartWorkingInProjectDTO dto)
        {
            try
            {
                await myProjectsStore.StartWorkingInProjectAsync(dto);
            }
            catch (RentariaException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Variant for another user. The DTO type differs from StartWorkingInProjectDTO, so the two
        /// calls cannot share an object.
        /// </summary>
        public async Task StartWorkingInProjectForSupplantedUserAsync(StartWorkingInProjectForSupplantedUserDTO dto)
        {
            try
            {
                await myProjectsStore.StartWorkingInProjectForSupplantedUserAsync(dto);
            }
            catch (RentariaException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Takes no arguments and acts through the store for the current user; the supplanted
        /// variant below takes the user id.
        /// </summary>
        public async Task UnAssignDefaultProjectAsync()
        {
            try
            {
                await myProjectsStore.UnAssignDefaultProjectAsync();
            }
            catch (RentariaException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        public async Task UnassignDefaultProjectForSupplantedUserAsync(long supplantedUserId)
        {
            try
            {
                await myProjectsStore.UnassignDefaultProjectForSupplantedUserAsync(supplantedUserId);
            }
            catch (RentariaException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Takes no project or interval id, so which interval is ended is decided by the store.
        /// </summary>
        public async Task EndWorkingInProjectAsync()
        {
            try
            {
                await myProjectsStore.EndWorkingInProjectAsync();
            }
            catch (RentariaException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Same as EndWorkingInProjectAsync, but for the user given by supplantedUserId.
        /// </summary>
        public async Task EndWorkingInProjectForSupplantedUserAsync(long supplantedUserId)
        {
            try
            {
                await myProjectsStore.EndWorkingInProjectForSupplantedUserAsync(supplantedUserId);
            }
            catch (RentariaException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Adding uses AddMyProjectDTO while UpdateAsync takes MyProjectDTO. The two are separate
        /// types.
        /// </summary>
        public async Task AddAsync(AddMyProjectDTO myProject)
        {
            try
            {
                await myProjectsStore.AddAsync(myProject);
            }
            catch (RentariaException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        public async Task UpdateAsync(MyProjectDTO myProject)
        {
            try
            {
                await myProjectsStore.UpdateAsync(myProject);
            }
            catch (RentariaException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// The project id is forwarded unchecked; what happens with an unknown id depends on the
        /// store.
        /// </summary>
        public async Task DeleteAsync(long myProjectId)
        {
            try
            {
                await myProjectsStore.DeleteAsync(myProjectId);
            }
            catch (RentariaException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        public async Task<WorkIntervalsDTO> GetWorkIntervalsByWorkdayIdAsync(long workdayId)
        {
            try
            {
                return await myProjectsStore.GetWorkIntervalsByWorkdayIdAsync(workdayId);
            }
            catch (RentariaException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// The whole WorkIntervalsDTO is passed in one call. How inserts and updates are split is
        /// up to the store.
        /// </summary>
        public async Task InsertUpdateCompleteWithWorkdayAsync(WorkIntervalsDTO workIntervalsDTO)
        {
            try
            {
                await myProjectsStore.InsertUpdateCompleteWithWorkdayAsync(workIntervalsDTO);
            }
            catch (RentariaException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        public async Task DeleteIntervalsByWorkdayIdAsync(long workdayId)
        {
            try
            {
                // Deletes by workday id, so it acts on the same set
                // GetWorkIntervalsByWorkdayIdAsync reads.
                await myProjectsStore.DeleteIntervalsByWorkdayIdAsync(workdayId);
            }
            catch (RentariaException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw e;
            }
        }
    }
}
