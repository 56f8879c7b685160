/*
 * Client-side data store for the TimeRecords web API. It sends requests through the GetAsync,
 * PostAsync, PutAsync and DeleteAsync helpers inherited from BaseDataStore and turns the response
 * text into model objects or booleans. Each method builds a relative resource path with query
 * parameters, awaits the helper, then either deserializes JSON with Newtonsoft or compares the
 * text with a success value. Date parameters travel as invariant yyyyMMddHHmmss text. Clock events
 * (start, pause, resume, end) are posted as JSON DTOs that can carry a Base64 photo. The
 * constructor assigns the inherited BaseURL and client fields before any call is made.
 */
using RalleLia.Exceptions;
using RalleLia.Interfaces;
using RalleLia.Models;
using RalleLia.Models.Enums;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading.Tasks;

namespace RalleLia.Services
{
    public class TimeRecordsDataStore : BaseDataStore, ITimeRecords
    {
        /// <summary>
        /// The factory is optional, so the store can be built without dependency injection. Passing
        /// null makes it create its own HttpClient.
        /// </summary>
        public TimeRecordsDataStore(System.Net.Http.IHttpClientFactory httpClientFactory = null)
        {
            // BaseURL is assigned in both branches, so it always ends with the "TimeRecords/"
            // segment appended to the shared API root.
            BaseURL = Startup.URL_API + "TimeRecords/";
            client = httpClientFactory == null ? new System.Net.Http.HttpClient() : httpClientFactory.CreateClient("ChronosApi");

            // A self-made client has no base address and always gets BaseURL. A factory client
            // named "ChronosApi" keeps any base address it was configured with, and gets BaseURL
            // only when it has none.
            if (httpClientFactory == null || client.BaseAddress == null)
            {
                client.BaseAddress = new Uri(BaseURL);
            }
        }
        
        /// <summary>
        /// Fetches the last numberRecords records for the customer and wraps each one as a
        /// TimeRecordExtended.
        /// </summary>
        public async Task<List<TimeRecordExtended>> GetLastXByCustomerAsync(int numberRecords)
        {
            try
            {
                string json = await GetAsync(string.Format("GetLastXByCustomer?numberRecords={0}", numberRecords));
                // Newtonsoft returns null for an empty body or the literal "null". The check below
                // turns both into an empty list, so callers never get null here.
                List<TimeRecord> historicallist = JsonConvert.DeserializeObject<List<TimeRecord>>(json);
                List<TimeRecordExtended> currentList = new List<TimeRecordExtended>();
                if (historicallist != null)
                {
                    // Conversion keeps the server order: one TimeRecordExtended per TimeRecord.
                    foreach (TimeRecord tr in historicallist)
                        currentList.Add(TimeRecordExtended.FromTimeRecord(tr));
                }
                return currentList;
            }
            catch (RentariaException bex) { throw bex; }
            catch (Exception ex) { throw ex; }
        }
        /// <summary>
        /// Same flow as GetLastXByCustomerAsync, but the endpoint covers the users assigned to the
        /// caller.
        /// </summary>
        public async Task<List<TimeRecordExtended>> GetLastXByAssignedUsersAsync(int numberRecords)
        {
            try
            {
                string json = await GetAsync(string.Format("GetLastXByAssignedUsers?numberRecords={0}", numberRecords));
                List<TimeRecord> historicallist = JsonConvert.DeserializeObject<List<TimeRecord>>(json);
                List<TimeRecordExtended> currentList = new List<TimeRecordExtended>();
                if (historicallist != null)
                {
                    foreach (TimeRecord tr in historicallist)
                        currentList.Add(TimeRecordExtended.FromTimeRecord(tr));
                }
                return currentList;
            }
            catch (RentariaException bex) { throw bex; }
            catch (Exception ex) { throw ex; }
        }
        /// <summary>
        /// Returns the current work day's records for userId.
        /// </summary>
        public async Task<List<TimeRecord>> GetCurrentWorkDayAsync(long userId)
        {
            try
            {
                string json = await GetAsync(String.Format("GetCurrentWorkDay?userId={0}", userId));
                // An empty or null response yields an empty list. A literal "null" body still
                // deserializes to null.
                if (string.IsNullOrEmpty(json))
                    return new List<TimeRecord>();
                return JsonConvert.DeserializeObject<List<TimeRecord>>(json);
            }
            catch (RentariaException bex) { throw bex; }
            catch (Exception ex) { throw ex; }
        }
        /// <summary>
        /// Returns null when the response body is exactly "". Any other text is deserialized as a
        /// single TimeRecord.
        /// </summary>
        public async Task<TimeRecord> GetTimeRecordByIdAsync(long timeRecordId)
        {
            try
            {
                string json = await GetAsync(String.Format("GetTimeRecordById?timeRecordId={0}", timeRecordId));
                TimeRecord tr = null;
                if (json != "")
                {
                    tr = JsonConvert.DeserializeObject<TimeRecord>(json);
                }
                return tr;
            }
            catch (RentariaException bex) { throw bex; }
            catch (Exception ex) { throw ex; }
        }
        /// <summary>
        /// The query names the range fromLocalStartDate/toLocalStartDate, while the sibling workday
        /// endpoints use localStartDate/localEndDate. The server-side parameter names must match
        /// exactly.
        /// </summary>
        public async Task<List<TimeRecordWorkDay>> GetTimeRecordWorkDayByUserStartDateBetweenAsync(long userId, DateTime localStartDate, DateTime localEndDate)
        {
            try
            {
                // The dates are formatted with the invariant culture as four-digit year, then
                // two-digit month, day, hour, minute and second, with no separators. The text does
                // not vary with the thread culture, and DateTime.Kind and any offset are not sent.
                string json = await GetAsync(String.Format("GetTimeRecordWorkDayByUserStartDateBetween?userId={0}&fromLocalStartDate={1}&toLocalStartDate={2}", userId, localStartDate.ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture), localEndDate.ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture)));
                // There is no empty-response guard here: an empty body deserializes to null rather
                // than an empty list.
                return JsonConvert.DeserializeObject<List<TimeRecordWorkDay>>(json);
            }
            catch (RentariaException bex) { throw bex; }
            catch (Exception ex) { throw ex; }
        }
        public async Task<List<TimeRecordWorkDay>> GetTimeRecordWorkdayByCustomerAsync(DateTime localStartDate, DateTime localEndDate)
        {
            try
            {
                // Builds the query by concatenation instead of String.Format, but produces the
                // same date encoding as the other range queries.
                string json = await GetAsync("GetTimeRecordWorkDayByCustomer?localStartDate=" + localStartDate.ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture) + "&localEndDate=" + localEndDate.ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture));
                return JsonConvert.DeserializeObject<List<TimeRecordWorkDay>>(json);
            }
            catch (RentariaException bex) { throw bex; }
            catch (Exception ex) { throw ex; }
        }
        /// <summary>
        /// Same date encoding as above, filtered to one user.
        /// </summary>
        public async Task<List<TimeRecordWorkDay>> GetTimeRecordWorkdayByUserAsync(long userId, DateTime localStartDate, DateTime localEndDate)
        {
            try
            {
                string json = await GetAsync(String.Format("GetTimeRecordWorkDayByUser?userId={0}&localStartDate={1}&localEndDate={2}", userId, localStartDate.ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture), localEndDate.ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture)));
                return JsonConvert.DeserializeObject<List<TimeRecordWorkDay>>(json);
            }
            catch (RentariaException bex) { throw bex; }
            catch (Exception ex) { throw ex; }
        }
        /// <summary>
        /// Same range query as GetTimeRecordWorkdayByCustomerAsync, for the caller's assigned
        /// users.
        /// </summary>
        public async Task<List<TimeRecordWorkDay>> GetTimeRecordWorkDayByAssignedUsersAsync(DateTime localStartDate, DateTime localEndDate)
        {
            try
            {
                string json = await GetAsync("GetTimeRecordWorkDayByAssignedUsers?localStartDate=" + localStartDate.ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture) + "&localEndDate=" + localEndDate.ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture));
                return JsonConvert.DeserializeObject<List<TimeRecordWorkDay>>(json);
            }
            catch (RentariaException bex) { throw bex; }
            catch (Exception ex) { throw ex; }
        }
        /// <summary>
        /// Loads the records belonging to one work day and wraps them as TimeRecordExtended. A null
        /// or empty deserialization result yields an empty list.
        /// </summary>
        public async Task<List<TimeRecordExtended>> GetByWorkDayAsync(long workDayId)
        {
            try
            {
                string json = await GetAsync(string.Format("GetByWorkday?workDayId={0}", workDayId));
                List<TimeRecord> historicallist = JsonConvert.DeserializeObject<List<TimeRecord>>(json);
                List<TimeRecordExtended> currentList = new List<TimeRecordExtended>();
                if (historicallist != null)
                {
                    foreach (TimeRecord tr in historicallist)
                        currentList.Add(TimeRecordExtended.FromTimeRecord(tr));
                }
                return currentList;
            }
            catch (RentariaException bex) { throw bex; }
            catch (Exception ex) { throw ex; }
        }
        /// <summary>
        /// Range query for a single user's records, converted the same way as GetByWorkDayAsync.
        /// </summary>
        public async Task<List<TimeRecordExtended>> GetTimeRecordByUserAsync(long userId, DateTime localStartDate, DateTime localEndDate)
        {
            try
            {
                string json = await GetAsync(String.Format("GetTimeRecordByUser?userId={0}&localStartDate={1}&localEndDate={2}", userId, localStartDate.ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture), localEndDate.ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture)));
                List<TimeRecord> historicallist = JsonConvert.DeserializeObject<List<TimeRecord>>(json);
                List<TimeRecordExtended> currentList = new List<TimeRecordExtended>();

                if (historicallist != null)
                {
                    foreach (TimeRecord tr in historicallist)
                        currentList.Add(TimeRecordExtended.FromTimeRecord(tr));
                }
                return currentList;
            }
            catch (RentariaException bex) { throw bex; }
            catch (Exception ex) { throw ex; }
        }
        /// <summary>
        /// Returns a timeline for the user and range. It never returns null when the request
        /// succeeds, because a payload that cannot be read becomes an empty timeline.
        /// </summary>
        public async Task<TimeRecordTimeLine> GetInTimeLineAsync(long userId, DateTime localStartDate, DateTime localEndDate)
        {
            try
            {
                string json = await GetAsync(String.Format("GetInTimeLineSerialized?userId={0}&localStartDate={1}&localEndDate={2}", userId, localStartDate.ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture), localEndDate.ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture)));
                // The serialized payload carries type names from the server's namespace and
                // assembly. These two replacements rewrite them to RalleLia.Models and the
                // RalleLia assembly so the $type entries resolve to local classes.
                json = json.Replace("Rentaria.Chronos.TimeRecordRepository.Entities.TimeLine", "RalleLia.Models");
                json = json.Replace(", Rentaria.Chronos.TimeRecordRepository.Entities", ", RalleLia");
                // The replacements above run outside the inner try, so a failure there reaches the
                // outer handlers instead of the fallback below.
                TimeRecordTimeLine result = null;
                try
                {
                    // TypeNameHandling.Auto lets the $type entries choose the concrete classes for
                    // members whose declared type is a base type or interface.
                    JsonSerializerSettings settings = new JsonSerializerSettings
                    {
                        TypeNameHandling = TypeNameHandling.Auto,
                        TypeNameAssemblyFormatHandling = TypeNameAssemblyFormatHandling.Full
                    };
                    result = JsonConvert.DeserializeObject<TimeRecordTimeLine>(json, settings);
                }
                catch (Exception)
                {
                    // Any deserialization failure is swallowed. The caller receives a timeline
                    // that spans the requested range but has an empty Data list.
                    result = new TimeRecordTimeLine();
                    result.LocalStartDate = localStartDate;
                    result.LocalEndDate = localEndDate;
                    result.Data = new List<TimeRecordTimeLineData>();
                }
                return result;
            }
            catch (RentariaException bex) { throw bex; }
            catch (Exception ex) { throw ex; }
        }
        /// <summary>
        /// Returns null when the response is null or empty, meaning no pending update request
        /// exists for the work day.
        /// </summary>
        public async Task<UpdateTimeRecordsWorkdayDTO> GetUpdateCompleteWorkdayPendingRequestByWorkdayId(long workdayId)
        {
            try
            {
                string recurso = String.Format("GetUpdateCompleteWorkdayPendingRequestByWorkdayId?workdayId={0}", workdayId);
                string json = await GetAsync(recurso);
                if (string.IsNullOrEmpty(json))
                    return null;
                return JsonConvert.DeserializeObject<UpdateTimeRecordsWorkdayDTO>(json);
            }
            catch (RentariaException bex) { throw bex; }
            catch (Exception ex) { throw ex; }
        }
        /// <summary>
        /// Same null-on-empty rule, looked up by pending request id instead of work day id.
        /// </summary>
        public async Task<UpdateTimeRecordsWorkdayDTO> GetUpdateCompleteWorkdayPendingRequest(long pendingRequestId)
        {
            try
            {
                string recurso = String.Format("GetUpdateCompleteWorkdayPendingRequest?pendingRequestId={0}", pendingRequestId);
                string json = await GetAsync(recurso);
                if (string.IsNullOrEmpty(json))
                    return null;
                return JsonConvert.DeserializeObject<UpdateTimeRecordsWorkdayDTO>(json);
            }
            catch (RentariaException bex) { throw bex; }
            catch (Exception ex) { throw ex; }
        }
        /// <summary>
        /// Reads an add-workday request into the same DTO type used for update requests.
        /// </summary>
        public async Task<UpdateTimeRecordsWorkdayDTO> GetAddCompleteWorkdayPendingRequest(long pendingRequestId)
        {
            try
            {
                string recurso = String.Format("GetAddCompleteWorkdayPendingRequest?pendingRequestId={0}", pendingRequestId);
                string json = await GetAsync(recurso);
                if (string.IsNullOrEmpty(json))
                    return null;
                return JsonConvert.DeserializeObject<UpdateTimeRecordsWorkdayDTO>(json);
            }
            catch (RentariaException bex) { throw bex; }
            catch (Exception ex) { throw ex; }
        }
        /// <summary>
        /// The endpoint returns a bare number as text.
        /// </summary>
        public async Task<int> GetNumberPendingRequestsByCustomerAsync()
        {
            try
            {
                string recurso = "GetNumberPendingRequestsByCustomer";
                string result = await GetAsync(recurso);
                // TryParse uses the current culture. "7" gives 7, while an empty body or text such
                // as "abc" gives 0 instead of throwing.
                if (Int32.TryParse(result, out int Number))
                    return Number;
                return 0;
            }
            catch (RentariaException bex) { throw bex; }
            catch (Exception ex) { throw ex; }
        }
        /// <summary>
        /// An empty response yields an empty list, not null.
        /// </summary>
        public async Task<List<HistoricalTimeRecordDTO>> GetTimeRecordHistoryById(long timeRecordId)
        {
            try
            {
                string recurso = String.Format("GetTimeRecordHistoryById?timeRecordId={0}", timeRecordId);
                string json = await GetAsync(recurso);
                if (string.IsNullOrEmpty(json))
                    return new List<HistoricalTimeRecordDTO>();
                return JsonConvert.DeserializeObject<List<HistoricalTimeRecordDTO>>(json);
            }
            catch (RentariaException bex) { throw bex; }
            catch (Exception ex) { throw ex; }
        }
        /// <summary>
        /// Lists records awaiting validation. An empty response yields an empty list.
        /// </summary>
        public async Task<List<TimeRecord>> GetTimeRecordsNotValidatedAsync()
        {
            try
            {
                string recurso = "GetTimeRecordsNotValidated";
                string json = await GetAsync(recurso);
                if (string.IsNullOrEmpty(json))
                    return new List<TimeRecord>();
                return JsonConvert.DeserializeObject<List<TimeRecord>>(json);
            }
            catch (RentariaException bex) { throw bex; }
            catch (Exception ex) { throw ex; }
        }
        /// <summary>
        /// A PUT with an empty body. The result is true only when the response text upper-cases to
        /// "TRUE", so "true" and "True" both count.
        /// </summary>
        public async Task<bool> ValidateTimeRecordAsync(long timeRecordId)
        {
            try
            {
                string res = await PutAsync(string.Format("ValidateTimeRecord?timeRecordId={0}", timeRecordId), "");
                return res.ToUpper() == "TRUE";
            }
            catch (RentariaException bex) { throw bex; }
            catch (Exception ex) { throw ex; }
        }
        /// <summary>
        /// Mirrors ValidateTimeRecordAsync on the unvalidate endpoint, with the same "TRUE"
        /// comparison.
        /// </summary>
        public async Task<bool> UnvalidateTimeRecordAsync(long timeRecordId)
        {
            try
            {
                string res = await PutAsync(string.Format("UnvalidateTimeRecord?timeRecordId={0}", timeRecordId), "");
                return res.ToUpper() == "TRUE";
            }
            catch (RentariaException bex) { throw bex; }
            catch (Exception ex) { throw ex; }
        }
        /// <summary>
        /// Posts a start-of-workday event and returns true only for a "TRUE" response.
        /// </summary>
        public async Task<bool> RegisterStartWorkdayAsync(long userId, DateTime localDateTime, GeoInformation location, byte[] photoData)
        {
            try
            {

                // The time is sent as yyyyMMddHHmmss text inside the DTO rather than as a
                // serialized DateTime, matching the query-string date format.
                string localdatetime = localDateTime.ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture);
                // A null photo becomes an empty string through ConvertPhotoToBase64, so
                // PhotoDataBase64 is never null.
                string content = JsonConvert.SerializeObject(new TimeRecordStatusDTO
                {
                    UserId = userId,
                    LocalDateTime = localdatetime,
                    GeoInformation = location,
                    PhotoDataBase64 = ConvertPhotoToBase64(photoData)
                });
                string res = await PostAsync("RegisterStartWorkday", content);
                return res.ToUpper() == "TRUE";
            }
            catch (RentariaException bex) { throw bex; }
            catch (Exception ex) { throw ex; }
        }
        /// <summary>
        /// Same payload shape as the start event, posted to the resume endpoint.
        /// </summary>
        public async Task<bool> RegisterResumeWorkdayAsync(long userId, DateTime localDateTime, GeoInformation location, byte[] photoData)
        {
            try
            {
                string localdatetime = localDateTime.ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture);
                string content = JsonConvert.SerializeObject(
                    new TimeRecordStatusDTO
                    {
                        UserId = userId,
                        LocalDateTime = localdatetime,
                        GeoInformation = location,
                        PhotoDataBase64 = ConvertPhotoToBase64(photoData)
                    });
                string res = await PostAsync("RegisterResumeWorkday", content);
                return res.ToUpper() == "TRUE";
            }
            catch (RentariaException bex) { throw bex; }
            catch (Exception ex) { throw ex; }
        }
        /// <summary>
        /// The pause event uses PauseTimeRecordStatusDTO, which adds the reason and free-text extra
        /// information to the common fields.
        /// </summary>
        public async Task<bool> RegisterPauseWorkdayAsync(long userId, DateTime localDateTime, GeoInformation location, EPauseReason reason, string extraInformation, byte[] photoData)
        {
            try
            {
                string localdatetime = localDateTime.ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture);
                string content = JsonConvert.SerializeObject(new PauseTimeRecordStatusDTO
                {
                    UserId = userId,
                    LocalDateTime = localdatetime,
                    GeoInformation = location,
                    Reason = reason,
                    ExtraInformation = extraInformation,
                    PhotoDataBase64 = ConvertPhotoToBase64(photoData)
                });
                string res = await PostAsync("RegisterPauseWorkday", content);
                return res.ToUpper() == "TRUE";
            }
            catch (RentariaException bex) { throw bex; }
            catch (Exception ex) { throw ex; }
        }
        /// <summary>
        /// Same payload shape as the start event, posted to the end endpoint.
        /// </summary>
        public async Task<bool> RegisterEndWorkdayAsync(long userId, DateTime localDateTime, GeoInformation location, byte[] photoData)
        {
            try
            {
                string localdatetime = localDateTime.ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture);
                string content = JsonConvert.SerializeObject(new TimeRecordStatusDTO
                {
                    UserId = userId,
                    LocalDateTime = localdatetime,
                    GeoInformation = location,
                    PhotoDataBase64 = ConvertPhotoToBase64(photoData)
                });
                string res = await PostAsync("RegisterEndWorkday", content);
                return res.ToUpper() == "TRUE";
            }
            catch (RentariaException bex) { throw bex; }
            catch (Exception ex) { throw ex; }
        }
        /// <summary>
        /// Sends a DELETE for the work day. Success again means a response of "TRUE" in any letter
        /// case.
        /// </summary>
        public async Task<bool> DeleteWorkdayAsync(long workdayId)
        {
            try
            {
                string res = await DeleteAsync(String.Format("DeleteWorkDay?workDayId={0}", workdayId));
                return res.ToUpper() == "TRUE";
            }
            catch (RentariaException bex) { throw bex; }
            catch (Exception ex) { throw ex; }
        }
        /// <summary>
        /// Serializes the whole DTO as the PUT body.
        /// </summary>
        public async Task<bool> InsertUpdateCompleteWorkdayWithWorkintervalsAsync(UpdateTimeRecordsWorkdayWithWorkIntervalDTO updatetimerecordsworkdaywithworkinterval)
        {
            try
            {
                string content = JsonConvert.SerializeObject(updatetimerecordsworkdaywithworkinterval);
                string res = await PutAsync("InsertUpdateCompleteWorkdayWithWorkintervals", content);
                // Unlike the boolean endpoints, success here is an empty response. Any returned
                // text, including "true", gives false.
                return res == "";
            }
            catch (RentariaException bex) { throw bex; }
            catch (Exception ex) { throw ex; }
        }
        /// <summary>
        /// Returns null, not an empty list, when the response is empty. Callers must check for
        /// null.
        /// </summary>
        public async Task<List<TimeRecordPendingRequest>> GetPendingRequestsByCustomerAsync()
        {
            try
            {
                string recurso = "GetPendingRequestsByCustomer";
                string json = await GetAsync(recurso);
                if (string.IsNullOrEmpty(json))
                    return null;
                return JsonConvert.DeserializeObject<List<TimeRecordPendingRequest>>(json);
            }
            catch (RentariaException bex) { throw bex; }
            catch (Exception ex) { throw ex; }
        }
        /// <summary>
        /// Null on empty response, otherwise the deserialized delete request.
        /// </summary>
        public async Task<DeleteWorkDayPendingRequest> GetDeleteWorkdayPendingRequestAsync(long pendingRequestId)
        {
            try
            {
                string recurso = String.Format("GetDeleteWorkdayPendingRequest?pendingRequestId={0}", pendingRequestId);
                string json = await GetAsync(recurso);
                if (string.IsNullOrEmpty(json))
                    return null;
                return JsonConvert.DeserializeObject<DeleteWorkDayPendingRequest>(json);
            }
            catch (RentariaException bex) { throw bex; }
            catch (Exception ex) { throw ex; }
        }
        /// <summary>
        /// Posts with an empty body. Upper-casing does not change the test: only an empty response
        /// gives true.
        /// </summary>
        public async Task<bool> ApprovePendingRequestAsync(long pendingRequestId)
        {
            try
            {
                string recurso = String.Format("ApprovePendingRequest?pendingRequestId={0}", pendingRequestId);
                string json = await PostAsync(recurso, "");
                return json.ToUpper() == "";
            }
            catch (RentariaException bex) { throw bex; }
            catch (Exception ex) { throw ex; }
        }
        /// <summary>
        /// Same empty-response success rule as ApprovePendingRequestAsync.
        /// </summary>
        public async Task<bool> RejectPendingRequestAsync(long pendingRequestId)
        {
            try
            {
                string recurso = String.Format("RejectPendingRequest?pendingRequestId={0}", pendingRequestId);
                string json = await PostAsync(recurso, "");
                return json.ToUpper() == "";
            }
            catch (RentariaException bex) { throw bex; }
            catch (Exception ex) { throw ex; }
        }
        /// <summary>
        /// The record is converted to TimeRecordDTO before serializing, so only the DTO's fields
        /// reach the server.
        /// </summary>
        public async Task<bool> UpdateAsync(TimeRecord timeRecord)
        {
            try
            {
                string json = JsonConvert.SerializeObject(TimeRecordDTO.FromTimeRecord(timeRecord));
                string res = await PutAsync("UpdateTimeRecordWithDTO", json);
                // True only when the response upper-cases to "TRUE".
                return res.ToUpper() == "TRUE";
            }
            catch (RentariaException bex) { throw bex; }
            catch (Exception ex) { throw ex; }
        }

        #region private auxiliar methods
        /// <summary>
        /// Null input gives "". Otherwise the bytes become standard Base64, for example {1, 2, 3}
        /// becomes "AQID".
        /// </summary>
        private string ConvertPhotoToBase64(byte[] photoData)
        {
            try
            {
                if (photoData == null)
                    return "";
                return Convert.ToBase64String(photoData);
            }
            catch (RentariaException bex) { throw bex; }
            catch (Exception ex) { throw ex; }

        }
        #endregion

    }
}
