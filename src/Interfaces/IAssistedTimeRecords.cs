/*
 * Contract for assisted time records. It counts the generated records for the caller or for a
 * given user id, and lists the records of the first workday. It confirms one record by id, either
 * with its original date or with a new local date, and deletes records per workday or as a pause
 * and resume pair.
 */
using RalleLia.Models;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace RalleLia.Interfaces
{
    public interface IAssistedTimeRecords
    {
        Task<int> GetNumberAssistedTimeRecordsGeneratedAsync();
        Task<List<AssistedTimeRecordGeneratedDTO>> GetAssistedTimeRecordsGeneratedFirstWorkdayAsync();
        Task<List<AssistedTimeRecordGeneratedDTO>> GetAssistedTimeRecordsGeneratedForUserFirstWorkdayAsync(long requestedUserId);
        Task ConfirmAssistedTimeRecordWithOriginalDateAsync(long assistedTimeRecordId);
        Task ConfirmAssistedTimeRecordWithModifiedDateAsync(long assistedTimeRecordId, DateTime newLocalDate);
        /// <summary>
        /// Takes the workday id as a string, unlike the long ids used elsewhere here.
        /// </summary>
        Task DeleteAssistedTimeRecordsInWorkdayAsync(string workdayId);
        Task DeletePauseAndResumeAsync(long assistedTimeRecordId);
        Task<int> GetNumberAssistedTimeRecordsGeneratedForUserAsync(long requestedUserId);
    }
}
