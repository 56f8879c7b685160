/*
 * Signs a user in through an injected IAuthentication store and records the outcome in the static
 * SessionData, which other code reads as the current session; it also asks the store to resend the
 * email validation message.
 */
using System;
using System.Threading.Tasks;
using RalleLia.Exceptions;
using RalleLia.Helpers;
using RalleLia.Interfaces;
using RalleLia.Models.Enums;

namespace RalleLia.BL
{
    #region public class AuthenticationBL
    public class AuthenticationBL
    {
        #region Private Attributes
        private IAuthentication authenticationStore;
        #endregion

        #region Public Constructors
        public AuthenticationBL(IAuthentication _authenticationStore = null)
        {
            this.authenticationStore = _authenticationStore;
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// On success the token, its expiry, the email and the password go into SessionData. On
        /// failure the stored credentials are cleared only when SessionData.AuthResult, which this
        /// method reads but never sets, is NOAUTH. Any other result keeps them and only drops
        /// IsAuthenticated, so they stay available for a later sign-in.
        /// </summary>
        public async Task<bool> AuthenticateAsync(string email, string password)
        {
            try
            {
                (bool isAuthenticated, string userApiAccessToken, DateTime tokenExpiration) = await authenticationStore.AuthenticateAsync(email, password);

                if (isAuthenticated)
                {
                    SessionData.AccessToken = userApiAccessToken;
                    SessionData.Email = email;
                    SessionData.Password = password;
                    SessionData.TokenExpirationDate = tokenExpiration;
                    SessionData.IsAuthenticated = true;
                }
                else if (SessionData.AuthResult == EAuthResult.NOAUTH)
                {
                    SessionData.AccessToken = "";
                    SessionData.Email = "";
                    SessionData.Password = "";
                    SessionData.TokenExpirationDate = DateTime.MinValue;
                    SessionData.IsAuthenticated = false;
                }
                else
                {
                    SessionData.IsAuthenticated = false;
                }

                // The returned flag is the store's own result, whichever branch updated
                // SessionData.
                return isAuthenticated;
            }
            catch (RentariaException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw e; 
            }
        }

        /// <summary>
        /// Returns the store's boolean unchanged and leaves SessionData untouched.
        /// </summary>
        public async Task<bool> ResendEmailValidationAsync(string email)
        {
            try
            {
                return await authenticationStore.ResendEmailValidationAsync(email);
            }
            catch (RentariaException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        #endregion
    }
    #endregion
}
