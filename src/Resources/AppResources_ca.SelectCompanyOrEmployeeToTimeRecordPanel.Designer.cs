namespace RalleLia.Resources {
    public partial class AppResources_ca {
        
        public static string SelectCompanyOrEmployee_EmployeeDescription {
            get {
                return ResourceManager.GetString("SelectCompanyOrEmployee_EmployeeDescription", resourceCulture);
            }
        }
        
        public static string SelectCompanyOrEmployee_EmployeeTitle {
            get {
                return ResourceManager.GetString("SelectCompanyOrEmployee_EmployeeTitle", resourceCulture);
            }
        }
        
        public static string SelectCompanyOrEmployee_ManagerDescription {
            get {
                return ResourceManager.GetString("SelectCompanyOrEmployee_ManagerDescription", resourceCulture);
            }
        }
        
        public static string SelectCompanyOrEmployee_ManagerTitle {
            get {
                return ResourceManager.GetString("SelectCompanyOrEmployee_ManagerTitle", resourceCulture);
            }
        }
        
        public static string SelectCompanyOrEmployee_NeedHelp {
            get {
                return ResourceManager.GetString("SelectCompanyOrEmployee_NeedHelp", resourceCulture);
            }
        }
        
        public static string SelectCompanyOrEmployee_Profile {
            get {
                return ResourceManager.GetString("SelectCompanyOrEmployee_Profile", resourceCulture);
            }
        }
        
        public static string SelectCompanyOrEmployee_ProfileDescription {
            get {
                return ResourceManager.GetString("SelectCompanyOrEmployee_ProfileDescription", resourceCulture);
            }
        }
        
        public static string SelectCompanyOrEmployee_Title {
            get {
                return ResourceManager.GetString("SelectCompanyOrEmployee_Title", resourceCulture);
            }
        }
        
        public static string SelectNewDateDialog_Text {
            get {
                return ResourceManager.GetString("SelectNewDateDialog_Text", resourceCulture);
            }
        }
        
        public static string SelectNewDateDialog_Title {
            get {
                return ResourceManager.GetString("SelectNewDateDialog_Title", resourceCulture);
            }
        }
        
        public static string SelectPlan_Title {
            get {
                return ResourceManager.GetString("SelectPlan_Title", resourceCulture);
            }
        }
        
        public static string SelectPlanExternalPage_Continue {
            get {
                return ResourceManager.GetString("SelectPlanExternalPage_Continue", resourceCulture);
            }
        }
        
        public static string SelectPlanExternalPage_ContractPremiumNow {
            get {
                return ResourceManager.GetString("SelectPlanExternalPage_ContractPremiumNow", resourceCulture);
            }
        }
        
        public static string SelectPlanExternalPage_Discount {
            get {
                return ResourceManager.GetString("SelectPlanExternalPage_Discount", resourceCulture);
            }
        }
        
        public static string SelectPlanExternalPage_Explanation {
            get {
                return ResourceManager.GetString("SelectPlanExternalPage_Explanation", resourceCulture);
            }
        }
        
        public static string SelectPlanExternalPage_ExplanationNotPremium {
            get {
                return ResourceManager.GetString("SelectPlanExternalPage_ExplanationNotPremium", resourceCulture);
            }
        }
        
        public static string SelectPlanExternalPage_MessageAnnualMinimumLicences {
            get {
                return ResourceManager.GetString("SelectPlanExternalPage_MessageAnnualMinimumLicences", resourceCulture);
            }
        }
        
        public static string SelectPlanExternalPage_Month {
            get {
                return ResourceManager.GetString("SelectPlanExternalPage_Month", resourceCulture);
            }
        }
        
        public static string SelectPlanExternalPage_SelectNumberUsers {
            get {
                return ResourceManager.GetString("SelectPlanExternalPage_SelectNumberUsers", resourceCulture);
            }
        }
        
        public static string SelectPlanExternalPage_SelectPlan {
            get {
                return ResourceManager.GetString("SelectPlanExternalPage_SelectPlan", resourceCulture);
            }
        }
        
        public static string SelectPlanExternalPage_SufixMonth {
            get {
                return ResourceManager.GetString("SelectPlanExternalPage_SufixMonth", resourceCulture);
            }
        }
        
        public static string SelectPlanExternalPage_SufixYear {
            get {
                return ResourceManager.GetString("SelectPlanExternalPage_SufixYear", resourceCulture);
            }
        }
        
        public static string SelectPlanExternalPage_Title {
            get {
                return ResourceManager.GetString("SelectPlanExternalPage_Title", resourceCulture);
            }
        }
        
        public static string SelectPlanExternalPage_UsersNumberMessage {
            get {
                return ResourceManager.GetString("SelectPlanExternalPage_UsersNumberMessage", resourceCulture);
            }
        }
        
        public static string SelectPlanExternalPage_Year {
            get {
                return ResourceManager.GetString("SelectPlanExternalPage_Year", resourceCulture);
            }
        }
        
        public static string SelectPlanExternalPage_YouWillSave {
            get {
                return ResourceManager.GetString("SelectPlanExternalPage_YouWillSave", resourceCulture);
            }
        }
        
        public static string SelectPlanPage_ContactUs {
            get {
                return ResourceManager.GetString("SelectPlanPage_ContactUs", resourceCulture);
            }
        }
        
        public static string SelectPlanPage_Continue {
            get {
                return ResourceManager.GetString("SelectPlanPage_Continue", resourceCulture);
            }
        }
        
        public static string SelectPlanPage_Discount {
            get {
                return ResourceManager.GetString("SelectPlanPage_Discount", resourceCulture);
            }
        }
        
        public static string SelectPlanPage_Explanation {
            get {
                return ResourceManager.GetString("SelectPlanPage_Explanation", resourceCulture);
            }
        }
        
        public static string SelectPlanPage_Explanation2 {
            get {
                return ResourceManager.GetString("SelectPlanPage_Explanation2", resourceCulture);
            }
        }
        
        public static string SelectPlanPage_Month {
            get {
                return ResourceManager.GetString("SelectPlanPage_Month", resourceCulture);
            }
        }
        
        public static string SelectPlanPage_SelectNumberUsers {
            get {
                return ResourceManager.GetString("SelectPlanPage_SelectNumberUsers", resourceCulture);
            }
        }
        
        public static string SelectPlanPage_SelectPlan {
            get {
                return ResourceManager.GetString("SelectPlanPage_SelectPlan", resourceCulture);
            }
        }
        
        public static string SelectPlanPage_Subscribe {
            get {
                return ResourceManager.GetString("SelectPlanPage_Subscribe", resourceCulture);
            }
        }
        
        public static string SelectPlanPage_SufixMonth {
            get {
                return ResourceManager.GetString("SelectPlanPage_SufixMonth", resourceCulture);
            }
        }
        
        public static string SelectPlanPage_SufixYear {
            get {
                return ResourceManager.GetString("SelectPlanPage_SufixYear", resourceCulture);
            }
        }
        
        public static string SelectPlanPage_Year {
            get {
                return ResourceManager.GetString("SelectPlanPage_Year", resourceCulture);
            }
        }
        
        public static string SelectPlanPage_YouWillSave {
            get {
                return ResourceManager.GetString("SelectPlanPage_YouWillSave", resourceCulture);
            }
        }
        
        public static string SelectPredefinedTaskPage_Management {
            get {
                return ResourceManager.GetString("SelectPredefinedTaskPage_Management", resourceCulture);
            }
        }
        
        public static string SelectPredefinedTaskPage_Meeting {
            get {
                return ResourceManager.GetString("SelectPredefinedTaskPage_Meeting", resourceCulture);
            }
        }
        
        public static string SelectPredefinedTaskPage_Other {
            get {
                return ResourceManager.GetString("SelectPredefinedTaskPage_Other", resourceCulture);
            }
        }
        
        public static string SelectPredefinedTaskPage_Other_PleaseInsertDescription {
            get {
                return ResourceManager.GetString("SelectPredefinedTaskPage_Other_PleaseInsertDescription", resourceCulture);
            }
        }
        
        public static string SelectPredefinedTaskPage_Title {
            get {
                return ResourceManager.GetString("SelectPredefinedTaskPage_Title", resourceCulture);
            }
        }
        
        public static string SelectPredefinedTaskPage_Travel {
            get {
                return ResourceManager.GetString("SelectPredefinedTaskPage_Travel", resourceCulture);
            }
        }
        
        public static string SelectProjectPage_NoProject {
            get {
                return ResourceManager.GetString("SelectProjectPage_NoProject", resourceCulture);
            }
        }
        
        public static string SelectProjectPage_Title {
            get {
                return ResourceManager.GetString("SelectProjectPage_Title", resourceCulture);
            }
        }
        
        public static string SelectScheduleType_CalendarSchedule {
            get {
                return ResourceManager.GetString("SelectScheduleType_CalendarSchedule", resourceCulture);
            }
        }
        
        public static string SelectScheduleType_CalendarScheduleDescription {
            get {
                return ResourceManager.GetString("SelectScheduleType_CalendarScheduleDescription", resourceCulture);
            }
        }
        
        public static string SelectScheduleType_Description {
            get {
                return ResourceManager.GetString("SelectScheduleType_Description", resourceCulture);
            }
        }
        
        public static string SelectScheduleType_FixSchedule {
            get {
                return ResourceManager.GetString("SelectScheduleType_FixSchedule", resourceCulture);
            }
        }
        
        public static string SelectScheduleType_FixScheduleDescription {
            get {
                return ResourceManager.GetString("SelectScheduleType_FixScheduleDescription", resourceCulture);
            }
        }
        
        public static string SelectScheduleType_Select {
            get {
                return ResourceManager.GetString("SelectScheduleType_Select", resourceCulture);
            }
        }
        
        public static string SelectScheduleType_Subtitle {
            get {
                return ResourceManager.GetString("SelectScheduleType_Subtitle", resourceCulture);
            }
        }
        
        public static string SelectScheduleType_Title {
            get {
                return ResourceManager.GetString("SelectScheduleType_Title", resourceCulture);
            }
        }
        
        public static string SendMessageToMarketing_CannotSendEmail {
            get {
                return ResourceManager.GetString("SendMessageToMarketing_CannotSendEmail", resourceCulture);
            }
        }
        
        public static string SendMessageToMarketing_Description {
            get {
                return ResourceManager.GetString("SendMessageToMarketing_Description", resourceCulture);
            }
        }
        
        public static string SendMessageToMarketing_EmailSent {
            get {
                return ResourceManager.GetString("SendMessageToMarketing_EmailSent", resourceCulture);
            }
        }
        
        public static string SendMessageToMarketing_EmptyText {
            get {
                return ResourceManager.GetString("SendMessageToMarketing_EmptyText", resourceCulture);
            }
        }
        
        public static string SendMessageToMarketing_Title {
            get {
                return ResourceManager.GetString("SendMessageToMarketing_Title", resourceCulture);
            }
        }
        
        public static string SendMessageToSupport_CannotSendEmail {
            get {
                return ResourceManager.GetString("SendMessageToSupport_CannotSendEmail", resourceCulture);
            }
        }
        
        public static string SendMessageToSupport_Description {
            get {
                return ResourceManager.GetString("SendMessageToSupport_Description", resourceCulture);
            }
        }
        
        public static string SendMessageToSupport_EmailSent {
            get {
                return ResourceManager.GetString("SendMessageToSupport_EmailSent", resourceCulture);
            }
        }
        
        public static string SendMessageToSupport_EmptyText {
            get {
                return ResourceManager.GetString("SendMessageToSupport_EmptyText", resourceCulture);
            }
        }
        
        public static string SendMessageToSupport_Title {
            get {
                return ResourceManager.GetString("SendMessageToSupport_Title", resourceCulture);
            }
        }
        
        public static string SetNewPasswordPage_AcceptConditions {
            get {
                return ResourceManager.GetString("SetNewPasswordPage_AcceptConditions", resourceCulture);
            }
        }
        
        public static string SetNewPasswordPage_ConfirmPassword {
            get {
                return ResourceManager.GetString("SetNewPasswordPage_ConfirmPassword", resourceCulture);
            }
        }
        
        public static string SetNewPasswordPage_LegalConditions {
            get {
                return ResourceManager.GetString("SetNewPasswordPage_LegalConditions", resourceCulture);
            }
        }
        
        public static string SetNewPasswordPage_LegalConditionsNoCheckError {
            get {
                return ResourceManager.GetString("SetNewPasswordPage_LegalConditionsNoCheckError", resourceCulture);
            }
        }
        
        public static string SetNewPasswordPage_NewPassword {
            get {
                return ResourceManager.GetString("SetNewPasswordPage_NewPassword", resourceCulture);
            }
        }
        
        public static string SetNewPasswordPage_PasswordEmptyError {
            get {
                return ResourceManager.GetString("SetNewPasswordPage_PasswordEmptyError", resourceCulture);
            }
        }
        
        public static string SetNewPasswordPage_PasswordsNoMatchError {
            get {
                return ResourceManager.GetString("SetNewPasswordPage_PasswordsNoMatchError", resourceCulture);
            }
        }
        
        public static string SetNewPasswordPage_PasswordUpdate {
            get {
                return ResourceManager.GetString("SetNewPasswordPage_PasswordUpdate", resourceCulture);
            }
        }
        
        public static string SetNewPasswordPage_SamePassword {
            get {
                return ResourceManager.GetString("SetNewPasswordPage_SamePassword", resourceCulture);
            }
        }
        
        public static string SetNewPasswordPage_SetNewPassword {
            get {
                return ResourceManager.GetString("SetNewPasswordPage_SetNewPassword", resourceCulture);
            }
        }
        
        public static string SetNewPasswordPage_SetPassword {
            get {
                return ResourceManager.GetString("SetNewPasswordPage_SetPassword", resourceCulture);
            }
        }
        
        public static string SetNewPasswordPage_Title {
            get {
                return ResourceManager.GetString("SetNewPasswordPage_Title", resourceCulture);
            }
        }
        
        public static string SetNewPasswordPage_TokenExpiredOrNotValidError {
            get {
                return ResourceManager.GetString("SetNewPasswordPage_TokenExpiredOrNotValidError", resourceCulture);
            }
        }
        
        public static string SignNewLegalConditionsPage_AcceptLegalConditions {
            get {
                return ResourceManager.GetString("SignNewLegalConditionsPage_AcceptLegalConditions", resourceCulture);
            }
        }
        
        public static string SignNewLegalConditionsPage_Continue {
            get {
                return ResourceManager.GetString("SignNewLegalConditionsPage_Continue", resourceCulture);
            }
        }
        
        public static string SignNewLegalConditionsPage_Description {
            get {
                return ResourceManager.GetString("SignNewLegalConditionsPage_Description", resourceCulture);
            }
        }
        
        public static string SignNewLegalConditionsPage_Exit {
            get {
                return ResourceManager.GetString("SignNewLegalConditionsPage_Exit", resourceCulture);
            }
        }
        
        public static string SignNewLegalConditionsPage_LegalConditionsUpdated {
            get {
                return ResourceManager.GetString("SignNewLegalConditionsPage_LegalConditionsUpdated", resourceCulture);
            }
        }
        
        public static string SignNewLegalConditionsPage_PleaseAcceptLegalConditions {
            get {
                return ResourceManager.GetString("SignNewLegalConditionsPage_PleaseAcceptLegalConditions", resourceCulture);
            }
        }
        
        public static string Slide_Next {
            get {
                return ResourceManager.GetString("Slide_Next", resourceCulture);
            }
        }
        
        public static string SUpdatePlanPage_Month {
            get {
                return ResourceManager.GetString("SUpdatePlanPage_Month", resourceCulture);
            }
        }
        
        public static string Table {
            get {
                return ResourceManager.GetString("Table", resourceCulture);
            }
        }
        
        public static string TakePhoto_PhotoOrGallery {
            get {
                return ResourceManager.GetString("TakePhoto_PhotoOrGallery", resourceCulture);
            }
        }
        
        public static string TakePhoto_PickFromgallery {
            get {
                return ResourceManager.GetString("TakePhoto_PickFromgallery", resourceCulture);
            }
        }
        
        public static string TakePhoto_TakePhotoOption {
            get {
                return ResourceManager.GetString("TakePhoto_TakePhotoOption", resourceCulture);
            }
        }
        
        public static string TeamLeader {
            get {
                return ResourceManager.GetString("TeamLeader", resourceCulture);
            }
        }
        
        public static string TheUserDoNotExistException {
            get {
                return ResourceManager.GetString("TheUserDoNotExistException", resourceCulture);
            }
        }
        
        public static string TimeLine {
            get {
                return ResourceManager.GetString("TimeLine", resourceCulture);
            }
        }
        
        public static string TimeLine_NoTimeRecords {
            get {
                return ResourceManager.GetString("TimeLine_NoTimeRecords", resourceCulture);
            }
        }
        
        public static string TimeRecordDetail_Description {
            get {
                return ResourceManager.GetString("TimeRecordDetail_Description", resourceCulture);
            }
        }
        
        public static string TimeRecordDetail_LocationDescription {
            get {
                return ResourceManager.GetString("TimeRecordDetail_LocationDescription", resourceCulture);
            }
        }
        
        public static string TimeRecordDetail_LocationStep1 {
            get {
                return ResourceManager.GetString("TimeRecordDetail_LocationStep1", resourceCulture);
            }
        }
        
        public static string TimeRecordDetail_LocationStep2 {
            get {
                return ResourceManager.GetString("TimeRecordDetail_LocationStep2", resourceCulture);
            }
        }
        
        public static string TimeRecordDetail_LocationStep3 {
            get {
                return ResourceManager.GetString("TimeRecordDetail_LocationStep3", resourceCulture);
            }
        }
        
        public static string TimeRecordDetail_NoLocationDetected {
            get {
                return ResourceManager.GetString("TimeRecordDetail_NoLocationDetected", resourceCulture);
            }
        }
        
        public static string TimeRecordDetail_NoLocationTitle {
            get {
                return ResourceManager.GetString("TimeRecordDetail_NoLocationTitle", resourceCulture);
            }
        }
        
        public static string TimeRecordDetail_NoPhotoTitle {
            get {
                return ResourceManager.GetString("TimeRecordDetail_NoPhotoTitle", resourceCulture);
            }
        }
        
        public static string TimeRecordDetail_Reason {
            get {
                return ResourceManager.GetString("TimeRecordDetail_Reason", resourceCulture);
            }
        }
        
        public static string TimeRecordDetail_Step1 {
            get {
                return ResourceManager.GetString("TimeRecordDetail_Step1", resourceCulture);
            }
        }
        
        public static string TimeRecordDetail_Step2 {
            get {
                return ResourceManager.GetString("TimeRecordDetail_Step2", resourceCulture);
            }
        }
        
        public static string TimeRecordDetail_Step3 {
            get {
                return ResourceManager.GetString("TimeRecordDetail_Step3", resourceCulture);
            }
        }
        
        public static string TimeRecordDetail_Title {
            get {
                return ResourceManager.GetString("TimeRecordDetail_Title", resourceCulture);
            }
        }
        
        public static string TimeRecordDetail_ViewHistory {
            get {
                return ResourceManager.GetString("TimeRecordDetail_ViewHistory", resourceCulture);
            }
        }
        
        public static string TimeRecordEdit_CannotEditAsUserHasPendingAssistedTimeRecords {
            get {
                return ResourceManager.GetString("TimeRecordEdit_CannotEditAsUserHasPendingAssistedTimeRecords", resourceCulture);
            }
        }
        
        public static string TimeRecordEdit_ChangeTime {
            get {
                return ResourceManager.GetString("TimeRecordEdit_ChangeTime", resourceCulture);
            }
        }
        
        public static string TimeRecordEdit_DateAfterNextTimeRecordException {
            get {
                return ResourceManager.GetString("TimeRecordEdit_DateAfterNextTimeRecordException", resourceCulture);
            }
        }
        
        public static string TimeRecordEdit_DateBeforePriorTimeRecordException {
            get {
                return ResourceManager.GetString("TimeRecordEdit_DateBeforePriorTimeRecordException", resourceCulture);
            }
        }
        
        public static string TimeRecordEdit_DateOutWorkdayException {
            get {
                return ResourceManager.GetString("TimeRecordEdit_DateOutWorkdayException", resourceCulture);
            }
        }
        
        public static string TimeRecordEdit_DateOverlapsNextWorkDayException {
            get {
                return ResourceManager.GetString("TimeRecordEdit_DateOverlapsNextWorkDayException", resourceCulture);
            }
        }
        
        public static string TimeRecordEdit_DateOverlapsPausesException {
            get {
                return ResourceManager.GetString("TimeRecordEdit_DateOverlapsPausesException", resourceCulture);
            }
        }
        
        public static string TimeRecordEdit_DateOverlapsPreviousWorkdayException {
            get {
                return ResourceManager.GetString("TimeRecordEdit_DateOverlapsPreviousWorkdayException", resourceCulture);
            }
        }
        
        public static string TimeRecordEdit_EndDateBeforeStartDateException {
            get {
                return ResourceManager.GetString("TimeRecordEdit_EndDateBeforeStartDateException", resourceCulture);
            }
        }
        
        public static string TimeRecordEdit_FutureDateException {
            get {
                return ResourceManager.GetString("TimeRecordEdit_FutureDateException", resourceCulture);
            }
        }
        
        public static string TimeRecordEdit_InvalidDate {
            get {
                return ResourceManager.GetString("TimeRecordEdit_InvalidDate", resourceCulture);
            }
        }
        
        public static string TimeRecordEdit_LocationExplain {
            get {
                return ResourceManager.GetString("TimeRecordEdit_LocationExplain", resourceCulture);
            }
        }
        
        public static string TimeRecordEdit_LocationInformationTitle {
            get {
                return ResourceManager.GetString("TimeRecordEdit_LocationInformationTitle", resourceCulture);
            }
        }
        
        public static string TimeRecordEdit_MaintainLocation {
            get {
                return ResourceManager.GetString("TimeRecordEdit_MaintainLocation", resourceCulture);
            }
        }
        
        public static string TimeRecordEdit_PauseLaterResumeException {
            get {
                return ResourceManager.GetString("TimeRecordEdit_PauseLaterResumeException", resourceCulture);
            }
        }
        
        public static string TimeRecordEdit_PendingApproval {
            get {
                return ResourceManager.GetString("TimeRecordEdit_PendingApproval", resourceCulture);
            }
        }
        
        public static string TimeRecordEdit_ResumePriorPauseException {
            get {
                return ResourceManager.GetString("TimeRecordEdit_ResumePriorPauseException", resourceCulture);
            }
        }
        
        public static string TimeRecordEdit_SelectDate {
            get {
                return ResourceManager.GetString("TimeRecordEdit_SelectDate", resourceCulture);
            }
        }
        
        public static string TimeRecordEdit_SelectTime {
            get {
                return ResourceManager.GetString("TimeRecordEdit_SelectTime", resourceCulture);
            }
        }
        
        public static string TimeRecordEdit_StartDateLaterEndDateException {
            get {
                return ResourceManager.GetString("TimeRecordEdit_StartDateLaterEndDateException", resourceCulture);
            }
        }
        
        public static string TimeRecordEdit_TimeRecordUnvalidated {
            get {
                return ResourceManager.GetString("TimeRecordEdit_TimeRecordUnvalidated", resourceCulture);
            }
        }
        
        public static string TimeRecordEdit_Title {
            get {
                return ResourceManager.GetString("TimeRecordEdit_Title", resourceCulture);
            }
        }
        
        public static string TimeRecordEdit_Unvalidate {
            get {
                return ResourceManager.GetString("TimeRecordEdit_Unvalidate", resourceCulture);
            }
        }
        
        public static string TimeRecordEdit_UnvalidateDescription {
            get {
                return ResourceManager.GetString("TimeRecordEdit_UnvalidateDescription", resourceCulture);
            }
        }
        
        public static string TimeRecordEdit_UnvalidateTitle {
            get {
                return ResourceManager.GetString("TimeRecordEdit_UnvalidateTitle", resourceCulture);
            }
        }
        
        public static string TimeRecordEdit_WorkdayNotFinishedEmployeed {
            get {
                return ResourceManager.GetString("TimeRecordEdit_WorkdayNotFinishedEmployeed", resourceCulture);
            }
        }
        
        public static string TimeRecordEdit_WorkdayNotFinishedManager {
            get {
                return ResourceManager.GetString("TimeRecordEdit_WorkdayNotFinishedManager", resourceCulture);
            }
        }
        
        public static string TimeRecordExtended_at {
            get {
                return ResourceManager.GetString("TimeRecordExtended_at", resourceCulture);
            }
        }
        
        public static string TimeRecordHistory_ApprovedBy {
            get {
                return ResourceManager.GetString("TimeRecordHistory_ApprovedBy", resourceCulture);
            }
        }
        
        public static string TimeRecordHistory_ApprovedOn {
            get {
                return ResourceManager.GetString("TimeRecordHistory_ApprovedOn", resourceCulture);
            }
        }
        
        public static string TimeRecordHistory_OperationAdd {
            get {
                return ResourceManager.GetString("TimeRecordHistory_OperationAdd", resourceCulture);
            }
        }
        
        public static string TimeRecordHistory_OperationUnvalidated {
            get {
                return ResourceManager.GetString("TimeRecordHistory_OperationUnvalidated", resourceCulture);
            }
        }
        
        public static string TimeRecordHistory_OperationUpdated {
            get {
                return ResourceManager.GetString("TimeRecordHistory_OperationUpdated", resourceCulture);
            }
        }
        
        public static string TimeRecordHistory_OperationValidated {
            get {
                return ResourceManager.GetString("TimeRecordHistory_OperationValidated", resourceCulture);
            }
        }
        
        public static string TimeRecordHistory_RequestedBy {
            get {
                return ResourceManager.GetString("TimeRecordHistory_RequestedBy", resourceCulture);
            }
        }
        
        public static string TimeRecordHistory_RequestedOn {
            get {
                return ResourceManager.GetString("TimeRecordHistory_RequestedOn", resourceCulture);
            }
        }
        
        public static string TimeRecordHistory_Title {
            get {
                return ResourceManager.GetString("TimeRecordHistory_Title", resourceCulture);
            }
        }
        
        public static string TimeRecordList_Title {
            get {
                return ResourceManager.GetString("TimeRecordList_Title", resourceCulture);
            }
        }
        
        public static string TimeRecordMoreInfo_Back {
            get {
                return ResourceManager.GetString("TimeRecordMoreInfo_Back", resourceCulture);
            }
        }
        
        public static string TimeRecordMoreInfo_CurrentStatus {
            get {
                return ResourceManager.GetString("TimeRecordMoreInfo_CurrentStatus", resourceCulture);
            }
        }
        
        public static string TimeRecordMoreInfo_DiffWorkPause1 {
            get {
                return ResourceManager.GetString("TimeRecordMoreInfo_DiffWorkPause1", resourceCulture);
            }
        }
        
        public static string TimeRecordMoreInfo_DiffWorkPause2 {
            get {
                return ResourceManager.GetString("TimeRecordMoreInfo_DiffWorkPause2", resourceCulture);
            }
        }
        
        public static string TimeRecordMoreInfo_DiffWorkPause3 {
            get {
                return ResourceManager.GetString("TimeRecordMoreInfo_DiffWorkPause3", resourceCulture);
            }
        }
        
        public static string TimeRecordMoreInfo_DiffWorkTime1 {
            get {
                return ResourceManager.GetString("TimeRecordMoreInfo_DiffWorkTime1", resourceCulture);
            }
        }
        
        public static string TimeRecordMoreInfo_DiffWorkTime2 {
            get {
                return ResourceManager.GetString("TimeRecordMoreInfo_DiffWorkTime2", resourceCulture);
            }
        }
        
        public static string TimeRecordMoreInfo_NoWorkday {
            get {
                return ResourceManager.GetString("TimeRecordMoreInfo_NoWorkday", resourceCulture);
            }
        }
        
        public static string TimeRecordMoreInfo_PausedTime {
            get {
                return ResourceManager.GetString("TimeRecordMoreInfo_PausedTime", resourceCulture);
            }
        }
        
        public static string TimeRecordMoreInfo_Premium {
            get {
                return ResourceManager.GetString("TimeRecordMoreInfo_Premium", resourceCulture);
            }
        }
        
        public static string TimeRecordMoreInfo_PremiumEmployee {
            get {
                return ResourceManager.GetString("TimeRecordMoreInfo_PremiumEmployee", resourceCulture);
            }
        }
        
        public static string TimeRecordMoreInfo_RegisterTime {
            get {
                return ResourceManager.GetString("TimeRecordMoreInfo_RegisterTime", resourceCulture);
            }
        }
        
        public static string TimeRecordMoreInfo_TestPremium {
            get {
                return ResourceManager.GetString("TimeRecordMoreInfo_TestPremium", resourceCulture);
            }
        }
        
        public static string TimeRecordMoreInfo_Title {
            get {
                return ResourceManager.GetString("TimeRecordMoreInfo_Title", resourceCulture);
            }
        }
        
        public static string TimeRecordMoreInfo_TotalWorkingtime {
            get {
                return ResourceManager.GetString("TimeRecordMoreInfo_TotalWorkingtime", resourceCulture);
            }
        }
        
        public static string TimeRecordMoreInfo_WorkingDay {
            get {
                return ResourceManager.GetString("TimeRecordMoreInfo_WorkingDay", resourceCulture);
            }
        }
        
        public static string TimeRecordMoreInfo_WorkingDayPause {
            get {
                return ResourceManager.GetString("TimeRecordMoreInfo_WorkingDayPause", resourceCulture);
            }
        }
        
        public static string TimeRecordMoreInfo_WorkingDayTime {
            get {
                return ResourceManager.GetString("TimeRecordMoreInfo_WorkingDayTime", resourceCulture);
            }
        }
        
        public static string TimeRecordMoreInfo_WorkingTime {
            get {
                return ResourceManager.GetString("TimeRecordMoreInfo_WorkingTime", resourceCulture);
            }
        }
        
        public static string TimeRecordPanel_EndDate {
            get {
                return ResourceManager.GetString("TimeRecordPanel_EndDate", resourceCulture);
            }
        }
        
        public static string TimeRecordPanel_EndWorkday {
            get {
                return ResourceManager.GetString("TimeRecordPanel_EndWorkday", resourceCulture);
            }
        }
        
        public static string TimeRecordPanel_EndWorkdaySuccessfully {
            get {
                return ResourceManager.GetString("TimeRecordPanel_EndWorkdaySuccessfully", resourceCulture);
            }
        }
        
        public static string TimeRecordPanel_ErrorRegisteringTimeRecord {
            get {
                return ResourceManager.GetString("TimeRecordPanel_ErrorRegisteringTimeRecord", resourceCulture);
            }
        }
        
        public static string TimeRecordPanel_GettingAssistedTimeRecords {
            get {
                return ResourceManager.GetString("TimeRecordPanel_GettingAssistedTimeRecords", resourceCulture);
            }
        }
        
        public static string TimeRecordPanel_LoadingWorkdayData {
            get {
                return ResourceManager.GetString("TimeRecordPanel_LoadingWorkdayData", resourceCulture);
            }
        }
        
        public static string TimeRecordPanel_MoreInfo {
            get {
                return ResourceManager.GetString("TimeRecordPanel_MoreInfo", resourceCulture);
            }
        }
        
        public static string TimeRecordPanel_NewWorkdayOverlapsWithaRequestedHolidayException {
            get {
                return ResourceManager.GetString("TimeRecordPanel_NewWorkdayOverlapsWithaRequestedHolidayException", resourceCulture);
            }
        }
        
        public static string TimeRecordPanel_NoProjectAssigned {
            get {
                return ResourceManager.GetString("TimeRecordPanel_NoProjectAssigned", resourceCulture);
            }
        }
        
        public static string TimeRecordPanel_PauseWorkday {
            get {
                return ResourceManager.GetString("TimeRecordPanel_PauseWorkday", resourceCulture);
            }
        }
        
        public static string TimeRecordPanel_PauseWorkdaySuccessfully {
            get {
                return ResourceManager.GetString("TimeRecordPanel_PauseWorkdaySuccessfully", resourceCulture);
            }
        }
        
        public static string TimeRecordPanel_ProjectTime {
            get {
                return ResourceManager.GetString("TimeRecordPanel_ProjectTime", resourceCulture);
            }
        }
        
        public static string TimeRecordPanel_RegisteringTimeRecord {
            get {
                return ResourceManager.GetString("TimeRecordPanel_RegisteringTimeRecord", resourceCulture);
            }
        }
        
        public static string TimeRecordPanel_ResumeWorkday {
            get {
                return ResourceManager.GetString("TimeRecordPanel_ResumeWorkday", resourceCulture);
            }
        }
        
        public static string TimeRecordPanel_ResumeWorkdaySuccessfully {
            get {
                return ResourceManager.GetString("TimeRecordPanel_ResumeWorkdaySuccessfully", resourceCulture);
            }
        }
    }
}
