/*
 * Wraps the server's MyProjects routes for the client. Each method builds a relative path, often
 * with query parameters, and hands it to the inherited GetAsync, PostAsync, PutAsync or
 * DeleteAsync. Writes send a DTO serialized to JSON as the body, or an empty body when the route
 * needs only a query value. Reads return null when the response string is null or empty, and
 * otherwise deserialize it with Json.NET. Date ranges travel as strings built with DATE_FORMAT,
 * and the class keeps no state beyond the URL prefix set in its constructor.
 */
using RalleLia.Models;
using RalleLia.ChronosApi.Interfaces;
using RalleLia.ChronosApi.Models;
using RalleLia.ChronosApi.Models.MyProjects;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace RalleLia.ChronosApi.Client
{
    public class MyProjectsClient : BaseApiClient, IMyProjectsApiCient
    {
        /// <summary>
        /// Custom format giving 14 zero-padded digits with no separators: year, month, day, 24-hour
        /// hour, minute, second. A time of 3:07:09 PM ends the string with 150709. There is no
        /// time-zone part, so the local dates are sent exactly as given.
        /// </summary>
        private const string DATE_FORMAT = "yyyyMMddHHmmss";

        public MyProjectsClient()
        {
            // Appends this client's route segment to the prefix inherited from BaseApiClient.
            // Every path passed below is relative to it, and AddAsync, GetAllAsync and UpdateAsync
            // pass the empty path for the root route.
            BaseURL = BaseURL +  "MyProjects/";
        }


        public async Task AddAsync(AddMyProjectDTO myProjectDTO)
        {
            string postBody = JsonConvert.SerializeObject(myProjectDTO);
            // Posts to the root route; the response string is not read.
            await PostAsync("", postBody);
        }

        public async Task EndWorkingInProjectAsync()
        {
            // Sends an empty body: the request carries nothing besides the route itself.
            await PostAsync("EndWorkingInProject", "");
        }

        public async Task EndWorkingInProjectForSupplantedUserAsync(long supplantedUserId)
        {
            // The user id goes in the query string and the body stays empty; the decimal form of a
            // long needs no URL encoding.
            await PostAsync("EndWorkingInProjectForSupplantedUser" + "?supplantedUserId=" + supplantedUserId, "");
        }

        public async Task<MyProjectDTO> GetByIdAsync(long myProjectId)
        {         
            // This is the only call in this class that passes an explicit
            // ENoInternetConnectionResponse value; the other reads use GetAsync's default.
            string data = await GetAsync("GetById" + "?myProjectId=" + myProjectId, ENoInternetConnectionResponse.SHOW_MESSAGE);
            // A null or empty response yields null instead of reaching the deserializer, so
            // callers must handle a null DTO.
            if (string.IsNullOrEmpty(data))
            {
                return null;
            }
            var result = JsonConvert.DeserializeObject<MyProjectDTO>(data);
            return result;
        }

        public async Task<List<GetAllDTO>> GetAllAsync()
        {
            // The empty path reads the root route, and its reply is deserialized as a list rather
            // than a single DTO.
            string data = await GetAsync("");
            if (string.IsNullOrEmpty(data))
            {
                return null;
            }
            var result = JsonConvert.DeserializeObject<List<GetAllDTO>>(data);
            return result;
        }

        public async Task<GetWorkIntervalSummaryInAnyProjectByUserDTO> GetWorkIntervalInAnyProjectSummaryAsync(long userId, DateTime startLocalDate, DateTime endLocalDate)
        {
            string startLocalDateString = startLocalDate.ToString(DATE_FORMAT);
            string endLocalDateString = endLocalDate.ToString(DATE_FORMAT);
            // Both bounds are sent as startLocalDateInString and endLocalDateInString; these query
            // names must match the server's parameter names exactly.
            string data = await GetAsync("GetWorkIntervalSummaryInAnyProjectByUser" + "?userId=" + userId 
                + "&startLocalDateInString=" + startLocalDateString + "&endLocalDateInString=" + endLocalDateString);
            if (string.IsNullOrEmpty(data))
            {
                return null;
            }
            var result = JsonConvert.DeserializeObject<GetWorkIntervalSummaryInAnyProjectByUserDTO>(data);
            return result;
        }

        public async Task<GetWorkIntervalSummaryInAnyProjectByUserDTO> GetWorkIntervalInAnyProjectSummaryStartDateBetweenAsync(long userId, DateTime startLocalDate, DateTime endLocalDate)
        {
            string startLocalDateString = startLocalDate.ToString(DATE_FORMAT);
            string endLocalDateString = endLocalDate.ToString(DATE_FORMAT);
            // Built like GetWorkIntervalInAnyProjectSummaryAsync, with the same two dates and
            // result type. Only the route and the query names differ: fromStartLocalDateInString
            // and toStartLocalDateInString.
            string data = await GetAsync("GetWorkIntervalSummaryInAnyProjectByUserStartDateBetween" + "?userId=" + userId
                + "&fromStartLocalDateInString=" + startLocalDateString + "&toStartLocalDateInString=" + endLocalDateString);
            if (string.IsNullOrEmpty(data))
            {
                return null;
            }
            var result = JsonConvert.DeserializeObject<GetWorkIntervalSummaryInAnyProjectByUserDTO>(data);
            return result;
        }

        public async Task<WorkIntervalSummaryInProjectDTO> GetWorkIntervalInProjectSummaryAsync(long projectId, DateTime startLocalDate, DateTime endLocalDate)
        {
            string startLocalDateString = startLocalDate.ToString(DATE_FORMAT);
            string endLocalDateString = endLocalDate.ToString(DATE_FORMAT);
            // Filters by project id rather than user id and returns a
            // WorkIntervalSummaryInProjectDTO. Otherwise it is built like the two user summaries
            // above.
            string data = await GetAsync("GetWorkIntervalSummaryInProject" + "?projectId=" + projectId
                + "&startLocalDateInString=" + startLocalDateString + "&endLocalDateInString=" + endLocalDateString);
            if (string.IsNullOrEmpty(data))
            {
                return null;
            }
            var result = JsonConvert.DeserializeObject<WorkIntervalSummaryInProjectDTO>(data);
            return result;
        }


        public async Task StartWorkingInProjectAsync(StartWorkingInProjectDTO dto)
        {
            string postBody = JsonConvert.SerializeObject(dto);
            await PostAsync("StartWorkingInProject", postBody);
        }

        public async Task StartWorkingInProjectForSupplantedUserAsync(StartWorkingInProjectForSupplantedUserDTO dto)
        {
            string postBody = JsonConvert.SerializeObject(dto);
            // Uses its own DTO type and route for the supplanted-user case, and the serialized DTO
            // is the whole body.
            await PostAsync("StartWorkingInProjectForSupplantedUser", postBody);
        }

        public async Task UpdateAsync(MyProjectDTO myProjectDTO)
        {
            string postBody = JsonConvert.SerializeObject(myProjectDTO);
            // This is the only PUT in this class; the whole DTO is serialized, so every property
            // it carries is sent.
            await PutAsync("", postBody);
        }

        public async Task UnAssignDefaultProjectAsync()
        {            
            // The route string is spelled UnassignDefaultProject, which differs in case from the
            // method name; the server sees only the string.
            await PostAsync("UnassignDefaultProject", "");
        }

        public async Task UnassignDefaultProjectForSupplantedUserAsync(long supplantedUserId)
        {
            await PostAsync("UnassignDefaultProjectForSupplantedUser" + "?supplantedUserId=" + supplantedUserId, "");
        }

        public async Task<GetUserDefaultProjectDTO> GetUserDefaultProjectAsync()
        {         
            string data = await GetAsync("GetUserDefaultProject");
            if (string.IsNullOrEmpty(data))
            {
                return null;
            }
            var result = JsonConvert.DeserializeObject<GetUserDefaultProjectDTO>(data);
            return result;
        }

        public async Task<GetUserDefaultProjectDTO> GetUserDefaultProjectForSupplantedUserAsync(long supplantedUserId)
        {         
            string data = await GetAsync("GetUserDefaultProjectForSupplantedUser" + "?supplantedUserId=" + supplantedUserId);
            if (string.IsNullOrEmpty(data))
            {
                return null;
            }
            var result = JsonConvert.DeserializeObject<GetUserDefaultProjectDTO>(data);
            return result;
        }

        public async Task<List<GetByMyCustomerDTO>> GetByMyCustomerAsync(long myCustomerId)
        {
            string data = await GetAsync("GetByMyCustomer" + "?myCustomerId=" + myCustomerId);
            if (string.IsNullOrEmpty(data))
            {
                return null;
            }
            var result = JsonConvert.DeserializeObject<List<GetByMyCustomerDTO>>(data);
            return result;
        }

        public async Task DeleteAsync(long myProjectId)
        {
            // The string argument makes this call bind to the inherited DeleteAsync overload that
            // takes a path, not back to this method, which takes a long.
            await DeleteAsync("Delete" + "?myProjectId=" + myProjectId);
        }

        public async Task<WorkIntervalsDTO> GetWorkIntervalsByWorkdayIdAsync(long workdayId)
        {
            string data = await GetAsync("GetWorkIntervalsByWorkdayId" + "?workdayId=" + workdayId);
            if (string.IsNullOrEmpty(data))
            {
                return null;
            }
            var result = JsonConvert.DeserializeObject<WorkIntervalsDTO>(data);
            return result;
        }

        public async Task<WorkIntervalsDTO> GetPendingRequestOrWorkintervalByWorkdayIdAsync(long workdayId)
        {
            // Returns the same WorkIntervalsDTO type as GetWorkIntervalsByWorkdayIdAsync, so both
            // reads share one shape.
            string data = await GetAsync("GetPendingRequestOrWorkintervalByWorkdayId" + "?workdayId=" + workdayId);
            if (string.IsNullOrEmpty(data))
            {
                return null;
            }
            var result = JsonConvert.DeserializeObject<WorkIntervalsDTO>(data);
            return result;
        }

        public async Task<List<PendingRequestDTO>> GetPendingWorkIntervalsByPendingRequestIdAsync(long workdayPendingRequestId)
        {
            // Keyed by a pending-request id rather than a workday id, and deserialized as a list
            // of PendingRequestDTO.
            string data = await GetAsync("GetPendingWorkIntervalsByPendingRequestId" + "?workdayPendingRequestId=" + workdayPendingRequestId);
            if (string.IsNullOrEmpty(data))
            {
                return null;
            }
            var result = JsonConvert.DeserializeObject<List<PendingRequestDTO>>(data);
            return result;
        }

        public async Task InsertUpdateCompleteWithWorkdayAsync(WorkIntervalsDTO workIntervalsDTO)
        {
            string postBody = JsonConvert.SerializeObject(workIntervalsDTO);
            // Posts a whole WorkIntervalsDTO. This is the same type the two workday reads return,
            // so a read result can be posted back after editing.
            await PostAsync("InsertUpdateCompleteWithWorkday", postBody);
        }

        public async Task DeleteIntervalsByWorkdayIdAsync(long workdayId)
        {
            // Also binds to the inherited path-based DeleteAsync; the workday id is the only
            // input.
            await DeleteAsync("DeleteIntervalsByWorkdayId" + "?workdayId=" + workdayId);
        }
    }
}
