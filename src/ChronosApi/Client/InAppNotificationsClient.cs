using RalleLia.ChronosApi.Interfaces;
using RalleLia.ChronosApi.Models;
using RalleLia.Models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net;
using System.Threading.Tasks;

namespace RalleLia.ChronosApi.Client
{
    public class InAppNotificationsClient : BaseApiClient, IInAppNotificationsClient
    {
        private const string TAG_EMAIL = "%USER_EMAIL%";
        private string _userEmail;

        public InAppNotificationsClient() : base()
        {
            this.BaseURL += "InAppNotifications/";
        }

        /// <summary>
        /// Saves the user email to be able to substitute it when 
        /// processing the urls
        /// </summary>
        /// <param name="email"></param>
        public void SetUserEmail(string email)
        {
            string encodedMail = WebUtility.UrlEncode(email);
            _userEmail = encodedMail;
        }

        /// <summary>
        /// Mark the notifications queue with the given token as associated to the user that is logged in
        /// </summary>
        /// <param name="token"></param>
        /// <returns></returns>
        public async Task AssignUserToNotificationTokenAsync(string token)
        {
            await PutAsync($"AssignUserToNotificationToken?token={token}", "");
        }

        /// <summary>
        /// Get the number of the unread notifications for the user logged in
        /// </summary>
        /// <returns></returns>
        public async Task<int> GetNumberUnreadAsync()
        {
            var response = await GetAsync($"GetNumberUnread");
            return Convert.ToInt32(response);
        }

        /// <summary>
        /// Modifies the link to replace the tag for the email if needed
        /// </summary>
        /// <param name="list"></param>
        private void ReplaceEmailTag(ref List<GetUnreadDTO> list)
        {
            if (list != null)
            {
                foreach (var item in list)
                {
                    if (!string.IsNullOrEmpty(item.Url) && item.Url.Contains(TAG_EMAIL))
                    {
                        if (!string.IsNullOrEmpty(_userEmail))
                        {
                            item.Url = item.Url.Replace(TAG_EMAIL, _userEmail);
                        }
                        else
                        {
                            Debug.WriteLine($"Can't replace the email url param {TAG_EMAIL}, the user is not assigned");
                            item.Url = item.Url.Replace(TAG_EMAIL, "");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets the unread notifications for the user logged in
        /// </summary>
        /// <returns></returns>
        public async Task<List<GetUnreadDTO>> GetUnreadAsync()
        {
            List<GetUnreadDTO> result = null;
            var response = await GetAsync("GetUnread");
            if (!string.IsNullOrEmpty(response))
            {
                result = JsonConvert.DeserializeObject<List<GetUnreadDTO>>(response);
            }

            ReplaceEmailTag(ref result);
            return result;
        }

        /// <summary>
        /// Get the number of the unread notifications for the given token
        /// </summary>
        /// <param name="token"></param>
        /// <returns></returns>
        public async Task<int> GetNumberUnreadByTokenAsync(string token)
        {
            var response = await GetAsync($"GetNumberUnreadByToken?token={token}");
            return Convert.ToInt32(response);
        }

        /// <summary>
        /// Gets the unread notifications for the given token
        /// </summary>
        /// <param name="token"></param>
        /// <returns></returns>
        public async Task<List<GetUnreadDTO>> GetUnreadByTokenAsync(string token)
        {
            List<GetUnreadDTO> result = null;
            var response = await GetAsync($"GetUnreadByToken?token={token}");
            if (!string.IsNullOrEmpty(response))
            {
                result = JsonConvert.DeserializeObject<List<GetUnreadDTO>>(response);
            }

            ReplaceEmailTag(ref result);

            return result;
        }

        /// <summary>
        /// Marks as read the given notification
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public async Task MarkReadAsync(long id)
        {
            await PutAsync($"MarkRead?id={id}", "");
        }

        /// <summary>
        /// Registers the new notification token that should be used to send information to the app
        /// </summary>
        /// <param name="dto"></param>
        /// <returns></returns>
        public async Task RegisterNotificationToken(NotificationTokenDTO dto)
        {
            var json = JsonConvert.SerializeObject(dto);
            await PostAsync("RegisterNotificationToken", json, false);
        }
    }
}
