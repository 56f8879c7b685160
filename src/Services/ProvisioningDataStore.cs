/*
 * Handles account provisioning against the web API. It registers a new customer with its first
 * user; adds, updates, enables, disables and deletes users; changes the signed-in user's email;
 * and converts premium licences to free ones. The constructor sets up the client and base address.
 * Each method either sends a serialized model in the body or packs its arguments into a GET query
 * string, then reads the reply as JSON, as a number or as the text TRUE. User creation and user
 * update check the PIN length before any request is made.
 */
using RalleLia.Exceptions;
using RalleLia.Interfaces;
using RalleLia.Models;
using RalleLia.Models.Enums;
using Newtonsoft.Json;
using System;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace RalleLia.Services
{
    /// <summary>
    /// This class manage the comunication with the backend system (web API)
    /// </summary>
    public class ProvisioningDataStore : BaseDataStore, IProvisioning
    {
        /// <summary>
        /// constructor
        /// </summary>
        public ProvisioningDataStore(IHttpClientFactory httpClientFactory = null)
        {
            // Routes resolve under Provisioning/ unless a factory client already brings its own
            // base address.
            BaseURL = Startup.URL_API + "Provisioning/";
            client = httpClientFactory == null ? new HttpClient() : httpClientFactory.CreateClient("ChronosApi");

            if (httpClientFactory == null || client.BaseAddress == null)
            {
                client.BaseAddress = new Uri(BaseURL);
            }
        }

        public async Task<RegisterResult> RegisterNewCustomerInProductAsync(string customerName, string userEmail, string userName, string password, string timeZoneId, ELanguages language)
        {
            try
            {
                // InstallationGUID and Pin are fixed here rather than taken from the caller.
                // InstallationGUID always gets the same constant text and Pin the empty string.
                RegisterInProductNewCustomerModel model = new RegisterInProductNewCustomerModel
                {
                    CustomerName = customerName,
                    UserEmail = userEmail,
                    UserName = userName,
                    Password = password,
                    TimeZoneId = timeZoneId,
                    Language = language,
                    InstallationGUID = "Not used from phone",
                    Pin = ""
                };

                string json = JsonConvert.SerializeObject(model);

                // This is the only call in this store that passes false as the last argument to
                // the base helper; every other call passes true.
                string res = await PostAsync("RegisterNewCustomerInProduct", json, false);
                RegisterResult ret = null;

                if (!string.IsNullOrEmpty(res))
                {
                    ret = JsonConvert.DeserializeObject<RegisterResult>(res);
                }

                return ret;
            }
            catch (RentariaException ex) { throw ex; }
            catch (Exception ex) { throw ex; }
        }

        public async Task EnableUserAsync(long userId)
        {
            try
            {
                // Enable and disable are sent as GETs with the id in the query. Their bodies are
                // ignored, so success shows only as the absence of an exception.
                await GetAsync("EnableUser?userId=" + userId, true);
            }
            catch (RentariaException ex) { throw ex; }
            catch (Exception ex) { throw ex; }
        }

        public async Task DisableUserAsync(long userId)
        {
            try
            {
                await GetAsync("DisableUser?userId=" + userId, true);
            }
            catch (RentariaException ex) { throw ex; }
            catch (Exception ex) { throw ex; }
        }

        public async Task<bool> DeleteUserAsync(long userId)
        {
            try
            {
                string ret = await GetAsync("DeleteUser?userId=" + userId, true);
                // Only a body equal to TRUE, in any letter case, returns true; any other text
                // returns false.
                return ret.ToUpper() == "TRUE";
            }
            catch (RentariaException ex) { throw ex; }
            catch (Exception ex) { throw ex; }
        }

        public async Task<long> RegisterNewUserInCustomerAsync(string userEmail, string userName, ERole role, string timeZoneId, ELanguages language, bool requestLocationOnTimeRecord, string pin, bool requestPhotoOnTimeRecord, string socialSecurityNumber)
        {
            try
            {
                // A null or empty PIN skips this check. Any other PIN must be exactly 6
                // characters, so 12345 throws before a request is sent. Only the character count
                // is tested here.
                if (!string.IsNullOrEmpty(pin) && pin.Length != 6)
                {
                    throw new InvalidPinCodeLengthException("Pin code must be 6-digit length");
                }

                // Free-text values are URL-encoded so that characters such as &, + or a space
                // cannot split or alter the query; for example, first last becomes first+last.
                // Role and language are inserted by enum name and the two flags as True or False,
                // all unencoded.
                string str = WebUtility.UrlEncode(userEmail);
                string name = WebUtility.UrlEncode(userName);
                string res = await GetAsync("RegisterNewUserInCustomer?userEmail=" + str + "&userName=" + name + "&role=" + role + "&timeZoneId=" + WebUtility.UrlEncode(timeZoneId) + "&language=" + language + "&requestLocationOnTimeRecord=" + requestLocationOnTimeRecord + "&pin=" + WebUtility.UrlEncode(pin) + "&requestPhotoOnTimeRecord=" + requestPhotoOnTimeRecord + "&socialSecurityNumber=" + WebUtility.UrlEncode(socialSecurityNumber), true);
                // The body is read as a 64-bit integer and returned. An empty or non-numeric body
                // makes Convert.ToInt64 throw FormatException.
                return Convert.ToInt64(res);
            }
            catch (RentariaException ex) { throw ex; }
            catch (Exception ex) { throw ex; }
        }

        public async Task<bool> UpdateUserAsync(long userId, ERole role, string userName, string userEmail, string timeZoneId, ELanguages language, bool requestLocationOnTimeRecord, string pin, bool requestPhotoOnTimeRecord, string socialSecurityNumber)
        {
            try
            {
                // The PIN rule is the same as in RegisterNewUserInCustomerAsync: empty passes, and
                // otherwise exactly 6 characters are required.
                if (!string.IsNullOrEmpty(pin) && pin.Length != 6)
                {
                    throw new InvalidPinCodeLengthException("Pin code must be 6-digit length");
                }

                string str = WebUtility.UrlEncode(userEmail);
                string name = WebUtility.UrlEncode(userName);

                string res = await GetAsync("UpdateUser?userId=" + userId + "&role=" + role + "&userName=" + name + "&userEmail=" + str + "&timeZoneId=" + WebUtility.UrlEncode(timeZoneId) + "&language=" + language + "&requestLocationOnTimeRecord=" + requestLocationOnTimeRecord + "&pin=" + WebUtility.UrlEncode(pin) + "&requestPhotoOnTimeRecord=" + requestPhotoOnTimeRecord + "&socialSecurityNumber=" + WebUtility.UrlEncode(socialSecurityNumber), true);
                // TRUE in any letter case returns true; any other reply text returns false.
                return res.ToUpper() == "TRUE";
            }
            catch (RentariaException ex) { throw ex; }
            catch (Exception ex) { throw ex; }
        }

        public async Task UpdateEmailAsync(string code, string newEmail)
        {
            try
            {
                UpdateEmailDTO dto = new UpdateEmailDTO
                {
                    Code = code,
                    NewEmail = newEmail
                };

                string json = JsonConvert.SerializeObject(dto);
                string url = "UpdateEmail";
                // The code and the new address travel in the PUT body rather than the query, so
                // neither needs URL encoding.
                await PutAsync(url, json, true);
            }
            catch (RentariaException ex) { throw ex; }
            catch (Exception ex) { throw ex; }
        }

        public async Task GenerateUserCodeForChangingEmailAsync()
        {
            try
            {
                // Nothing is returned, and this code does not read any generated value.
                await GetAsync("GenerateUserCodeForChangingEmail", true);
            }
            catch (RentariaException ex) { throw ex; }
            catch (Exception ex) { throw ex; }
        }

        public async Task<bool> ConvertPremiumLicencesToFreeLicencesAsync(string reason)
        {
            try
            {
                // The reason is free text, so it is URL-encoded before it joins the query string.
                string str = WebUtility.UrlEncode(reason);
                string res = await GetAsync("ConvertPremiumLicencesToFreeLicences?reason=" + str, true);
                return res.ToUpper() == "TRUE";
            }
            catch (RentariaException ex) { throw ex; }
            catch (Exception ex) { throw ex; }
        }
    }
}
