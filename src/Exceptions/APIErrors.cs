/*
 * Holds numeric error codes as named constants, so callers can compare a returned code against a
 * name rather than a bare literal. The first group is typed long and the region group int. An int
 * constant compared with a long code widens implicitly, so both groups work in the same
 * comparison. Because these are const fields, their values are copied into every compiled caller,
 * so changing a value needs those callers rebuilt.
 */
namespace RalleLia.Exceptions
{
    public static class APIErrors
    {
        public const long ERROR_EMAIL_ALREADY_REGISTERED = 10003;
        public const long ERROR_TOKEN_NOT_VALID = 10007;
        public const long ERROR_NOT_AUTHORIZED = 20001;
        public const long ERROR_NOT_LICENCES_FREE = 20002;
        public const long ERROR_INVALID_DATE_OPERATION = 30001;
        /// <summary>
        /// These three use four-digit values, outside the five-digit blocks that most other names
        /// here fall in.
        /// </summary>
        public const long ERROR_PIN_ALREADY_IN_USE = 4001;
        public const long ERROR_EMAIL_ALREADY_REGISTERED_CHRONOS = 4002;
        public const long ERROR_LAST_MANAGER_IN_ACCOUNT_CHRONOS = 4003;
        public const long TheUserDoNotExist = 10005;
        /// <summary>
        /// 100 and 101 sit far below every other code in this class.
        /// </summary>
        public const long NoInternetException = 100;
        public const long NoAuthenticatedException = 101;
        #region bug ids
        /// <summary>
        /// Inside the region, the names group by leading digits: 30018 to 30021 for workday state,
        /// 301xx for workday and time-record date checks, 3015x for assisted records, 3017x for
        /// project intervals, 3005x to 3006x mostly for holidays, and 303xx for roles and
        /// ownership.
        /// </summary>
        public const int WorkDayAlreadyStarted = 30018;
        public const int WorkdayNotStarted = 30019;
        public const int WorkdayPauseOrResumeNotValid = 30020;
        public const int WorkdayNotInWorking = 30021;
        public const int EndDatePrevious = 30101;
        public const int DateAfterNextTimeRecord = 30102;
        public const int DateBeforePriorTimeRecord = 30103;
        public const int DateOverlapsPauses = 30104;
        public const int PauseLaterResume = 30105;
        public const int ResumePriorPause = 30106;
        public const int DateOverlapsPreviousWorkday = 30107;
        public const int DateOverlapsNextWorkDay = 30108;
        public const int StartDateLaterEndDate = 30109;
        public const int EndDateBeforeStartDate = 30110;
        public const int FutureDate = 30111;
        public const int DateOutWorkday = 30112;
        public const int PausePriorStartDate = 30113;
        public const int PauseLaterEndDate = 30114;
        public const int ResumePriorStartDate = 30115;
        public const int ResumeLaterEndDate = 30116;
        public const int NewWorkdayOverlapsWithaRequestedHoliday = 30117;
        public const int AssistedDateBeforePriorWorkday = 30150;
        public const int AssistedDatePriorCurrentWorkDayTimerecords = 30151;
        public const int AssistedPriorTimeRecordIsNotEndWorkDay = 30152;
        public const int AssistedPriorTimeRecordIsPauseWorkDay = 30153;
        public const int AssistedPriorTimeRecordIsEndWorkDay = 30154;
        public const int AssistedPriorTimeRecordIsResumeWorkDay = 30155;
        public const int ProjectDateOutOfWorkdayBounds = 30175;
        public const int ProjectDateOverlapsPause = 30176;
        public const int ProjectStartDateLaterEnd = 30177;
        public const int HolidaysPolicyIsNULL = 30050;
        public const int EmptyUserList = 30051;
        public const int HolidaysRequestIsNULL = 30052;
        public const int HolidaysRequestDeleteModifiedRequest = 30053;
        public const int HolidaysRequestIsAlreadyApproved = 30054;
        public const int HolidaysPolicyApproverNotValid = 30055;
        public const int HolidaysRequestWorkingDaysNotSeleted = 30056;
        public const int HolidaysRequestMaxDaysPolicyExceeded = 30057;
        public const int HolidaysRequestMaxValidDateExceeded = 30058;
        public const int HolidaysRequestOverlapsTimeRecords = 30059;
        public const int HolidaysRequestRequestedDaysAlreadyRequested = 30060;
        public const int HolidaysPolicyCannotDeleteRequestsAssociated = 30061;
        public const int HolidaysRequestBelowMinDay = 30063;
        public const int NotManager = 30301;
        public const int NotTeamLeader = 30302;
        public const int RequestNotOwned = 30303;
        public const int UserNotBelongCustomer = 30304;
        public const int UserIsNotOwner = 30305;
        public const int NotValidApprover = 30306;
        /// <summary>
        /// Shares 30001 with ERROR_INVALID_DATE_OPERATION, so a received 30001 equals both names.
        /// </summary>
        public const int InvalidDateException_Generic = 30001;
        public const int NotAuthorizedException_Generic = 30002;
        public const int IncoherenceOperationException_Generic = 30003;
        /// <summary>
        /// The 351xx block covers work leaves and their requests.
        /// </summary>
        public const int WorkLeaveRequestIsNULL = 35100;
        public const int WorkLeaveIsDisabled= 35101;
        public const int WorkLeavePropertyNotEditable= 35102;
        public const int WorkLeaveIsNULL= 35103;
        public const int WorkLeaveRequestOverlapsOthers= 35104;
        public const int WorkLeaveHasRequests= 35105;

        #endregion
    }
}
