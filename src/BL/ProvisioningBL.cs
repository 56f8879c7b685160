/*
 * Validates input and passes provisioning requests to an IProvisioning store given at
 * construction: registering a customer company or one of its employees, enabling, disabling,
 * updating and deleting users, changing an email and converting licences. Every public method
 * follows the same path: argument checks that throw typed exceptions with localized messages, one
 * awaited store call, and then any local side effects. Registration attaches the device's
 * time-zone id and detected language. A successful employee registration is reported to
 * RateStatus, and editing the logged-in user also patches the cached SessionData.LoggedUser.
 */
using RalleLia.Exceptions;
using RalleLia.Helpers;
using RalleLia.Helpers.DateTimeHelper;
using RalleLia.Interfaces;
using RalleLia.Models.Enums;
using RalleLia.Resources;
using System;
using System.Threading.Tasks;

namespace RalleLia.BL
{
    public class ProvisioningBL
    {
        IProvisioning provisioningStore;

        /// <summary>
        /// The parameter defaults to null, so an instance built without a store fails on every call
        /// with a NullReferenceException, which the general catch rethrows.
        /// </summary>
        public ProvisioningBL(IProvisioning _provisioningStore = null)
        {
            this.provisioningStore = _provisioningStore;
        }

        /// <summary>
        /// Returns true when the store gives back a non-null user id. Unlike the employee methods,
        /// this one does not trim the email before checking it.
        /// </summary>
        public async Task<bool> RegisterNewCustomerInProductAsync(string customerName, string userEmail, string userName, string password)
        {
            try
            {
                // The checks run in a fixed order and the first failure throws, so an empty
                // customer name is reported even when the email is also invalid.
                if (string.IsNullOrEmpty(customerName))
                {
                    throw new CustomerEmptyException(AppResources.ProvisioningBL_CustomerNameNotNull);
                }

                if (string.IsNullOrEmpty(userEmail))
                {
                    throw new InvalidEmailException(AppResources.ProvisioningBL_EmailEmpty);
                }

                if (!Helpers.EmailUtils.IsEmail(userEmail))
                {
                    throw new InvalidEmailException(AppResources.ProvisioningBL_EmailIncorrect);
                }

                if (string.IsNullOrEmpty(userName))
                {
                    throw new UsernameEmptyException(AppResources.ProvisioningBL_UsernameEmpty);
                }

                var language = LanguageUtils.Detect();
                // The time-zone id and language come from the device, not the caller, so the new
                // account takes the settings of the phone it was created on.
                var userId = await provisioningStore.RegisterNewCustomerInProductAsync(customerName, userEmail, userName, password, DateUtils.GetTimeZoneId(), language);
                return userId != null;
            }
            catch (RentariaException fessEx)
            {
                // Both catch clauses rethrow the caught object, so callers receive the original
                // exception type, including the validation exceptions thrown above. Every method
                // in this class uses the same pattern.
                throw fessEx;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// EnableUser and DisableUser below pass the id straight to the store, without the
        /// positive-id check that UpdateUserAsync makes.
        /// </summary>
        public async Task EnableUser(long userId)
        {
            try
            {
                await this.provisioningStore.EnableUserAsync(userId);                
            }
            catch (RentariaException fessEx)
            {
                throw fessEx;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public async Task DisableUser(long userId)
        {
            try
            {
                await this.provisioningStore.DisableUserAsync(userId);
            }
            catch (RentariaException fessEx)
            {
                throw fessEx;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Returns the store's own success flag, and records no RateStatus event.
        /// </summary>
        public async Task<bool> DeleteUserAsync(long userId)
        {
            try
            {
                return await this.provisioningStore.DeleteUserAsync(userId);
            }
            catch (RentariaException fessEx)
            {
                throw fessEx;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Returns the id produced by the store. A result of zero or less goes back to the caller
        /// as a value, not as an exception.
        /// </summary>
        public async Task<long> RegisterNewUserInCustomerAsync(string userEmail, string userName, Models.Enums.ERole role, bool requestLocationOnTimeRecord, string pin, bool requestPhotoOnTimeRecord, string socialSecurityNumber)
        {
            try
            {
                // Trimming first keeps surrounding spaces from reaching the store, and a
                // whitespace-only email such as "   " becomes empty and fails the next check with
                // the empty-email message.
                userEmail = userEmail.Trim();
                var language = LanguageUtils.Detect();

                if (string.IsNullOrEmpty(userEmail))
                {
                    throw new InvalidEmailException(AppResources.ProvisioningBL_EmailEmpty);
                }

                if (!Helpers.EmailUtils.IsEmail(userEmail))
                {
                    throw new InvalidEmailException(AppResources.ProvisioningBL_EmailIncorrect);
                }

                if (string.IsNullOrEmpty(userName))
                {
                    throw new UsernameEmptyException(AppResources.ProvisioningBL_UsernameEmpty);
                }

                var userId = await this.provisioningStore.RegisterNewUserInCustomerAsync(
                    userEmail, 
                    userName, 
                    role, 
                    DateUtils.GetTimeZoneId(), 
                    LanguageUtils.Detect(), 
                    requestLocationOnTimeRecord,
                    pin,
                    requestPhotoOnTimeRecord,
                    socialSecurityNumber
                );

                // Only a positive id counts as a completed registration, so a store result of 0
                // records no rating event.
                if (userId > 0)
                {
                    RateStatus.Instance.RegisterEvent(10);
                }

                return userId;
            }
            catch (RentariaException fessEx)
            {
                throw fessEx;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        
        /// <summary>
        /// Returns the store's flag. Unlike registration, zoneId and language come from the caller,
        /// so an edit can give a user a different time zone or language.
        /// </summary>
        public async Task<bool> UpdateUserAsync(long userId, Models.Enums.ERole role, string userName, string userEmail, string zoneId, ELanguages language, bool requestLocationOnTimeRecord, string pin, bool requestPhotoOnTimeRecord, string socialSecurityNumber)
        {
            try
            {
                userEmail = userEmail.Trim();

                // The id is checked before the email and name, so an invalid id is the error
                // reported when several inputs are bad.
                if (userId <= 0)
                {
                    throw new InvalidUserIdException(AppResources.ProvisioningBL_UserIdNotValid);
                }

                if (string.IsNullOrEmpty(userEmail))
                {
                    throw new InvalidEmailException(AppResources.ProvisioningBL_EmailEmpty);
                }

                if (!Helpers.EmailUtils.IsEmail(userEmail))
                {
                    throw new InvalidEmailException(AppResources.ProvisioningBL_EmailIncorrect);
                }

                if (string.IsNullOrEmpty(userName))
                {
                    throw new UsernameEmptyException(AppResources.ProvisioningBL_UsernameEmpty);
                }

                var result = await this.provisioningStore.UpdateUserAsync(
                    userId,
                    role,
                    userName,
                    userEmail,
                    zoneId,
                    language,
                    requestLocationOnTimeRecord,
                    pin,
                    requestPhotoOnTimeRecord,
                    socialSecurityNumber
                );


                // When the edited user is the one logged in, the cached session copy is patched to
                // match. This runs only when the store reports the update as applied, and
                // it requires SessionData.LoggedUser to be set.
                if (result && SessionData.LoggedUser.Id == userId)
                {
                    SessionData.LoggedUser.Role = role;
                    SessionData.LoggedUser.Name = userName;
                    SessionData.LoggedUser.Email = userEmail;
                    SessionData.LoggedUser.RequestLocationOnTimeRecord = requestLocationOnTimeRecord;
                    SessionData.LoggedUser.Pin = pin;
                    SessionData.LoggedUser.RequestPhotoOnTimeRecord = requestPhotoOnTimeRecord;
                }

                return result;
            }
            catch (RentariaException fessEx)
            {
                throw fessEx;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// newEmail goes to the store as given, without the trim and format checks that
        /// UpdateUserAsync applies.
        /// </summary>
        public async Task UpdateEmailAsync(string code, string newEmail)
        {
            try
            {
                await this.provisioningStore.UpdateEmailAsync(code, newEmail);
            }
            catch (RentariaException fessEx)
            {
                throw fessEx;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public async Task GenerateUserCodeForChangingEmailAsync()
        {
            try
            {
                await this.provisioningStore.GenerateUserCodeForChangingEmailAsync();
            }
            catch (RentariaException fessEx)
            {
                throw fessEx;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// The reason string is passed on unchanged, and the store's boolean is returned as the
        /// outcome.
        /// </summary>
        public async Task<bool> ConvertPremiumLicencesToFreeLicencesAsync(string reason)
        {
            try
            {
                return await this.provisioningStore.ConvertPremiumLicencesToFreeLicencesAsync(reason);
            }
            catch (RentariaException fessEx)
            {
                throw fessEx;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
