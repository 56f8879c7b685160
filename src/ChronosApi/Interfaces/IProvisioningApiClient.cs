/*
 * Account provisioning contract: registering a new customer together with a user, then adding,
 * updating, deleting, enabling and disabling users, downgrading premium licences to free, and
 * changing an email. UpdateEmailAsync needs a code, which GenerateUserCodeForChangingEmailAsync
 * requests first, so the two are called in that order.
 */
using RalleLia.ChronosApi.Models;
using RalleLia.Models;
using RalleLia.Models.Enums;
using System.Threading.Tasks;

namespace RalleLia.ChronosApi.Interfaces
{
    public interface IProvisioningApiClient: IBaseApiClient
    {
        Task<RegisterResult> RegisterNewCustomerInProductAsync(string customerName, string userEmail, string userName, string password, string timeZoneId, ELanguages language);

        Task<long> RegisterNewUserInCustomerAsync(string userEmail, string userName, ERole role, string timeZoneId, ELanguages language, bool requestLocationOnTimeRecord, string pin, bool requestPhotoOnTimeRecord, string socialSecurityNumber);
        Task<bool> UpdateUserAsync(long userId, ERole role, string userName, string userEmail, string timeZoneId, ELanguages language, bool requestLocationOnTimeRecord, string pin, bool requestPhotoOnTimeRecord, string socialSecurityNumber);
        Task<bool> DeleteUserAsync(long userId);
        Task<bool> ConvertPremiumLicencesToFreeLicencesAsync(string reason);
        Task GenerateUserCodeForChangingEmailAsync();
        Task UpdateEmailAsync(string code, string newEmail);
        Task EnableUserAsync(long userId);
        Task DisableUserAsync(long userId);
    }
}
