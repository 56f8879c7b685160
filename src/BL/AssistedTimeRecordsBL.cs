/*
 * Passes requests about system-generated clock entries straight to an injected
 * IAssistedTimeRecords store. It can count them overall or for one user, list those of the first
 * workday, confirm one with its original or a changed date, and delete the entries of a workday or
 * a pause-and-resume pair. Each method awaits exactly one store call and returns its result
 * unchanged, and the store reference is the only state. Both catch clauses rethrow, so the caller
 * receives whatever the store raised.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using RalleLia.Exceptions;
using RalleLia.Interfaces;
using RalleLia.Models;

namespace RalleLia.BL
{
    #region public class AssistedTimeRecordsBL
    public class AssistedTimeRecordsBL
    {
        #region Private Attributes
        /// <summary>
        /// Set only by the constructor and used by every method without a null check, so a store
        /// has to be supplied before any call.
        /// </summary>
        private IAssistedTimeRecords assistedTimeRecordsStore;
        #endregion

        #region Public Constructors
        public AssistedTimeRecordsBL(IAssistedTimeRecords _assistedTimeRecordsStore = null)
        {
            this.assistedTimeRecordsStore = _assistedTimeRecordsStore;
        }
        #endregion

        #region Public Override Methods: Get
        public async Task<int> GetNumberAssistedTimeRecordsGeneratedAsync()
        {
            // Both catch clauses below rethrow the caught object, so a RentariaException and any
            // other exception reach the caller alike; no error is swallowed or translated here.
            try
            {
                return await assistedTimeRecordsStore.GetNumberAssistedTimeRecordsGeneratedAsync();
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
        /// The list is whatever the store returns for the first workday; this layer neither filters
        /// nor sorts it.
        /// </summary>
        public async Task<List<AssistedTimeRecordGeneratedDTO>> GetAssistedTimeRecordsGeneratedFirstWorkdayAsync()
        {
            try
            {
                return await assistedTimeRecordsStore.GetAssistedTimeRecordsGeneratedFirstWorkdayAsync();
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
        /// Same call as the one above, but requestedUserId is passed on so the store scopes the
        /// list to that user.
        /// </summary>
        public async Task<List<AssistedTimeRecordGeneratedDTO>> GetAssistedTimeRecordsGeneratedForUserFirstWorkdayAsync(long requestedUserId)
        {
            try
            {
                return await assistedTimeRecordsStore.GetAssistedTimeRecordsGeneratedForUserFirstWorkdayAsync(requestedUserId);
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
        /// The entry keeps its recorded date; the method below is the one that supplies a new date.
        /// </summary>
        public async Task ConfirmAssistedTimeRecordWithOriginalDateAsync(long assistedTimeRecordId)
        {
            try
            {
                await assistedTimeRecordsStore.ConfirmAssistedTimeRecordWithOriginalDateAsync(assistedTimeRecordId);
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
        /// newLocalDate is passed on as given, with no time-zone conversion in this layer.
        /// </summary>
        public async Task ConfirmAssistedTimeRecordWithModifiedDateAsync(long assistedTimeRecordId, DateTime newLocalDate)
        {
            try
            {
                await assistedTimeRecordsStore.ConfirmAssistedTimeRecordWithModifiedDateAsync(assistedTimeRecordId, newLocalDate);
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
        /// workdayId is a string while entry ids elsewhere are long, so callers pass the workday
        /// key, not an entry id.
        /// </summary>
        public async Task DeleteAssistedTimeRecordsInWorkdayAsync(string workdayId)
        {
            try
            {
                await assistedTimeRecordsStore.DeleteAssistedTimeRecordsInWorkdayAsync(workdayId);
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
        /// Takes one assisted entry id; the store decides which pause and resume entries go with
        /// it.
        /// </summary>
        public async Task DeletePauseAndResumeAsync(long assistedTimeRecordId)
        {
            try
            {
                await assistedTimeRecordsStore.DeletePauseAndResumeAsync(assistedTimeRecordId);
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

        public async Task<int> GetNumberAssistedTimeRecordsGeneratedForUserAsync(long requestedUserId)
        {
            try
            {
                return await assistedTimeRecordsStore.GetNumberAssistedTimeRecordsGeneratedForUserAsync(requestedUserId);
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
        #endregion
    }
    #endregion
}
