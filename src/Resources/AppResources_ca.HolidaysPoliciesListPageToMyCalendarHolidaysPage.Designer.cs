namespace RalleLia.Resources {
    public partial class AppResources_ca {
        
        public static string HolidaysPoliciesListPage_NoCustomersTitle {
            get {
                return ResourceManager.GetString("HolidaysPoliciesListPage_NoCustomersTitle", resourceCulture);
            }
        }
        
        public static string HolidaysPoliciesListPage_NoHolidaysPoliciesDescription {
            get {
                return ResourceManager.GetString("HolidaysPoliciesListPage_NoHolidaysPoliciesDescription", resourceCulture);
            }
        }
        
        public static string HolidaysPoliciesListPage_NoHolidaysPoliciesTitle {
            get {
                return ResourceManager.GetString("HolidaysPoliciesListPage_NoHolidaysPoliciesTitle", resourceCulture);
            }
        }
        
        public static string HolidaysPoliciesListPage_Title {
            get {
                return ResourceManager.GetString("HolidaysPoliciesListPage_Title", resourceCulture);
            }
        }
        
        public static string HolidaysPoliciesPage_AllInformationWillBeDeleted {
            get {
                return ResourceManager.GetString("HolidaysPoliciesPage_AllInformationWillBeDeleted", resourceCulture);
            }
        }
        
        public static string HolidaysPoliciesPage_Approvers {
            get {
                return ResourceManager.GetString("HolidaysPoliciesPage_Approvers", resourceCulture);
            }
        }
        
        public static string HolidaysPoliciesPage_ApproversPlaceholder {
            get {
                return ResourceManager.GetString("HolidaysPoliciesPage_ApproversPlaceholder", resourceCulture);
            }
        }
        
        public static string HolidaysPoliciesPage_AssignedUsers {
            get {
                return ResourceManager.GetString("HolidaysPoliciesPage_AssignedUsers", resourceCulture);
            }
        }
        
        public static string HolidaysPoliciesPage_AssignedUsersPlaceholder {
            get {
                return ResourceManager.GetString("HolidaysPoliciesPage_AssignedUsersPlaceholder", resourceCulture);
            }
        }
        
        public static string HolidaysPoliciesPage_CannotDeleteRequestsAssociated {
            get {
                return ResourceManager.GetString("HolidaysPoliciesPage_CannotDeleteRequestsAssociated", resourceCulture);
            }
        }
        
        public static string HolidaysPoliciesPage_Delete {
            get {
                return ResourceManager.GetString("HolidaysPoliciesPage_Delete", resourceCulture);
            }
        }
        
        public static string HolidaysPoliciesPage_Description {
            get {
                return ResourceManager.GetString("HolidaysPoliciesPage_Description", resourceCulture);
            }
        }
        
        public static string HolidaysPoliciesPage_EnterPolicyName {
            get {
                return ResourceManager.GetString("HolidaysPoliciesPage_EnterPolicyName", resourceCulture);
            }
        }
        
        public static string HolidaysPoliciesPage_EnterPolicyNameDuplicate {
            get {
                return ResourceManager.GetString("HolidaysPoliciesPage_EnterPolicyNameDuplicate", resourceCulture);
            }
        }
        
        public static string HolidaysPoliciesPage_EnterTotalDaysPerYear {
            get {
                return ResourceManager.GetString("HolidaysPoliciesPage_EnterTotalDaysPerYear", resourceCulture);
            }
        }
        
        public static string HolidaysPoliciesPage_EnterTotalDaysPerYearGreaterThan {
            get {
                return ResourceManager.GetString("HolidaysPoliciesPage_EnterTotalDaysPerYearGreaterThan", resourceCulture);
            }
        }
        
        public static string HolidaysPoliciesPage_HolidaysType {
            get {
                return ResourceManager.GetString("HolidaysPoliciesPage_HolidaysType", resourceCulture);
            }
        }
        
        public static string HolidaysPoliciesPage_HolidaysValidity {
            get {
                return ResourceManager.GetString("HolidaysPoliciesPage_HolidaysValidity", resourceCulture);
            }
        }
        
        public static string HolidaysPoliciesPage_IsNotEmpty {
            get {
                return ResourceManager.GetString("HolidaysPoliciesPage_IsNotEmpty", resourceCulture);
            }
        }
        
        public static string HolidaysPoliciesPage_NoApproversSelected {
            get {
                return ResourceManager.GetString("HolidaysPoliciesPage_NoApproversSelected", resourceCulture);
            }
        }
        
        public static string HolidaysPoliciesPage_NoUsersSelected {
            get {
                return ResourceManager.GetString("HolidaysPoliciesPage_NoUsersSelected", resourceCulture);
            }
        }
        
        public static string HolidaysPoliciesPage_PickerHolidaysType {
            get {
                return ResourceManager.GetString("HolidaysPoliciesPage_PickerHolidaysType", resourceCulture);
            }
        }
        
        public static string HolidaysPoliciesPage_PickerHolidaysValidityDay {
            get {
                return ResourceManager.GetString("HolidaysPoliciesPage_PickerHolidaysValidityDay", resourceCulture);
            }
        }
        
        public static string HolidaysPoliciesPage_PickerHolidaysValidityDayAndMonth {
            get {
                return ResourceManager.GetString("HolidaysPoliciesPage_PickerHolidaysValidityDayAndMonth", resourceCulture);
            }
        }
        
        public static string HolidaysPoliciesPage_PickerHolidaysValidityMonth {
            get {
                return ResourceManager.GetString("HolidaysPoliciesPage_PickerHolidaysValidityMonth", resourceCulture);
            }
        }
        
        public static string HolidaysPoliciesPage_PickerHolidaysValidityYear {
            get {
                return ResourceManager.GetString("HolidaysPoliciesPage_PickerHolidaysValidityYear", resourceCulture);
            }
        }
        
        public static string HolidaysPoliciesPage_PolicyName {
            get {
                return ResourceManager.GetString("HolidaysPoliciesPage_PolicyName", resourceCulture);
            }
        }
        
        public static string HolidaysPoliciesPage_PolicyNamePlaceholder {
            get {
                return ResourceManager.GetString("HolidaysPoliciesPage_PolicyNamePlaceholder", resourceCulture);
            }
        }
        
        public static string HolidaysPoliciesPage_Save {
            get {
                return ResourceManager.GetString("HolidaysPoliciesPage_Save", resourceCulture);
            }
        }
        
        public static string HolidaysPoliciesPage_SaveAndContinue {
            get {
                return ResourceManager.GetString("HolidaysPoliciesPage_SaveAndContinue", resourceCulture);
            }
        }
        
        public static string HolidaysPoliciesPage_SaveAndContinueDescription {
            get {
                return ResourceManager.GetString("HolidaysPoliciesPage_SaveAndContinueDescription", resourceCulture);
            }
        }
        
        public static string HolidaysPoliciesPage_SaveSuccessfully {
            get {
                return ResourceManager.GetString("HolidaysPoliciesPage_SaveSuccessfully", resourceCulture);
            }
        }
        
        public static string HolidaysPoliciesPage_SelectApprovers {
            get {
                return ResourceManager.GetString("HolidaysPoliciesPage_SelectApprovers", resourceCulture);
            }
        }
        
        public static string HolidaysPoliciesPage_SelectUsers {
            get {
                return ResourceManager.GetString("HolidaysPoliciesPage_SelectUsers", resourceCulture);
            }
        }
        
        public static string HolidaysPoliciesPage_Title {
            get {
                return ResourceManager.GetString("HolidaysPoliciesPage_Title", resourceCulture);
            }
        }
        
        public static string HolidaysPoliciesPage_TotalDaysPerYear {
            get {
                return ResourceManager.GetString("HolidaysPoliciesPage_TotalDaysPerYear", resourceCulture);
            }
        }
        
        public static string HolidaysPoliciesPage_TotalDaysPerYearPlaceholder {
            get {
                return ResourceManager.GetString("HolidaysPoliciesPage_TotalDaysPerYearPlaceholder", resourceCulture);
            }
        }
        
        public static string HolidaysPoliciesPage_UserIdsExceedMaxDays {
            get {
                return ResourceManager.GetString("HolidaysPoliciesPage_UserIdsExceedMaxDays", resourceCulture);
            }
        }
        
        public static string HolidaysPoliciesPage_UserIdsHolidayTypeChanges {
            get {
                return ResourceManager.GetString("HolidaysPoliciesPage_UserIdsHolidayTypeChanges", resourceCulture);
            }
        }
        
        public static string HolidaysPoliciesPage_UserIdsRequestExceedMaxDate {
            get {
                return ResourceManager.GetString("HolidaysPoliciesPage_UserIdsRequestExceedMaxDate", resourceCulture);
            }
        }
        
        public static string HolidaysPoliciesPage_WithoutApprovers {
            get {
                return ResourceManager.GetString("HolidaysPoliciesPage_WithoutApprovers", resourceCulture);
            }
        }
        
        public static string HolidaysPoliciesSelectApprovers_Title {
            get {
                return ResourceManager.GetString("HolidaysPoliciesSelectApprovers_Title", resourceCulture);
            }
        }
        
        public static string HolidaysPoliciesSelectAssignedUsers_Title {
            get {
                return ResourceManager.GetString("HolidaysPoliciesSelectAssignedUsers_Title", resourceCulture);
            }
        }
        
        public static string HolidaysPoliciesSelectPage_MoreDays {
            get {
                return ResourceManager.GetString("HolidaysPoliciesSelectPage_MoreDays", resourceCulture);
            }
        }
        
        public static string HolidaysPoliciesSelectPage_MorePolicies {
            get {
                return ResourceManager.GetString("HolidaysPoliciesSelectPage_MorePolicies", resourceCulture);
            }
        }
        
        public static string HolidaysPoliciesSelectPage_NoUsersTitle {
            get {
                return ResourceManager.GetString("HolidaysPoliciesSelectPage_NoUsersTitle", resourceCulture);
            }
        }
        
        public static string HolidaysPolicyCannotDeleteRequestsAssociatedException {
            get {
                return ResourceManager.GetString("HolidaysPolicyCannotDeleteRequestsAssociatedException", resourceCulture);
            }
        }
        
        public static string HolidaysPolicyIsNULLException {
            get {
                return ResourceManager.GetString("HolidaysPolicyIsNULLException", resourceCulture);
            }
        }
        
        public static string HolidaysRequestBelowMinDayException {
            get {
                return ResourceManager.GetString("HolidaysRequestBelowMinDayException", resourceCulture);
            }
        }
        
        public static string HolidaysRequestDeleteModifiedRequestException {
            get {
                return ResourceManager.GetString("HolidaysRequestDeleteModifiedRequestException", resourceCulture);
            }
        }
        
        public static string HolidaysRequestIsAlreadyApprovedException {
            get {
                return ResourceManager.GetString("HolidaysRequestIsAlreadyApprovedException", resourceCulture);
            }
        }
        
        public static string HolidaysRequestIsNULLException {
            get {
                return ResourceManager.GetString("HolidaysRequestIsNULLException", resourceCulture);
            }
        }
        
        public static string HolidaysRequestListPage_DaysLeft {
            get {
                return ResourceManager.GetString("HolidaysRequestListPage_DaysLeft", resourceCulture);
            }
        }
        
        public static string HolidaysRequestListPage_HolidaysRequestIsNULLException {
            get {
                return ResourceManager.GetString("HolidaysRequestListPage_HolidaysRequestIsNULLException", resourceCulture);
            }
        }
        
        public static string HolidaysRequestListPage_NoHolidaysPolicy {
            get {
                return ResourceManager.GetString("HolidaysRequestListPage_NoHolidaysPolicy", resourceCulture);
            }
        }
        
        public static string HolidaysRequestListPage_NoHolidaysPolicyMessage {
            get {
                return ResourceManager.GetString("HolidaysRequestListPage_NoHolidaysPolicyMessage", resourceCulture);
            }
        }
        
        public static string HolidaysRequestListPage_NoHolidaysRequestDescription {
            get {
                return ResourceManager.GetString("HolidaysRequestListPage_NoHolidaysRequestDescription", resourceCulture);
            }
        }
        
        public static string HolidaysRequestListPage_NoHolidaysRequestTitle {
            get {
                return ResourceManager.GetString("HolidaysRequestListPage_NoHolidaysRequestTitle", resourceCulture);
            }
        }
        
        public static string HolidaysRequestListPage_NoMoreHolidaysError {
            get {
                return ResourceManager.GetString("HolidaysRequestListPage_NoMoreHolidaysError", resourceCulture);
            }
        }
        
        public static string HolidaysRequestListPage_RequestedDateText {
            get {
                return ResourceManager.GetString("HolidaysRequestListPage_RequestedDateText", resourceCulture);
            }
        }
        
        public static string HolidaysRequestListPage_RequestStatusText {
            get {
                return ResourceManager.GetString("HolidaysRequestListPage_RequestStatusText", resourceCulture);
            }
        }
        
        public static string HolidaysRequestListPage_Title {
            get {
                return ResourceManager.GetString("HolidaysRequestListPage_Title", resourceCulture);
            }
        }
        
        public static string HolidaysRequestListPage_Year {
            get {
                return ResourceManager.GetString("HolidaysRequestListPage_Year", resourceCulture);
            }
        }
        
        public static string HolidaysRequestMaxDaysPolicyExceededException {
            get {
                return ResourceManager.GetString("HolidaysRequestMaxDaysPolicyExceededException", resourceCulture);
            }
        }
        
        public static string HolidaysRequestMaxValidDateExceededException {
            get {
                return ResourceManager.GetString("HolidaysRequestMaxValidDateExceededException", resourceCulture);
            }
        }
        
        public static string HolidaysRequestNoteType_Information {
            get {
                return ResourceManager.GetString("HolidaysRequestNoteType_Information", resourceCulture);
            }
        }
        
        public static string HolidaysRequestNoteType_Request {
            get {
                return ResourceManager.GetString("HolidaysRequestNoteType_Request", resourceCulture);
            }
        }
        
        public static string HolidaysRequestNoteType_RequestApproved {
            get {
                return ResourceManager.GetString("HolidaysRequestNoteType_RequestApproved", resourceCulture);
            }
        }
        
        public static string HolidaysRequestNoteType_RequestDenied {
            get {
                return ResourceManager.GetString("HolidaysRequestNoteType_RequestDenied", resourceCulture);
            }
        }
        
        public static string HolidaysRequestOverlapsTimeRecordsException {
            get {
                return ResourceManager.GetString("HolidaysRequestOverlapsTimeRecordsException", resourceCulture);
            }
        }
        
        public static string HolidaysRequestPage_AllInformationWillBeDeleted {
            get {
                return ResourceManager.GetString("HolidaysRequestPage_AllInformationWillBeDeleted", resourceCulture);
            }
        }
        
        public static string HolidaysRequestPage_DaysLeftText {
            get {
                return ResourceManager.GetString("HolidaysRequestPage_DaysLeftText", resourceCulture);
            }
        }
        
        public static string HolidaysRequestPage_DaysNotSelected {
            get {
                return ResourceManager.GetString("HolidaysRequestPage_DaysNotSelected", resourceCulture);
            }
        }
        
        public static string HolidaysRequestPage_Delete {
            get {
                return ResourceManager.GetString("HolidaysRequestPage_Delete", resourceCulture);
            }
        }
        
        public static string HolidaysRequestPage_DeleteError {
            get {
                return ResourceManager.GetString("HolidaysRequestPage_DeleteError", resourceCulture);
            }
        }
        
        public static string HolidaysRequestPage_Description {
            get {
                return ResourceManager.GetString("HolidaysRequestPage_Description", resourceCulture);
            }
        }
        
        public static string HolidaysRequestPage_ForbiddenByStatus {
            get {
                return ResourceManager.GetString("HolidaysRequestPage_ForbiddenByStatus", resourceCulture);
            }
        }
        
        public static string HolidaysRequestPage_HolidaysText {
            get {
                return ResourceManager.GetString("HolidaysRequestPage_HolidaysText", resourceCulture);
            }
        }
        
        public static string HolidaysRequestPage_Month {
            get {
                return ResourceManager.GetString("HolidaysRequestPage_Month", resourceCulture);
            }
        }
        
        public static string HolidaysRequestPage_Note {
            get {
                return ResourceManager.GetString("HolidaysRequestPage_Note", resourceCulture);
            }
        }
        
        public static string HolidaysRequestPage_NoteToApprovers {
            get {
                return ResourceManager.GetString("HolidaysRequestPage_NoteToApprovers", resourceCulture);
            }
        }
        
        public static string HolidaysRequestPage_NoteToApproversListTitle {
            get {
                return ResourceManager.GetString("HolidaysRequestPage_NoteToApproversListTitle", resourceCulture);
            }
        }
        
        public static string HolidaysRequestPage_NoteToApproversPlaceholder {
            get {
                return ResourceManager.GetString("HolidaysRequestPage_NoteToApproversPlaceholder", resourceCulture);
            }
        }
        
        public static string HolidaysRequestPage_RequestSentSuccessfully {
            get {
                return ResourceManager.GetString("HolidaysRequestPage_RequestSentSuccessfully", resourceCulture);
            }
        }
        
        public static string HolidaysRequestPage_Save {
            get {
                return ResourceManager.GetString("HolidaysRequestPage_Save", resourceCulture);
            }
        }
        
        public static string HolidaysRequestPage_SaveAndContinue {
            get {
                return ResourceManager.GetString("HolidaysRequestPage_SaveAndContinue", resourceCulture);
            }
        }
        
        public static string HolidaysRequestPage_SaveAndContinueDescription {
            get {
                return ResourceManager.GetString("HolidaysRequestPage_SaveAndContinueDescription", resourceCulture);
            }
        }
        
        public static string HolidaysRequestPage_Title {
            get {
                return ResourceManager.GetString("HolidaysRequestPage_Title", resourceCulture);
            }
        }
        
        public static string HolidaysRequestPage_YearCalendar {
            get {
                return ResourceManager.GetString("HolidaysRequestPage_YearCalendar", resourceCulture);
            }
        }
        
        public static string HolidaysRequestPage_YearHolidays {
            get {
                return ResourceManager.GetString("HolidaysRequestPage_YearHolidays", resourceCulture);
            }
        }
        
        public static string HolidaysRequestRequestedDaysAlreadyRequestedException {
            get {
                return ResourceManager.GetString("HolidaysRequestRequestedDaysAlreadyRequestedException", resourceCulture);
            }
        }
        
        public static string HolidaysRequestStatus_Conflict {
            get {
                return ResourceManager.GetString("HolidaysRequestStatus_Conflict", resourceCulture);
            }
        }
        
        public static string HolidaysRequestStatus_Request {
            get {
                return ResourceManager.GetString("HolidaysRequestStatus_Request", resourceCulture);
            }
        }
        
        public static string HolidaysRequestStatus_RequestApproved {
            get {
                return ResourceManager.GetString("HolidaysRequestStatus_RequestApproved", resourceCulture);
            }
        }
        
        public static string HolidaysRequestStatus_RequestDenied {
            get {
                return ResourceManager.GetString("HolidaysRequestStatus_RequestDenied", resourceCulture);
            }
        }
        
        public static string HolidaysRequestWorkingDaysNotSeletedException {
            get {
                return ResourceManager.GetString("HolidaysRequestWorkingDaysNotSeletedException", resourceCulture);
            }
        }
        
        public static string HolidaysType_CalendarDay {
            get {
                return ResourceManager.GetString("HolidaysType_CalendarDay", resourceCulture);
            }
        }
        
        public static string HolidaysType_WorkingDay {
            get {
                return ResourceManager.GetString("HolidaysType_WorkingDay", resourceCulture);
            }
        }
        
        public static string InAppNotificationList_ConfirmMarkAllRead {
            get {
                return ResourceManager.GetString("InAppNotificationList_ConfirmMarkAllRead", resourceCulture);
            }
        }
        
        public static string InAppNotificationList_MarkRead {
            get {
                return ResourceManager.GetString("InAppNotificationList_MarkRead", resourceCulture);
            }
        }
        
        public static string InAppNotificationsPage_NoPendingNotifications {
            get {
                return ResourceManager.GetString("InAppNotificationsPage_NoPendingNotifications", resourceCulture);
            }
        }
        
        public static string InAppNotificationsPage_Title {
            get {
                return ResourceManager.GetString("InAppNotificationsPage_Title", resourceCulture);
            }
        }
        
        public static string InAppNotificationsPageDetail_DownloadingDetail {
            get {
                return ResourceManager.GetString("InAppNotificationsPageDetail_DownloadingDetail", resourceCulture);
            }
        }
        
        public static string InAppNotificationsPageDetail_Title {
            get {
                return ResourceManager.GetString("InAppNotificationsPageDetail_Title", resourceCulture);
            }
        }
        
        public static string LanguageCode {
            get {
                return ResourceManager.GetString("LanguageCode", resourceCulture);
            }
        }
        
        public static string LastManagerInAccountException {
            get {
                return ResourceManager.GetString("LastManagerInAccountException", resourceCulture);
            }
        }
        
        public static string LegalConditionsDoc_LoadingConditions {
            get {
                return ResourceManager.GetString("LegalConditionsDoc_LoadingConditions", resourceCulture);
            }
        }
        
        public static string LegalConditionsDoc_Title {
            get {
                return ResourceManager.GetString("LegalConditionsDoc_Title", resourceCulture);
            }
        }
        
        public static string Loading {
            get {
                return ResourceManager.GetString("Loading", resourceCulture);
            }
        }
        
        public static string Loading_Title {
            get {
                return ResourceManager.GetString("Loading_Title", resourceCulture);
            }
        }
        
        public static string Logging {
            get {
                return ResourceManager.GetString("Logging", resourceCulture);
            }
        }
        
        public static string Login_DontHaveAccount {
            get {
                return ResourceManager.GetString("Login_DontHaveAccount", resourceCulture);
            }
        }
        
        public static string Login_Email {
            get {
                return ResourceManager.GetString("Login_Email", resourceCulture);
            }
        }
        
        public static string Login_EmailIncorrect {
            get {
                return ResourceManager.GetString("Login_EmailIncorrect", resourceCulture);
            }
        }
        
        public static string Login_EmailRequired {
            get {
                return ResourceManager.GetString("Login_EmailRequired", resourceCulture);
            }
        }
        
        public static string Login_Example {
            get {
                return ResourceManager.GetString("Login_Example", resourceCulture);
            }
        }
        
        public static string Login_ForgotPassword {
            get {
                return ResourceManager.GetString("Login_ForgotPassword", resourceCulture);
            }
        }
        
        public static string Login_GeneralException {
            get {
                return ResourceManager.GetString("Login_GeneralException", resourceCulture);
            }
        }
        
        public static string Login_InvalidUserNameOrPassword {
            get {
                return ResourceManager.GetString("Login_InvalidUserNameOrPassword", resourceCulture);
            }
        }
        
        public static string Login_Login {
            get {
                return ResourceManager.GetString("Login_Login", resourceCulture);
            }
        }
        
        public static string Login_NeedHelp {
            get {
                return ResourceManager.GetString("Login_NeedHelp", resourceCulture);
            }
        }
        
        public static string Login_Password {
            get {
                return ResourceManager.GetString("Login_Password", resourceCulture);
            }
        }
        
        public static string Login_PasswordChange {
            get {
                return ResourceManager.GetString("Login_PasswordChange", resourceCulture);
            }
        }
        
        public static string Login_PasswordDoNotMatch {
            get {
                return ResourceManager.GetString("Login_PasswordDoNotMatch", resourceCulture);
            }
        }
        
        public static string Login_PasswordError {
            get {
                return ResourceManager.GetString("Login_PasswordError", resourceCulture);
            }
        }
        
        public static string Login_PasswordInvalidCharacters {
            get {
                return ResourceManager.GetString("Login_PasswordInvalidCharacters", resourceCulture);
            }
        }
        
        public static string Login_PasswordNotLengthEnough {
            get {
                return ResourceManager.GetString("Login_PasswordNotLengthEnough", resourceCulture);
            }
        }
        
        public static string Login_ProblemEstablishSecurityEnvironment {
            get {
                return ResourceManager.GetString("Login_ProblemEstablishSecurityEnvironment", resourceCulture);
            }
        }
        
        public static string Login_ProblemNoInternetConnection {
            get {
                return ResourceManager.GetString("Login_ProblemNoInternetConnection", resourceCulture);
            }
        }
        
        public static string Login_RegisterFree {
            get {
                return ResourceManager.GetString("Login_RegisterFree", resourceCulture);
            }
        }
        
        public static string Login_Retry {
            get {
                return ResourceManager.GetString("Login_Retry", resourceCulture);
            }
        }
        
        public static string Login_Title {
            get {
                return ResourceManager.GetString("Login_Title", resourceCulture);
            }
        }
        
        public static string Manage {
            get {
                return ResourceManager.GetString("Manage", resourceCulture);
            }
        }
        
        public static string Manager {
            get {
                return ResourceManager.GetString("Manager", resourceCulture);
            }
        }
        
        public static string Map {
            get {
                return ResourceManager.GetString("Map", resourceCulture);
            }
        }
        
        public static string Menu_Calendar {
            get {
                return ResourceManager.GetString("Menu_Calendar", resourceCulture);
            }
        }
        
        public static string Menu_Dashboard {
            get {
                return ResourceManager.GetString("Menu_Dashboard", resourceCulture);
            }
        }
        
        public static string Menu_DiscoverPremium {
            get {
                return ResourceManager.GetString("Menu_DiscoverPremium", resourceCulture);
            }
        }
        
        public static string Menu_Employees {
            get {
                return ResourceManager.GetString("Menu_Employees", resourceCulture);
            }
        }
        
        public static string Menu_Enterprise {
            get {
                return ResourceManager.GetString("Menu_Enterprise", resourceCulture);
            }
        }
        
        public static string Menu_Help {
            get {
                return ResourceManager.GetString("Menu_Help", resourceCulture);
            }
        }
        
        public static string Menu_Licences {
            get {
                return ResourceManager.GetString("Menu_Licences", resourceCulture);
            }
        }
        
        public static string Menu_Logout {
            get {
                return ResourceManager.GetString("Menu_Logout", resourceCulture);
            }
        }
        
        public static string Menu_Pin {
            get {
                return ResourceManager.GetString("Menu_Pin", resourceCulture);
            }
        }
        
        public static string Menu_Procedures {
            get {
                return ResourceManager.GetString("Menu_Procedures", resourceCulture);
            }
        }
        
        public static string Menu_Profile {
            get {
                return ResourceManager.GetString("Menu_Profile", resourceCulture);
            }
        }
        
        public static string Menu_Reports {
            get {
                return ResourceManager.GetString("Menu_Reports", resourceCulture);
            }
        }
        
        public static string Menu_Search {
            get {
                return ResourceManager.GetString("Menu_Search", resourceCulture);
            }
        }
        
        public static string Menu_TimeRecord {
            get {
                return ResourceManager.GetString("Menu_TimeRecord", resourceCulture);
            }
        }
        
        public static string Menu_Validate {
            get {
                return ResourceManager.GetString("Menu_Validate", resourceCulture);
            }
        }
        
        public static string Menu_WeHearYou {
            get {
                return ResourceManager.GetString("Menu_WeHearYou", resourceCulture);
            }
        }
        
        public static string Menu_Workdays {
            get {
                return ResourceManager.GetString("Menu_Workdays", resourceCulture);
            }
        }
        
        public static string Month_April {
            get {
                return ResourceManager.GetString("Month_April", resourceCulture);
            }
        }
        
        public static string Month_August {
            get {
                return ResourceManager.GetString("Month_August", resourceCulture);
            }
        }
        
        public static string Month_December {
            get {
                return ResourceManager.GetString("Month_December", resourceCulture);
            }
        }
        
        public static string Month_February {
            get {
                return ResourceManager.GetString("Month_February", resourceCulture);
            }
        }
        
        public static string Month_January {
            get {
                return ResourceManager.GetString("Month_January", resourceCulture);
            }
        }
        
        public static string Month_July {
            get {
                return ResourceManager.GetString("Month_July", resourceCulture);
            }
        }
        
        public static string Month_June {
            get {
                return ResourceManager.GetString("Month_June", resourceCulture);
            }
        }
        
        public static string Month_March {
            get {
                return ResourceManager.GetString("Month_March", resourceCulture);
            }
        }
        
        public static string Month_May {
            get {
                return ResourceManager.GetString("Month_May", resourceCulture);
            }
        }
        
        public static string Month_November {
            get {
                return ResourceManager.GetString("Month_November", resourceCulture);
            }
        }
        
        public static string Month_October {
            get {
                return ResourceManager.GetString("Month_October", resourceCulture);
            }
        }
        
        public static string Month_September {
            get {
                return ResourceManager.GetString("Month_September", resourceCulture);
            }
        }
        
        public static string MonthAbb_April {
            get {
                return ResourceManager.GetString("MonthAbb_April", resourceCulture);
            }
        }
        
        public static string MonthAbb_August {
            get {
                return ResourceManager.GetString("MonthAbb_August", resourceCulture);
            }
        }
        
        public static string MonthAbb_December {
            get {
                return ResourceManager.GetString("MonthAbb_December", resourceCulture);
            }
        }
        
        public static string MonthAbb_February {
            get {
                return ResourceManager.GetString("MonthAbb_February", resourceCulture);
            }
        }
        
        public static string MonthAbb_January {
            get {
                return ResourceManager.GetString("MonthAbb_January", resourceCulture);
            }
        }
        
        public static string MonthAbb_July {
            get {
                return ResourceManager.GetString("MonthAbb_July", resourceCulture);
            }
        }
        
        public static string MonthAbb_June {
            get {
                return ResourceManager.GetString("MonthAbb_June", resourceCulture);
            }
        }
        
        public static string MonthAbb_March {
            get {
                return ResourceManager.GetString("MonthAbb_March", resourceCulture);
            }
        }
        
        public static string MonthAbb_May {
            get {
                return ResourceManager.GetString("MonthAbb_May", resourceCulture);
            }
        }
        
        public static string MonthAbb_November {
            get {
                return ResourceManager.GetString("MonthAbb_November", resourceCulture);
            }
        }
        
        public static string MonthAbb_October {
            get {
                return ResourceManager.GetString("MonthAbb_October", resourceCulture);
            }
        }
        
        public static string MonthAbb_September {
            get {
                return ResourceManager.GetString("MonthAbb_September", resourceCulture);
            }
        }
        
        public static string MonthSubscription {
            get {
                return ResourceManager.GetString("MonthSubscription", resourceCulture);
            }
        }
        
        public static string MultiSelectUsersPage_NoUsersSelected {
            get {
                return ResourceManager.GetString("MultiSelectUsersPage_NoUsersSelected", resourceCulture);
            }
        }
        
        public static string MultiSelectUsersPage_SelectAll {
            get {
                return ResourceManager.GetString("MultiSelectUsersPage_SelectAll", resourceCulture);
            }
        }
        
        public static string MultiSelectUsersPage_Title {
            get {
                return ResourceManager.GetString("MultiSelectUsersPage_Title", resourceCulture);
            }
        }
        
        public static string MultiSelectUsersPage_UnSelectAll {
            get {
                return ResourceManager.GetString("MultiSelectUsersPage_UnSelectAll", resourceCulture);
            }
        }
        
        public static string MyCalendarHolidaysPage_Date {
            get {
                return ResourceManager.GetString("MyCalendarHolidaysPage_Date", resourceCulture);
            }
        }
        
        public static string MyCalendarHolidaysPage_FromDate {
            get {
                return ResourceManager.GetString("MyCalendarHolidaysPage_FromDate", resourceCulture);
            }
        }
        
        public static string MyCalendarHolidaysPage_HolidayDay {
            get {
                return ResourceManager.GetString("MyCalendarHolidaysPage_HolidayDay", resourceCulture);
            }
        }
        
        public static string MyCalendarHolidaysPage_HolidayDaysThisYear {
            get {
                return ResourceManager.GetString("MyCalendarHolidaysPage_HolidayDaysThisYear", resourceCulture);
            }
        }
        
        public static string MyCalendarHolidaysPage_HolidaysApproved {
            get {
                return ResourceManager.GetString("MyCalendarHolidaysPage_HolidaysApproved", resourceCulture);
            }
        }
        
        public static string MyCalendarHolidaysPage_HolidaysApprovedThisYear {
            get {
                return ResourceManager.GetString("MyCalendarHolidaysPage_HolidaysApprovedThisYear", resourceCulture);
            }
        }
        
        public static string MyCalendarHolidaysPage_HolidaysRequested {
            get {
                return ResourceManager.GetString("MyCalendarHolidaysPage_HolidaysRequested", resourceCulture);
            }
        }
        
        public static string MyCalendarHolidaysPage_Matches {
            get {
                return ResourceManager.GetString("MyCalendarHolidaysPage_Matches", resourceCulture);
            }
        }
        
        public static string MyCalendarHolidaysPage_PendingApproval {
            get {
                return ResourceManager.GetString("MyCalendarHolidaysPage_PendingApproval", resourceCulture);
            }
        }
    }
}
