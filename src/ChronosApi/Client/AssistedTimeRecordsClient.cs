/*
 * Calls the AssistedTimeRecords endpoints of the API through the inherited base client: it
 * confirms, deletes, lists and counts assisted time records. Each method builds a relative
 * endpoint name (with a query string or a JSON body) and hands it to the base GetAsync, PostAsync
 * or DeleteAsync. List results are deserialized with Newtonsoft.Json, and counts are parsed as
 * integers. Methods that change data, and the counts, pass
 * ENoInternetConnectionResponse.THROW_EXCEPTION, while the list queries pass SHOW_MESSAGE.
 */
using RalleLia.ChronosApi.Interfaces;
using RalleLia.ChronosApi.Models;
using RalleLia.Models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace RalleLia.ChronosApi.Client
{
    public class AssistedTimeRecordsClient : BaseApiClient, IAssistedTimeRecordsApiClient
    {
        public AssistedTimeRecordsClient() : base()
        {
            // The base address is extended once per instance, so every endpoint name below
            // resolves under ".../AssistedTimeRecords/".
            BaseURL += "AssistedTimeRecords/";
        }

        public async Task ConfirmAssistedTimeRecordWithModifiedDate(long assistedTimeRecordId , DateTime newLocalDate)
        {
             // The new date is sent as a culture-free digit string on a 24-hour clock, so a time
             // of 9:05:03 PM ends in "210503".
             ConfirmAssistedTimeRecordWithModifiedDateDTO substituteTimeRecord = new ConfirmAssistedTimeRecordWithModifiedDateDTO { Id = assistedTimeRecordId, NewLocalDateInString = newLocalDate.ToString("yyyyMMddHHmmss") };
            var toPost = JsonConvert.SerializeObject(substituteTimeRecord);
            // The call is awaited but nothing is returned; failures surface only as exceptions
            // from PostAsync.
            await PostAsync("ConfirmAssistedTimeRecordWithModifiedDate", toPost, true, ENoInternetConnectionResponse.THROW_EXCEPTION, 20, 5);
        }

        public async Task ConfirmAssistedTimeRecordWithOriginalDate(long assistedTimeRecordId)
        {
            // Only the record id is sent, so the server keeps the date already stored on the
            // record.
            ConfirmAssistedTimeRecordWithOriginalDateDTO ConfirmAssistedTimeRecord = new ConfirmAssistedTimeRecordWithOriginalDateDTO { Id = assistedTimeRecordId };
            var toPost = JsonConvert.SerializeObject(ConfirmAssistedTimeRecord);
            await PostAsync("ConfirmAssistedTimeRecordWithOriginalDate", toPost, true, ENoInternetConnectionResponse.THROW_EXCEPTION, 20, 5);
        }

        public async Task DeleteAssistedTimeRecordsInWorkdayAsync(string workdayId)
        {
            // The workday id is appended to the query string exactly as passed in.
            await DeleteAsync($"DeleteAssistedTimeRecordsInWorkday?workdayId=" + workdayId, true, ENoInternetConnectionResponse.THROW_EXCEPTION, 20, 5);
        }

        public async Task DeletePauseAndResumeAsync(long assistedTimeRecordId)
        {
            
            // The id is sent under the query key pauseAssistedTimeRecordId, which identifies the
            // pause record of a pause/resume pair.
            await DeleteAsync($"DeletePauseAndResume?pauseAssistedTimeRecordId={assistedTimeRecordId}", true, ENoInternetConnectionResponse.THROW_EXCEPTION, 20, 5);
        }

        public async Task<List<AssistedTimeRecordGeneratedDTO>> GetAssistedTimeRecordsGeneratedAsync()
        {
            string response = await GetAsync($"GetAssistedTimeRecordsGenerated", ENoInternetConnectionResponse.SHOW_MESSAGE, 10, 5);
            // A null or empty response gives null rather than an empty list, so callers must check
            // for null.
            if (String.IsNullOrEmpty(response)) return null;
            List<AssistedTimeRecordGeneratedDTO> jsonContent = JsonConvert.DeserializeObject<List<AssistedTimeRecordGeneratedDTO>> (response);
            return jsonContent;
        }

        public async Task<List<AssistedTimeRecordGeneratedDTO>> GetAssistedTimeRecordsGeneratedFirstWorkdayAsync()
        {
            string response = await GetAsync($"GetAssistedTimeRecordsGeneratedFirstWorkday", ENoInternetConnectionResponse.SHOW_MESSAGE, 10, 5);
            if (String.IsNullOrEmpty(response)) return null;
            List<AssistedTimeRecordGeneratedDTO> jsonContent = JsonConvert.DeserializeObject<List<AssistedTimeRecordGeneratedDTO>>(response);
            return jsonContent;
        }

        public async Task<List<AssistedTimeRecordGeneratedDTO>> GetAssistedTimeRecordsGeneratedForUserAsync(long requestedUserId)
        {
            // The user id is placed in the query string, so the list covers that user instead of
            // the caller.
            string response = await GetAsync($"GetAssistedTimeRecordsGeneratedForUser?requestedUserId={requestedUserId}", ENoInternetConnectionResponse.SHOW_MESSAGE, 10, 5);
            if (String.IsNullOrEmpty(response)) return null;

            List<AssistedTimeRecordGeneratedDTO> jsonContent = JsonConvert.DeserializeObject<List<AssistedTimeRecordGeneratedDTO>>(response);
            return jsonContent;
        }
        public async Task<List<AssistedTimeRecordGeneratedDTO>> GetAssistedTimeRecordsGeneratedForUserFirstWorkdayAsync(long requestedUserId)
        {
            string response = await GetAsync($"GetAssistedTimeRecordsGeneratedForUserFirstWorkday?requestedUserId={requestedUserId}", ENoInternetConnectionResponse.SHOW_MESSAGE, 10, 5);
            if (String.IsNullOrEmpty(response)) return null;

            List<AssistedTimeRecordGeneratedDTO> jsonContent = JsonConvert.DeserializeObject<List<AssistedTimeRecordGeneratedDTO>>(response);
            return jsonContent;
        }
        public async Task<int> GetNumberAssistedTimeRecordsGeneratedAsync()
        {
            var response = await GetAsync($"GetNumberAssistedTimeRecordsGenerated", ENoInternetConnectionResponse.THROW_EXCEPTION, 10, 5);
            // Convert.ToInt32 turns a null response into 0 and throws FormatException on
            // non-numeric text.
            return Convert.ToInt32(response);
        }
        public async Task<int> GetNumberAssistedTimeRecordsGeneratedForUserAsync(long requestedUserId)
        {
            var response = await GetAsync($"GetNumberAssistedTimeRecordsGeneratedForUser?requestedUserId={requestedUserId}", ENoInternetConnectionResponse.THROW_EXCEPTION, 10, 5);
            return Convert.ToInt32(response);
        }
    }
}
