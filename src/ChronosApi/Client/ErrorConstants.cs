/*
 * Numeric error codes grouped by range: 1xxxx and 4xxx for account and registration, 200xx for
 * authorization and licences, 300xx for holidays and generic errors, 301xx for workday date
 * checks, 3015x for assisted records, 3017x for project intervals and 3030x for role and ownership
 * checks. Callers compare a received code against these constants to choose a message or an
 * action.
 */
namespace RalleLia.ChronosApi.Client
{
    public static class ErrorConstants
    {
        /// <summary>
        /// The first group is typed long and the later groups int. Equality comparisons work across
        /// both types, but a switch on an int value cannot use these long constants as case labels
        /// without a cast.
        /// </summary>
        public const long ERROR_EMAIL_ALREADY_REGISTERED = 10003;
        public const long ERROR_NOT_AUTHORIZED = 20001;
        public const long ERROR_NOT_LICENCES_FREE = 20002;
        /// <summary>
        /// Shares the value 30001 with InvalidDateException_Generic, so a code of 30001 matches
        /// both, and one switch cannot list both as case labels.
        /// </summary>
        public const long ERROR_INVALID_DATE_OPERATION = 30001;
        public const long ERROR_PIN_ALREADY_IN_USE = 4001;
        public const long ERROR_EMAIL_ALREADY_REGISTERED_CHRONOS = 4002;
        public const long ERROR_LAST_MANAGER_IN_ACCOUNT_CHRONOS = 4003;


        /// <summary>
        /// Workday date-validation codes run consecutively from 30101 to 30117, one for each rule
        /// about start, end, pause and resume times.
        /// </summary>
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
        /// <summary>
        /// Assisted time-record codes start at 30150 and describe where the submitted date falls
        /// relative to the prior workday or time record.
        /// </summary>
        public const int AssistedDateBeforePriorWorkday = 30150;
        public const int AssistedDatePriorCurrentWorkDayTimerecords = 30151;
        public const int AssistedPriorTimeRecordIsNotEndWorkDay = 30152;
        public const int AssistedPriorTimeRecordIsPauseWorkDay = 30153;
        public const int AssistedPriorTimeRecordIsEndWorkDay = 30154;
        public const int AssistedPriorTimeRecordIsResumeWorkDay = 30155;

        public const int ProjectDateOutOfWorkdayBounds = 30175;
        public const int ProjectDateOverlapsPause = 30176;
        public const int ProjectStartDateLaterEnd = 30177;

        /// <summary>
        /// Holidays policy and request codes run from 30050 to 30063, sitting in the same 300xx
        /// range as the generic codes at 30001 to 30003.
        /// </summary>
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

        /// <summary>
        /// Permission codes for role and ownership checks on requests and users.
        /// </summary>
        public const int NotManager = 30301;
        public const int NotTeamLeader = 30302;
        public const int RequestNotOwned = 30303;
        public const int UserNotBelongCustomer = 30304;
        public const int UserIsNotOwner = 30305;


        public const int InvalidDateException_Generic = 30001;
        public const int NotAuthorizedException_Generic = 30002;
        public const int IncoherenceOperationException_Generic = 30003;

    }
}
