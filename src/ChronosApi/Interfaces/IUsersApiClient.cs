/*
 * Declares the asynchronous user operations a client offers on top of IBaseApiClient. These cover
 * role lookup and change, user listings and counts, lookups by id or pin, password recovery, photo
 * upload, per-user email notification switches on time records, manager-to-managed assignments and
 * time record assistance switches. Every member returns a Task, so callers await each result, and
 * the calls that change data return a bool.
 */
using RalleLia.ChronosApi.Models;
using RalleLia.Models;
using RalleLia.Models.Enums;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace RalleLia.ChronosApi.Interfaces
{
    public interface IUsersApiClient : IBaseApiClient
    {
        Task<ERole> GetRoleAsync();

        Task<bool> ChangeRoleAsync(long userId, ERole newRole);

        Task<List<User>> GetAllAsync();
        
        Task<bool> RecoverPasswordAsync(string email);

        Task<User> GetByIdAsync(long id, bool checkToken);

        Task<User> GetByPinAsync(string pin);

        Task<int> GetNumberAsync();

        Task<int> GetNumberEnabledAsync();

        Task<bool> IsEmailValidated();

        Task<bool> UploadPhotoAsync(
            byte[] photo,
            string photoName);

        Task<bool> ResendNewUserEmailAsync(string email);
        Task<bool> AddEmailNotificationOnTimeRecordAsync(long targetUserId);
        Task<bool> RemoveEmailNotificationOnTimeRecordAsync(long targetUserId);
        Task<bool> IsEmailNotificationOnTimeRecordActivatedAsync(long targetUserId);
        /// <summary>
        /// Takes one of the three ENoInternetConnectionResponse values.
        /// </summary>
        Task<User> GetRequestUserAsync(ENoInternetConnectionResponse noInternetConnectionResponse);
        /// <summary>
        /// Sends a manager id with a list of ids in one call; the two methods below read the same
        /// assignment back, either as bare ids or as UserIdName entries.
        /// </summary>
        Task<bool> AssignManagedUsers(long managedById, List<long> managedIds);
        Task<List<long>> GetAssignedUsersId(long managedById);

        Task<List<UserIdName>> GetAssignedUsersIdName(long managedById);
        Task<bool> IsEmailAlreadyRegistered(string email);
        Task<bool> EnableTimeRecordAssistanceAsync(long userId);
        Task<bool> DisableTimeRecordAssistanceAsync(long userId);
    }
}
