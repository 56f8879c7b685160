/*
 * Contract for in-app notifications. It reads unread items and their count either directly or by
 * token, marks one read, and registers or assigns notification tokens.
 */
using RalleLia.Models;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace RalleLia.Interfaces
{
    public interface IInAppNotifications
    {
        Task MarkReadAsync(long id);
        Task<List<GetUnreadDTO>> GetUnreadAsync();
        Task<List<GetUnreadDTO>> GetUnreadByTokenAsync(string token);
        Task<int> GetNumberUnreadAsync();
        Task RegisterNotificationToken(NotificationTokenDTO dto);
        Task AssignUserToNotificationTokenAsync(string token);
        Task<int> GetNumberUnreadByTokenAsync(string token);
        /// <summary>
        /// This is the only synchronous member, and it returns nothing.
        /// </summary>
        void SetUserEmail(string email);
    }
}
