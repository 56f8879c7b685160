/*
 * Talks to the in-app notification endpoints: registering and assigning push tokens, counting and
 * listing unread notifications for the user or for a token, and marking one as read. Its one piece
 * of state is the URL-encoded email set by SetUserEmail. The two list methods substitute that
 * email into each notification Url in place of the %USER_EMAIL% placeholder. SetUserEmail must
 * therefore be called before GetUnreadAsync or GetUnreadByTokenAsync for the placeholder to be
 * filled; otherwise the placeholder is removed. Counts are parsed from the raw response text, and
 * lists are deserialized with Json.NET.
 */
using RalleLia.Exceptions;
using RalleLia.Interfaces;
using RalleLia.Models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace RalleLia.Services
{
    public class InAppNotificationsDataStore : BaseDataStore, IInAppNotifications
    {
        /// <summary>
        /// This is the placeholder searched for inside notification URLs, and every occurrence of
        /// it is replaced.
        /// </summary>
        const string TAG_EMAIL = "%USER_EMAIL%";
        /// <summary>
        /// Holds the email already URL-encoded, so it can be placed straight into a URL. It stays
        /// null until SetUserEmail runs.
        /// </summary>
        string _userEmail;

        public InAppNotificationsDataStore(IHttpClientFactory httpClientFactory = null)
        {
            BaseURL = Startup.URL_API + "InAppNotifications/";

            client = httpClientFactory == null ? new HttpClient() : httpClientFactory.CreateClient("ChronosApi");
            if (httpClientFactory == null || client.BaseAddress == null)
            {
                client.BaseAddress = new Uri(BaseURL ?? "");
            }
        }

        public void SetUserEmail(string email)
        {
            try
            {
                // WebUtility.UrlEncode turns '@' into '%40' and spaces into '+', so the stored
                // value has no raw '@' or spaces.
                var urlEmail = WebUtility.UrlEncode(email);
                _userEmail = urlEmail;
            }
            catch (RentariaException ex)
            {
                throw ex;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        public async Task AssignUserToNotificationTokenAsync(string token)
        {
            try
            {

                // The token is placed in the query string, and the PUT body is an empty string.
                await PutAsync($"AssignUserToNotificationToken?token={token}", "", true);
            }
            catch (RentariaException ex)
            {
                throw ex;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        public async Task<int> GetNumberUnreadAsync()
        {
            try
            {
                var content = await GetAsync("GetNumberUnread", true);

                // Convert.ToInt32 returns 0 for a null response. It throws FormatException for
                // empty or non-numeric text, and that exception is rethrown to the caller.
                return Convert.ToInt32(content);
            }
            catch (RentariaException ex)
            {
                throw ex;
            }
            catch (System.Exception ex)
            {

                throw ex;
            }
        }

        /// <summary>
        /// Rewrites Url on each item in place and never replaces the list itself. A null list, or
        /// an item with a null or empty Url, is left alone. With no stored email the tag is
        /// deleted, so 'x?mail=%USER_EMAIL%' becomes 'x?mail='.
        /// </summary>
        private void ReplaceEmailTag(ref List<GetUnreadDTO> list)
        {
            try
            {
                if (list != null)
                {
                    foreach (var item in list)
                    {
                        var url = item.Url;
                        if (!string.IsNullOrEmpty(url) && url.Contains(TAG_EMAIL))
                        {
                            if (!string.IsNullOrEmpty(_userEmail))
                            {
                                item.Url = url.Replace(TAG_EMAIL, _userEmail);
                            }
                            else
                            {
                                item.Url = url.Replace(TAG_EMAIL, "");
                            }
                        }
                    }
                }
            }
            catch (RentariaException ex)
            {
                throw ex;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        public async Task<List<GetUnreadDTO>> GetUnreadAsync()
        {

            try
            {
                List<GetUnreadDTO> list = null;
                var content = await GetAsync("GetUnread", true);
                // An empty response leaves the list null. ReplaceEmailTag tolerates a null list,
                // so null is returned.
                if (!string.IsNullOrEmpty(content))
                {
                    list = JsonConvert.DeserializeObject<List<GetUnreadDTO>>(content);
                }

                // The substitution runs after deserialization, so callers receive URLs with the
                // placeholder already resolved.
                ReplaceEmailTag(ref list);
                return list;
            }
            catch (RentariaException ex)
            {
                throw ex;
            }
            catch (System.Exception ex)
            {

                throw ex;
            }
        }

        public async Task<int> GetNumberUnreadByTokenAsync(string token)
        {
            try
            {
                // Parses the reply the same way as GetNumberUnreadAsync, but the count is
                // requested with the token in the query string.
                var content = await GetAsync($"GetNumberUnreadByToken?token={token}", true);

                return Convert.ToInt32(content);
            }
            catch (RentariaException ex)
            {
                throw ex;
            }
            catch (System.Exception ex)
            {

                throw ex;
            }
        }

        public async Task<List<GetUnreadDTO>> GetUnreadByTokenAsync(string token)
        {
            try
            {
                List<GetUnreadDTO> list = null;
                var content = await GetAsync($"GetUnreadByToken?token={token}", true);
                if (!string.IsNullOrEmpty(content))
                {
                    list = JsonConvert.DeserializeObject<List<GetUnreadDTO>>(content);
                }

                ReplaceEmailTag(ref list);
                return list;
            }
            catch (RentariaException ex)
            {
                throw ex;
            }
            catch (System.Exception ex)
            {

                throw ex;
            }
        }

        public async Task MarkReadAsync(long id)
        {
            try
            {

                // Marks one notification by id, using a PUT with an empty body.
                await PutAsync($"MarkRead?id={id}", "", true);
            }
            catch (RentariaException ex)
            {
                throw ex;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        public async Task RegisterNotificationToken(NotificationTokenDTO dto)
        {
            try
            {
                var content = JsonConvert.SerializeObject(dto);
                // This is the only call in this class that passes false as the last helper
                // argument; the others pass true.
                await PostAsync("RegisterNotificationToken", content, false);
            }
            catch (RentariaException ex)
            {
                throw ex;
            }
            catch (System.Exception ex)
            {

                throw ex;
            }

        }
    }
}
