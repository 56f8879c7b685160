/*
 * Signs a user in with the OAuth2 password grant through an IdentityModel TokenClient. On success
 * it stores the session in the shared GlobalVariables and in Settings. It also asks the server to
 * resend the email validation message. Network failures during sign-in are turned into the app's
 * own TrustException or NoInternetConnectionException where they can be recognised.
 */
using RalleLia.BL;
using RalleLia.ChronosApi.Interfaces;
using RalleLia.Exceptions;
using RalleLia.Helpers;
using IdentityModel.Client;
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace RalleLia.ChronosApi.Client
{
    public class AuthenticationClient : IAuthentication
    {
        /// <summary>
        /// The shared GlobalVariables instance that receives the access token and its expiry.
        /// </summary>
        GlobalVariables _gv;
        public AuthenticationClient(GlobalVariables gv)
        {
            _gv = gv;
        }

        public async Task<bool> AuthenticateAsync(string email, string password)
        {
            TokenResponse tokenResponseObject = null;
            bool success = false;
            try
            {
                var options = new TokenClientOptions
                {
                    ClientId = ClientConstants.CLIENT_ID,
                    ClientSecret = ClientConstants.CLIENT_SECRET,
                    ClientCredentialStyle = ClientCredentialStyle.AuthorizationHeader,
                    Address = ClientConstants.URL_TOKEN
                };

                using (var httpClient = new HttpClient())
                {
                    var client = new TokenClient(httpClient, options);

                    // The client id and secret go in the Authorization header, as the options set;
                    // the scope "shared-public" is requested with the user's credentials.
                    tokenResponseObject = await client.RequestPasswordTokenAsync(email, password, "shared-public");
                    // A server-side rejection (for example wrong credentials) is not thrown; it
                    // only leaves success false, so nothing is stored and false is returned.
                    success = !tokenResponseObject.IsError;
                }

            }
            catch (HttpRequestException e)
            { 
                if (e.InnerException is System.Net.WebException)
                {
                    // Only one particular WebException status is mapped to TrustException; any
                    // other status is rethrown unchanged.
                    if (Convert.ToInt32(((System.Net.WebException)(e.InnerException)).Status) == 9)
                    {
                        throw new TrustException(e.InnerException.Message);
                    }
                    else
                        throw e;
                }
                else
                    throw e;
            }
            catch(Exception e)
            {
                // The exception type is compared by name because this platform-specific Java type
                // cannot be referenced directly here; a failed host lookup is reported as having
                // no internet connection.
                if(e.GetType().ToString() == "Java.Net.UnknownHostException")
                {
                    throw new NoInternetConnectionException();
                }
                throw e;
            }
            
            
            if (success)
            {
                // The token is written to both the in-memory globals and the persisted Settings,
                // so both copies stay in step.
                _gv.AccessToken = tokenResponseObject.AccessToken;

                Settings.SessionGuid = tokenResponseObject.AccessToken;
                Settings.UserEmail = email;
                Settings.UserPass = password;

                // ExpiresIn is in seconds and is counted from when the response arrived, so 3600
                // gives an expiry one hour after the current UTC time.
                DateTime experationDate = DateTime.UtcNow.AddSeconds(tokenResponseObject.ExpiresIn);
                _gv.TokenExpirationDate = experationDate;
                Settings.TokenExpirationDate = experationDate;
            }

            return success;
        }



        public async Task<bool> ResendEmailValidationAsync(string email)
        {
            using (HttpClient client = new HttpClient())
            {
                // One minute, set before the request is sent.
                client.Timeout = new TimeSpan(0, 1, 0);

                // The email is URL-encoded so characters such as '+' and '@' arrive intact when
                // appended to the query URL.
                string emailURL = System.Net.WebUtility.UrlEncode(email);
                string URL = ClientConstants.URL_RESEND_VALIDATION_EMAIL + emailURL;

                using (var task = await client.GetAsync(URL))
                {
                    // Only a 2xx status counts as success; the response is disposed when the using
                    // block ends.
                    return task.IsSuccessStatusCode;
                }
            }
        }
    }
}
