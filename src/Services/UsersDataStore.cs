/*
 * Wraps the users endpoints of the remote API as typed async calls. The constructor sets BaseURL
 * and an HttpClient whose base address can point at it. Each method builds a relative path, with
 * any query string written inline, and passes it to the GetAsync, PutAsync or PostFileAsync
 * helpers of BaseDataStore. It then turns the returned text into a User, a list, an int or a bool.
 * Flag endpoints give true only when the body reads "true" in any letter case, while
 * ValidateEmailAsync treats an empty body as success. Every caught exception is rethrown, so
 * failures reach the caller.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using RalleLia.Interfaces;
using RalleLia.Models;
using Newtonsoft.Json;
using System.Net;
using RalleLia.Exceptions;
using RalleLia.Models.DTOs;
using System.Net.Http;

namespace RalleLia.Services
{
    public class UsersDataStore : BaseDataStore, IUsers
    {
        /// <summary>
        /// With no factory, a new HttpClient is created and always pointed at BaseURL. With a
        /// factory, the named client "ChronosApi" keeps its own base address if it already has one,
        /// and gets BaseURL only when it has none.
        /// </summary>
        public UsersDataStore(IHttpClientFactory httpClientFactory = null)
        {
            BaseURL = Startup.URL_API + "Users/";
            if (httpClientFactory == null)
            {
                client = new HttpClient();
            }
            else
            {
                client = httpClientFactory.CreateClient("ChronosApi");
            }
            // The null-factory test also covers the fresh HttpClient, whose BaseAddress starts out
            // null, so both branches share this one assignment.
            if (httpClientFactory == null || client.BaseAddress == null)
            {
                client.BaseAddress = new Uri($"{BaseURL}");
            }
        }

        public async Task<User> GetRequestUserAsync()
        {
            try
            {
                User user = null;
                string content = await GetAsync("GetRequestUser");
                // An empty body gives null instead of a deserialization attempt, so callers must
                // handle a null user.
                if (!String.IsNullOrEmpty(content))
                {
                    user = JsonConvert.DeserializeObject<User>(content);
                }
                return user;
            }
            catch (RentariaException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public async Task<List<User>> GetAllAsync()
        {
            try
            {
                // The body goes straight to the deserializer with no empty check, unlike
                // GetRequestUserAsync and GetByIdAsync.
                return JsonConvert.DeserializeObject<List<User>>(await GetAsync("GetAll"));
            }
            catch (RentariaException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public async Task<bool> IsEmailAlreadyRegisteredAsync(string email)
        {
            try
            {
                string encodedEmail = WebUtility.UrlEncode(email);
                string content = await GetAsync($"IsEmailAlreadyRegistered?email={encodedEmail}", false);
                // Only a body equal to "true" ignoring case gives true. "True" passes, but a
                // quoted JSON string such as "\"true\"", or any other text, gives false.
                return content.ToUpper() == "TRUE";
            }
            catch (RentariaException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public async Task<bool> RecoverPasswordAsync(string email)
        {
            try
            {
                string encodedEmail = WebUtility.UrlEncode(email);
                // The email is encoded and the false argument is passed exactly as in
                // IsEmailAlreadyRegisteredAsync. Only the endpoint name differs.
                string content = await GetAsync($"RecoverPassword?email={encodedEmail}", false);
                return content.ToUpper() == "TRUE";
            }
            catch (RentariaException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public async Task<User> GetByIdAsync(long id)
        {
            try
            {
                // The id alone forms the path, so id 42 is requested as BaseURL followed by "42".
                // An empty body gives null.
                string content = await GetAsync($"{id}");
                User user = null;
                if (!String.IsNullOrEmpty(content))
                {
                    user = JsonConvert.DeserializeObject<User>(content);
                }
                return user;
            }
            catch (RentariaException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public async Task<bool> IsEmailValidatedAsync()
        {
            try
            {
                string content = await GetAsync($"IsEmailValidated");
                return content.ToUpper() == "TRUE";
            }
            catch (RentariaException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public async Task<bool> IsEmailNotificationOnTimeRecordActivatedAsync(long targetUserId)
        {
            try
            {
                // The target user's id goes in the query string. The reply follows the same
                // case-insensitive "true" rule as the other flag reads.
                string content = await GetAsync($"IsEmailNotificationOnTimeRecordActivated?targetUserId={targetUserId}");
                return content.ToUpper() == "TRUE";
            }
            catch (RentariaException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public async Task<bool> ResendNewUserEmailAsync(string email)
        {
            try
            {
                string encodedEmail = WebUtility.UrlEncode(email);
                // Unlike the other two email calls, this one omits the false argument, so GetAsync
                // runs with its default for that parameter.
                string content = await GetAsync($"ResendNewUserEmail?email={encodedEmail}");
                return content.ToUpper() == "TRUE";
            }
            catch (RentariaException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public async Task<List<long>> GetAssignedUsersIdAsync(long managedById)
        {
            try
            {
                // The reply is read as a JSON array of numeric ids. The query key is
                // managedByUserId, not the parameter's own name.
                return JsonConvert.DeserializeObject<List<long>>(await GetAsync($"GetAssignedUsersId?managedByUserId={managedById}"));
            }
            catch (RentariaException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public async Task<bool> AssignManagedUsersAsync(long managedById, List<long> managedIds)
        {
            try
            {
                // The manager id and the list of managed ids travel together in a JSON body sent
                // by PUT, not in the query string.
                AssignManagedUsersDTO assignManagedUsersDTO = new AssignManagedUsersDTO
                {
                    ManagedByUserId = managedById,
                    ManagedUsersId = managedIds
                };
                string content = JsonConvert.SerializeObject(assignManagedUsersDTO);
                string result = await PutAsync("AssignManagedUsers", content);
                // A null or empty reply counts as failure. Any other reply follows the
                // case-insensitive "true" rule.
                if (String.IsNullOrEmpty(result))
                {
                    return false;
                }
                else
                {
                    return result.ToUpper() == "TRUE";
                }
            }
            catch (RentariaException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public async Task<bool> AddEmailNotificationOnTimeRecordAsync(long targetUserId)
        {
            try
            {
                // Add and Remove below differ only in the endpoint name. Both are GET calls that
                // carry the target user id in the query.
                string content = await GetAsync($"AddEmailNotificationOnTimeRecord?targetUserId={targetUserId}");
                return content.ToUpper() == "TRUE";
            }
            catch (RentariaException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public async Task<bool> RemoveEmailNotificationOnTimeRecordAsync(long targetUserId)
        {
            try
            {
                string content = await GetAsync($"RemoveEmailNotificationOnTimeRecord?targetUserId={targetUserId}");
                return content.ToUpper() == "TRUE";
            }
            catch (RentariaException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public async Task<bool> UploadPhotoAsync(byte[] photo, string photoName)
        {
            try
            {
                // The raw bytes and the name are handed to PostFileAsync. The endpoint is spelled
                // in lowercase as "updateimage", unlike the other paths.
                return (await PostFileAsync("updateimage", photo, photoName)).ToUpper() == "TRUE";
            }
            catch (RentariaException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public async Task<User> GetByPinAsync(string pin)
        {
            try
            {
                // The pin is URL-encoded before it is appended. An empty body gives null.
                string content = await GetAsync("GetByPin?pin=" + WebUtility.UrlEncode(pin));
                User user = null;
                if (!String.IsNullOrEmpty(content))
                {
                    user = JsonConvert.DeserializeObject<User>(content);
                }
                return user;
            }
            catch (RentariaException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public async Task<int> GetNumberEnabledAsync()
        {
            try
            {
                string result = await GetAsync("GetNumberEnabled");
                // For a string, Convert.ToInt32 returns 0 on null and parses "12" to 12. It throws
                // FormatException for text such as "twelve", which the catch below rethrows.
                return Convert.ToInt32(result);
            }
            catch (RentariaException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public async Task<bool> SetNewPasswordAsync(string token, string password)
        {
            try
            {
                // The password is URL-encoded so characters such as & or = cannot split the query;
                // "p&w" is sent as "p%26w".
                string encodedPassword = WebUtility.UrlEncode(password);
                string result = await GetAsync($"SetNewPassword?token={token}&password={encodedPassword}", false);
                return result.ToUpper() == "TRUE";
            }
            catch (RentariaException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public async Task<bool> ValidateEmailAsync(string token)
        {
            try
            {
                string result = await GetAsync($"ValidateEmail?token={token}", false);
                // Success here is an empty body, not "true". Any returned text, including "true",
                // gives false.
                return result == "";
            }
            catch (RentariaException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public async Task<GetUserStatusForTimeRecordsDTO> GetWithProjectAndAssistedDataAsync(long userId)
        {
            try
            {
                // The query key is spelled "Id" with a capital I. An empty body gives null instead
                // of a DTO.
                string content = await GetAsync($"GetWithProjectAndAssistedData?Id={userId}");
                GetUserStatusForTimeRecordsDTO assistedUser = null;
                if (!String.IsNullOrEmpty(content))
                {
                    assistedUser = JsonConvert.DeserializeObject<GetUserStatusForTimeRecordsDTO>(content);
                }
                return assistedUser;
            }
            catch (RentariaException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
