/*
 * Contract for provisioning. It registers a new customer or a user inside one, enables, disables,
 * updates or deletes users, handles email change through a generated code, and converts premium
 * licences to free ones with a reason.
 */
using RalleLia.Models;
using RalleLia.Models.Enums;
using System.Threading.Tasks;

namespace RalleLia.Interfaces
{
    public interface IProvisioning
    {
        Task<RegisterResult> RegisterNewCustomerInProductAsync(string customerName, string userEmail, string userName, string password, string timeZoneId, ELanguages language);
        Task EnableUserAsync(long userId);
        Task DisableUserAsync(long userId);
        Task<bool> DeleteUserAsync(long userId);
        /// <summary>
        /// Returns the new user's id as a long.
        /// </summary>
        Task<long> RegisterNewUserInCustomerAsync(string userEmail, string userName, ERole role, string timeZoneId, ELanguages language, bool requestLocationOnTimeRecord, string pin, bool requestPhotoOnTimeRecord, string socialSecurityNumber);
        /// <summary>
        /// Takes the same user fields in a different order: role comes first and userName precedes
        /// userEmail. Swapping two string arguments by position would still compile.
        /// </summary>
        Task<bool> UpdateUserAsync(long userId, ERole role, string userName, string userEmail, string timeZoneId, ELanguages language, bool requestLocationOnTimeRecord, string pin, bool requestPhotoOnTimeRecord, string socialSecurityNumber);
        /// <summary>
        /// Takes a code plus the new email; the next call generates a code and takes no arguments.
        /// </summary>
        Task UpdateEmailAsync(string code, string newEmail);
        Task GenerateUserCodeForChangingEmailAsync();
        Task<bool> ConvertPremiumLicencesToFreeLicencesAsync(string reason);
    }
}
