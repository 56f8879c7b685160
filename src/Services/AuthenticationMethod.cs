/*
 * Runs the login sequence: authenticate the credentials, refresh the session data, then link the
 * notification token to the loaded user. The business-logic objects all arrive through optional
 * constructor parameters and are stored as given.
 */
using RalleLia.BL;
using RalleLia.Exceptions;
using RalleLia.Helpers;
using System;
using System.Threading.Tasks;

namespace RalleLia.Services {
    public class AuthenticationMethod {
        readonly AuthenticationBL authenticationBL;
        readonly UsersBL usersBL;
        readonly CustomersBL customersBL;
        readonly LicencesBL licencesBL;
        readonly InAppNotificationsBL inAppNotificationsBL;

        public AuthenticationMethod(
            AuthenticationBL _authenticationBL = null,
            UsersBL _usersBL = null,
            CustomersBL _customersBL = null,
            LicencesBL _licencesBL = null,
            InAppNotificationsBL _inAppNotificationsBL = null
            ) {
            usersBL = _usersBL;
            authenticationBL = _authenticationBL;
            customersBL = _customersBL;
            licencesBL = _licencesBL;
            inAppNotificationsBL = _inAppNotificationsBL;
        }

        /// <summary>
        /// Returns true only when authentication succeeds and the session refresh yields a logged
        /// user.
        /// </summary>
        public async Task<bool> Authenticated(string email, string password) {
            try {
                bool result = false;
                if (await authenticationBL.AuthenticateAsync(email, password)) {
                    await SessionData.RefreshData();
                    // Authentication can succeed while no user is loaded; in that case this
                    // returns false and the notification token is not assigned.
                    if (SessionData.LoggedUser == null)
                        return false;
                    // Runs after RefreshData, so LoggedUser is already set when the token is
                    // assigned.
                    await inAppNotificationsBL.AssignUserToNotificationTokenAsync();
                    result = true;
                }
                return result;
            } catch (RentariaException e) {
                throw e;
            } catch (Exception e) {
                throw e;
            }
        }
    }
}
