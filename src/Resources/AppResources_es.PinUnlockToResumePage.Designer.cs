namespace RalleLia.Resources
{
    public partial class AppResources_es
    {
        
        public static string PinUnlock_Return {
            get {
                return ResourceManager.GetString("PinUnlock_Return", resourceCulture);
            }
        }
        
        public static string PinUnlock_Title {
            get {
                return ResourceManager.GetString("PinUnlock_Title", resourceCulture);
            }
        }
        
        public static string PremiumAccountPage_AnExternalPartner {
            get {
                return ResourceManager.GetString("PremiumAccountPage_AnExternalPartner", resourceCulture);
            }
        }
        
        public static string PremiumAccountPage_ChangePlan {
            get {
                return ResourceManager.GetString("PremiumAccountPage_ChangePlan", resourceCulture);
            }
        }
        
        public static string PremiumAccountPage_ChangesScheduled {
            get {
                return ResourceManager.GetString("PremiumAccountPage_ChangesScheduled", resourceCulture);
            }
        }
        
        public static string PremiumAccountPage_ChangeUsers {
            get {
                return ResourceManager.GetString("PremiumAccountPage_ChangeUsers", resourceCulture);
            }
        }
        
        public static string PremiumAccountPage_DeleteAccount {
            get {
                return ResourceManager.GetString("PremiumAccountPage_DeleteAccount", resourceCulture);
            }
        }
        
        public static string PremiumAccountPage_ErrorLicenceBoughtNotOnIOS {
            get {
                return ResourceManager.GetString("PremiumAccountPage_ErrorLicenceBoughtNotOnIOS", resourceCulture);
            }
        }
        
        public static string PremiumAccountPage_ErrorLicenceBoughtOnGooglePlay {
            get {
                return ResourceManager.GetString("PremiumAccountPage_ErrorLicenceBoughtOnGooglePlay", resourceCulture);
            }
        }
        
        public static string PremiumAccountPage_ErrorLicenceBoughtOnIOS {
            get {
                return ResourceManager.GetString("PremiumAccountPage_ErrorLicenceBoughtOnIOS", resourceCulture);
            }
        }
        
        public static string PremiumAccountPage_ErrorLicenceBoughtOnOrange {
            get {
                return ResourceManager.GetString("PremiumAccountPage_ErrorLicenceBoughtOnOrange", resourceCulture);
            }
        }
        
        public static string PremiumAccountPage_ErrorLicenceBoughtOnZoho {
            get {
                return ResourceManager.GetString("PremiumAccountPage_ErrorLicenceBoughtOnZoho", resourceCulture);
            }
        }
        
        public static string PremiumAccountPage_ErrorLicenceOffLine {
            get {
                return ResourceManager.GetString("PremiumAccountPage_ErrorLicenceOffLine", resourceCulture);
            }
        }
        
        public static string PremiumAccountPage_Free {
            get {
                return ResourceManager.GetString("PremiumAccountPage_Free", resourceCulture);
            }
        }
        
        public static string PremiumAccountPage_InUse {
            get {
                return ResourceManager.GetString("PremiumAccountPage_InUse", resourceCulture);
            }
        }
        
        public static string PremiumAccountPage_Licences {
            get {
                return ResourceManager.GetString("PremiumAccountPage_Licences", resourceCulture);
            }
        }
        
        public static string PremiumAccountPage_PendingChangesWarning {
            get {
                return ResourceManager.GetString("PremiumAccountPage_PendingChangesWarning", resourceCulture);
            }
        }
        
        public static string PremiumAccountPage_PremiumPlan {
            get {
                return ResourceManager.GetString("PremiumAccountPage_PremiumPlan", resourceCulture);
            }
        }
        
        public static string PremiumAccountPage_RenewDate {
            get {
                return ResourceManager.GetString("PremiumAccountPage_RenewDate", resourceCulture);
            }
        }
        
        public static string PremiumAccountPage_Title {
            get {
                return ResourceManager.GetString("PremiumAccountPage_Title", resourceCulture);
            }
        }
        
        public static string PremiumAccountPage_Total {
            get {
                return ResourceManager.GetString("PremiumAccountPage_Total", resourceCulture);
            }
        }
        
        public static string PremiumAccountPage_When {
            get {
                return ResourceManager.GetString("PremiumAccountPage_When", resourceCulture);
            }
        }
        
        public static string PremiumAccountPage_YourPlan {
            get {
                return ResourceManager.GetString("PremiumAccountPage_YourPlan", resourceCulture);
            }
        }
        
        public static string PremiumAccountPage_YourUsers {
            get {
                return ResourceManager.GetString("PremiumAccountPage_YourUsers", resourceCulture);
            }
        }
        
        public static string PremiumInfoPage_AdvancedReports {
            get {
                return ResourceManager.GetString("PremiumInfoPage_AdvancedReports", resourceCulture);
            }
        }
        
        public static string PremiumInfoPage_AssistedTimeRecords {
            get {
                return ResourceManager.GetString("PremiumInfoPage_AssistedTimeRecords", resourceCulture);
            }
        }
        
        public static string PremiumInfoPage_Continue {
            get {
                return ResourceManager.GetString("PremiumInfoPage_Continue", resourceCulture);
            }
        }
        
        public static string PremiumInfoPage_Email {
            get {
                return ResourceManager.GetString("PremiumInfoPage_Email", resourceCulture);
            }
        }
        
        public static string PremiumInfoPage_Holidays {
            get {
                return ResourceManager.GetString("PremiumInfoPage_Holidays", resourceCulture);
            }
        }
        
        public static string PremiumInfoPage_MoreAdvantages {
            get {
                return ResourceManager.GetString("PremiumInfoPage_MoreAdvantages", resourceCulture);
            }
        }
        
        public static string PremiumInfoPage_NotNow {
            get {
                return ResourceManager.GetString("PremiumInfoPage_NotNow", resourceCulture);
            }
        }
        
        public static string PremiumInfoPage_OneYear {
            get {
                return ResourceManager.GetString("PremiumInfoPage_OneYear", resourceCulture);
            }
        }
        
        public static string PremiumInfoPage_PhotoOnTimeRecord {
            get {
                return ResourceManager.GetString("PremiumInfoPage_PhotoOnTimeRecord", resourceCulture);
            }
        }
        
        public static string PremiumInfoPage_PremiumSubtitle {
            get {
                return ResourceManager.GetString("PremiumInfoPage_PremiumSubtitle", resourceCulture);
            }
        }
        
        public static string PremiumInfoPage_PremiumTitle {
            get {
                return ResourceManager.GetString("PremiumInfoPage_PremiumTitle", resourceCulture);
            }
        }
        
        public static string PremiumInfoPage_Projects {
            get {
                return ResourceManager.GetString("PremiumInfoPage_Projects", resourceCulture);
            }
        }
        
        public static string PremiumInfoPage_Schedules {
            get {
                return ResourceManager.GetString("PremiumInfoPage_Schedules", resourceCulture);
            }
        }
        
        public static string PremiumInfoPage_TestPremium {
            get {
                return ResourceManager.GetString("PremiumInfoPage_TestPremium", resourceCulture);
            }
        }
        
        public static string PremiumInfoPage_WorkCenters {
            get {
                return ResourceManager.GetString("PremiumInfoPage_WorkCenters", resourceCulture);
            }
        }
        
        public static string PremiumInfoPage_Workdays {
            get {
                return ResourceManager.GetString("PremiumInfoPage_Workdays", resourceCulture);
            }
        }
        
        public static string PremiumInfoPage_YouAreAlreadyPremium {
            get {
                return ResourceManager.GetString("PremiumInfoPage_YouAreAlreadyPremium", resourceCulture);
            }
        }
        
        public static string PremiumInfoView_TheConnectionToTheStoreCouldNotBeMade {
            get {
                return ResourceManager.GetString("PremiumInfoView_TheConnectionToTheStoreCouldNotBeMade", resourceCulture);
            }
        }
        
        public static string PremiumReturnToFreeReasonPage_BetterApp {
            get {
                return ResourceManager.GetString("PremiumReturnToFreeReasonPage_BetterApp", resourceCulture);
            }
        }
        
        public static string PremiumReturnToFreeReasonPage_Cancel {
            get {
                return ResourceManager.GetString("PremiumReturnToFreeReasonPage_Cancel", resourceCulture);
            }
        }
        
        public static string PremiumReturnToFreeReasonPage_ChangingLicence {
            get {
                return ResourceManager.GetString("PremiumReturnToFreeReasonPage_ChangingLicence", resourceCulture);
            }
        }
        
        public static string PremiumReturnToFreeReasonPage_Continue {
            get {
                return ResourceManager.GetString("PremiumReturnToFreeReasonPage_Continue", resourceCulture);
            }
        }
        
        public static string PremiumReturnToFreeReasonPage_Description {
            get {
                return ResourceManager.GetString("PremiumReturnToFreeReasonPage_Description", resourceCulture);
            }
        }
        
        public static string PremiumReturnToFreeReasonPage_ErrorSelectOneOption {
            get {
                return ResourceManager.GetString("PremiumReturnToFreeReasonPage_ErrorSelectOneOption", resourceCulture);
            }
        }
        
        public static string PremiumReturnToFreeReasonPage_IDontUse {
            get {
                return ResourceManager.GetString("PremiumReturnToFreeReasonPage_IDontUse", resourceCulture);
            }
        }
        
        public static string PremiumReturnToFreeReasonPage_ItIsExpensive {
            get {
                return ResourceManager.GetString("PremiumReturnToFreeReasonPage_ItIsExpensive", resourceCulture);
            }
        }
        
        public static string PremiumReturnToFreeReasonPage_OtherReason {
            get {
                return ResourceManager.GetString("PremiumReturnToFreeReasonPage_OtherReason", resourceCulture);
            }
        }
        
        public static string PremiumReturnToFreeReasonPage_ReturnToFreePlan {
            get {
                return ResourceManager.GetString("PremiumReturnToFreeReasonPage_ReturnToFreePlan", resourceCulture);
            }
        }
        
        public static string PremiumReturnToFreeReasonPage_SelectReason {
            get {
                return ResourceManager.GetString("PremiumReturnToFreeReasonPage_SelectReason", resourceCulture);
            }
        }
        
        public static string PremiumWarningDialogPage_Description1 {
            get {
                return ResourceManager.GetString("PremiumWarningDialogPage_Description1", resourceCulture);
            }
        }
        
        public static string PremiumWarningDialogPage_Description2 {
            get {
                return ResourceManager.GetString("PremiumWarningDialogPage_Description2", resourceCulture);
            }
        }
        
        public static string PremiumWarningDialogPage_Description2_Employee {
            get {
                return ResourceManager.GetString("PremiumWarningDialogPage_Description2_Employee", resourceCulture);
            }
        }
        
        public static string PremiumWarningDialogPage_LearnAboutPremium {
            get {
                return ResourceManager.GetString("PremiumWarningDialogPage_LearnAboutPremium", resourceCulture);
            }
        }
        
        public static string PremiumWarningDialogPage_NotNow {
            get {
                return ResourceManager.GetString("PremiumWarningDialogPage_NotNow", resourceCulture);
            }
        }
        
        public static string PremiumWarningDialogPage_NotNow_Employee {
            get {
                return ResourceManager.GetString("PremiumWarningDialogPage_NotNow_Employee", resourceCulture);
            }
        }
        
        public static string PremiumWarningDialogPage_PremiumFunction {
            get {
                return ResourceManager.GetString("PremiumWarningDialogPage_PremiumFunction", resourceCulture);
            }
        }
        
        public static string ProceduresPage_MenuApproveDenyHolidaysDescription {
            get {
                return ResourceManager.GetString("ProceduresPage_MenuApproveDenyHolidaysDescription", resourceCulture);
            }
        }
        
        public static string ProceduresPage_MenuApproveDenyHolidaysTitle {
            get {
                return ResourceManager.GetString("ProceduresPage_MenuApproveDenyHolidaysTitle", resourceCulture);
            }
        }
        
        public static string ProceduresPage_MenuApprovedWorkdaysDescription {
            get {
                return ResourceManager.GetString("ProceduresPage_MenuApprovedWorkdaysDescription", resourceCulture);
            }
        }
        
        public static string ProceduresPage_MenuApprovedWorkdaysTitle {
            get {
                return ResourceManager.GetString("ProceduresPage_MenuApprovedWorkdaysTitle", resourceCulture);
            }
        }
        
        public static string ProceduresPage_MenuManageWorkLeavesDescription {
            get {
                return ResourceManager.GetString("ProceduresPage_MenuManageWorkLeavesDescription", resourceCulture);
            }
        }
        
        public static string ProceduresPage_MenuManageWorkLeavesTitle {
            get {
                return ResourceManager.GetString("ProceduresPage_MenuManageWorkLeavesTitle", resourceCulture);
            }
        }
        
        public static string ProceduresPage_MenuMyHolidaysDescription {
            get {
                return ResourceManager.GetString("ProceduresPage_MenuMyHolidaysDescription", resourceCulture);
            }
        }
        
        public static string ProceduresPage_MenuMyHolidaysTitle {
            get {
                return ResourceManager.GetString("ProceduresPage_MenuMyHolidaysTitle", resourceCulture);
            }
        }
        
        public static string ProceduresPage_MenuMyWorkLeavesDescription {
            get {
                return ResourceManager.GetString("ProceduresPage_MenuMyWorkLeavesDescription", resourceCulture);
            }
        }
        
        public static string ProceduresPage_MenuMyWorkLeavesTitle {
            get {
                return ResourceManager.GetString("ProceduresPage_MenuMyWorkLeavesTitle", resourceCulture);
            }
        }
        
        public static string ProceduresPage_Title {
            get {
                return ResourceManager.GetString("ProceduresPage_Title", resourceCulture);
            }
        }
        
        public static string Proceed {
            get {
                return ResourceManager.GetString("Proceed", resourceCulture);
            }
        }
        
        public static string Profile_CannotSendEmail {
            get {
                return ResourceManager.GetString("Profile_CannotSendEmail", resourceCulture);
            }
        }
        
        public static string Profile_EmailSent {
            get {
                return ResourceManager.GetString("Profile_EmailSent", resourceCulture);
            }
        }
        
        public static string Profile_EnterA6DigitPin {
            get {
                return ResourceManager.GetString("Profile_EnterA6DigitPin", resourceCulture);
            }
        }
        
        public static string Profile_MyEmail {
            get {
                return ResourceManager.GetString("Profile_MyEmail", resourceCulture);
            }
        }
        
        public static string Profile_Name {
            get {
                return ResourceManager.GetString("Profile_Name", resourceCulture);
            }
        }
        
        public static string Profile_NameError {
            get {
                return ResourceManager.GetString("Profile_NameError", resourceCulture);
            }
        }
        
        public static string Profile_PinDescription {
            get {
                return ResourceManager.GetString("Profile_PinDescription", resourceCulture);
            }
        }
        
        public static string Profile_PinPlaceholder {
            get {
                return ResourceManager.GetString("Profile_PinPlaceholder", resourceCulture);
            }
        }
        
        public static string Profile_Saved {
            get {
                return ResourceManager.GetString("Profile_Saved", resourceCulture);
            }
        }
        
        public static string Profile_SetNewPassword {
            get {
                return ResourceManager.GetString("Profile_SetNewPassword", resourceCulture);
            }
        }
        
        public static string Profile_SetNewPasswordDescription {
            get {
                return ResourceManager.GetString("Profile_SetNewPasswordDescription", resourceCulture);
            }
        }
        
        public static string Profile_TitleAuthentication {
            get {
                return ResourceManager.GetString("Profile_TitleAuthentication", resourceCulture);
            }
        }
        
        public static string Profile_TitleProfile {
            get {
                return ResourceManager.GetString("Profile_TitleProfile", resourceCulture);
            }
        }
        
        public static string Profile_UploadingPhoto {
            get {
                return ResourceManager.GetString("Profile_UploadingPhoto", resourceCulture);
            }
        }
        
        public static string Project {
            get {
                return ResourceManager.GetString("Project", resourceCulture);
            }
        }
        
        public static string ProjectInitialOptionsPage_ChangeCustomerDescription {
            get {
                return ResourceManager.GetString("ProjectInitialOptionsPage_ChangeCustomerDescription", resourceCulture);
            }
        }
        
        public static string ProjectInitialOptionsPage_ChangeCustomerTitle {
            get {
                return ResourceManager.GetString("ProjectInitialOptionsPage_ChangeCustomerTitle", resourceCulture);
            }
        }
        
        public static string ProjectInitialOptionsPage_ChangeProjectDescription {
            get {
                return ResourceManager.GetString("ProjectInitialOptionsPage_ChangeProjectDescription", resourceCulture);
            }
        }
        
        public static string ProjectInitialOptionsPage_ChangeProjectTitle {
            get {
                return ResourceManager.GetString("ProjectInitialOptionsPage_ChangeProjectTitle", resourceCulture);
            }
        }
        
        public static string ProjectInitialOptionsPage_ChangeTaskDescription {
            get {
                return ResourceManager.GetString("ProjectInitialOptionsPage_ChangeTaskDescription", resourceCulture);
            }
        }
        
        public static string ProjectInitialOptionsPage_ChangeTaskTitle {
            get {
                return ResourceManager.GetString("ProjectInitialOptionsPage_ChangeTaskTitle", resourceCulture);
            }
        }
        
        public static string ProjectInitialOptionsPage_NoProjectAssignedDescription {
            get {
                return ResourceManager.GetString("ProjectInitialOptionsPage_NoProjectAssignedDescription", resourceCulture);
            }
        }
        
        public static string ProjectInitialOptionsPage_NoProjectAssignedTitle {
            get {
                return ResourceManager.GetString("ProjectInitialOptionsPage_NoProjectAssignedTitle", resourceCulture);
            }
        }
        
        public static string ProjectInitialOptionsPage_Title {
            get {
                return ResourceManager.GetString("ProjectInitialOptionsPage_Title", resourceCulture);
            }
        }
        
        public static string ProjectsPage_NoProjectsAvailableDescription {
            get {
                return ResourceManager.GetString("ProjectsPage_NoProjectsAvailableDescription", resourceCulture);
            }
        }
        
        public static string ProjectsPage_NoProjectsAvailableTitle {
            get {
                return ResourceManager.GetString("ProjectsPage_NoProjectsAvailableTitle", resourceCulture);
            }
        }
        
        public static string ProjectsPage_ProjectsAvailable {
            get {
                return ResourceManager.GetString("ProjectsPage_ProjectsAvailable", resourceCulture);
            }
        }
        
        public static string ProjectsPage_SelectCustomer {
            get {
                return ResourceManager.GetString("ProjectsPage_SelectCustomer", resourceCulture);
            }
        }
        
        public static string ProjectsPage_Title {
            get {
                return ResourceManager.GetString("ProjectsPage_Title", resourceCulture);
            }
        }
        
        public static string ProvisioningBL_CustomerNameNotNull {
            get {
                return ResourceManager.GetString("ProvisioningBL_CustomerNameNotNull", resourceCulture);
            }
        }
        
        public static string ProvisioningBL_EmailEmpty {
            get {
                return ResourceManager.GetString("ProvisioningBL_EmailEmpty", resourceCulture);
            }
        }
        
        public static string ProvisioningBL_EmailIncorrect {
            get {
                return ResourceManager.GetString("ProvisioningBL_EmailIncorrect", resourceCulture);
            }
        }
        
        public static string ProvisioningBL_UserIdNotValid {
            get {
                return ResourceManager.GetString("ProvisioningBL_UserIdNotValid", resourceCulture);
            }
        }
        
        public static string ProvisioningBL_UsernameEmpty {
            get {
                return ResourceManager.GetString("ProvisioningBL_UsernameEmpty", resourceCulture);
            }
        }
        
        public static string Rate_Description {
            get {
                return ResourceManager.GetString("Rate_Description", resourceCulture);
            }
        }
        
        public static string Rate_NotNow {
            get {
                return ResourceManager.GetString("Rate_NotNow", resourceCulture);
            }
        }
        
        public static string Rate_OfCourse {
            get {
                return ResourceManager.GetString("Rate_OfCourse", resourceCulture);
            }
        }
        
        public static string Read {
            get {
                return ResourceManager.GetString("Read", resourceCulture);
            }
        }
        
        public static string RecoverPassword_BackToLogin {
            get {
                return ResourceManager.GetString("RecoverPassword_BackToLogin", resourceCulture);
            }
        }
        
        public static string RecoverPassword_Description {
            get {
                return ResourceManager.GetString("RecoverPassword_Description", resourceCulture);
            }
        }
        
        public static string RecoverPassword_Email {
            get {
                return ResourceManager.GetString("RecoverPassword_Email", resourceCulture);
            }
        }
        
        public static string RecoverPassword_EmailExample {
            get {
                return ResourceManager.GetString("RecoverPassword_EmailExample", resourceCulture);
            }
        }
        
        public static string RecoverPassword_EmailIncorrect {
            get {
                return ResourceManager.GetString("RecoverPassword_EmailIncorrect", resourceCulture);
            }
        }
        
        public static string RecoverPassword_EmailRequired {
            get {
                return ResourceManager.GetString("RecoverPassword_EmailRequired", resourceCulture);
            }
        }
        
        public static string RecoverPassword_Instructions {
            get {
                return ResourceManager.GetString("RecoverPassword_Instructions", resourceCulture);
            }
        }
        
        public static string RecoverPassword_ResetPassword {
            get {
                return ResourceManager.GetString("RecoverPassword_ResetPassword", resourceCulture);
            }
        }
        
        public static string RecoverPassword_Title {
            get {
                return ResourceManager.GetString("RecoverPassword_Title", resourceCulture);
            }
        }
        
        public static string Register_AcceptConditions {
            get {
                return ResourceManager.GetString("Register_AcceptConditions", resourceCulture);
            }
        }
        
        public static string Register_AcceptConditionsError {
            get {
                return ResourceManager.GetString("Register_AcceptConditionsError", resourceCulture);
            }
        }
        
        public static string Register_CompanyName {
            get {
                return ResourceManager.GetString("Register_CompanyName", resourceCulture);
            }
        }
        
        public static string Register_CompanyNameError {
            get {
                return ResourceManager.GetString("Register_CompanyNameError", resourceCulture);
            }
        }
        
        public static string Register_CompanyNamePlaceholder {
            get {
                return ResourceManager.GetString("Register_CompanyNamePlaceholder", resourceCulture);
            }
        }
        
        public static string Register_ConfirmPassword {
            get {
                return ResourceManager.GetString("Register_ConfirmPassword", resourceCulture);
            }
        }
        
        public static string Register_Description {
            get {
                return ResourceManager.GetString("Register_Description", resourceCulture);
            }
        }
        
        public static string Register_Email {
            get {
                return ResourceManager.GetString("Register_Email", resourceCulture);
            }
        }
        
        public static string Register_EmailAlreadyRegistered {
            get {
                return ResourceManager.GetString("Register_EmailAlreadyRegistered", resourceCulture);
            }
        }
        
        public static string Register_EmailError {
            get {
                return ResourceManager.GetString("Register_EmailError", resourceCulture);
            }
        }
        
        public static string Register_EmailExample {
            get {
                return ResourceManager.GetString("Register_EmailExample", resourceCulture);
            }
        }
        
        public static string Register_Error {
            get {
                return ResourceManager.GetString("Register_Error", resourceCulture);
            }
        }
        
        public static string Register_NameError {
            get {
                return ResourceManager.GetString("Register_NameError", resourceCulture);
            }
        }
        
        public static string Register_Password {
            get {
                return ResourceManager.GetString("Register_Password", resourceCulture);
            }
        }
        
        public static string Register_Register {
            get {
                return ResourceManager.GetString("Register_Register", resourceCulture);
            }
        }
        
        public static string Register_Register_Free {
            get {
                return ResourceManager.GetString("Register_Register_Free", resourceCulture);
            }
        }
        
        public static string Register_Title {
            get {
                return ResourceManager.GetString("Register_Title", resourceCulture);
            }
        }
        
        public static string Register_UsernameError {
            get {
                return ResourceManager.GetString("Register_UsernameError", resourceCulture);
            }
        }
        
        public static string Register_ViewConditions {
            get {
                return ResourceManager.GetString("Register_ViewConditions", resourceCulture);
            }
        }
        
        public static string Register_YourName {
            get {
                return ResourceManager.GetString("Register_YourName", resourceCulture);
            }
        }
        
        public static string Register_YourNamePlaceHolder {
            get {
                return ResourceManager.GetString("Register_YourNamePlaceHolder", resourceCulture);
            }
        }
        
        public static string ReportGenerated_NewOne {
            get {
                return ResourceManager.GetString("ReportGenerated_NewOne", resourceCulture);
            }
        }
        
        public static string ReportGenerated_SentByEmail {
            get {
                return ResourceManager.GetString("ReportGenerated_SentByEmail", resourceCulture);
            }
        }
        
        public static string ReportGenerated_Subtitle {
            get {
                return ResourceManager.GetString("ReportGenerated_Subtitle", resourceCulture);
            }
        }
        
        public static string Reports_MoreSoonDescription {
            get {
                return ResourceManager.GetString("Reports_MoreSoonDescription", resourceCulture);
            }
        }
        
        public static string Reports_MoreSoonTitle {
            get {
                return ResourceManager.GetString("Reports_MoreSoonTitle", resourceCulture);
            }
        }
        
        public static string Reports_Title {
            get {
                return ResourceManager.GetString("Reports_Title", resourceCulture);
            }
        }
        
        public static string Reports_WorkDayByEmployeeDescription {
            get {
                return ResourceManager.GetString("Reports_WorkDayByEmployeeDescription", resourceCulture);
            }
        }
        
        public static string Reports_WorkDayByEmployeeTitle {
            get {
                return ResourceManager.GetString("Reports_WorkDayByEmployeeTitle", resourceCulture);
            }
        }
        
        public static string Reports_WorkDayMultipleEmployeesDescription {
            get {
                return ResourceManager.GetString("Reports_WorkDayMultipleEmployeesDescription", resourceCulture);
            }
        }
        
        public static string Reports_WorkDayMultipleEmployeesTitle {
            get {
                return ResourceManager.GetString("Reports_WorkDayMultipleEmployeesTitle", resourceCulture);
            }
        }
        
        public static string Reports_WorkDoneInAnyProjectByUserDescription {
            get {
                return ResourceManager.GetString("Reports_WorkDoneInAnyProjectByUserDescription", resourceCulture);
            }
        }
        
        public static string Reports_WorkDoneInAnyProjectByUserTitle {
            get {
                return ResourceManager.GetString("Reports_WorkDoneInAnyProjectByUserTitle", resourceCulture);
            }
        }
        
        public static string Reports_WorkDoneInProjectDescription {
            get {
                return ResourceManager.GetString("Reports_WorkDoneInProjectDescription", resourceCulture);
            }
        }
        
        public static string Reports_WorkDoneInProjectTitle {
            get {
                return ResourceManager.GetString("Reports_WorkDoneInProjectTitle", resourceCulture);
            }
        }
        
        public static string Reports_WorkingAndExtraHoursDescription {
            get {
                return ResourceManager.GetString("Reports_WorkingAndExtraHoursDescription", resourceCulture);
            }
        }
        
        public static string Reports_WorkingAndExtraHoursPerUserDescription {
            get {
                return ResourceManager.GetString("Reports_WorkingAndExtraHoursPerUserDescription", resourceCulture);
            }
        }
        
        public static string Reports_WorkingAndExtraHoursPerUserTitle {
            get {
                return ResourceManager.GetString("Reports_WorkingAndExtraHoursPerUserTitle", resourceCulture);
            }
        }
        
        public static string Reports_WorkingAndExtraHoursTitle {
            get {
                return ResourceManager.GetString("Reports_WorkingAndExtraHoursTitle", resourceCulture);
            }
        }
        
        public static string Reports_WorkingMonthAndEmployeeByProjectDescription {
            get {
                return ResourceManager.GetString("Reports_WorkingMonthAndEmployeeByProjectDescription", resourceCulture);
            }
        }
        
        public static string Reports_WorkingMonthAndEmployeeByProjectTitle {
            get {
                return ResourceManager.GetString("Reports_WorkingMonthAndEmployeeByProjectTitle", resourceCulture);
            }
        }
        
        public static string Reports_WorkSummaryDescription {
            get {
                return ResourceManager.GetString("Reports_WorkSummaryDescription", resourceCulture);
            }
        }
        
        public static string Reports_WorkSummaryTitle {
            get {
                return ResourceManager.GetString("Reports_WorkSummaryTitle", resourceCulture);
            }
        }
        
        public static string ReportsSelectUsersPage_NoUsersTitle {
            get {
                return ResourceManager.GetString("ReportsSelectUsersPage_NoUsersTitle", resourceCulture);
            }
        }
        
        public static string ReportsSelectUsersPage_Title {
            get {
                return ResourceManager.GetString("ReportsSelectUsersPage_Title", resourceCulture);
            }
        }
        
        public static string RequestBillingInformation_AcceptLegalConditions {
            get {
                return ResourceManager.GetString("RequestBillingInformation_AcceptLegalConditions", resourceCulture);
            }
        }
        
        public static string RequestBillingInformation_Address {
            get {
                return ResourceManager.GetString("RequestBillingInformation_Address", resourceCulture);
            }
        }
        
        public static string RequestBillingInformation_AddressInfo {
            get {
                return ResourceManager.GetString("RequestBillingInformation_AddressInfo", resourceCulture);
            }
        }
        
        public static string RequestBillingInformation_CheckErrors {
            get {
                return ResourceManager.GetString("RequestBillingInformation_CheckErrors", resourceCulture);
            }
        }
        
        public static string RequestBillingInformation_City {
            get {
                return ResourceManager.GetString("RequestBillingInformation_City", resourceCulture);
            }
        }
        
        public static string RequestBillingInformation_CompanyInfo {
            get {
                return ResourceManager.GetString("RequestBillingInformation_CompanyInfo", resourceCulture);
            }
        }
        
        public static string RequestBillingInformation_CompanyName {
            get {
                return ResourceManager.GetString("RequestBillingInformation_CompanyName", resourceCulture);
            }
        }
        
        public static string RequestBillingInformation_Continue {
            get {
                return ResourceManager.GetString("RequestBillingInformation_Continue", resourceCulture);
            }
        }
        
        public static string RequestBillingInformation_Country {
            get {
                return ResourceManager.GetString("RequestBillingInformation_Country", resourceCulture);
            }
        }
        
        public static string RequestBillingInformation_MustAcceptLegalConditions {
            get {
                return ResourceManager.GetString("RequestBillingInformation_MustAcceptLegalConditions", resourceCulture);
            }
        }
        
        public static string RequestBillingInformation_State {
            get {
                return ResourceManager.GetString("RequestBillingInformation_State", resourceCulture);
            }
        }
        
        public static string RequestBillingInformation_Title {
            get {
                return ResourceManager.GetString("RequestBillingInformation_Title", resourceCulture);
            }
        }
        
        public static string RequestBillingInformation_VatId {
            get {
                return ResourceManager.GetString("RequestBillingInformation_VatId", resourceCulture);
            }
        }
        
        public static string RequestBillingInformation_ZipCode {
            get {
                return ResourceManager.GetString("RequestBillingInformation_ZipCode", resourceCulture);
            }
        }
        
        public static string Restore {
            get {
                return ResourceManager.GetString("Restore", resourceCulture);
            }
        }
        
        public static string ResumePage_AcceptLegalConditions {
            get {
                return ResourceManager.GetString("ResumePage_AcceptLegalConditions", resourceCulture);
            }
        }
        
        public static string ResumePage_Cancelation {
            get {
                return ResourceManager.GetString("ResumePage_Cancelation", resourceCulture);
            }
        }
        
        public static string ResumePage_CancelationAnyTime {
            get {
                return ResourceManager.GetString("ResumePage_CancelationAnyTime", resourceCulture);
            }
        }
        
        public static string ResumePage_ErrorAcceptLegalConditions {
            get {
                return ResourceManager.GetString("ResumePage_ErrorAcceptLegalConditions", resourceCulture);
            }
        }
        
        public static string ResumePage_ErrorAppStoreNotAvailable {
            get {
                return ResourceManager.GetString("ResumePage_ErrorAppStoreNotAvailable", resourceCulture);
            }
        }
        
        public static string ResumePage_ErrorBillingNotAvailable {
            get {
                return ResourceManager.GetString("ResumePage_ErrorBillingNotAvailable", resourceCulture);
            }
        }
        
        public static string ResumePage_ErrorCannotConnect {
            get {
                return ResourceManager.GetString("ResumePage_ErrorCannotConnect", resourceCulture);
            }
        }
        
        public static string ResumePage_ErrorGeneral {
            get {
                return ResourceManager.GetString("ResumePage_ErrorGeneral", resourceCulture);
            }
        }
        
        public static string ResumePage_ErrorPaymentInvalid {
            get {
                return ResourceManager.GetString("ResumePage_ErrorPaymentInvalid", resourceCulture);
            }
        }
    }
}
