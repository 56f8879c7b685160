/*
 * Client contract for in-app notification messages, which can be reached either through the
 * signed-in user or through a device notification token. A token is registered with
 * RegisterNotificationToken, messages can be listed and counted by token or by user, and
 * AssignUserToNotificationTokenAsync attaches a token's messages to the current user.
 */
using RalleLia.Models;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace RalleLia.ChronosApi.Interfaces
{
    public interface IInAppNotificationsClient: IBaseApiClient
    {
        /// <summary>
        /// Marks the NOTIFICATION  as read.
        /// </summary>
        /// <param name="id">The identifier.</param>
        Task MarkReadAsync(long id);

        /// <summary>
        /// Gets the NOTIFICATION  list  that are not read yet.
        /// </summary>
        Task<List<GetUnreadDTO>> GetUnreadAsync();

        /// <summary>
        /// Token-based counterpart of GetUnreadAsync.
        /// </summary>
        Task<List<GetUnreadDTO>> GetUnreadByTokenAsync(string token);

        Task<int> GetNumberUnreadAsync();

        Task RegisterNotificationToken(NotificationTokenDTO dto);

        /// <summary>
        /// Associate all messages with that token to the current user.
        /// </summary>
        /// <param name="token">Notification token</param>
        Task AssignUserToNotificationTokenAsync(string token);

        /// <summary>
        /// Number of messages associated to the user.
        /// </summary>
        /// <param name="token">Notification token</param>
        /// <returns>Number of messages associated to the user.</returns>
        Task<int> GetNumberUnreadByTokenAsync(string token);
         
        /// <summary>
        /// The only synchronous member besides SetAccessToken; it returns nothing to await.
        /// </summary>
        void SetUserEmail(string email);
    }
}
