/*
 * Declares the asynchronous user operations that Startup binds to UsersDataStore. They cover
 * lookups by id, by PIN or for the current request, email checks and password recovery,
 * manager-to-user assignments, per-user email notifications, photo upload, and token-based
 * password and email steps.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using RalleLia.Models;
using RalleLia.Models.DTOs;

namespace RalleLia.Interfaces
{
    public interface IUsers
    {
        Task<User> GetRequestUserAsync();
        Task<List<User>> GetAllAsync();
        Task<bool> IsEmailAlreadyRegisteredAsync(string email);
        Task<bool> RecoverPasswordAsync(string email);
        Task<User> GetByIdAsync(long id);
        Task<bool> IsEmailValidatedAsync();
        Task<bool> IsEmailNotificationOnTimeRecordActivatedAsync(long targetUserId);
        Task<bool> ResendNewUserEmailAsync(string email);
        Task<List<long>> GetAssignedUsersIdAsync(long managedById);
        /// <summary>
        /// Takes the manager's id and the list of user ids to assign, the same two values
        /// AssignManagedUsersDTO carries.
        /// </summary>
        Task<bool> AssignManagedUsersAsync(long managedById, List<long> managedIds);
        Task<bool> AddEmailNotificationOnTimeRecordAsync(long targetUserId);
        Task<bool> RemoveEmailNotificationOnTimeRecordAsync(long targetUserId);
        Task<bool> UploadPhotoAsync(byte[] photo, string photoName);
        Task<User> GetByPinAsync(string pin);
        Task<int> GetNumberEnabledAsync();
        Task<bool> SetNewPasswordAsync(string token, string password);
        Task<bool> ValidateEmailAsync(string token);
        Task<GetUserStatusForTimeRecordsDTO> GetWithProjectAndAssistedDataAsync(long userId);
    }
}
