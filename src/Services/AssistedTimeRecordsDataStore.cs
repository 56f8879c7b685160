using RalleLia.Exceptions;
using RalleLia.Models;
using RalleLia.Interfaces;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading.Tasks;
using System.Net.Http;

namespace RalleLia.Services {
    /// <summary>
    /// Data store to access AssistedTimeRecord Data in WebApi
    /// </summary>
    public class AssistedTimeRecordsDataStore : BaseDataStore, IAssistedTimeRecords {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="httpClientFactory">Factory to be used by HTTPClient</param>
        public AssistedTimeRecordsDataStore(IHttpClientFactory httpClientFactory = null) {
            BaseURL = Startup.URL_API + "AssistedTimeRecords/";
            client = httpClientFactory == null ? new HttpClient() : httpClientFactory.CreateClient("ChronosApi");
            if (httpClientFactory == null || client.BaseAddress == null)
                client.BaseAddress = new Uri(BaseURL ?? "");
        }
        /// <summary>
        /// Gets the number of generated assisted Time Records for validating
        /// </summary>
        /// <returns>The number of generated assisted Time Records for validating.</returns>
        public async Task<int> GetNumberAssistedTimeRecordsGeneratedAsync() {
            try {
                var numberOfAssistedTimeRecords = await GetAsync("GetNumberAssistedTimeRecordsGenerated", true);
                return Convert.ToInt32(numberOfAssistedTimeRecords);
            } catch (RentariaException e) {
                throw e;
            } catch (Exception e) {
                throw e;
            }
        }
        /// <summary>
        /// Get generated assisted Time Records for the user
        /// </summary>
        /// <returns>Generated assisted Time Records.</returns>
        public async Task<List<AssistedTimeRecordGeneratedDTO>> GetAssistedTimeRecordsGeneratedFirstWorkdayAsync() {
            try {
                var assistedTimeRecords = await GetAsync("GetAssistedTimeRecordsGeneratedFirstWorkday", true);
                return string.IsNullOrEmpty(assistedTimeRecords) ? null : JsonConvert.DeserializeObject<List<AssistedTimeRecordGeneratedDTO>>(assistedTimeRecords);
            } catch (RentariaException e) {
                throw e;
            } catch (Exception e) {
                throw e;
            }
        }
        /// <summary>
        /// Get generated assisted Time Records for the user when only first workday
        /// </summary>
        /// <param name="requestedUserId">User id to seierch</param>
        /// <returns>Generated assisted Time Records.</returns>
        public async Task<List<AssistedTimeRecordGeneratedDTO>> GetAssistedTimeRecordsGeneratedForUserFirstWorkdayAsync(long requestedUserId) {
            try {
                var assistedTimeRecords = await GetAsync($"GetAssistedTimeRecordsGeneratedForUserFirstWorkday?requestedUserId={requestedUserId}", true);
                return string.IsNullOrEmpty(assistedTimeRecords) ? null : JsonConvert.DeserializeObject<List<AssistedTimeRecordGeneratedDTO>>(assistedTimeRecords);
            } catch (RentariaException e) {
                throw e;
            } catch (Exception e) {
                throw e;
            }
        }
        /// <summary>
        /// Confirms the generated assisted time record with his original date
        /// </summary>
        /// <returns>The generated assisted time record with his original date async.</returns>
        /// <param name="assistedTimeRecordId">Assisted time record identifier.</param>
        public async Task ConfirmAssistedTimeRecordWithOriginalDateAsync(long assistedTimeRecordId) {
            try {
                ConfirmAssistedTimeRecordWithOriginalDateDTO model = new ConfirmAssistedTimeRecordWithOriginalDateDTO {
                    Id = assistedTimeRecordId
                };
                string json = JsonConvert.SerializeObject(model);
                await PostAsync("ConfirmAssistedTimeRecordWithOriginalDate", json, true);
            } catch (RentariaException e) {
                throw e;
            } catch (Exception e) {
                throw e;
            }
        }
        /// <summary>
        /// Confirms the generated assisted time record with a new date
        /// </summary>
        /// <returns>The generated assisted time record with a new date async.</returns>
        /// <param name="assistedTimeRecordId">Assisted time record identifier.</param>
        public async Task ConfirmAssistedTimeRecordWithModifiedDateAsync(long assistedTimeRecordId, DateTime newLocalDate) {
            try {
                ConfirmAssistedTimeRecordWithModifiedDateDTO model = new ConfirmAssistedTimeRecordWithModifiedDateDTO {
                    Id = assistedTimeRecordId,
                    NewLocalDateInString = newLocalDate.ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture)
                };
                string json = JsonConvert.SerializeObject(model);
                await PostAsync("ConfirmAssistedTimeRecordWithModifiedDate", json, true);
            } catch (RentariaException e) {
                throw e;
            } catch (Exception e) {
                throw e;
            }
        }
        /// <summary>
        /// Delete the not confirmed assisted time records in workday
        /// </summary>
        /// <param name="workdayId">Workday id</param>
        public async Task DeleteAssistedTimeRecordsInWorkdayAsync(string workdayId) {
            try {
                await DeleteAsync("DeleteAssistedTimeRecordsInWorkday?workdayId=" + workdayId, true);
            } catch (RentariaException e) {
                throw e;
            } catch (Exception e) {
                throw e;
            }
        }
        /// <summary>
        /// Deletes a pause assited time record when there is no break 
        /// </summary>
        /// <param name="assistedTimeRecordId">The id of the assisted time record of the pause</param>
        public async Task DeletePauseAndResumeAsync(long assistedTimeRecordId) {
            try {
                await DeleteAsync($"DeletePauseAndResume?pauseAssistedTimeRecordId={assistedTimeRecordId}", true);
            } catch (RentariaException e) {
                throw e;
            } catch (Exception e) {
                throw e;
            }
        }
        ///<summary>
        ///Get number of generated assisted time records for user
        ///</summary>
        public async Task<int> GetNumberAssistedTimeRecordsGeneratedForUserAsync(long requestedUserId) {
            try {
                var numberOfAssistedTimeRecords = await GetAsync($"GetNumberAssistedTimeRecordsGeneratedForUser?requestedUserId={requestedUserId}", true);
                return Convert.ToInt32(numberOfAssistedTimeRecords);
            } catch (RentariaException e) {
                throw e;
            } catch (Exception e) {
                throw e;
            }
        }
    }
}
