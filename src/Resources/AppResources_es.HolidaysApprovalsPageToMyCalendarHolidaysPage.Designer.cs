namespace RalleLia.Resources {
    public partial class AppResources_es {
        
        /// <summary>
        ///   Returns the localized string HolidaysApprovalsPage_RequesterText.
        /// </summary>
        public static string HolidaysApprovalsPage_RequesterText {
            get {
                return ResourceManager.GetString("HolidaysApprovalsPage_RequesterText", resourceCulture);
            }
        }    
        /// <summary>
        ///   Returns the localized string HolidaysApprovalsPage_StatusTitle.
        /// </summary>
        public static string HolidaysApprovalsPage_StatusTitle {
            get {
                return ResourceManager.GetString("HolidaysApprovalsPage_StatusTitle", resourceCulture);
            }
        }

        /// <summary>
        ///   Returns the localized string HolidaysApprovalsPage_Title.
        /// </summary>
        public static string HolidaysApprovalsPage_Title {
            get {
                return ResourceManager.GetString("HolidaysApprovalsPage_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized string HolidaysPoliciesListPage_NoCustomersDescription.
        /// </summary>
        public static string HolidaysPoliciesListPage_NoCustomersDescription {
            get {
                return ResourceManager.GetString("HolidaysPoliciesListPage_NoCustomersDescription", resourceCulture);
            }
        }

        /// <summary>
        ///   Returns the localized string HolidaysPoliciesListPage_NoCustomersTitle.
        /// </summary>
        public static string HolidaysPoliciesListPage_NoCustomersTitle {
            get {
                return ResourceManager.GetString("HolidaysPoliciesListPage_NoCustomersTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized string HolidaysPoliciesListPage_NoHolidaysPoliciesDescription.
        /// </summary>
        public static string HolidaysPoliciesListPage_NoHolidaysPoliciesDescription {
            get {
                return ResourceManager.GetString("HolidaysPoliciesListPage_NoHolidaysPoliciesDescription", resourceCulture);
            }
        }

        /// <summary>
        ///   Returns the localized string HolidaysPoliciesListPage_NoHolidaysPoliciesTitle.
        /// </summary>
        public static string HolidaysPoliciesListPage_NoHolidaysPoliciesTitle {
            get {
                return ResourceManager.GetString("HolidaysPoliciesListPage_NoHolidaysPoliciesTitle", resourceCulture);
            }
        }

        /// <summary>
        ///   Returns the localized string HolidaysPoliciesListPage_Title.
        /// </summary>
        public static string HolidaysPoliciesListPage_Title {
            get {
                return ResourceManager.GetString("HolidaysPoliciesListPage_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized string HolidaysPoliciesPage_AllInformationWillBeDeleted.
        /// </summary>
        public static string HolidaysPoliciesPage_AllInformationWillBeDeleted {
            get {
                return ResourceManager.GetString("HolidaysPoliciesPage_AllInformationWillBeDeleted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized string HolidaysPoliciesPage_Approvers.
        /// </summary>
        public static string HolidaysPoliciesPage_Approvers {
            get {
                return ResourceManager.GetString("HolidaysPoliciesPage_Approvers", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized string HolidaysPoliciesPage_ApproversPlaceholder.
        /// </summary>
        public static string HolidaysPoliciesPage_ApproversPlaceholder {
            get {
                return ResourceManager.GetString("HolidaysPoliciesPage_ApproversPlaceholder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized string HolidaysPoliciesPage_AssignedUsers.
        /// </summary>
        public static string HolidaysPoliciesPage_AssignedUsers {
            get {
                return ResourceManager.GetString("HolidaysPoliciesPage_AssignedUsers", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized string HolidaysPoliciesPage_AssignedUsersPlaceholder.
        /// </summary>
        public static string HolidaysPoliciesPage_AssignedUsersPlaceholder {
            get {
                return ResourceManager.GetString("HolidaysPoliciesPage_AssignedUsersPlaceholder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized string HolidaysPoliciesPage_CannotDeleteRequestsAssociated.
        /// </summary>
        public static string HolidaysPoliciesPage_CannotDeleteRequestsAssociated {
            get {
                return ResourceManager.GetString("HolidaysPoliciesPage_CannotDeleteRequestsAssociated", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized string HolidaysPoliciesPage_Delete.
        /// </summary>
        public static string HolidaysPoliciesPage_Delete {
            get {
                return ResourceManager.GetString("HolidaysPoliciesPage_Delete", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized string HolidaysPoliciesPage_Description.
        /// </summary>
        public static string HolidaysPoliciesPage_Description {
            get {
                return ResourceManager.GetString("HolidaysPoliciesPage_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized string HolidaysPoliciesPage_EnterPolicyName.
        /// </summary>
        public static string HolidaysPoliciesPage_EnterPolicyName {
            get {
                return ResourceManager.GetString("HolidaysPoliciesPage_EnterPolicyName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized string HolidaysPoliciesPage_EnterPolicyNameDuplicate.
        /// </summary>
        public static string HolidaysPoliciesPage_EnterPolicyNameDuplicate {
            get {
                return ResourceManager.GetString("HolidaysPoliciesPage_EnterPolicyNameDuplicate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized string HolidaysPoliciesPage_EnterTotalDaysPerYear.
        /// </summary>
        public static string HolidaysPoliciesPage_EnterTotalDaysPerYear {
            get {
                return ResourceManager.GetString("HolidaysPoliciesPage_EnterTotalDaysPerYear", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized string HolidaysPoliciesPage_EnterTotalDaysPerYearGreaterThan.
        /// </summary>
        public static string HolidaysPoliciesPage_EnterTotalDaysPerYearGreaterThan {
            get {
                return ResourceManager.GetString("HolidaysPoliciesPage_EnterTotalDaysPerYearGreaterThan", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized string HolidaysPoliciesPage_HolidaysType.
        /// </summary>
        public static string HolidaysPoliciesPage_HolidaysType {
            get {
                return ResourceManager.GetString("HolidaysPoliciesPage_HolidaysType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized string HolidaysPoliciesPage_HolidaysValidity.
        /// </summary>
        public static string HolidaysPoliciesPage_HolidaysValidity {
            get {
                return ResourceManager.GetString("HolidaysPoliciesPage_HolidaysValidity", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized string HolidaysPoliciesPage_IsNotEmpty.
        /// </summary>
        public static string HolidaysPoliciesPage_IsNotEmpty {
            get {
                return ResourceManager.GetString("HolidaysPoliciesPage_IsNotEmpty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized string HolidaysPoliciesPage_NoApproversSelected.
        /// </summary>
        public static string HolidaysPoliciesPage_NoApproversSelected {
            get {
                return ResourceManager.GetString("HolidaysPoliciesPage_NoApproversSelected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized string HolidaysPoliciesPage_NoUsersSelected.
        /// </summary>
        public static string HolidaysPoliciesPage_NoUsersSelected {
            get {
                return ResourceManager.GetString("HolidaysPoliciesPage_NoUsersSelected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized string HolidaysPoliciesPage_PickerHolidaysType.
        /// </summary>
        public static string HolidaysPoliciesPage_PickerHolidaysType {
            get {
                return ResourceManager.GetString("HolidaysPoliciesPage_PickerHolidaysType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized string HolidaysPoliciesPage_PickerHolidaysValidityDay.
        /// </summary>
        public static string HolidaysPoliciesPage_PickerHolidaysValidityDay {
            get {
                return ResourceManager.GetString("HolidaysPoliciesPage_PickerHolidaysValidityDay", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized string HolidaysPoliciesPage_PickerHolidaysValidityDayAndMonth.
        /// </summary>
        public static string HolidaysPoliciesPage_PickerHolidaysValidityDayAndMonth {
            get {
                return ResourceManager.GetString("HolidaysPoliciesPage_PickerHolidaysValidityDayAndMonth", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized string HolidaysPoliciesPage_PickerHolidaysValidityMonth.
        /// </summary>
        public static string HolidaysPoliciesPage_PickerHolidaysValidityMonth {
            get {
                return ResourceManager.GetString("HolidaysPoliciesPage_PickerHolidaysValidityMonth", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized string HolidaysPoliciesPage_PickerHolidaysValidityYear.
        /// </summary>
        public static string HolidaysPoliciesPage_PickerHolidaysValidityYear {
            get {
                return ResourceManager.GetString("HolidaysPoliciesPage_PickerHolidaysValidityYear", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized string HolidaysPoliciesPage_PolicyName.
        /// </summary>
        public static string HolidaysPoliciesPage_PolicyName {
            get {
                return ResourceManager.GetString("HolidaysPoliciesPage_PolicyName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized string HolidaysPoliciesPage_PolicyNamePlaceholder.
        /// </summary>
        public static string HolidaysPoliciesPage_PolicyNamePlaceholder {
            get {
                return ResourceManager.GetString("HolidaysPoliciesPage_PolicyNamePlaceholder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized string HolidaysPoliciesPage_Save.
        /// </summary>
        public static string HolidaysPoliciesPage_Save {
            get {
                return ResourceManager.GetString("HolidaysPoliciesPage_Save", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized string HolidaysPoliciesPage_SaveAndContinue.
        /// </summary>
        public static string HolidaysPoliciesPage_SaveAndContinue {
            get {
                return ResourceManager.GetString("HolidaysPoliciesPage_SaveAndContinue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized string HolidaysPoliciesPage_SaveAndContinueDescription.
        /// </summary>
        public static string HolidaysPoliciesPage_SaveAndContinueDescription {
            get {
                return ResourceManager.GetString("HolidaysPoliciesPage_SaveAndContinueDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized string HolidaysPoliciesPage_SaveSuccessfully.
        /// </summary>
        public static string HolidaysPoliciesPage_SaveSuccessfully {
            get {
                return ResourceManager.GetString("HolidaysPoliciesPage_SaveSuccessfully", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized string HolidaysPoliciesPage_SelectApprovers.
        /// </summary>
        public static string HolidaysPoliciesPage_SelectApprovers {
            get {
                return ResourceManager.GetString("HolidaysPoliciesPage_SelectApprovers", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized string HolidaysPoliciesPage_SelectUsers.
        /// </summary>
        public static string HolidaysPoliciesPage_SelectUsers {
            get {
                return ResourceManager.GetString("HolidaysPoliciesPage_SelectUsers", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized string HolidaysPoliciesPage_Title.
        /// </summary>
        public static string HolidaysPoliciesPage_Title {
            get {
                return ResourceManager.GetString("HolidaysPoliciesPage_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized string HolidaysPoliciesPage_TotalDaysPerYear.
        /// </summary>
        public static string HolidaysPoliciesPage_TotalDaysPerYear {
            get {
                return ResourceManager.GetString("HolidaysPoliciesPage_TotalDaysPerYear", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized string HolidaysPoliciesPage_TotalDaysPerYearPlaceholder.
        /// </summary>
        public static string HolidaysPoliciesPage_TotalDaysPerYearPlaceholder {
            get {
                return ResourceManager.GetString("HolidaysPoliciesPage_TotalDaysPerYearPlaceholder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized string HolidaysPoliciesPage_UserIdsExceedMaxDays.
        /// </summary>
        public static string HolidaysPoliciesPage_UserIdsExceedMaxDays {
            get {
                return ResourceManager.GetString("HolidaysPoliciesPage_UserIdsExceedMaxDays", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized string HolidaysPoliciesPage_UserIdsHolidayTypeChanges.
        /// </summary>
        public static string HolidaysPoliciesPage_UserIdsHolidayTypeChanges {
            get {
                return ResourceManager.GetString("HolidaysPoliciesPage_UserIdsHolidayTypeChanges", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized string HolidaysPoliciesPage_UserIdsRequestExceedMaxDate.
        /// </summary>
        public static string HolidaysPoliciesPage_UserIdsRequestExceedMaxDate {
            get {
                return ResourceManager.GetString("HolidaysPoliciesPage_UserIdsRequestExceedMaxDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized string HolidaysPoliciesPage_WithoutApprovers.
        /// </summary>
        public static string HolidaysPoliciesPage_WithoutApprovers {
            get {
                return ResourceManager.GetString("HolidaysPoliciesPage_WithoutApprovers", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized string HolidaysPoliciesSelectApprovers_Title.
        /// </summary>
        public static string HolidaysPoliciesSelectApprovers_Title {
            get {
                return ResourceManager.GetString("HolidaysPoliciesSelectApprovers_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized string HolidaysPoliciesSelectAssignedUsers_Title.
        /// </summary>
        public static string HolidaysPoliciesSelectAssignedUsers_Title {
            get {
                return ResourceManager.GetString("HolidaysPoliciesSelectAssignedUsers_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized string HolidaysPoliciesSelectPage_MoreDays.
        /// </summary>
        public static string HolidaysPoliciesSelectPage_MoreDays {
            get {
                return ResourceManager.GetString("HolidaysPoliciesSelectPage_MoreDays", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized string HolidaysPoliciesSelectPage_MorePolicies.
        /// </summary>
        public static string HolidaysPoliciesSelectPage_MorePolicies {
            get {
                return ResourceManager.GetString("HolidaysPoliciesSelectPage_MorePolicies", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized string HolidaysPoliciesSelectPage_NoUsersTitle.
        /// </summary>
        public static string HolidaysPoliciesSelectPage_NoUsersTitle {
            get {
                return ResourceManager.GetString("HolidaysPoliciesSelectPage_NoUsersTitle", resourceCulture);
            }
        }

        /// <summary>
        ///   Returns the localized string HolidaysPolicyCannotDeleteRequestsAssociatedException.
        /// </summary>
        public static string HolidaysPolicyCannotDeleteRequestsAssociatedException {
            get {
                return ResourceManager.GetString("HolidaysPolicyCannotDeleteRequestsAssociatedException", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized string HolidaysPolicyIsNULLException.
        /// </summary>
        public static string HolidaysPolicyIsNULLException {
            get {
                return ResourceManager.GetString("HolidaysPolicyIsNULLException", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized string HolidaysRequestBelowMinDayException.
        /// </summary>
        public static string HolidaysRequestBelowMinDayException {
            get {
                return ResourceManager.GetString("HolidaysRequestBelowMinDayException", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized string HolidaysRequestDeleteModifiedRequestException.
        /// </summary>
        public static string HolidaysRequestDeleteModifiedRequestException {
            get {
                return ResourceManager.GetString("HolidaysRequestDeleteModifiedRequestException", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized string HolidaysRequestIsAlreadyApprovedException.
        /// </summary>
        public static string HolidaysRequestIsAlreadyApprovedException {
            get {
                return ResourceManager.GetString("HolidaysRequestIsAlreadyApprovedException", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized string HolidaysRequestIsNULLException.
        /// </summary>
        public static string HolidaysRequestIsNULLException {
            get {
                return ResourceManager.GetString("HolidaysRequestIsNULLException", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized string HolidaysRequestListPage_DaysLeft.
        /// </summary>
        public static string HolidaysRequestListPage_DaysLeft {
            get {
                return ResourceManager.GetString("HolidaysRequestListPage_DaysLeft", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized string HolidaysRequestListPage_HolidaysRequestIsNULLException.
        /// </summary>
        public static string HolidaysRequestListPage_HolidaysRequestIsNULLException {
            get {
                return ResourceManager.GetString("HolidaysRequestListPage_HolidaysRequestIsNULLException", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized string HolidaysRequestListPage_NoHolidaysPolicy.
        /// </summary>
        public static string HolidaysRequestListPage_NoHolidaysPolicy {
            get {
                return ResourceManager.GetString("HolidaysRequestListPage_NoHolidaysPolicy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized string HolidaysRequestListPage_NoHolidaysPolicyMessage.
        /// </summary>
        public static string HolidaysRequestListPage_NoHolidaysPolicyMessage {
            get {
                return ResourceManager.GetString("HolidaysRequestListPage_NoHolidaysPolicyMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized string HolidaysRequestListPage_NoHolidaysRequestDescription.
        /// </summary>
        public static string HolidaysRequestListPage_NoHolidaysRequestDescription {
            get {
                return ResourceManager.GetString("HolidaysRequestListPage_NoHolidaysRequestDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized string HolidaysRequestListPage_NoHolidaysRequestTitle.
        /// </summary>
        public static string HolidaysRequestListPage_NoHolidaysRequestTitle {
            get {
                return ResourceManager.GetString("HolidaysRequestListPage_NoHolidaysRequestTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized string HolidaysRequestListPage_NoMoreHolidaysError.
        /// </summary>
        public static string HolidaysRequestListPage_NoMoreHolidaysError {
            get {
                return ResourceManager.GetString("HolidaysRequestListPage_NoMoreHolidaysError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized string HolidaysRequestListPage_RequestedDateText.
        /// </summary>
        public static string HolidaysRequestListPage_RequestedDateText {
            get {
                return ResourceManager.GetString("HolidaysRequestListPage_RequestedDateText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized string HolidaysRequestListPage_RequestStatusText.
        /// </summary>
        public static string HolidaysRequestListPage_RequestStatusText {
            get {
                return ResourceManager.GetString("HolidaysRequestListPage_RequestStatusText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized string HolidaysRequestListPage_Title.
        /// </summary>
        public static string HolidaysRequestListPage_Title {
            get {
                return ResourceManager.GetString("HolidaysRequestListPage_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized string HolidaysRequestListPage_Year.
        /// </summary>
        public static string HolidaysRequestListPage_Year {
            get {
                return ResourceManager.GetString("HolidaysRequestListPage_Year", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized string HolidaysRequestMaxDaysPolicyExceededException.
        /// </summary>
        public static string HolidaysRequestMaxDaysPolicyExceededException {
            get {
                return ResourceManager.GetString("HolidaysRequestMaxDaysPolicyExceededException", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized string HolidaysRequestMaxValidDateExceededException.
        /// </summary>
        public static string HolidaysRequestMaxValidDateExceededException {
            get {
                return ResourceManager.GetString("HolidaysRequestMaxValidDateExceededException", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized string HolidaysRequestNoteType_Information.
        /// </summary>
        public static string HolidaysRequestNoteType_Information {
            get {
                return ResourceManager.GetString("HolidaysRequestNoteType_Information", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized string HolidaysRequestNoteType_Request.
        /// </summary>
        public static string HolidaysRequestNoteType_Request {
            get {
                return ResourceManager.GetString("HolidaysRequestNoteType_Request", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized string HolidaysRequestNoteType_RequestApproved.
        /// </summary>
        public static string HolidaysRequestNoteType_RequestApproved {
            get {
                return ResourceManager.GetString("HolidaysRequestNoteType_RequestApproved", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized string HolidaysRequestNoteType_RequestDenied.
        /// </summary>
        public static string HolidaysRequestNoteType_RequestDenied {
            get {
                return ResourceManager.GetString("HolidaysRequestNoteType_RequestDenied", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized string HolidaysRequestOverlapsTimeRecordsException.
        /// </summary>
        public static string HolidaysRequestOverlapsTimeRecordsException {
            get {
                return ResourceManager.GetString("HolidaysRequestOverlapsTimeRecordsException", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized string HolidaysRequestPage_AllInformationWillBeDeleted.
        /// </summary>
        public static string HolidaysRequestPage_AllInformationWillBeDeleted {
            get {
                return ResourceManager.GetString("HolidaysRequestPage_AllInformationWillBeDeleted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized string HolidaysRequestPage_DaysLeftText.
        /// </summary>
        public static string HolidaysRequestPage_DaysLeftText {
            get {
                return ResourceManager.GetString("HolidaysRequestPage_DaysLeftText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized string HolidaysRequestPage_DaysNotSelected.
        /// </summary>
        public static string HolidaysRequestPage_DaysNotSelected {
            get {
                return ResourceManager.GetString("HolidaysRequestPage_DaysNotSelected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized string HolidaysRequestPage_Delete.
        /// </summary>
        public static string HolidaysRequestPage_Delete {
            get {
                return ResourceManager.GetString("HolidaysRequestPage_Delete", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized string HolidaysRequestPage_DeleteError.
        /// </summary>
        public static string HolidaysRequestPage_DeleteError {
            get {
                return ResourceManager.GetString("HolidaysRequestPage_DeleteError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized string HolidaysRequestPage_Description.
        /// </summary>
        public static string HolidaysRequestPage_Description {
            get {
                return ResourceManager.GetString("HolidaysRequestPage_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized string HolidaysRequestPage_ForbiddenByStatus.
        /// </summary>
        public static string HolidaysRequestPage_ForbiddenByStatus {
            get {
                return ResourceManager.GetString("HolidaysRequestPage_ForbiddenByStatus", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized string HolidaysRequestPage_HolidaysText.
        /// </summary>
        public static string HolidaysRequestPage_HolidaysText {
            get {
                return ResourceManager.GetString("HolidaysRequestPage_HolidaysText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized string HolidaysRequestPage_Month.
        /// </summary>
        public static string HolidaysRequestPage_Month {
            get {
                return ResourceManager.GetString("HolidaysRequestPage_Month", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized string HolidaysRequestPage_Note.
        /// </summary>
        public static string HolidaysRequestPage_Note {
            get {
                return ResourceManager.GetString("HolidaysRequestPage_Note", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized string HolidaysRequestPage_NoteToApprovers.
        /// </summary>
        public static string HolidaysRequestPage_NoteToApprovers {
            get {
                return ResourceManager.GetString("HolidaysRequestPage_NoteToApprovers", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized string HolidaysRequestPage_NoteToApproversListTitle.
        /// </summary>
        public static string HolidaysRequestPage_NoteToApproversListTitle {
            get {
                return ResourceManager.GetString("HolidaysRequestPage_NoteToApproversListTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized string HolidaysRequestPage_NoteToApproversPlaceholder.
        /// </summary>
        public static string HolidaysRequestPage_NoteToApproversPlaceholder {
            get {
                return ResourceManager.GetString("HolidaysRequestPage_NoteToApproversPlaceholder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized string HolidaysRequestPage_RequestSentSuccessfully.
        /// </summary>
        public static string HolidaysRequestPage_RequestSentSuccessfully {
            get {
                return ResourceManager.GetString("HolidaysRequestPage_RequestSentSuccessfully", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized string HolidaysRequestPage_Save.
        /// </summary>
        public static string HolidaysRequestPage_Save {
            get {
                return ResourceManager.GetString("HolidaysRequestPage_Save", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized string HolidaysRequestPage_SaveAndContinue.
        /// </summary>
        public static string HolidaysRequestPage_SaveAndContinue {
            get {
                return ResourceManager.GetString("HolidaysRequestPage_SaveAndContinue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized string HolidaysRequestPage_SaveAndContinueDescription.
        /// </summary>
        public static string HolidaysRequestPage_SaveAndContinueDescription {
            get {
                return ResourceManager.GetString("HolidaysRequestPage_SaveAndContinueDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized string HolidaysRequestPage_Title.
        /// </summary>
        public static string HolidaysRequestPage_Title {
            get {
                return ResourceManager.GetString("HolidaysRequestPage_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized string HolidaysRequestPage_YearCalendar.
        /// </summary>
        public static string HolidaysRequestPage_YearCalendar {
            get {
                return ResourceManager.GetString("HolidaysRequestPage_YearCalendar", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized string HolidaysRequestPage_YearHolidays.
        /// </summary>
        public static string HolidaysRequestPage_YearHolidays {
            get {
                return ResourceManager.GetString("HolidaysRequestPage_YearHolidays", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized string HolidaysRequestRequestedDaysAlreadyRequestedException.
        /// </summary>
        public static string HolidaysRequestRequestedDaysAlreadyRequestedException {
            get {
                return ResourceManager.GetString("HolidaysRequestRequestedDaysAlreadyRequestedException", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized string HolidaysRequestStatus_Conflict.
        /// </summary>
        public static string HolidaysRequestStatus_Conflict {
            get {
                return ResourceManager.GetString("HolidaysRequestStatus_Conflict", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized string HolidaysRequestStatus_Request.
        /// </summary>
        public static string HolidaysRequestStatus_Request {
            get {
                return ResourceManager.GetString("HolidaysRequestStatus_Request", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized string HolidaysRequestStatus_RequestApproved.
        /// </summary>
        public static string HolidaysRequestStatus_RequestApproved {
            get {
                return ResourceManager.GetString("HolidaysRequestStatus_RequestApproved", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized string HolidaysRequestStatus_RequestDenied.
        /// </summary>
        public static string HolidaysRequestStatus_RequestDenied {
            get {
                return ResourceManager.GetString("HolidaysRequestStatus_RequestDenied", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized string HolidaysRequestWorkingDaysNotSeletedException.
        /// </summary>
        public static string HolidaysRequestWorkingDaysNotSeletedException {
            get {
                return ResourceManager.GetString("HolidaysRequestWorkingDaysNotSeletedException", resourceCulture);
            }
        }

        /// <summary>
        ///   Returns the localized string HolidaysType_CalendarDay.
        /// </summary>
        public static string HolidaysType_CalendarDay {
            get {
                return ResourceManager.GetString("HolidaysType_CalendarDay", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized string HolidaysType_WorkingDay.
        /// </summary>
        public static string HolidaysType_WorkingDay {
            get {
                return ResourceManager.GetString("HolidaysType_WorkingDay", resourceCulture);
            }
        }

        /// <summary>
        ///   Returns the localized string InAppNotificationList_ConfirmMarkAllRead.
        /// </summary>
        public static string InAppNotificationList_ConfirmMarkAllRead {
            get {
                return ResourceManager.GetString("InAppNotificationList_ConfirmMarkAllRead", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized string InAppNotificationList_MarkRead.
        /// </summary>
        public static string InAppNotificationList_MarkRead {
            get {
                return ResourceManager.GetString("InAppNotificationList_MarkRead", resourceCulture);
            }
        }

        /// <summary>
        ///   Returns the localized string InAppNotificationsPage_NoPendingNotifications.
        /// </summary>
        public static string InAppNotificationsPage_NoPendingNotifications {
            get {
                return ResourceManager.GetString("InAppNotificationsPage_NoPendingNotifications", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized string InAppNotificationsPage_Title.
        /// </summary>
        public static string InAppNotificationsPage_Title {
            get {
                return ResourceManager.GetString("InAppNotificationsPage_Title", resourceCulture);
            }
        }

        /// <summary>
        ///   Returns the localized string InAppNotificationsPageDetail_DownloadingDetail.
        /// </summary>
        public static string InAppNotificationsPageDetail_DownloadingDetail {
            get {
                return ResourceManager.GetString("InAppNotificationsPageDetail_DownloadingDetail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized string InAppNotificationsPageDetail_Title.
        /// </summary>
        public static string InAppNotificationsPageDetail_Title {
            get {
                return ResourceManager.GetString("InAppNotificationsPageDetail_Title", resourceCulture);
            }
        }

        /// <summary>
        ///   Returns the localized string LanguageCode.
        /// </summary>
        public static string LanguageCode {
            get {
                return ResourceManager.GetString("LanguageCode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized string LastManagerInAccountException.
        /// </summary>
        public static string LastManagerInAccountException {
            get {
                return ResourceManager.GetString("LastManagerInAccountException", resourceCulture);
            }
        }

        /// <summary>
        ///   Returns the localized string LegalConditionsDoc_LoadingConditions.
        /// </summary>
        public static string LegalConditionsDoc_LoadingConditions {
            get {
                return ResourceManager.GetString("LegalConditionsDoc_LoadingConditions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized string LegalConditionsDoc_Title.
        /// </summary>
        public static string LegalConditionsDoc_Title {
            get {
                return ResourceManager.GetString("LegalConditionsDoc_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized string Loading.
        /// </summary>
        public static string Loading {
            get {
                return ResourceManager.GetString("Loading", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized string Loading_Title.
        /// </summary>
        public static string Loading_Title {
            get {
                return ResourceManager.GetString("Loading_Title", resourceCulture);
            }
        }
        /// <summary>
        ///   Returns the localized string Logging.
        /// </summary>
        public static string Logging {
            get {
                return ResourceManager.GetString("Logging", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized string Login_DontHaveAccount.
        /// </summary>
        public static string Login_DontHaveAccount {
            get {
                return ResourceManager.GetString("Login_DontHaveAccount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized string Login_Email.
        /// </summary>
        public static string Login_Email {
            get {
                return ResourceManager.GetString("Login_Email", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized string Login_EmailIncorrect.
        /// </summary>
        public static string Login_EmailIncorrect {
            get {
                return ResourceManager.GetString("Login_EmailIncorrect", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized string Login_EmailRequired.
        /// </summary>
        public static string Login_EmailRequired {
            get {
                return ResourceManager.GetString("Login_EmailRequired", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized string Login_Example.
        /// </summary>
        public static string Login_Example {
            get {
                return ResourceManager.GetString("Login_Example", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized string Login_ForgotPassword.
        /// </summary>
        public static string Login_ForgotPassword {
            get {
                return ResourceManager.GetString("Login_ForgotPassword", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized string Login_GeneralException.
        /// </summary>
        public static string Login_GeneralException {
            get {
                return ResourceManager.GetString("Login_GeneralException", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized string Login_InvalidUserNameOrPassword.
        /// </summary>
        public static string Login_InvalidUserNameOrPassword {
            get {
                return ResourceManager.GetString("Login_InvalidUserNameOrPassword", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized string Login_Login.
        /// </summary>
        public static string Login_Login {
            get {
                return ResourceManager.GetString("Login_Login", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized string Login_NeedHelp.
        /// </summary>
        public static string Login_NeedHelp {
            get {
                return ResourceManager.GetString("Login_NeedHelp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized string Login_Password.
        /// </summary>
        public static string Login_Password {
            get {
                return ResourceManager.GetString("Login_Password", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized string Login_PasswordChange.
        /// </summary>
        public static string Login_PasswordChange {
            get {
                return ResourceManager.GetString("Login_PasswordChange", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized string Login_PasswordDoNotMatch.
        /// </summary>
        public static string Login_PasswordDoNotMatch {
            get {
                return ResourceManager.GetString("Login_PasswordDoNotMatch", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized string Login_PasswordError.
        /// </summary>
        public static string Login_PasswordError {
            get {
                return ResourceManager.GetString("Login_PasswordError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized string Login_PasswordInvalidCharacters.
        /// </summary>
        public static string Login_PasswordInvalidCharacters {
            get {
                return ResourceManager.GetString("Login_PasswordInvalidCharacters", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized string Login_PasswordNotLengthEnough.
        /// </summary>
        public static string Login_PasswordNotLengthEnough {
            get {
                return ResourceManager.GetString("Login_PasswordNotLengthEnough", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized string Login_ProblemEstablishSecurityEnvironment.
        /// </summary>
        public static string Login_ProblemEstablishSecurityEnvironment {
            get {
                return ResourceManager.GetString("Login_ProblemEstablishSecurityEnvironment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized string Login_ProblemNoInternetConnection.
        /// </summary>
        public static string Login_ProblemNoInternetConnection {
            get {
                return ResourceManager.GetString("Login_ProblemNoInternetConnection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized string Login_RegisterFree.
        /// </summary>
        public static string Login_RegisterFree {
            get {
                return ResourceManager.GetString("Login_RegisterFree", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized string Login_Retry.
        /// </summary>
        public static string Login_Retry {
            get {
                return ResourceManager.GetString("Login_Retry", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized string Login_Title.
        /// </summary>
        public static string Login_Title {
            get {
                return ResourceManager.GetString("Login_Title", resourceCulture);
            }
        }

        /// <summary>
        ///   Returns the localized string Manage.
        /// </summary>
        public static string Manage {
            get {
                return ResourceManager.GetString("Manage", resourceCulture);
            }
        }

        /// <summary>
        ///   Returns the localized string Manager.
        /// </summary>
        public static string Manager {
            get {
                return ResourceManager.GetString("Manager", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized string Map.
        /// </summary>
        public static string Map {
            get {
                return ResourceManager.GetString("Map", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized string Menu_Calendar.
        /// </summary>
        public static string Menu_Calendar {
            get {
                return ResourceManager.GetString("Menu_Calendar", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized string Menu_Dashboard.
        /// </summary>
        public static string Menu_Dashboard {
            get {
                return ResourceManager.GetString("Menu_Dashboard", resourceCulture);
            }
        }

        /// <summary>
        ///   Returns the localized string Menu_DiscoverPremium.
        /// </summary>
        public static string Menu_DiscoverPremium {
            get {
                return ResourceManager.GetString("Menu_DiscoverPremium", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized string Menu_Employees.
        /// </summary>
        public static string Menu_Employees {
            get {
                return ResourceManager.GetString("Menu_Employees", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized string Menu_Enterprise.
        /// </summary>
        public static string Menu_Enterprise {
            get {
                return ResourceManager.GetString("Menu_Enterprise", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized string Menu_Help.
        /// </summary>
        public static string Menu_Help {
            get {
                return ResourceManager.GetString("Menu_Help", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized string Menu_Licences.
        /// </summary>
        public static string Menu_Licences {
            get {
                return ResourceManager.GetString("Menu_Licences", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized string Menu_Logout.
        /// </summary>
        public static string Menu_Logout {
            get {
                return ResourceManager.GetString("Menu_Logout", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized string Menu_Pin.
        /// </summary>
        public static string Menu_Pin {
            get {
                return ResourceManager.GetString("Menu_Pin", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized string Menu_Procedures.
        /// </summary>
        public static string Menu_Procedures {
            get {
                return ResourceManager.GetString("Menu_Procedures", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized string Menu_Profile.
        /// </summary>
        public static string Menu_Profile {
            get {
                return ResourceManager.GetString("Menu_Profile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized string Menu_Reports.
        /// </summary>
        public static string Menu_Reports {
            get {
                return ResourceManager.GetString("Menu_Reports", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized string Menu_Search.
        /// </summary>
        public static string Menu_Search {
            get {
                return ResourceManager.GetString("Menu_Search", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized string Menu_TimeRecord.
        /// </summary>
        public static string Menu_TimeRecord {
            get {
                return ResourceManager.GetString("Menu_TimeRecord", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized string Menu_Validate.
        /// </summary>
        public static string Menu_Validate {
            get {
                return ResourceManager.GetString("Menu_Validate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized string Menu_WeHearYou.
        /// </summary>
        public static string Menu_WeHearYou {
            get {
                return ResourceManager.GetString("Menu_WeHearYou", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized string Menu_Workdays.
        /// </summary>
        public static string Menu_Workdays {
            get {
                return ResourceManager.GetString("Menu_Workdays", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized string Month_April.
        /// </summary>
        public static string Month_April {
            get {
                return ResourceManager.GetString("Month_April", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized string Month_August.
        /// </summary>
        public static string Month_August {
            get {
                return ResourceManager.GetString("Month_August", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized string Month_December.
        /// </summary>
        public static string Month_December {
            get {
                return ResourceManager.GetString("Month_December", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized string Month_February.
        /// </summary>
        public static string Month_February {
            get {
                return ResourceManager.GetString("Month_February", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized string Month_January.
        /// </summary>
        public static string Month_January {
            get {
                return ResourceManager.GetString("Month_January", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized string Month_July.
        /// </summary>
        public static string Month_July {
            get {
                return ResourceManager.GetString("Month_July", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized string Month_June.
        /// </summary>
        public static string Month_June {
            get {
                return ResourceManager.GetString("Month_June", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized string Month_March.
        /// </summary>
        public static string Month_March {
            get {
                return ResourceManager.GetString("Month_March", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized string Month_May.
        /// </summary>
        public static string Month_May {
            get {
                return ResourceManager.GetString("Month_May", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized string Month_November.
        /// </summary>
        public static string Month_November {
            get {
                return ResourceManager.GetString("Month_November", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized string Month_October.
        /// </summary>
        public static string Month_October {
            get {
                return ResourceManager.GetString("Month_October", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized string Month_September.
        /// </summary>
        public static string Month_September {
            get {
                return ResourceManager.GetString("Month_September", resourceCulture);
            }
        }

        /// <summary>
        ///   Returns the localized string MonthAbb_April.
        /// </summary>
        public static string MonthAbb_April {
            get {
                return ResourceManager.GetString("MonthAbb_April", resourceCulture);
            }
        }

        /// <summary>
        ///   Returns the localized string MonthAbb_August.
        /// </summary>
        public static string MonthAbb_August {
            get {
                return ResourceManager.GetString("MonthAbb_August", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized string MonthAbb_December.
        /// </summary>
        public static string MonthAbb_December {
            get {
                return ResourceManager.GetString("MonthAbb_December", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized string MonthAbb_February.
        /// </summary>
        public static string MonthAbb_February {
            get {
                return ResourceManager.GetString("MonthAbb_February", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized string MonthAbb_January.
        /// </summary>
        public static string MonthAbb_January {
            get {
                return ResourceManager.GetString("MonthAbb_January", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized string MonthAbb_July.
        /// </summary>
        public static string MonthAbb_July {
            get {
                return ResourceManager.GetString("MonthAbb_July", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized string MonthAbb_June.
        /// </summary>
        public static string MonthAbb_June {
            get {
                return ResourceManager.GetString("MonthAbb_June", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized string MonthAbb_March.
        /// </summary>
        public static string MonthAbb_March {
            get {
                return ResourceManager.GetString("MonthAbb_March", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized string MonthAbb_May.
        /// </summary>
        public static string MonthAbb_May {
            get {
                return ResourceManager.GetString("MonthAbb_May", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized string MonthAbb_November.
        /// </summary>
        public static string MonthAbb_November {
            get {
                return ResourceManager.GetString("MonthAbb_November", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized string MonthAbb_October.
        /// </summary>
        public static string MonthAbb_October {
            get {
                return ResourceManager.GetString("MonthAbb_October", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized string MonthAbb_September.
        /// </summary>
        public static string MonthAbb_September {
            get {
                return ResourceManager.GetString("MonthAbb_September", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized string MonthSubscription.
        /// </summary>
        public static string MonthSubscription {
            get {
                return ResourceManager.GetString("MonthSubscription", resourceCulture);
            }
        }

        /// <summary>
        ///   Returns the localized string MultiSelectUsersPage_NoUsersSelected.
        /// </summary>
        public static string MultiSelectUsersPage_NoUsersSelected {
            get {
                return ResourceManager.GetString("MultiSelectUsersPage_NoUsersSelected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized string MultiSelectUsersPage_SelectAll.
        /// </summary>
        public static string MultiSelectUsersPage_SelectAll {
            get {
                return ResourceManager.GetString("MultiSelectUsersPage_SelectAll", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized string MultiSelectUsersPage_Title.
        /// </summary>
        public static string MultiSelectUsersPage_Title {
            get {
                return ResourceManager.GetString("MultiSelectUsersPage_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized string MultiSelectUsersPage_UnSelectAll.
        /// </summary>
        public static string MultiSelectUsersPage_UnSelectAll {
            get {
                return ResourceManager.GetString("MultiSelectUsersPage_UnSelectAll", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized string MyCalendarHolidaysPage_Date.
        /// </summary>
        public static string MyCalendarHolidaysPage_Date {
            get {
                return ResourceManager.GetString("MyCalendarHolidaysPage_Date", resourceCulture);
            }
        }

        /// <summary>
        ///   Returns the localized string MyCalendarHolidaysPage_FromDate.
        /// </summary>
        public static string MyCalendarHolidaysPage_FromDate {
            get {
                return ResourceManager.GetString("MyCalendarHolidaysPage_FromDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized string MyCalendarHolidaysPage_HolidayDay.
        /// </summary>
        public static string MyCalendarHolidaysPage_HolidayDay {
            get {
                return ResourceManager.GetString("MyCalendarHolidaysPage_HolidayDay", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized string MyCalendarHolidaysPage_HolidayDaysThisYear.
        /// </summary>
        public static string MyCalendarHolidaysPage_HolidayDaysThisYear {
            get {
                return ResourceManager.GetString("MyCalendarHolidaysPage_HolidayDaysThisYear", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Returns the localized string MyCalendarHolidaysPage_HolidaysApproved.
        /// </summary>
        public static string MyCalendarHolidaysPage_HolidaysApproved {
            get {
                return ResourceManager.GetString("MyCalendarHolidaysPage_HolidaysApproved", resourceCulture);
            }
        }
    }
}
