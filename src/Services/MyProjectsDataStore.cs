/*
 * Wraps the project and work-interval endpoints of the web API in typed async calls that the app
 * uses through IMyProjects. The constructor prepares the HTTP client and its base address. Each
 * method then builds a relative route, with any ids or dates in the query string, and passes it to
 * the inherited GetAsync, PostAsync, PutAsync or DeleteAsync. Writes send a DTO serialized with
 * Newtonsoft as the body, and reads turn the returned JSON text into a DTO. An empty or null reply
 * body becomes a null result rather than an error, and any exception from the base calls or from
 * deserialization is caught and thrown again to the caller.
 */
using RalleLia.Exceptions;
using RalleLia.Interfaces;
using RalleLia.Models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net.Http;
using System.Threading.Tasks;

namespace RalleLia.Services
{
    /// <summary>
    /// This class manage the comunication with the backend system (web API)
    /// </summary>
    public class MyProjectsDataStore : BaseDataStore, IMyProjects
    {

        /// <summary>
        /// Layout for dates sent to the server: a four-digit year, then two-digit month, day,
        /// 24-hour hour, minute and second with no separators, 14 characters in all. It holds only
        /// digits, so it can go into a query string without encoding. Both summary queries format
        /// with it under the invariant culture, so the device culture cannot change the digits or
        /// the calendar.
        /// </summary>
        const string DATE_FORMAT = "yyyyMMddHHmmss";

        /// <summary>
        /// constructor
        /// </summary>
        public MyProjectsDataStore(IHttpClientFactory httpClientFactory = null)
        {
            // The trailing slash matters when relative routes are resolved against this address:
            // with a base ending in MyProjects/, GetById?myProjectId=5 lands under MyProjects/.
            // Without the slash, the last segment would be replaced instead.
            BaseURL = Startup.URL_API + "MyProjects/";
            // Without a factory, a fresh HttpClient is created for this store. With a factory, the
            // client is created under a fixed name, so any settings registered for that name carry
            // over.
            client = httpClientFactory == null ? new HttpClient() : httpClientFactory.CreateClient("ChronosApi");

            // A factory client that already has a base address keeps it, and BaseURL is then not
            // written to the client. A newly created client has no base address and always gets
            // BaseURL.
            if (httpClientFactory == null || client.BaseAddress == null)
            {
                client.BaseAddress = new Uri(BaseURL);
            }
        }

        public async Task<GetUserDefaultProjectDTO> GetUserDefaultProjectAsync()
        {
            try
            {
                // The route carries no user id, so this asks only for the default project of the
                // caller the base helper sends the request as.
                string res = await GetAsync("GetUserDefaultProject", true);

                if (string.IsNullOrEmpty(res)) return null; //No default project

                // The JSON must fit GetUserDefaultProjectDTO's shape. A malformed body makes
                // DeserializeObject throw, and that exception reaches the caller through the catch
                // blocks.
                var retObj = JsonConvert.DeserializeObject<GetUserDefaultProjectDTO>(res);
                return retObj;
            }
            catch (RentariaException ex) { throw ex; }
            catch (Exception ex) { throw ex; }
        }


        public async Task<GetUserDefaultProjectDTO> GetUserDefaultProjectForSupplantedUserAsync(long supplantedUserId)
        {
            try
            {
                // This is the same lookup as GetUserDefaultProjectAsync but for another user,
                // whose id is appended to the query. For example, an id of 42 gives
                // GetUserDefaultProjectForSupplantedUser?supplantedUserId=42.
                string res = await GetAsync("GetUserDefaultProjectForSupplantedUser?supplantedUserId=" + supplantedUserId, true);

                if (string.IsNullOrEmpty(res)) return null; //No default project

                var retObj = JsonConvert.DeserializeObject<GetUserDefaultProjectDTO>(res);
                return retObj;
            }
            catch (RentariaException ex) { throw ex; }
            catch (Exception ex) { throw ex; }
        }

        public async Task<MyProjectDTO> GetByIdAsync(long myProjectId)
        {

            try
            {
                string res = await GetAsync("GetById?myProjectId=" + myProjectId, true);

                if (string.IsNullOrEmpty(res)) return null; //Error

                var retObj = JsonConvert.DeserializeObject<MyProjectDTO>(res);

                
                return retObj;
            }
            catch (RentariaException ex) { throw ex; }
            catch (Exception ex) { throw ex; }
        }

        public async Task<List<GetByMyCustomerDTO>> GetByMyCustomerAsync(long myCustomerId)
        {
            try
            {
                string res = await GetAsync("GetByMyCustomer?myCustomerId=" + myCustomerId, true);

                // An empty body gives null, not an empty list, so callers must check for null
                // before iterating. The pending-request list below behaves the same way.
                if (string.IsNullOrEmpty(res)) return null;

                var retObj = JsonConvert.DeserializeObject<List<GetByMyCustomerDTO>>(res);
                return retObj;
            }
            catch (RentariaException ex) { throw ex; }
            catch (Exception ex) { throw ex; }
        }

        public async Task<GetWorkIntervalSummaryInAnyProjectByUserDTO> GetWorkIntervalInAnyProjectSummaryAsync(long userId, DateTime startLocalDate, DateTime endLocalDate)
        {
            try
            {
                // Both bounds are sent as 14-digit DATE_FORMAT strings. They are the local times
                // exactly as passed in, with no conversion to UTC here.
                string startDateInString = startLocalDate.ToString(DATE_FORMAT, CultureInfo.InvariantCulture);
                string endDateInString = endLocalDate.ToString(DATE_FORMAT, CultureInfo.InvariantCulture);

                // The query names startLocalDateInString and endLocalDateInString must match the
                // server's parameter names exactly. The start-date-between variant below sends the
                // same two values under different names.
                string res = await GetAsync("GetWorkIntervalSummaryInAnyProjectByUser?userId=" + userId + "&startLocalDateInString=" + startDateInString + "&endLocalDateInString=" + endDateInString, true);

                if (string.IsNullOrEmpty(res)) return null; //Error

                var retObj = JsonConvert.DeserializeObject<GetWorkIntervalSummaryInAnyProjectByUserDTO>(res);
                return retObj;
            }
            catch (RentariaException ex) { throw ex; }
            catch (Exception ex) { throw ex; }
        }

        /// <summary>
        /// Get the timerecord summary in all of the user projects by start date between 2 dates
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="startLocalDate"></param>
        /// <param name="endLocalDate"></param>
        /// <returns></returns>
        public async Task<GetWorkIntervalSummaryInAnyProjectByUserDTO> GetWorkIntervalInAnyProjectSummaryStartDateBetweenAsync(long userId, DateTime startLocalDate, DateTime endLocalDate)
        {
            try
            {
                string startDateInString = startLocalDate.ToString(DATE_FORMAT, CultureInfo.InvariantCulture);
                string endDateInString = endLocalDate.ToString(DATE_FORMAT, CultureInfo.InvariantCulture);

                // This takes the same inputs and returns the same DTO type as
                // GetWorkIntervalInAnyProjectSummaryAsync. Only the route and the names
                // fromStartLocalDateInString and toStartLocalDateInString differ.
                string res = await GetAsync("GetWorkIntervalSummaryInAnyProjectByUserStartDateBetween?userId=" + userId + "&fromStartLocalDateInString=" + startDateInString + "&toStartLocalDateInString=" + endDateInString, true);

                if (string.IsNullOrEmpty(res)) return null; //Error

                var retObj = JsonConvert.DeserializeObject<GetWorkIntervalSummaryInAnyProjectByUserDTO>(res);
                return retObj;
            }
            catch (RentariaException ex) { throw ex; }
            catch (Exception ex) { throw ex; }
        }


        /// <summary>
        /// Get workinterval pending request or workintervals by workday id 
        /// </summary>
        /// <param name="workdayId"></param>
        /// <returns></returns>
        public async Task<WorkIntervalsDTO> GetPendingRequestOrWorkintervalByWorkdayIdAsync(long workdayId)
        {
            try
            {
                // The result is deserialized into the same WorkIntervalsDTO type that
                // GetWorkIntervalsByWorkdayIdAsync returns.
                string res = await GetAsync("GetPendingRequestOrWorkintervalByWorkdayId?workdayId=" + workdayId, true);

                if (string.IsNullOrEmpty(res)) return null; //Error

                var retObj = JsonConvert.DeserializeObject<WorkIntervalsDTO>(res);
                return retObj;
            }
            catch (RentariaException ex) { throw ex; }
            catch (Exception ex) { throw ex; }
        }

        /// <summary>
        /// Get pending request workintervals by request Id
        /// </summary>
        /// <param name="workdayPendingRequestId"></param>
        /// <returns></returns>
        public async Task<List<PendingRequestDTO>> GetPendingWorkIntervalsByPendingRequestIdAsync(long workdayPendingRequestId)
        {
            try
            {
                string res = await GetAsync("GetPendingWorkIntervalsByPendingRequestId?workdayPendingRequestId=" + workdayPendingRequestId, true);

                if (string.IsNullOrEmpty(res)) return null; //Error

                var retObj = JsonConvert.DeserializeObject<List<PendingRequestDTO>>(res);
                return retObj;
            }
            catch (RentariaException ex) { throw ex; }
            catch (Exception ex) { throw ex; }
        }


        public async Task StartWorkingInProjectAsync(StartWorkingInProjectDTO dto)
        {
            try
            {
                // The whole DTO is serialized with Newtonsoft defaults and posted as the body.
                // Nothing is returned, so success shows only as the absence of an exception.
                string json = JsonConvert.SerializeObject(dto);
                await PostAsync("StartWorkingInProject", json, true);
            }
            catch (RentariaException ex) { throw ex; }
            catch (Exception ex) { throw ex; }
        }

        public async Task StartWorkingInProjectForSupplantedUserAsync(StartWorkingInProjectForSupplantedUserDTO dto)
        {
            try
            {
                string json = JsonConvert.SerializeObject(dto);
                await PostAsync("StartWorkingInProjectForSupplantedUser", json, true);
            }
            catch (RentariaException ex) { throw ex; }
            catch (Exception ex) { throw ex; }
        }

        public async Task UnAssignDefaultProjectAsync()
        {
            try
            {
                // The route alone names the action, so an empty string is posted as the body.
                await PostAsync("UnassignDefaultProject", "", true);
            }
            catch (RentariaException ex) { throw ex; }
            catch (Exception ex) { throw ex; }
        }

        public async Task UnassignDefaultProjectForSupplantedUserAsync(long supplantedUserId)
        {
            try
            {
                // The target user's id travels in the query string while the body stays empty.
                // EndWorkingInProjectForSupplantedUserAsync follows the same pattern.
                await PostAsync("UnassignDefaultProjectForSupplantedUser?supplantedUserId=" + supplantedUserId, "", true);
            }

            catch (RentariaException ex) { throw ex; }
            catch (Exception ex) { throw ex; }
        }

        public async Task EndWorkingInProjectAsync()
        {
            try
            {
                await PostAsync("EndWorkingInProject", "", true);
            }
            catch (RentariaException ex) { throw ex; }
            catch (Exception ex) { throw ex; }
        }

        public async Task EndWorkingInProjectForSupplantedUserAsync(long supplantedUserId)
        {
            try
            {
                await PostAsync("EndWorkingInProjectForSupplantedUser?supplantedUserId=" + supplantedUserId, "", true);
            }
            catch (RentariaException ex) { throw ex; }
            catch (Exception ex) { throw ex; }
        }

        public async Task AddAsync(AddMyProjectDTO myProject)
        {
            try
            {

                string json = JsonConvert.SerializeObject(myProject);
                // The empty route targets the base address itself, so creation posts to the
                // MyProjects/ root rather than to a named action.
                await PostAsync("", json, true);
            }
            catch (RentariaException ex) { throw ex; }
            catch (Exception ex) { throw ex; }
        }

        public async Task UpdateAsync(MyProjectDTO myProject)
        {
            try
            {
                string json = JsonConvert.SerializeObject(myProject);
                // This mirrors AddAsync with a PUT to the same empty route. It carries a full
                // MyProjectDTO, the same type GetByIdAsync returns.
                await PutAsync("", json, true);
            }
            catch (RentariaException ex) { throw ex; }
            catch (Exception ex) { throw ex; }
        }

        public async Task DeleteAsync(long myProjectId)
        {
            try
            {
                // This two-argument call resolves to the inherited DeleteAsync(string, bool), not
                // back into this method, because its argument types differ from DeleteAsync(long).
                await DeleteAsync("Delete?myProjectId=" + myProjectId, true);
            }
            catch (RentariaException ex) { throw ex; }
            catch (Exception ex) { throw ex; }
        }

        public async Task InsertUpdateCompleteWithWorkdayAsync(WorkIntervalsDTO workIntervalsDTO)
        {
            try
            {
                // The full WorkIntervalsDTO for a workday, the type
                // GetWorkIntervalsByWorkdayIdAsync returns, is posted in a single request.
                string json = JsonConvert.SerializeObject(workIntervalsDTO);
                await PostAsync("InsertUpdateCompleteWithWorkday", json, true);
            }
            catch (RentariaException ex) { throw ex; }
            catch (Exception ex) { throw ex; }
        }

        public async Task<WorkIntervalsDTO> GetWorkIntervalsByWorkdayIdAsync(long workdayId)
        {
            try
            {
                string res = await GetAsync("GetWorkIntervalsByWorkdayId?workdayId=" + workdayId, true);

                if (string.IsNullOrEmpty(res)) return null; //Error

                var retObj = JsonConvert.DeserializeObject<WorkIntervalsDTO>(res);
                return retObj;
            }
            catch (RentariaException ex) { throw ex; }
            catch (Exception ex) { throw ex; }
        }

        public async Task DeleteIntervalsByWorkdayIdAsync(long workdayId)
        {
            try
            {
                // The workday id goes in the query string of an inherited DELETE call. No body is
                // sent and no result is read.
                await DeleteAsync("DeleteIntervalsByWorkdayId?workdayId=" + workdayId, true);
            }
            catch (RentariaException ex) { throw ex; }
            catch (Exception ex) { throw ex; }
        }
    }
}
