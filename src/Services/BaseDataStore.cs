/*
 * Wraps HttpClient GET, POST, multipart POST, PUT and DELETE calls to a JSON API, so derived data
 * stores get either the response body as a string or a typed exception. Each verb first checks
 * Xamarin.Essentials connectivity. Unless told to skip it, it then calls CheckTokenExpiraton,
 * which calls RenewToken when SessionData reports the token expired. It then puts
 * SessionData.AccessToken into the Authorization header of the shared client. Offline,
 * unauthenticated and non-success outcomes go through ProcessError, which maps an error code to an
 * exception, and cancellations become DidntHaveGoodCoverage. Derived constructors must assign
 * client and BaseURL before any call.
 */
using RalleLia.Exceptions;
using RalleLia.Helpers;
using RalleLia.Models;
using RalleLia.Models.Enums;
using IdentityModel.Client;
using Newtonsoft.Json;
using Polly;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Resource = RalleLia.Resources.AppResources;

namespace RalleLia.Services
{
    /// <summary>
    /// Base DataStore
    /// </summary>
    public class BaseDataStore
    {
        #region properties
        /// <summary>
        /// Shared by every verb and by RenewToken, and nothing in this class creates it, so a
        /// derived constructor must assign it first. Its DefaultRequestHeaders keep the
        /// Authorization value from one call to the next, which is why each verb removes that
        /// header before deciding whether to add it again.
        /// </summary>
        public HttpClient client;

        /// <summary>
        /// Only full internet access counts here; any other NetworkAccess value, including
        /// local-only or constrained access, makes the verbs raise NoInternetException.
        /// </summary>
        private bool IsConnected => Connectivity.NetworkAccess == NetworkAccess.Internet;
        #endregion

        #region ApiServiceExecutes

        /// <summary>
        /// BaseURL
        /// </summary>
        public string BaseURL;

        /// <summary>
        /// GetAsync
        /// </summary>
        /// <param name="url"></param>
        /// <param name="checkToken"></param>
        /// <returns></returns>
        public async Task<string> GetAsync(string url, bool checkToken = true)
        {
            // Holds the body of a successful response and is returned as is, so a success with an
            // empty body also yields an empty string.
            string content = "";

            try
            {
                // Connectivity is tested before the token, so an offline device fails at once with
                // NoInternetException and never attempts a token renewal.
                if (IsConnected)
                {
                    // With checkToken false the token step is skipped and the request goes out
                    // without Authorization. Otherwise CheckTokenExpiraton returns true for a
                    // valid or freshly renewed token and false when renewal was refused, or it
                    // throws DidntHaveGoodCoverage when renewal could not be verified.
                    if (!checkToken || await CheckTokenExpiraton())
                    {
                        // Removing the header first keeps a single Authorization value on the
                        // shared client, because Add does not replace an existing value. It also
                        // clears a token left by an earlier call when this call opts out of
                        // authentication.
                        client.DefaultRequestHeaders.Remove("Authorization");

                        if (checkToken)
                        {
                            // Read after CheckTokenExpiraton, so a token renewed just above is the
                            // one sent.
                            client.DefaultRequestHeaders.Add("Authorization", $"Bearer {SessionData.AccessToken}");
                        }

                        HttpResponseMessage response = await client.GetAsync(url);

                        // A 401 is not parsed from the body; it goes through the code-based
                        // ProcessError, which yields NoAuthenticatedException with its localized
                        // message.
                        if (response.StatusCode == System.Net.HttpStatusCode.Unauthorized)
                        {
                            ProcessError(APIErrors.NoAuthenticatedException);
                        }
                        else if (response.IsSuccessStatusCode)
                        {
                            content = await response.Content.ReadAsStringAsync();
                        }
                        else
                        {
                            // Si se ha producido un error en la llamada, se procesa el error
                            string errorAux = await response.Content.ReadAsStringAsync();
                            // The body is expected to be the API's ReturnError JSON, and its
                            // ErrorCode selects the exception. If the body does not deserialize,
                            // the deserializer's own exception surfaces instead.
                            ProcessError(errorAux);
                        }
                    }
                    else
                    {
                        // Reached when CheckTokenExpiraton returned false, that is, when renewal
                        // was refused and RenewToken has already cleared the session.
                        ProcessError(APIErrors.NoAuthenticatedException);
                    }
                }
                else
                {
                    ProcessError(APIErrors.NoInternetException);
                }
                return content;
            }
            catch (DidntHaveGoodCoverage e)
            {
                // Exceptions raised inside the try, including every exception thrown by
                // ProcessError, leave with their type unchanged; only the cancellation branch
                // below changes the type.
                throw e;
            }
            catch (RentariaException e)
            {
                throw e;
            }
            catch (System.OperationCanceledException e)
            {
                // HttpClient reports a timeout as TaskCanceledException, which derives from
                // OperationCanceledException. A slow or cancelled request therefore surfaces as
                // the same DidntHaveGoodCoverage used for an unverified token renewal.
                throw new DidntHaveGoodCoverage();
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// PostAsync
        /// </summary>
        /// <param name="url"></param>
        /// <param name="body"></param>
        /// <param name="checkToken"></param>
        /// <returns></returns>
        public async Task<string> PostAsync(string url, string body, bool checkToken = true)
        {
            // Follows the same flow as GetAsync. The body string is sent verbatim with an
            // application/json content type in UTF-8, so the caller passes JSON that is already
            // serialized.
            string content = "";

            try
            {
                if (IsConnected)
                {
                    if (!checkToken || await CheckTokenExpiraton())
                    {
                        client.DefaultRequestHeaders.Remove("Authorization");

                        if (checkToken)
                        {
                            client.DefaultRequestHeaders.Add("Authorization", $"Bearer {SessionData.AccessToken}");
                        }

                        // Create HTTP transport objects
                        var httpContent = new StringContent(body, Encoding.UTF8, "application/json");

                        HttpResponseMessage response = await client.PostAsync(url, httpContent);

                        // Unlike GetAsync and PutAsync, a 401 here throws NoAuthenticatedException
                        // directly through its parameterless constructor instead of going through
                        // ProcessError.
                        if (response.StatusCode == System.Net.HttpStatusCode.Unauthorized)
                        {
                            throw new NoAuthenticatedException();
                        }

                        // A 401 has already thrown above, so only other non-success codes reach
                        // the error-body parsing.
                        if (response.IsSuccessStatusCode)
                        {
                            content = await response.Content.ReadAsStringAsync();
                        }
                        else
                        {
                            // Si se ha producido un error en la llamada, se procesa el error
                            string errorAux = await response.Content.ReadAsStringAsync();
                            ProcessError(errorAux);
                        }
                    }
                    else
                    {
                        // Reached when renewal was refused; the same code-based path as GetAsync
                        // turns it into NoAuthenticatedException.
                        ProcessError(APIErrors.NoAuthenticatedException);
                    }
                }
                else
                {
                    ProcessError(APIErrors.NoInternetException);
                }
                return content;
            }
            catch (DidntHaveGoodCoverage e)
            {
                throw e;
            }
            catch (RentariaException e)
            {
                throw e;
            }
            catch (System.OperationCanceledException e)
            {
                // As in GetAsync, a cancellation or timeout of the POST becomes
                // DidntHaveGoodCoverage.
                throw new DidntHaveGoodCoverage();
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// PostFileAsync
        /// </summary>
        /// <param name="url"></param>
        /// <param name="file"></param>
        /// <param name="fileName"></param>
        /// <param name="checkToken"></param>
        /// <returns></returns>
        public async Task<string> PostFileAsync(string url, byte[] file, string fileName, bool checkToken = true)
        {
            // Same token and error flow as PostAsync, but the payload is raw bytes sent as
            // multipart form data instead of a JSON string.
            string content = "";

            try
            {
                if (IsConnected)
                {
                    if (!checkToken || await CheckTokenExpiraton())
                    {
                        client.DefaultRequestHeaders.Remove("Authorization");

                        if (checkToken)
                        {
                            client.DefaultRequestHeaders.Add("Authorization", $"Bearer {SessionData.AccessToken}");
                        }

                        // The bytes form a single part named "file" that carries fileName as its
                        // file name, so the server side must read that field name.
                        MultipartFormDataContent multipartContent = new MultipartFormDataContent();
                        multipartContent.Add(new ByteArrayContent(file), "file", fileName);
                        // A request message is built instead of calling client.PostAsync so the
                        // Accept header is set on this request alone and never lands in the
                        // client's shared DefaultRequestHeaders.
                        HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Post, url) { Content = multipartContent };
                        request.Headers.Add("Accept", "multipart/form-data");
                        HttpResponseMessage response = await client.SendAsync(request);

                        if (response.StatusCode == System.Net.HttpStatusCode.Unauthorized)
                        {
                            // As in PostAsync, a 401 throws NoAuthenticatedException directly,
                            // without the localized message.
                            throw new NoAuthenticatedException();
                        }

                        if (response.IsSuccessStatusCode)
                        {
                            content = await response.Content.ReadAsStringAsync();
                        }
                        else
                        {
                            // Si se ha producido un error en la llamada, se procesa el error
                            string errorAux = await response.Content.ReadAsStringAsync();
                            ProcessError(errorAux);
                        }
                    }
                    else
                    {
                        ProcessError(APIErrors.NoAuthenticatedException);
                    }
                }
                else
                {
                    ProcessError(APIErrors.NoInternetException);
                }
                return content;
            }
            catch (DidntHaveGoodCoverage e)
            {
                throw e;
            }
            catch (RentariaException e)
            {
                throw e;
            }
            catch (System.OperationCanceledException e)
            {
                // A timeout while uploading the bytes is reported as DidntHaveGoodCoverage, like
                // the other verbs.
                throw new DidntHaveGoodCoverage();
            }
            catch (Exception e)
            {
                throw e;
            }

        }

        /// <summary>
        /// PutAsync
        /// </summary>
        /// <param name="url"></param>
        /// <param name="body"></param>
        /// <param name="checkToken"></param>
        /// <returns></returns>
        public async Task<string> PutAsync(string url, string body, bool checkToken = true)
        {
            // Sends the body the same way PostAsync does, but handles a 401 the way GetAsync does,
            // through ProcessError with the localized message.
            string content = "";

            try
            {
                if (IsConnected)
                {
                    if (!checkToken || await CheckTokenExpiraton())
                    {
                        client.DefaultRequestHeaders.Remove("Authorization");

                        if (checkToken)
                        {
                            client.DefaultRequestHeaders.Add("Authorization", $"Bearer {SessionData.AccessToken}");
                        }

                        // Create HTTP transport objects
                        var httpContent = new StringContent(body, Encoding.UTF8, "application/json");

                        HttpResponseMessage response = await client.PutAsync(url, httpContent);

                        if (response.StatusCode == System.Net.HttpStatusCode.Unauthorized)
                        {
                            // Routed through the code-based ProcessError, so this 401 becomes
                            // NoAuthenticatedException with its resource message.
                            ProcessError(APIErrors.NoAuthenticatedException);
                        }
                        else if (response.IsSuccessStatusCode)
                        {
                            content = await response.Content.ReadAsStringAsync();
                        }
                        else
                        {
                            // Si se ha producido un error en la llamada, se procesa el error
                            string errorAux = await response.Content.ReadAsStringAsync();
                            ProcessError(errorAux);
                        }
                    }
                    else
                    {
                        ProcessError(APIErrors.NoAuthenticatedException);
                    }
                }
                else
                {
                    ProcessError(APIErrors.NoInternetException);
                }
                return content;
            }
            catch (DidntHaveGoodCoverage e)
            {
                throw e;
            }
            catch (RentariaException e)
            {
                throw e;
            }
            catch (System.OperationCanceledException e)
            {
                throw new DidntHaveGoodCoverage();
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// DeleteAsync
        /// </summary>
        /// <param name="url"></param>
        /// <param name="checkToken"></param>
        /// <returns></returns>
        public async Task<string> DeleteAsync(string url, bool checkToken = true)
        {
            // Same flow as GetAsync with no request body; a 401 throws directly, as in PostAsync.
            string content = "";

            try
            {
                if (IsConnected)
                {
                    if (!checkToken || await CheckTokenExpiraton())
                    {
                        client.DefaultRequestHeaders.Remove("Authorization");

                        if (checkToken)
                        {
                            client.DefaultRequestHeaders.Add("Authorization", $"Bearer {SessionData.AccessToken}");
                        }

                        HttpResponseMessage response = await client.DeleteAsync(url);

                        if (response.StatusCode == System.Net.HttpStatusCode.Unauthorized)
                        {
                            // Thrown with the parameterless constructor, unlike the ProcessError
                            // route used by GetAsync and PutAsync.
                            throw new NoAuthenticatedException();
                        }

                        if (response.IsSuccessStatusCode)
                        {
                            content = await response.Content.ReadAsStringAsync();
                        }
                        else
                        {
                            // Si se ha producido un error en la llamada, se procesa el error
                            string errorAux = await response.Content.ReadAsStringAsync();
                            ProcessError(errorAux);
                        }
                    }
                    else
                    {
                        ProcessError(APIErrors.NoAuthenticatedException);
                    }
                }
                else
                {
                    ProcessError(APIErrors.NoInternetException);
                }
                return content;
            }
            catch (DidntHaveGoodCoverage e)
            {
                throw e;
            }
            catch (RentariaException e)
            {
                throw e;
            }
            catch (System.OperationCanceledException e)
            {
                throw new DidntHaveGoodCoverage();
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Makes no network call while SessionData reports the token still valid. On expiry it
        /// calls RenewToken, and if renewal fails it marks the session unauthenticated. The
        /// AuthResult left by RenewToken then decides the outcome: NOTVERIFIED throws
        /// DidntHaveGoodCoverage, and any other value returns false, so the calling verb raises
        /// NoAuthenticatedException.
        /// </summary>
        public async Task<bool> CheckTokenExpiraton()
        {
            try
            {
                if (SessionData.TokenIsExpired)
                {
                    if (!await RenewToken())
                    {
                        SessionData.IsAuthenticated = false;
                        // NOTVERIFIED means the token request threw or the endpoint gave no error
                        // description. In both cases the stored credentials are kept, so the
                        // failure is reported as a coverage problem instead of a login failure.
                        if (SessionData.AuthResult == EAuthResult.NOTVERIFIED)
                        {
                            throw new DidntHaveGoodCoverage();
                        }
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
                else
                {
                    return true;
                }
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
        /// Requests a new access token with the OAuth password grant, sending the stored email and
        /// password with the scope "shared-public" and the client id and secret in the
        /// Authorization header. Success refreshes the token and expiry in SessionData and returns
        /// true. Every failure returns false after setting AuthResult, which CheckTokenExpiraton
        /// reads to choose between throwing and returning false.
        /// </summary>
        public async Task<bool> RenewToken()
        {
            // Assigned only when the request completes; the catch returns early, so response is
            // non-null by the time it is read below.
            TokenResponse response = null;
            try
            {
                // Make request for new token
                response = await new TokenClient(
                    client,
                    new TokenClientOptions
                    {
                        ClientId = Startup.CLIENT_ID,
                        ClientSecret = Startup.CLIENT_SECRET,
                        ClientCredentialStyle = ClientCredentialStyle.AuthorizationHeader,
                        Address = Startup.URL_TOKEN
                    }
                ).RequestPasswordTokenAsync(
                    SessionData.Email,
                    SessionData.Password,
                    "shared-public"
                );
            }
            catch (Exception e)
            {
                // Any exception from the token request, such as a network failure, is treated as
                // unverified and leaves the token and the stored credentials untouched.
                SessionData.AuthResult = EAuthResult.NOTVERIFIED;
                return false;
            }

            if (!response.IsError)
            {
                // Replace AccessToken and updates expiry
                SessionData.AccessToken = response.AccessToken;
                // ExpiresIn is a count of seconds from now, stored as UTC. For example, ExpiresIn
                // 3600 received at 10:00 UTC stores an expiry of 11:00 UTC.
                SessionData.TokenExpirationDate = DateTime.UtcNow.AddSeconds(response.ExpiresIn);
                SessionData.IsAuthenticated = true;
                SessionData.AuthResult = EAuthResult.AUTH;
                return true;
            }
            else
            {
                string error = response?.ErrorDescription;
                // With no error description the endpoint stated no reason. The failure is treated
                // like a connectivity problem, and the session is kept so a later call can renew
                // again.
                if (error == null)
                {
                    // Set Not authenticated
                    SessionData.AuthResult = EAuthResult.NOTVERIFIED;
                    return false;
                }

                // A described error means the endpoint refused the grant, so the token, the stored
                // credentials and the expiry are all cleared. The resulting NOAUTH makes
                // CheckTokenExpiraton return false instead of throwing.
                SessionData.AuthResult = EAuthResult.NOAUTH;
                SessionData.AccessToken = "";
                SessionData.Email = "";
                SessionData.Password = "";
                SessionData.TokenExpirationDate = DateTime.MinValue;
                SessionData.IsAuthenticated = false;
                return false;
            }
        }
        #endregion

        #region Errores

        /// <summary>
        /// Deserializes the API's ReturnError JSON and throws the exception mapped to its
        /// ErrorCode, mostly with a localized message from AppResources. An unmapped code throws a
        /// plain Exception carrying the server's message, and a null result throws a plain
        /// Exception with no message. No path returns normally, so every call of this overload ends
        /// the calling request with an exception.
        /// </summary>
        private void ProcessError(string errorAux)
        {
            //deserializar el error
            try
            {
                // Input that is not valid JSON makes this call throw, and the catch below passes
                // that exception on instead of a mapped one.
                ReturnError returnError = JsonConvert.DeserializeObject<ReturnError>(errorAux);

                if (returnError != null)
                {
                    // Some codes share one exception type: ERROR_EMAIL_ALREADY_REGISTERED and
                    // ERROR_EMAIL_ALREADY_REGISTERED_CHRONOS both throw
                    // EmailAlreadyRegisteredException with the same message.
                    switch (returnError.ErrorCode)
                    {
                        case APIErrors.NoInternetException:
                            throw new NoInternetException(Resource.NoInternetException);
                        case APIErrors.NoAuthenticatedException:
                            throw new NoAuthenticatedException(Resource.NoAuthenticatedException);
                        case APIErrors.TheUserDoNotExist:
                            throw new TheUserDoNotExistException(Resource.TheUserDoNotExistException);
                        case APIErrors.ERROR_EMAIL_ALREADY_REGISTERED:
                            throw new EmailAlreadyRegisteredException(Resource.EmailAlreadyRegisteredException);
                        case APIErrors.ERROR_PIN_ALREADY_IN_USE:
                            throw new PinAlreadyInUseException(Resource.PinAlreadyInUseException);
                        case APIErrors.ERROR_TOKEN_NOT_VALID:
                            throw new TokenNotValidException(Resource.SetNewPasswordPage_TokenExpiredOrNotValidError);
                        case APIErrors.ERROR_EMAIL_ALREADY_REGISTERED_CHRONOS:
                            throw new EmailAlreadyRegisteredException(Resource.EmailAlreadyRegisteredException);
                        case APIErrors.ERROR_LAST_MANAGER_IN_ACCOUNT_CHRONOS:
                            throw new LastManagerInAccountException(Resource.LastManagerInAccountException);
                        // This label is a numeric literal rather than an APIErrors constant, so
                        // its value must differ from every constant used in this switch; otherwise
                        // the duplicate case label fails compilation.
                        case 20002:
                            throw new NotLicencesFreeException(Resource.NotLicencesFreeException);
                        case APIErrors.ERROR_INVALID_DATE_OPERATION:
                            // Unlike its neighbours, this exception carries the server's Message
                            // instead of a resource string.
                            throw new InvalidDateOperationException(returnError.Message);
                        case APIErrors.DateAfterNextTimeRecord:
                            throw new DateAfterNextTimeRecordException(Resource.TimeRecordEdit_DateAfterNextTimeRecordException);
                        case APIErrors.DateBeforePriorTimeRecord:
                            throw new DateBeforePriorTimeRecordException(Resource.TimeRecordEdit_DateBeforePriorTimeRecordException);
                        case APIErrors.DateOverlapsPauses:
                            throw new DateOverlapsPausesException(Resource.TimeRecordEdit_DateOverlapsPausesException);
                        case APIErrors.PauseLaterResume:
                            throw new PauseLaterResumeException(Resource.TimeRecordEdit_PauseLaterResumeException);
                        case APIErrors.ResumePriorPause:
                            throw new ResumePriorPauseException(Resource.TimeRecordEdit_ResumePriorPauseException);
                        case APIErrors.DateOverlapsPreviousWorkday:
                            throw new DateOverlapsPreviousWorkdayException(Resource.TimeRecordEdit_DateOverlapsPreviousWorkdayException);
                        case APIErrors.DateOverlapsNextWorkDay:
                            throw new DateOverlapsNextWorkDayException(Resource.TimeRecordEdit_DateOverlapsNextWorkDayException);
                        case APIErrors.StartDateLaterEndDate:
                            throw new StartDateLaterEndDateException(Resource.TimeRecordEdit_StartDateLaterEndDateException);
                        case APIErrors.EndDateBeforeStartDate:
                            throw new EndDateBeforeStartDateException(Resource.TimeRecordEdit_EndDateBeforeStartDateException);
                        case APIErrors.FutureDate:
                            throw new FutureDateException(Resource.AssistedTimeRecordConfirmationPage_FutureDateException);
                        case APIErrors.DateOutWorkday:
                            throw new DateOutWorkdayException(Resource.TimeRecordEdit_DateOutWorkdayException);
                        case APIErrors.PausePriorStartDate:
                            throw new PausePriorStartDateException(Resource.WorkdayEditPage_PausePriorStartDate);
                        case APIErrors.PauseLaterEndDate:
                            throw new PauseLaterEndDateException(Resource.AddWorkday_ErrorPauseLaterEndDateException);
                        case APIErrors.ResumePriorStartDate:
                            throw new ResumePriorStartDateException(Resource.WorkdayEditPage_ResumePriorStartDate);
                        case APIErrors.ResumeLaterEndDate:
                            throw new ResumeLaterEndDateException(Resource.WorkdayEditPage_ResumeLaterEndDate);
                        case APIErrors.NewWorkdayOverlapsWithaRequestedHoliday:
                            throw new NewWorkdayOverlapsWithaRequestedHolidayException(Resource.TimeRecordPanel_NewWorkdayOverlapsWithaRequestedHolidayException);
                        case APIErrors.AssistedDateBeforePriorWorkday:
                            throw new AssistedDateBeforePriorWorkdayException(Resource.AssistedTimeRecordConfirmationPage_AssistedDateBeforePriorWorkdayException);
                        case APIErrors.AssistedDatePriorCurrentWorkDayTimerecords:
                            throw new AssistedDatePriorCurrentWorkDayTimerecordsException(Resource.AssistedTimeRecordConfirmationPage_AssistedDatePriorCurrentWorkDayTimerecords);
                        case APIErrors.AssistedPriorTimeRecordIsNotEndWorkDay:
                            throw new AssistedPriorTimeRecordIsNotEndWorkDayException(Resource.AssistedTimeRecordConfirmationPage_AssistedPriorTimeRecordIsNotEndWorkDay);
                        case APIErrors.AssistedPriorTimeRecordIsPauseWorkDay:
                            throw new AssistedPriorTimeRecordIsPauseWorkDayException(Resource.AssistedTimeRecordConfirmationPage_AssistedPriorTimeRecordIsPauseWorkDay);
                        case APIErrors.AssistedPriorTimeRecordIsEndWorkDay:
                            throw new AssistedPriorTimeRecordIsEndWorkDayException(Resource.AssistedTimeRecordConfirmationPage_AssistedPriorTimeRecordIsEndWorkDay);
                        case APIErrors.AssistedPriorTimeRecordIsResumeWorkDay:
                            throw new AssistedPriorTimeRecordIsResumeWorkDayException(Resource.AssistedTimeRecordConfirmationPage_AssistedPriorTimeRecordIsResumeWorkDay);

                        case APIErrors.ProjectDateOutOfWorkdayBounds:
                            throw new ProjectDateOutOfWorkdayBoundsException(Resource.WorkdayEditPage_ProjectDateOutOfWorkdayBounds);
                        case APIErrors.ProjectDateOverlapsPause:
                            // Several exceptions, this one included, are created without a
                            // message, so their text is whatever their parameterless constructor
                            // provides.
                            throw new ProjectDateOverlapsPauseException();
                        case APIErrors.ProjectStartDateLaterEnd:
                            throw new ProjectStartDateLaterEndException(Resource.WorkdayEditProjectsPage_ErrorStartEndDate);



                        case APIErrors.HolidaysPolicyIsNULL:
                            throw new HolidaysPolicyIsNULLException(Resource.HolidaysPolicyIsNULLException);
                        case APIErrors.EmptyUserList:
                            throw new EmptyUserListException();
                        case APIErrors.HolidaysRequestIsNULL:
                            throw new HolidaysRequestIsNULLException(Resource.HolidaysRequestIsNULLException);
                        case APIErrors.HolidaysRequestDeleteModifiedRequest:
                            throw new HolidaysRequestDeleteModifiedRequestException(Resource.HolidaysRequestDeleteModifiedRequestException);
                        case APIErrors.HolidaysRequestIsAlreadyApproved:
                            throw new HolidaysRequestIsAlreadyApprovedException(Resource.HolidaysRequestIsAlreadyApprovedException);
                        case APIErrors.HolidaysPolicyApproverNotValid:
                            throw new HolidaysPolicyApproverNotValidException();
                        case APIErrors.HolidaysPolicyCannotDeleteRequestsAssociated:
                            throw new HolidaysPolicyCannotDeleteRequestsAssociatedException(Resource.HolidaysPolicyCannotDeleteRequestsAssociatedException);
                        case APIErrors.HolidaysRequestWorkingDaysNotSeleted:
                            throw new HolidaysRequestWorkingDaysNotSeletedException(Resource.HolidaysRequestWorkingDaysNotSeletedException);
                        case APIErrors.HolidaysRequestMaxDaysPolicyExceeded:
                            throw new HolidaysRequestMaxDaysPolicyExceededException(Resource.HolidaysRequestMaxDaysPolicyExceededException);
                        case APIErrors.HolidaysRequestMaxValidDateExceeded:
                            throw new HolidaysRequestMaxValidDateExceededException(Resource.HolidaysRequestMaxValidDateExceededException);
                        case APIErrors.HolidaysRequestOverlapsTimeRecords:
                            throw new HolidaysRequestOverlapsTimeRecordsException(Resource.HolidaysRequestOverlapsTimeRecordsException);
                        case APIErrors.HolidaysRequestRequestedDaysAlreadyRequested:
                            throw new HolidaysRequestRequestedDaysAlreadyRequestedException(Resource.HolidaysRequestRequestedDaysAlreadyRequestedException);
                        case APIErrors.HolidaysRequestBelowMinDay:
                            throw new HolidaysRequestBelowMinDayException(Resource.HolidaysRequestBelowMinDayException);

                        case APIErrors.WorkDayAlreadyStarted:
                            throw new WorkDayAlreadyStartedException(Resource.WorkDayAlreadyStartedException);
                        case APIErrors.WorkdayNotStarted:
                            throw new WorkdayNotStartedException(Resource.WorkdayNotStartedException);
                        case APIErrors.WorkdayPauseOrResumeNotValid:
                            throw new WorkdayPauseOrResumeNotValidException(Resource.WorkdayPauseOrResumeNotValidException);
                        case APIErrors.WorkdayNotInWorking:
                            throw new WorkdayNotInWorkingException(Resource.WorkdayNotInWorkingException);
                        case APIErrors.NotManager:
                            throw new NotManagerException(Resource.NotManagerException);
                        case APIErrors.NotTeamLeader:
                            throw new NotTeamLeaderException();
                        case APIErrors.RequestNotOwned:
                            throw new RequestNotOwnedException();
                        case APIErrors.UserNotBelongCustomer:
                            throw new UserNotBelongCustomerException();
                        case APIErrors.UserIsNotOwner:
                            throw new UserIsNotOwnerException();
                        case APIErrors.NotValidApprover:
                            throw new NotValidApproverException(Resource.NotValidApproverException);
                        case APIErrors.WorkLeaveRequestIsNULL:
                            throw new WorkLeaveRequestIsNULLException(Resource.WorkLeaveRequestIsNullException);
                        case APIErrors.WorkLeaveIsDisabled:
                            throw new WorkLeaveIsDisabledException(Resource.WorkLeaveIsDisabledException);
                        case APIErrors.WorkLeavePropertyNotEditable:
                            throw new WorkLeavePropertyNotEditableException(Resource.WorkLeavePropertyNotEditableException);
                        case APIErrors.WorkLeaveIsNULL:
                            throw new WorkLeaveIsNULLException(Resource.WorkLeaveIsNULLException);
                        case APIErrors.WorkLeaveRequestOverlapsOthers:
                            throw new WorkLeaveRequestOverlapsOthersException(Resource.WorkLeaveRequestOverlapsOthersException);
                        case APIErrors.WorkLeaveHasRequests:
                            throw new WorkLeaveHasRequestsException(Resource.WorkLeaveHasRequestsException);
                        default:
                            // Codes with no case keep the server's message, so callers can still
                            // show it even though no specific exception type exists for them.
                            throw new Exception(returnError.Message);
                    }
                }
                else
                {
                    throw new Exception();
                }
            }
            catch (Exception e)
            {
                throw e;
            }

        }
        /// <summary>
        /// Builds a ReturnError for the two client-side conditions, no internet and not
        /// authenticated, serializes it and feeds it to the string overload. These cases therefore
        /// throw the same localized exceptions as the matching server error codes. Any other value
        /// leaves ErrorCode at 0, and the method returns without throwing.
        /// </summary>
        private void ProcessError(long error)
        {
            ReturnError returnError = new ReturnError()
            {
                ErrorCode = 0
            };

            if (error == APIErrors.NoInternetException)
            {
                returnError.ErrorCode = APIErrors.NoInternetException;
            }
            else if (error == APIErrors.NoAuthenticatedException)
            {
                returnError.ErrorCode = APIErrors.NoAuthenticatedException;
            }
            // Only a positive code is forwarded; the 0 set above marks an input that matched
            // neither condition.
            if (returnError.ErrorCode > 0)
            {
                string errorAux = JsonConvert.SerializeObject(returnError);
                ProcessError(errorAux);
            }
        }

        #endregion


    }
}
