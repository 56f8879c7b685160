/*
 * Passes holiday and leave requests from the screens to an injected IHolidaysRequest store. There
 * is one method for each store call, with the same arguments. Each method awaits the store and
 * returns its result unchanged. Both catch blocks rethrow whatever was caught, so callers get the
 * same failures they would get by calling the store directly. The only state is the store
 * reference, so the methods can be called in any order.
 */
using RalleLia.Exceptions;
using RalleLia.Interfaces;
using RalleLia.Models;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace RalleLia.BL
{
    public class HolidaysRequestBL
    {
        /// <summary>
        /// Set only by the constructor and read by every method. It has to hold a store before any
        /// method is called, because each method calls through it without a null check.
        /// </summary>
        IHolidaysRequest holidaysRequestStore;
        /// <summary>
        /// The null default lets the class be built with no arguments. Any later call then throws
        /// on the null field, and that exception reaches the caller through the general catch.
        /// </summary>
        public HolidaysRequestBL(IHolidaysRequest _holidaysRequestStore = null)
        {
            holidaysRequestStore = _holidaysRequestStore;
        }

        /// <summary>
        /// Passes the user id and year to the store unchanged. The store builds the summary;
        /// nothing here adds to or filters it.
        /// </summary>
        public async Task<HolidaysRequestSummaryDTO> GetHolidaysRequestSummaryByUserYear(long userId, int year)
        {
            try
            {
                return await holidaysRequestStore.GetHolidaysRequestSummaryByUserYear(userId, year);
            }

            catch (RentariaException e)
            {
                // Rethrows the same exception object. The general catch below does the same, so
                // neither block translates or swallows an error.
                throw e;
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        public async Task<List<GetHolidaysRequestDTO>> GetAllHolidaysRequestsAsync(int year)
        {
            try
            {
                // Takes a year and no user, so any narrowing of the list to a user is the store's
                // job.
                return await holidaysRequestStore.GetAllHolidaysRequestsAsync(year);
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

        public async Task<GetHolidaysRequestDTO> GetHolidaysRequestsByIdAsync(long holidaysRequesId)
        {
            try
            {
                return await holidaysRequestStore.GetHolidaysRequestsByIdAsync(holidaysRequesId);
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
        /// Takes a list of years, so one call can cover several years, unlike the single-year year
        /// argument in the other methods.
        /// </summary>
        public async Task<List<GetHolidaysRequestDTO>> GetHolidaysRequestsByUserAsync(long userId, List<int> year)
        {
            try
            {
                return await holidaysRequestStore.GetHolidaysRequestsByUserAsync(userId, year);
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

        public async Task<List<GetHolidaysRequestDTO>> GetHolidaysRequestsByApproverAsync(long approverId, int year)
        {
            try
            {
                return await holidaysRequestStore.GetHolidaysRequestsByApproverAsync(approverId, year);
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
        /// Takes no arguments, so which counts make up the badges is decided by the store.
        /// </summary>
        public async Task<HolidaysWorkleavesBadges> GetHolidaysWorkleavesBadgesAsync()
        {
            try
            {
                return await holidaysRequestStore.GetHolidaysWorkleavesBadgesAsync();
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
        /// The userId is optional and is forwarded even when it is null, so the store decides what
        /// a null user means.
        /// </summary>
        public async Task<GetHolidayAndWorkLeaveActiveDTO> GetHolidayAndWorkLeaveActiveAsync(long? userId = null)
        {
            try
            {
                return await holidaysRequestStore.GetHolidayAndWorkLeaveActiveAsync(userId);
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
        /// Add and Update take the same UpdateHolidaysRequestDTO and differ only in the store
        /// method they call.
        /// </summary>
        public async Task AddHolidaysRequestAsync(UpdateHolidaysRequestDTO holidaysRequest)
        {
            try
            {
                await holidaysRequestStore.AddHolidaysRequestAsync(holidaysRequest);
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

        public async Task UpdateHolidaysRequestAsync(UpdateHolidaysRequestDTO holidaysRequest)
        {
            try
            {
                await holidaysRequestStore.UpdateHolidaysRequestAsync(holidaysRequest);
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

        public async Task DeleteHolidaysRequestAsync(long holidaysRequestId)
        {
            try
            {
                await holidaysRequestStore.DeleteHolidaysRequestAsync(holidaysRequestId);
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
        /// Approve and reject share ApproveRejectRequestDTO. The only difference between the two
        /// methods is the store call.
        /// </summary>
        public async Task ApproveRequestAsync(ApproveRejectRequestDTO approveRequest)
        {
            try
            {
                await holidaysRequestStore.ApproveRequestAsync(approveRequest);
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

        public async Task RejectRequestAsync(ApproveRejectRequestDTO rejectRequest)
        {
            try
            {
                await holidaysRequestStore.RejectRequestAsync(rejectRequest);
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
        /// fromDate and toDate are forwarded unmodified. Whether the bounds are inclusive, and how
        /// time of day is treated, is up to the store.
        /// </summary>
        public async Task<List<UserDayHolidayStateListDTO>> HolidaysRequestAndApprovedByUsersAsync(List<long> users, DateTime fromDate, DateTime toDate)
        {
            try
            {
                return await holidaysRequestStore.HolidaysRequestAndApprovedByUsersAsync(users, fromDate, toDate);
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
