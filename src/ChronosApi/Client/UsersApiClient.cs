/*
 * Wraps the user endpoints of the HTTP API behind typed async methods. Each method builds an
 * action path with its query string and sends it through a GET, PUT or file POST helper inherited
 * from BaseApiClient. It then converts the text reply: booleans by a case-insensitive match
 * against TRUE, counts and ids by Convert, and users and lists by Newtonsoft JSON. The only
 * per-instance field is the user id fixed at construction, which only the role lookup reads; the
 * other methods take their ids as arguments.
 */
using RalleLia.ChronosApi.Client;
using RalleLia.ChronosApi.Interfaces;
using RalleLia.ChronosApi.Models;
using RalleLia.Models;
using RalleLia.Models.Enums;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net;
using System.Threading.Tasks;

namespace RalleLia.ChronosApi.Client
{
    public class UsersApiClient : BaseApiClient, IUsersApiClient
    {
        /// <summary>
        /// Set once by the constructor and read only by GetRoleAsync, so it cannot be changed after
        /// construction.
        /// </summary>
        private long _userId;

        public UsersApiClient(long userId)
        {
            // Extends the inherited base address with the Users/ segment, and the action names
            // below, such as GetAll, are passed relative to it.
            BaseURL += "Users/";
            _userId = userId;
        }

        public async Task<ERole> GetRoleAsync()
        {
            string response = await this.GetAsync($"GetRole?userId={_userId.ToString()}");

            // Starting at Employee means any reply other than "1", including an empty one or an
            // unlisted code such as "2", ends as Employee; "1" gives Manager.
            ERole role = ERole.Employee;

            switch (response)
            {
                case "0":
                    role = ERole.Employee;
                    break;
                case "1":
                    role = ERole.Manager;
                    break;
                default:
                    break;
            }

            return role;
        }

        public async Task<bool> ChangeRoleAsync(long userId, ERole newRole)
        {
            // Sends the userId argument, not the constructor's id, and the enum is interpolated by
            // name, so ERole.Manager goes out as role=Manager rather than as a number.
            string response = await this.GetAsync($"ChangeRole?userId={userId.ToString()}&role={newRole}");

            // Uppercasing makes the test case-insensitive: "true" and "True" give true, while
            // anything else, including "1", gives false.
            return response.ToUpper() == "TRUE";
        }

        public async Task<List<User>> GetAllAsync()
        {
            string response = await this.GetAsync("GetAll");

            // Expects a JSON array, and Newtonsoft maps each element onto a User.
            List<User> users = JsonConvert.DeserializeObject<List<User>>(response);

            return users;
        }

        public async Task<long> GetCustomerIdAsync()
        {
            string response = await this.GetAsync("GetCustomerId");

            // Convert.ToInt64 turns "42" into 42 and a null string into 0, and it throws
            // FormatException on non-numeric text.
            return Convert.ToInt64(response); 
        }

        public async Task<bool> RecoverPasswordAsync(string email)
        {
            // Encoding stops characters such as '+' and '&' from breaking the query; "a+b&c" is
            // sent as a%2Bb%26c.
            string encodedEmail = WebUtility.UrlEncode(email);

            string response = await this.GetAsync("RecoverPassword?email="+ encodedEmail);

            return response.ToUpper() == "TRUE";
        }

        /// <summary>
        /// Returns a User given an Id. If checkToken is false, then the request will be done with anonymous credentials if there are no credentials set up
        /// </summary>
        public async Task<User> GetByIdAsync(long id, bool checkToken)
        {
            string response = "";
            if(checkToken)
            {
                // The id alone is the path, so id 7 is sent as the action name 7 under the Users/
                // segment.
                response = await this.GetAsync($"{id}");
            }
            else
            {
                response = await this.GetWithNoTokenCheckAsync($"{id}");
            }

            User user = null;
            // A null or empty reply gives null instead of reaching the deserializer, so callers
            // must check for null.
            if (!String.IsNullOrEmpty(response))
            {
                user = JsonConvert.DeserializeObject<User>(response);
            }

            return user;
        }

        public async Task<User> GetRequestUserAsync(ENoInternetConnectionResponse noInternetConnectionResponse)
        {
            // The caller's no-connection setting is forwarded unchanged to the helper that skips
            // the token check, along with the helper's two numeric arguments.
            string response = await this.GetWithNoTokenCheckAsync($"GetRequestUser", noInternetConnectionResponse, 10, 5);

            User user = null;
            if (!String.IsNullOrEmpty(response))
            {
                user = JsonConvert.DeserializeObject<User>(response);
            }

            return user;
        }

        public async Task<User> GetByPinAsync(string pin)
        {
            // The pin is appended as given, while the email methods in this class URL-encode their
            // argument first.
            string response = await this.GetAsync("GetByPin?pin=" + pin);

            User user = null;
            if (!String.IsNullOrEmpty(response))
            {
                user = JsonConvert.DeserializeObject<User>(response);
            }

            return user;
        }

        public async Task<bool> IsEmailValidated()
        {
            string response = await this.GetAsync("IsEmailValidated");

            return response.ToUpper() == "TRUE";
        }

        public async Task<bool> UploadPhotoAsync(byte[] photo, string photoName)
        {
            // Posts the raw bytes and the file name through the file upload helper, and success is
            // again a case-insensitive TRUE reply.
            string response = await this.PostFileAsync("updateimage", photo, photoName);

            return response.ToUpper() == "TRUE";
        }

        public async Task<bool> ResendNewUserEmailAsync(string email)
        {
            string encodedEmail = WebUtility.UrlEncode(email);

            string response = await this.GetAsync("ResendNewUserEmail?email=" + encodedEmail);

            return response.ToUpper() == "TRUE";
        }

        public async Task<bool> AddEmailNotificationOnTimeRecordAsync(long targetUserId)
        {
            // targetUserId goes in the query, and the add, remove and status calls for this
            // notification differ only in the action name.
            string response = await this.GetAsync($"AddEmailNotificationOnTimeRecord?targetUserId={targetUserId}");

            return response.ToUpper() == "TRUE";
        }

        public async Task<bool> RemoveEmailNotificationOnTimeRecordAsync(long targetUserId)
        {
            string response = await this.GetAsync($"RemoveEmailNotificationOnTimeRecord?targetUserId={targetUserId}");

            return response.ToUpper() == "TRUE";
        }

        public async Task<bool> IsEmailNotificationOnTimeRecordActivatedAsync(long targetUserId)
        {
            string response = await this.GetAsync($"IsEmailNotificationOnTimeRecordActivated?targetUserId={targetUserId}");

            return response.ToUpper() == "TRUE";
        }

        public async Task<int> GetNumberAsync()
        {
            string response = await this.GetAsync("GetNumber");

            // Convert.ToInt32 gives 0 for a null string and throws OverflowException for values
            // outside the int range, such as "3000000000".
            return Convert.ToInt32(response);
        }

        public async Task<int> GetNumberEnabledAsync()
        {
            string response = await this.GetAsync("GetNumberEnabled");

            return Convert.ToInt32(response);
        }

        public async Task<bool> AssignManagedUsers(long managedById, List<long> managedIds)
        {
            // Bundles the manager id and the ids to assign into one JSON body that is sent by PUT.
            var data = new AssignManagedUsersDTO()
            {
                ManagedByUserId = managedById,
                ManagedUsersId = managedIds
            };

            string serializedObject = JsonConvert.SerializeObject(data);

            string response = await this.PutAsync("AssignManagedUsers", serializedObject);

            // The null-or-empty check comes first, so a missing reply yields false rather than
            // reaching ToUpper.
            return String.IsNullOrEmpty(response) == false && response.ToUpper() == "TRUE";
        }

        public async Task<List<long>> GetAssignedUsersId(long managedById)
        {
            string response = await this.GetAsync($"GetAssignedUsersId?managedByUserId={managedById}");

            // Expects a JSON array of numbers, so "[3,5]" becomes a list holding 3 and 5.
            return JsonConvert.DeserializeObject<List<long>>(response);
        }

        public async Task<List<UserIdName>> GetAssignedUsersIdName(long managedById)
        {
            string response = await this.GetAsync($"GetAssignedUsersIdName?managedByUserId={managedById}");

            return JsonConvert.DeserializeObject<List<UserIdName>>(response);
        }

        public async Task<bool> IsEmailAlreadyRegistered(string email)
        {
            string encodedEmail = WebUtility.UrlEncode(email);

            string response = await this.GetAsync("IsEmailAlreadyRegistered?email=" + encodedEmail);

            return response.ToUpper() == "TRUE";
        }

        public async Task<bool> EnableTimeRecordAssistanceAsync(long userId)
        {
            // A PUT with an empty body, so the user id travels only in the query string.
            string response = await this.PutAsync($"EnableTimeRecordAssistance?userId={userId}", "");

            return String.IsNullOrEmpty(response) == false && response.ToUpper() == "TRUE";
        }

        public async Task<bool> DisableTimeRecordAssistanceAsync(long userId)
        {
            string response = await this.PutAsync($"DisableTimeRecordAssistance?userId={userId}", "");

            return String.IsNullOrEmpty(response) == false && response.ToUpper() == "TRUE";
        }
    }
}
