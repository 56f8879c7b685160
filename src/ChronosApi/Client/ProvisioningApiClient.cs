/*
 * Sends account and user management requests to the server's Provisioning routes. These cover
 * registering a customer, adding, updating, enabling, disabling and deleting users, converting
 * licences and changing the signed-in user's email. Most calls are GETs that pack their arguments
 * into the query string, with free-text values passed through WebUtility.UrlEncode first. Customer
 * registration and the email change send JSON bodies instead. Replies come back as strings and are
 * read as an object, a long or a case-insensitive TRUE, and pin arguments are checked before any
 * request is made.
 */
using RalleLia.Models;
using RalleLia.Models.Enums;
using RalleLia.ChronosApi.Interfaces;
using RalleLia.ChronosApi.Models;
using RalleLia.Exceptions;
using Newtonsoft.Json;
using System;
using System.Net;
using System.Threading.Tasks;

namespace RalleLia.ChronosApi.Client
{
    public class ProvisioningApiClient : BaseApiClient, IProvisioningApiClient
    {
        public ProvisioningApiClient()
        {
            BaseURL = BaseURL + "Provisioning/";
        }

        public async Task<RegisterResult> RegisterNewCustomerInProductAsync(string customerName, string userEmail, 
            string userName, string password, string timeZoneId, ELanguages language)
        {
            var postData = new RegisterInProductNewCustomerModel()
            {
                CustomerName = customerName,
                UserEmail = userEmail,
                UserName = userName,
                Password = password,
                TimeZoneId = timeZoneId,
                Language = language,

                InstallationGUID = "",
                Pin = ""
            };
            string postBody = JsonConvert.SerializeObject(postData);
            // This is the only call in this document that passes receiveWithAuthHeader: false;
            // every other call keeps the default.
            string data = await PostAsync("RegisterNewCustomerInProduct", postBody, receiveWithAuthHeader: false);
            RegisterResult result = null;
            // A null or empty reply yields null.
            if (!string.IsNullOrEmpty(data))
            {
                result = JsonConvert.DeserializeObject<RegisterResult>(data);
            }
            return result;
        }

        public async Task<long> RegisterNewUserInCustomerAsync(string userEmail, string userName, ERole role, 
            string timeZoneId, ELanguages language, bool requestLocationOnTimeRecord, string pin, bool requestPhotoOnTimeRecord, 
            string socialSecurityNumber)
        {
            // A null or empty pin skips the check. Otherwise only the length is tested, so 123456
            // passes and 12345 throws before any request is sent.
            if (!string.IsNullOrEmpty(pin))
            {
                if (pin.Length != 6)
                {
                    throw new InvalidPinCodeLengthException("Pin code must be 6-digit length");
                }
            }

            // Free-text values are encoded so that characters such as & or spaces cannot split the
            // query. The parameters are reassigned locally, leaving the caller's strings
            // unchanged.
            string userEmailEncoded = WebUtility.UrlEncode(userEmail);
            userName = WebUtility.UrlEncode(userName);
            timeZoneId = WebUtility.UrlEncode(timeZoneId);
            socialSecurityNumber = WebUtility.UrlEncode(socialSecurityNumber);
            // Enums append their member names and booleans append True or False.
            string data = await GetAsync("RegisterNewUserInCustomer" + "?userEmail=" + userEmailEncoded + "&userName=" + userName      
                + "&role=" + role
                + "&timeZoneId=" + timeZoneId
                + "&language=" + language
                + "&requestLocationOnTimeRecord=" + requestLocationOnTimeRecord
                + "&pin=" + pin
                + "&requestPhotoOnTimeRecord=" + requestPhotoOnTimeRecord
                + "&socialSecurityNumber=" + socialSecurityNumber);
            // The reply is read as a 64-bit integer using the current culture. The string "42"
            // gives 42, a null string gives 0, and non-numeric text throws FormatException.
            long result = Convert.ToInt64(data);
            return result;
        }

        public async Task<bool> UpdateUserAsync(long userId, ERole role, string userName, string userEmail, string timeZoneId, ELanguages language, 
            bool requestLocationOnTimeRecord, string pin, bool requestPhotoOnTimeRecord, string socialSecurityNumber)
        {
            // Same pin rule as RegisterNewUserInCustomerAsync, applied before any encoding or
            // request.
            if (!string.IsNullOrEmpty(pin)) {
                if (pin.Length != 6)
                {
                    throw new InvalidPinCodeLengthException("Pin code must be 6-digit length");
                }
            }
            string userEmailEncoded = WebUtility.UrlEncode(userEmail);
            userName = WebUtility.UrlEncode(userName);
            timeZoneId = WebUtility.UrlEncode(timeZoneId);
            socialSecurityNumber = WebUtility.UrlEncode(socialSecurityNumber);
            string data = await GetAsync("UpdateUser" + "?userId=" + userId + "&role=" + role + "&userName=" + userName + "&userEmail=" + userEmailEncoded
                + "&timeZoneId=" + timeZoneId
                + "&language=" + language
                + "&requestLocationOnTimeRecord=" + requestLocationOnTimeRecord
                + "&pin=" + pin
                + "&requestPhotoOnTimeRecord=" + requestPhotoOnTimeRecord
                + "&socialSecurityNumber=" + socialSecurityNumber);
            // The result is true only when the reply matches TRUE case-insensitively.
            bool result = data.ToUpper() == "TRUE";
            return result;
        }

        public async Task<bool> DeleteUserAsync(long userId)
        {
            string data = await GetAsync("DeleteUser" + "?userId=" + userId);
            bool result = data.ToUpper() == "TRUE";
            return result;
        }

        public async Task<bool> ConvertPremiumLicencesToFreeLicencesAsync(string reason)
        {
            // The reason is free text, so it is encoded before going into the query.
            string reasonEncoded = WebUtility.UrlEncode(reason);
            string data = await GetAsync("ConvertPremiumLicencesToFreeLicences" + "?reason=" + reasonEncoded);
            bool result = data.ToUpper() == "TRUE";
            return result;
        }

        public async Task GenerateUserCodeForChangingEmailAsync()
        {
            string url = "GenerateUserCodeForChangingEmail";
            // The reply is ignored, and nothing is returned to the caller.
            await GetAsync(url);
        }

        public async Task UpdateEmailAsync(string code, string newEmail)
        {
            var data = new UpdateEmailDTO()
            {
                Code = code,
                NewEmail = newEmail
            };
            // The code and the new address travel in a JSON body sent with PUT, not in the query.
            string postBody = JsonConvert.SerializeObject(data);
            string url = "UpdateEmail";            
            await PutAsync(url, postBody);
        }

        public async Task EnableUserAsync(long userId)
        {
            // Like DisableUserAsync, this is a GET whose reply is not read.
            await GetAsync("EnableUser" + "?userId=" + userId);
        }

        public async Task DisableUserAsync(long userId)
        {
            await GetAsync("DisableUser" + "?userId=" + userId);
        }
    }
}
