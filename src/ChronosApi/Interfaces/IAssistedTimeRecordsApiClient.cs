/*
 * Client contract for server-generated assisted time records. It lists them for the current user
 * or a given user, counts them, and confirms each one either with its original date or with a
 * replacement local date.
 */
using RalleLia.Models;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace RalleLia.ChronosApi.Interfaces
{
    public interface IAssistedTimeRecordsApiClient: IBaseApiClient
    {
        Task<List<AssistedTimeRecordGeneratedDTO>> GetAssistedTimeRecordsGeneratedAsync();
        Task<List<AssistedTimeRecordGeneratedDTO>> GetAssistedTimeRecordsGeneratedFirstWorkdayAsync();
        Task<int> GetNumberAssistedTimeRecordsGeneratedAsync();
        Task<List<AssistedTimeRecordGeneratedDTO>> GetAssistedTimeRecordsGeneratedForUserAsync(long requestedUserId);
        Task<List<AssistedTimeRecordGeneratedDTO>> GetAssistedTimeRecordsGeneratedForUserFirstWorkdayAsync(long requestedUserId);
        Task<int> GetNumberAssistedTimeRecordsGeneratedForUserAsync(long requestedUserId);
        Task ConfirmAssistedTimeRecordWithOriginalDate(long assistedTimeRecordId);
        /// <summary>
        /// The replacement date is local time, like the other date parameters across these clients.
        /// </summary>
        Task ConfirmAssistedTimeRecordWithModifiedDate(long assistedTimeRecordId, DateTime newLocalDate);

        //For supplanting
        Task DeleteAssistedTimeRecordsInWorkdayAsync(string workdayId);
        Task DeletePauseAndResumeAsync(long assistedTimeRecordId);
    }
}
