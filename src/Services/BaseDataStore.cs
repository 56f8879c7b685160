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
        public HttpClient client;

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

                        HttpResponseMessage response = await client.GetAsync(url);

                        if (response.StatusCode == System.Net.HttpStatusCode.Unauthorized)
                        {
                            ProcessError(101L);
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
                        ProcessError(101L);
                    }
                }
                else
                {
                    ProcessError(100L);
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
        /// PostAsync
        /// </summary>
        /// <param name="url"></param>
        /// <param name="body"></param>
        /// <param name="checkToken"></param>
        /// <returns></returns>
        public async Task<string> PostAsync(string url, string body, bool checkToken = true)
        {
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

                        if (response.StatusCode == System.Net.HttpStatusCode.Unauthorized)
                        {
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
                        ProcessError(101L);
                    }
                }
                else
                {
                    ProcessError(100L);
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
        /// PostFileAsync
        /// </summary>
        /// <param name="url"></param>
        /// <param name="file"></param>
        /// <param name="fileName"></param>
        /// <param name="checkToken"></param>
        /// <returns></returns>
        public async Task<string> PostFileAsync(string url, byte[] file, string fileName, bool checkToken = true)
        {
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

                        MultipartFormDataContent multipartContent = new MultipartFormDataContent();
                        multipartContent.Add(new ByteArrayContent(file), "file", fileName);
                        HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Post, url) { Content = multipartContent };
                        request.Headers.Add("Accept", "multipart/form-data");
                        HttpResponseMessage response = await client.SendAsync(request);

                        if (response.StatusCode == System.Net.HttpStatusCode.Unauthorized)
                        {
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
                        ProcessError(101L);
                    }
                }
                else
                {
                    ProcessError(100L);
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
        /// PutAsync
        /// </summary>
        /// <param name="url"></param>
        /// <param name="body"></param>
        /// <param name="checkToken"></param>
        /// <returns></returns>
        public async Task<string> PutAsync(string url, string body, bool checkToken = true)
        {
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
                            ProcessError(101L);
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
                        ProcessError(101L);
                    }
                }
                else
                {
                    ProcessError(100L);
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
                        ProcessError(101L);
                    }
                }
                else
                {
                    ProcessError(100L);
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

        public async Task<bool> CheckTokenExpiraton()
        {
            try
            {
                if (SessionData.TokenIsExpired)
                {
                    if (!await RenewToken())
                    {
                        SessionData.IsAuthenticated = false;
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

        public async Task<bool> RenewToken()
        {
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
                SessionData.AuthResult = EAuthResult.NOTVERIFIED;
                return false;
            }

            if (!response.IsError)
            {
                // Replace AccessToken and updates expiry
                SessionData.AccessToken = response.AccessToken;
                SessionData.TokenExpirationDate = DateTime.UtcNow.AddSeconds(response.ExpiresIn);
                SessionData.IsAuthenticated = true;
                SessionData.AuthResult = EAuthResult.AUTH;
                return true;
            }
            else
            {
                string error = response?.ErrorDescription;
                if (error == null)
                {
                    // Set Not authenticated
                    SessionData.AuthResult = EAuthResult.NOTVERIFIED;
                    return false;
                }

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

        private void ProcessError(string errorAux)
        {
            //deserializar el error
            try
            {
                ReturnError returnError = JsonConvert.DeserializeObject<ReturnError>(errorAux);

                if (returnError != null)
                {
                    switch (returnError.ErrorCode)
                    {
                        case 100:
                            throw new NoInternetException(Resource.NoInternetException);
                        case 101:
                            throw new NoAuthenticatedException(Resource.NoAuthenticatedException);
                        case 10005:
                            throw new TheUserDoNotExistException(Resource.TheUserDoNotExistException);
                        case 10003:
                            throw new EmailAlreadyRegisteredException(Resource.EmailAlreadyRegisteredException);
                        case 4001:
                            throw new PinAlreadyInUseException(Resource.PinAlreadyInUseException);
                        case 10007:
                            throw new TokenNotValidException(Resource.SetNewPasswordPage_TokenExpiredOrNotValidError);
                        case 4002:
                            throw new EmailAlreadyRegisteredException(Resource.EmailAlreadyRegisteredException);
                        case 4003:
                            throw new LastManagerInAccountException(Resource.LastManagerInAccountException);
                        case 20002:
                            throw new NotLicencesFreeException(Resource.NotLicencesFreeException);
                        case 30001:
                            throw new InvalidDateOperationException(returnError.Message);
                        case 30102:
                            throw new DateAfterNextTimeRecordException(Resource.TimeRecordEdit_DateAfterNextTimeRecordException);
                        case 30103:
                            throw new DateBeforePriorTimeRecordException(Resource.TimeRecordEdit_DateBeforePriorTimeRecordException);
                        case 30104:
                            throw new DateOverlapsPausesException(Resource.TimeRecordEdit_DateOverlapsPausesException);
                        case 30105:
                            throw new PauseLaterResumeException(Resource.TimeRecordEdit_PauseLaterResumeException);
                        case 30106:
                            throw new ResumePriorPauseException(Resource.TimeRecordEdit_ResumePriorPauseException);
                        case 30107:
                            throw new DateOverlapsPreviousWorkdayException(Resource.TimeRecordEdit_DateOverlapsPreviousWorkdayException);
                        case 30108:
                            throw new DateOverlapsNextWorkDayException(Resource.TimeRecordEdit_DateOverlapsNextWorkDayException);
                        case 30109:
                            throw new StartDateLaterEndDateException(Resource.TimeRecordEdit_StartDateLaterEndDateException);
                        case 30110:
                            throw new EndDateBeforeStartDateException(Resource.TimeRecordEdit_EndDateBeforeStartDateException);
                        case 30111:
                            throw new FutureDateException(Resource.AssistedTimeRecordConfirmationPage_FutureDateException);
                        case 30112:
                            throw new DateOutWorkdayException(Resource.TimeRecordEdit_DateOutWorkdayException);
                        case 30113:
                            throw new PausePriorStartDateException(Resource.WorkdayEditPage_PausePriorStartDate);
                        case 30114:
                            throw new PauseLaterEndDateException(Resource.AddWorkday_ErrorPauseLaterEndDateException);
                        case 30115:
                            throw new ResumePriorStartDateException(Resource.WorkdayEditPage_ResumePriorStartDate);
                        case 30116:
                            throw new ResumeLaterEndDateException(Resource.WorkdayEditPage_ResumeLaterEndDate);
                        case 30117:
                            throw new NewWorkdayOverlapsWithaRequestedHolidayException(Resource.TimeRecordPanel_NewWorkdayOverlapsWithaRequestedHolidayException);
                        case 30150:
                            throw new AssistedDateBeforePriorWorkdayException(Resource.AssistedTimeRecordConfirmationPage_AssistedDateBeforePriorWorkdayException);
                        case 30151:
                            throw new AssistedDatePriorCurrentWorkDayTimerecordsException(Resource.AssistedTimeRecordConfirmationPage_AssistedDatePriorCurrentWorkDayTimerecords);
                        case 30152:
                            throw new AssistedPriorTimeRecordIsNotEndWorkDayException(Resource.AssistedTimeRecordConfirmationPage_AssistedPriorTimeRecordIsNotEndWorkDay);
                        case 30153:
                            throw new AssistedPriorTimeRecordIsPauseWorkDayException(Resource.AssistedTimeRecordConfirmationPage_AssistedPriorTimeRecordIsPauseWorkDay);
                        case 30154:
                            throw new AssistedPriorTimeRecordIsEndWorkDayException(Resource.AssistedTimeRecordConfirmationPage_AssistedPriorTimeRecordIsEndWorkDay);
                        case 30155:
                            throw new AssistedPriorTimeRecordIsResumeWorkDayException(Resource.AssistedTimeRecordConfirmationPage_AssistedPriorTimeRecordIsResumeWorkDay);

                        case 30175:
                            throw new ProjectDateOutOfWorkdayBoundsException(Resource.WorkdayEditPage_ProjectDateOutOfWorkdayBounds);
                        case 30176:
                            throw new ProjectDateOverlapsPauseException();
                        case 30177:
                            throw new ProjectStartDateLaterEndException(Resource.WorkdayEditProjectsPage_ErrorStartEndDate);



                        case 30050:
                            throw new HolidaysPolicyIsNULLException(Resource.HolidaysPolicyIsNULLException);
                        case 30051:
                            throw new EmptyUserListException();
                        case 30052:
                            throw new HolidaysRequestIsNULLException(Resource.HolidaysRequestIsNULLException);
                        case 30053:
                            throw new HolidaysRequestDeleteModifiedRequestException(Resource.HolidaysRequestDeleteModifiedRequestException);
                        case 30054:
                            throw new HolidaysRequestIsAlreadyApprovedException(Resource.HolidaysRequestIsAlreadyApprovedException);
                        case 30055:
                            throw new HolidaysPolicyApproverNotValidException();
                        case 30061:
                            throw new HolidaysPolicyCannotDeleteRequestsAssociatedException(Resource.HolidaysPolicyCannotDeleteRequestsAssociatedException);
                        case 30056:
                            throw new HolidaysRequestWorkingDaysNotSeletedException(Resource.HolidaysRequestWorkingDaysNotSeletedException);
                        case 30057:
                            throw new HolidaysRequestMaxDaysPolicyExceededException(Resource.HolidaysRequestMaxDaysPolicyExceededException);
                        case 30058:
                            throw new HolidaysRequestMaxValidDateExceededException(Resource.HolidaysRequestMaxValidDateExceededException);
                        case 30059:
                            throw new HolidaysRequestOverlapsTimeRecordsException(Resource.HolidaysRequestOverlapsTimeRecordsException);
                        case 30060:
                            throw new HolidaysRequestRequestedDaysAlreadyRequestedException(Resource.HolidaysRequestRequestedDaysAlreadyRequestedException);
                        case 30063:
                            throw new HolidaysRequestBelowMinDayException(Resource.HolidaysRequestBelowMinDayException);

                        case 30018:
                            throw new WorkDayAlreadyStartedException(Resource.WorkDayAlreadyStartedException);
                        case 30019:
                            throw new WorkdayNotStartedException(Resource.WorkdayNotStartedException);
                        case 30020:
                            throw new WorkdayPauseOrResumeNotValidException(Resource.WorkdayPauseOrResumeNotValidException);
                        case 30021:
                            throw new WorkdayNotInWorkingException(Resource.WorkdayNotInWorkingException);
                        case 30301:
                            throw new NotManagerException(Resource.NotManagerException);
                        case 30302:
                            throw new NotTeamLeaderException();
                        case 30303:
                            throw new RequestNotOwnedException();
                        case 30304:
                            throw new UserNotBelongCustomerException();
                        case 30305:
                            throw new UserIsNotOwnerException();
                        case 30306:
                            throw new NotValidApproverException(Resource.NotValidApproverException);
                        case 35100:
                            throw new WorkLeaveRequestIsNULLException(Resource.WorkLeaveRequestIsNullException);
                        case 35101:
                            throw new WorkLeaveIsDisabledException(Resource.WorkLeaveIsDisabledException);
                        case 35102:
                            throw new WorkLeavePropertyNotEditableException(Resource.WorkLeavePropertyNotEditableException);
                        case 35103:
                            throw new WorkLeaveIsNULLException(Resource.WorkLeaveIsNULLException);
                        case 35104:
                            throw new WorkLeaveRequestOverlapsOthersException(Resource.WorkLeaveRequestOverlapsOthersException);
                        case 35105:
                            throw new WorkLeaveHasRequestsException(Resource.WorkLeaveHasRequestsException);
                        default:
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
        private void ProcessError(long error)
        {
            ReturnError returnError = new ReturnError()
            {
                ErrorCode = 0
            };

            if (error == 100L)
            {
                returnError.ErrorCode = 100L;
            }
            else if (error == 101L)
            {
                returnError.ErrorCode = 101L;
            }
            if (returnError.ErrorCode > 0)
            {
                string errorAux = JsonConvert.SerializeObject(returnError);
                ProcessError(errorAux);
            }
        }

        #endregion


    }
}
