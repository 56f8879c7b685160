/*
 * Passes each user operation straight to the IUsers store given at construction and returns the
 * store's awaited result unchanged, with no checks, caching or conversion of its own. Every method
 * here needs a store to have been passed in. Lookups, email and password flows, notification
 * settings, manager assignment and photo upload all take the same one-call path.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using RalleLia.Interfaces;
using RalleLia.Models;
using RalleLia.Models.DTOs;

namespace RalleLia.BL
{
    public class UsersBL
    {
        private IUsers usersStore;

        /// <summary>
        /// The store parameter is optional, but every method below calls through the field it sets.
        /// Build this class with a store before calling any of them.
        /// </summary>
        public UsersBL(IUsers _usersStore = null)
        {
            usersStore = _usersStore;
        }

        public async Task<bool> AddEmailNotificationOnTimeRecordAsync(long targetUserId)
        {
            return await usersStore.AddEmailNotificationOnTimeRecordAsync(targetUserId);
        }

        public async Task<bool> AssignManagedUsersAsync(long managedById, List<long> managedIds)
        {
            return await usersStore.AssignManagedUsersAsync(managedById, managedIds);
        }

        public async Task<List<User>> GetAllAsync()
        {
            return await usersStore.GetAllAsync();
        }

        public async Task<List<long>> GetAssignedUsersIdAsync(long managedById)
        {
            return await usersStore.GetAssignedUsersIdAsync(managedById);
        }

        public async Task<User> GetByIdAsync(long id)
        {
            return await usersStore.GetByIdAsync(id);
        }

        /// <summary>
        /// The pin goes through unchanged; what comes back when no user has that pin is decided by
        /// the store.
        /// </summary>
        public async Task<User> GetByPinAsync(string pin)
        {
            return await usersStore.GetByPinAsync(pin);
        }

        public async Task<int> GetNumberEnabledAsync()
        {
            return await usersStore.GetNumberEnabledAsync();
        }

        /// <summary>
        /// No user id is passed, so which user counts as the requesting one is left to the store.
        /// </summary>
        public async Task<User> GetRequestUserAsync()
        {
            return await usersStore.GetRequestUserAsync();
        }

        public async Task<bool> IsEmailAlreadyRegisteredAsync(string email)
        {
            return await usersStore.IsEmailAlreadyRegisteredAsync(email);
        }

        public async Task<bool> IsEmailNotificationOnTimeRecordActivatedAsync(long targetUserId)
        {
            return await usersStore.IsEmailNotificationOnTimeRecordActivatedAsync(targetUserId);
        }

        /// <summary>
        /// As with GetRequestUserAsync, nothing identifies a user here, so the store decides whose
        /// email state is checked.
        /// </summary>
        public async Task<bool> IsEmailValidatedAsync()
        {
            return await usersStore.IsEmailValidatedAsync();
        }

        public async Task<bool> RecoverPasswordAsync(string email)
        {
            return await usersStore.RecoverPasswordAsync(email);
        }

        public async Task<bool> RemoveEmailNotificationOnTimeRecordAsync(long targetUserId)
        {
            return await usersStore.RemoveEmailNotificationOnTimeRecordAsync(targetUserId);
        }

        public async Task<bool> ResendNewUserEmailAsync(string email)
        {
            return await usersStore.ResendNewUserEmailAsync(email);
        }

        public async Task<bool> SetNewPasswordAsync(string token, string password)
        {
            // The token and the new password are forwarded together, and this class checks neither
            // of them.
            return await usersStore.SetNewPasswordAsync(token, password);
        }

        public async Task<bool> UploadPhotoAsync(byte[] photo, string photoName)
        {
            return await usersStore.UploadPhotoAsync(photo, photoName);
        }

        public async Task<bool> ValidateEmailAsync(string token)
        {
            return await usersStore.ValidateEmailAsync(token);
        }
    }
}
