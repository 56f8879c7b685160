/*
 * Requests a password-grant token from the token endpoint and asks a separate endpoint to resend
 * the email validation message, recording each login outcome in SessionData.AuthResult. The
 * constructor takes a client from the factory when one is given, otherwise creates its own, and
 * sets the token URL as base address only when none is already configured. AuthenticateAsync
 * checks connectivity first, then maps the token response to AUTH, NOAUTH or NOTVERIFIED before
 * returning its result tuple.
 */
using RalleLia.Exceptions;
using RalleLia.Helpers;
using RalleLia.Interfaces;
using RalleLia.Models.Enums;
using RalleLia.Resources;
using IdentityModel.Client;
using System;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using Xamarin.Essentials;

namespace RalleLia.Services {
    /// <summary>
    /// Data store to access Authentication
    /// </summary>
    public class AuthenticationDataStore : BaseDataStore, IAuthentication {
        /// <summary>
        /// True only when NetworkAccess is Internet, so limited or local-only access counts as
        /// offline.
        /// </summary>
        bool IsConnected => Connectivity.NetworkAccess == NetworkAccess.Internet;
        /// <summary>
        /// Constructor
        /// </summary>
        public AuthenticationDataStore(IHttpClientFactory httpClientFactory = null) {
            client = httpClientFactory == null ? new HttpClient() : httpClientFactory.CreateClient("ChronosApi");
            // A base address already set on the factory client is kept; otherwise the token URL is
            // used.
            if (httpClientFactory == null || client.BaseAddress == null)
                client.BaseAddress = new Uri(Startup.URL_TOKEN ?? "");
        }
        /// <summary>
        /// Authenticates the user with email and password.
        /// </summary>
        /// <returns>Whether the authentication succeeded, the access token and its expiration.</returns>
        /// <param name="email">Email.</param>
        /// <param name="password">Password.</param>
        public async Task<(bool, string, DateTime)> AuthenticateAsync(string email, string password) {
            if (IsConnected) {
                TokenResponse response = null;
                bool isValid = false;
                try {
                    TokenClientOptions options = new TokenClientOptions
                    {
                        ClientId = Startup.CLIENT_ID,
                        ClientSecret = Startup.CLIENT_SECRET,
                        ClientCredentialStyle = ClientCredentialStyle.AuthorizationHeader,
                        Address = Startup.URL_TOKEN
                    };
                    // Sends the email and password with the "shared-public" scope, with client
                    // credentials placed in the Authorization header as set in the options.
                    response = await new TokenClient(client, options).RequestPasswordTokenAsync(email, password, "shared-public");
                    isValid = !response.IsError;
                } catch (Exception) {
                    // Any exception from the request, including network failures, is recorded as
                    // NOTVERIFIED rather than NOAUTH, and isValid stays false.
                    SessionData.AuthResult = EAuthResult.NOTVERIFIED;
                    isValid = false;
                }
                if (isValid) {
                    // Succesfull authentication
                    SessionData.AuthResult = EAuthResult.AUTH;
                    // ExpiresIn is in seconds, so a value of 3600 gives an expiry one hour after
                    // the current UTC time.
                    var expiresIn = DateTime.UtcNow.AddSeconds(response.ExpiresIn);
                    // Return Token Informations
                    return (isValid, response.AccessToken, expiresIn);
                }
                // A server error description is recorded as NOAUTH; a missing response or one
                // without a description is recorded as NOTVERIFIED.
                if (response?.ErrorDescription != null) {
                    SessionData.AuthResult = EAuthResult.NOAUTH;
                }else{
                    SessionData.AuthResult = EAuthResult.NOTVERIFIED;
                }
                // Failure returns an empty token and DateTime.MinValue as the expiry.
                return (isValid, "", DateTime.MinValue);
            } else {
                // The status is set before throwing, so code reading SessionData sees NOTVERIFIED
                // after the exception.
                SessionData.AuthResult = EAuthResult.NOTVERIFIED;
                throw new NoInternetException(AppResources.NoInternetException);
            }
        }
        /// <summary>
        /// ResendEmailValidationAsync
        /// </summary>
        /// <returns>true if Resended, otherwise false</returns>
        /// <param name="email">Email.</param>
        public async Task<bool> ResendEmailValidationAsync(string email) {
            try {
                // Encoding keeps characters such as + or @ in the email from altering the resend
                // URL it is appended to.
                string emailEncode = WebUtility.UrlEncode(email);
                string url = Startup.URL_RESEND_VALIDATION_EMAIL + emailEncode;
                //Manually created to not include bearer token.
                var resenEmailValidationResponse = await client.GetAsync(url);
                // Only the status code is used: a non-success status returns false instead of
                // throwing.
                return resenEmailValidationResponse.IsSuccessStatusCode;
            } catch (RentariaException e) {
                throw e;
            } catch (Exception e) {
                throw e;
            }
        }
    }
}
