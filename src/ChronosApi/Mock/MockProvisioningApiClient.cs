/*
 * IProvisioningApiClient implementation that reports success and keeps nothing. The licence
 * conversions return true at once. Delete, register and update first await
 * MockUtilities.SimulateLoad. Both registrations return fixed ids. Email changes and enabling or
 * disabling users throw NotSupportedException.
 */
using RalleLia.ChronosApi.Interfaces;
using RalleLia.ChronosApi.Models;
using RalleLia.Models;
using RalleLia.Models.Enums;
using System;
using System.Threading.Tasks;

namespace RalleLia.ChronosApi.Mock
{
    public class MockProvisioningApiClient : IProvisioningApiClient
    {
        public MockProvisioningApiClient()
        {
        }

        public async Task<bool> ConvertFreeLicencesToPremiumLicencesAsync(AppleReceipt receipt, string promotionalCode)
        {
            return true;
        }

        public async Task<bool> ConvertPremiumLicencesToFreeLicencesAsync(string reason)
        {
            return true;
        }

        public async Task<bool> DeleteUserAsync(long userId)
        {
            await MockUtilities.SimulateLoad();
            return true;
        }

        public Task GenerateUserCodeForChangingEmailAsync()
        {
            throw new NotSupportedException();
        }

        public async Task<RegisterResult> RegisterNewCustomerInProductAsync(string customerName, string userEmail, string userName, string password, string timeZoneId, ELanguages language)
        {
            await MockUtilities.SimulateLoad();
            // The same ids every time, so every registered customer gets CustomerId 1 and UserId
            // 1.
            return new RegisterResult
            {
                CustomerId = 1,
                UserId = 1
            };
        }

        public async Task<long> RegisterNewUserInCustomerAsync(string userEmail, string userName, ERole role, string timeZoneId, ELanguages language, bool requestLocationOnTimeRecord, string pin, bool requestPhotoOnTimeRecord, string socialSecurityNumber)
        {
            await MockUtilities.SimulateLoad();
            // A fixed id of 10 for every new user, whatever the inputs.
            return 10;
        }

        public void SetAccessToken(string accessToken)
        {
        }

        public async Task EnableUserAsync(long userId)
        {
            // Inside an async method the exception is captured in the returned Task and surfaces
            // only when that Task is awaited, unlike the non-async methods here, which throw at
            // the call.
            throw new NotSupportedException();
        }

        public async Task DisableUserAsync(long userId)
        {
            throw new NotSupportedException();
        }

        public Task UpdateEmailAsync(string code, string newEmail)
        {
            throw new NotSupportedException();
        }

        public async Task<bool> UpdateUserAsync(long userId, ERole role, string userName, string userEmail, string timeZoneId, ELanguages language, bool requestLocationOnTimeRecord, string pin, bool requestPhotoOnTimeRecord, string socialSecurityNumber)
        {
            await MockUtilities.SimulateLoad();
            return true;
        }
    }
}
