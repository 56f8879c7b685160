namespace RalleLia.Resources {
    
    
    public partial class AppResources_es {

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
        
        public static string TimeRecordPanel_StartDate {
            get {
                return ResourceManager.GetString("TimeRecordPanel_StartDate", resourceCulture);
            }
        }
        
        public static string TimeRecordPanel_StartWorkday {
            get {
                return ResourceManager.GetString("TimeRecordPanel_StartWorkday", resourceCulture);
            }
        }
        
        public static string TimeRecordPanel_StartWorkdaySuccessfully {
            get {
                return ResourceManager.GetString("TimeRecordPanel_StartWorkdaySuccessfully", resourceCulture);
            }
        }
        
        public static string TimeRecordPanel_Title {
            get {
                return ResourceManager.GetString("TimeRecordPanel_Title", resourceCulture);
            }
        }
        
        public static string TimeRecordPanel_WorkdayAlreadyStartedException {
            get {
                return ResourceManager.GetString("TimeRecordPanel_WorkdayAlreadyStartedException", resourceCulture);
            }
        }
        
        public static string TimeRecordsValidate_ConfirmValidation {
            get {
                return ResourceManager.GetString("TimeRecordsValidate_ConfirmValidation", resourceCulture);
            }
        }
        
        public static string TimeRecordsValidate_Validate {
            get {
                return ResourceManager.GetString("TimeRecordsValidate_Validate", resourceCulture);
            }
        }
        
        public static string TimeRecordsValidate_ValidatedSuccessfully {
            get {
                return ResourceManager.GetString("TimeRecordsValidate_ValidatedSuccessfully", resourceCulture);
            }
        }
        
        public static string TimeRecordsValidatePage_NoPendingTimeRecordsDescription {
            get {
                return ResourceManager.GetString("TimeRecordsValidatePage_NoPendingTimeRecordsDescription", resourceCulture);
            }
        }
        
        public static string TimeRecordsValidatePage_NoPendingTimeRecordsTitle {
            get {
                return ResourceManager.GetString("TimeRecordsValidatePage_NoPendingTimeRecordsTitle", resourceCulture);
            }
        }
        
        public static string TimeRecordsValidatePage_Title {
            get {
                return ResourceManager.GetString("TimeRecordsValidatePage_Title", resourceCulture);
            }
        }
        
        public static string TimeRecordType_EndWorkday {
            get {
                return ResourceManager.GetString("TimeRecordType_EndWorkday", resourceCulture);
            }
        }
        
        public static string TimeRecordType_PauseWorkday {
            get {
                return ResourceManager.GetString("TimeRecordType_PauseWorkday", resourceCulture);
            }
        }
        
        public static string TimeRecordType_ResumeWorkday {
            get {
                return ResourceManager.GetString("TimeRecordType_ResumeWorkday", resourceCulture);
            }
        }
        
        public static string TimeRecordType_StartWorkday {
            get {
                return ResourceManager.GetString("TimeRecordType_StartWorkday", resourceCulture);
            }
        }
        
        public static string TimeZone {
            get {
                return ResourceManager.GetString("TimeZone", resourceCulture);
            }
        }
        
        public static string To {
            get {
                return ResourceManager.GetString("To", resourceCulture);
            }
        }
        
        public static string Tutorial_Apptitle {
            get {
                return ResourceManager.GetString("Tutorial_Apptitle", resourceCulture);
            }
        }
        
        public static string Tutorial_EmployeesDescriptionStep1 {
            get {
                return ResourceManager.GetString("Tutorial_EmployeesDescriptionStep1", resourceCulture);
            }
        }
        
        public static string Tutorial_EmployeesDescriptionStep2 {
            get {
                return ResourceManager.GetString("Tutorial_EmployeesDescriptionStep2", resourceCulture);
            }
        }
        
        public static string Tutorial_EmployeesDescriptionStep3 {
            get {
                return ResourceManager.GetString("Tutorial_EmployeesDescriptionStep3", resourceCulture);
            }
        }
        
        public static string Tutorial_EmployeesTitle {
            get {
                return ResourceManager.GetString("Tutorial_EmployeesTitle", resourceCulture);
            }
        }
        
        public static string Tutorial_Finish {
            get {
                return ResourceManager.GetString("Tutorial_Finish", resourceCulture);
            }
        }
        
        public static string Tutorial_FollowSteps {
            get {
                return ResourceManager.GetString("Tutorial_FollowSteps", resourceCulture);
            }
        }
        
        public static string Tutorial_MenuOptionsDescription {
            get {
                return ResourceManager.GetString("Tutorial_MenuOptionsDescription", resourceCulture);
            }
        }
        
        public static string Tutorial_MenuOptionsTitle {
            get {
                return ResourceManager.GetString("Tutorial_MenuOptionsTitle", resourceCulture);
            }
        }
        
        public static string Tutorial_TimeRecordsStep1 {
            get {
                return ResourceManager.GetString("Tutorial_TimeRecordsStep1", resourceCulture);
            }
        }
        
        public static string Tutorial_TimeRecordsStep2 {
            get {
                return ResourceManager.GetString("Tutorial_TimeRecordsStep2", resourceCulture);
            }
        }
        
        public static string Tutorial_TimeRecordsStep3 {
            get {
                return ResourceManager.GetString("Tutorial_TimeRecordsStep3", resourceCulture);
            }
        }
        
        public static string Tutorial_TimeRecordsTitle {
            get {
                return ResourceManager.GetString("Tutorial_TimeRecordsTitle", resourceCulture);
            }
        }
        
        public static string Tutorial_WelcomeRentaria {
            get {
                return ResourceManager.GetString("Tutorial_WelcomeRentaria", resourceCulture);
            }
        }
        
        public static string Update {
            get {
                return ResourceManager.GetString("Update", resourceCulture);
            }
        }
        
        public static string UpdatePlanExternalPage_ChangesInProgress {
            get {
                return ResourceManager.GetString("UpdatePlanExternalPage_ChangesInProgress", resourceCulture);
            }
        }
        
        public static string UpdatePlanExternalPage_Continue {
            get {
                return ResourceManager.GetString("UpdatePlanExternalPage_Continue", resourceCulture);
            }
        }
        
        public static string UpdatePlanExternalPage_Month {
            get {
                return ResourceManager.GetString("UpdatePlanExternalPage_Month", resourceCulture);
            }
        }
        
        public static string UpdatePlanExternalPage_ReturnToFreePlan {
            get {
                return ResourceManager.GetString("UpdatePlanExternalPage_ReturnToFreePlan", resourceCulture);
            }
        }
        
        public static string UpdatePlanExternalPage_SelectNumberUsers {
            get {
                return ResourceManager.GetString("UpdatePlanExternalPage_SelectNumberUsers", resourceCulture);
            }
        }
        
        public static string UpdatePlanExternalPage_SelectPlan {
            get {
                return ResourceManager.GetString("UpdatePlanExternalPage_SelectPlan", resourceCulture);
            }
        }
        
        public static string UpdatePlanExternalPage_SufixMonth {
            get {
                return ResourceManager.GetString("UpdatePlanExternalPage_SufixMonth", resourceCulture);
            }
        }
        
        public static string UpdatePlanExternalPage_SufixYear {
            get {
                return ResourceManager.GetString("UpdatePlanExternalPage_SufixYear", resourceCulture);
            }
        }
        
        public static string UpdatePlanExternalPage_Title {
            get {
                return ResourceManager.GetString("UpdatePlanExternalPage_Title", resourceCulture);
            }
        }
        
        public static string UpdatePlanExternalPage_Year {
            get {
                return ResourceManager.GetString("UpdatePlanExternalPage_Year", resourceCulture);
            }
        }
        
        public static string UpdatePlanExternalPage_YouWillSave {
            get {
                return ResourceManager.GetString("UpdatePlanExternalPage_YouWillSave", resourceCulture);
            }
        }
        
        public static string UpdatePlanPage_ConfirmPlanChange {
            get {
                return ResourceManager.GetString("UpdatePlanPage_ConfirmPlanChange", resourceCulture);
            }
        }
        
        public static string UpdatePlanPage_Continue {
            get {
                return ResourceManager.GetString("UpdatePlanPage_Continue", resourceCulture);
            }
        }
        
        public static string UpdatePlanPage_PriceExplain {
            get {
                return ResourceManager.GetString("UpdatePlanPage_PriceExplain", resourceCulture);
            }
        }
        
        public static string UpdatePlanPage_PriceExplainWasPremium {
            get {
                return ResourceManager.GetString("UpdatePlanPage_PriceExplainWasPremium", resourceCulture);
            }
        }
        
        public static string UpdatePlanPage_ReturnToFreePlan {
            get {
                return ResourceManager.GetString("UpdatePlanPage_ReturnToFreePlan", resourceCulture);
            }
        }
        
        public static string UpdatePlanPage_SameNumberOfUsers {
            get {
                return ResourceManager.GetString("UpdatePlanPage_SameNumberOfUsers", resourceCulture);
            }
        }
        
        public static string UpdatePlanPage_SelectNumberUsers {
            get {
                return ResourceManager.GetString("UpdatePlanPage_SelectNumberUsers", resourceCulture);
            }
        }
        
        public static string UpdatePlanPage_SelectPlan {
            get {
                return ResourceManager.GetString("UpdatePlanPage_SelectPlan", resourceCulture);
            }
        }
        
        public static string UpdatePlanPage_SubcriptionsError {
            get {
                return ResourceManager.GetString("UpdatePlanPage_SubcriptionsError", resourceCulture);
            }
        }
        
        public static string UpdatePlanPage_SufixMonth {
            get {
                return ResourceManager.GetString("UpdatePlanPage_SufixMonth", resourceCulture);
            }
        }
        
        public static string UpdatePlanPage_SufixYear {
            get {
                return ResourceManager.GetString("UpdatePlanPage_SufixYear", resourceCulture);
            }
        }
        
        public static string UpdatePlanPage_Title {
            get {
                return ResourceManager.GetString("UpdatePlanPage_Title", resourceCulture);
            }
        }
        
        public static string UpdatePlanPage_TwoMonthsFree {
            get {
                return ResourceManager.GetString("UpdatePlanPage_TwoMonthsFree", resourceCulture);
            }
        }
        
        public static string UpdatePlanPage_Year {
            get {
                return ResourceManager.GetString("UpdatePlanPage_Year", resourceCulture);
            }
        }
        
        public static string UpdatePlanPage_YouWillSave {
            get {
                return ResourceManager.GetString("UpdatePlanPage_YouWillSave", resourceCulture);
            }
        }
        
        public static string UserSchedules_Assign {
            get {
                return ResourceManager.GetString("UserSchedules_Assign", resourceCulture);
            }
        }
        
        public static string UserSchedules_AssignToUsers {
            get {
                return ResourceManager.GetString("UserSchedules_AssignToUsers", resourceCulture);
            }
        }
        
        public static string UserSchedules_ConfirmMessage {
            get {
                return ResourceManager.GetString("UserSchedules_ConfirmMessage", resourceCulture);
            }
        }
        
        public static string UserSchedules_Delete {
            get {
                return ResourceManager.GetString("UserSchedules_Delete", resourceCulture);
            }
        }
        
        public static string UserSchedules_NoSchedulesDescription {
            get {
                return ResourceManager.GetString("UserSchedules_NoSchedulesDescription", resourceCulture);
            }
        }
        
        public static string UserSchedules_NoSchedulesTitle {
            get {
                return ResourceManager.GetString("UserSchedules_NoSchedulesTitle", resourceCulture);
            }
        }
        
        public static string UserSchedules_Title {
            get {
                return ResourceManager.GetString("UserSchedules_Title", resourceCulture);
            }
        }
        
        public static string UserScheduleTemplate_AddHeaderDescription {
            get {
                return ResourceManager.GetString("UserScheduleTemplate_AddHeaderDescription", resourceCulture);
            }
        }
        
        public static string UserScheduleTemplate_AddHeaderTitle {
            get {
                return ResourceManager.GetString("UserScheduleTemplate_AddHeaderTitle", resourceCulture);
            }
        }
        
        public static string UserScheduleTemplate_Title {
            get {
                return ResourceManager.GetString("UserScheduleTemplate_Title", resourceCulture);
            }
        }
        
        public static string UserScheduleTemplate_UpdateHeaderDescription {
            get {
                return ResourceManager.GetString("UserScheduleTemplate_UpdateHeaderDescription", resourceCulture);
            }
        }
        
        public static string UserScheduleTemplate_UpdateHeaderTitle {
            get {
                return ResourceManager.GetString("UserScheduleTemplate_UpdateHeaderTitle", resourceCulture);
            }
        }
        
        public static string UserScheduleTemplatePage_EnterName {
            get {
                return ResourceManager.GetString("UserScheduleTemplatePage_EnterName", resourceCulture);
            }
        }
        
        public static string UserScheduleTemplatePage_Friday {
            get {
                return ResourceManager.GetString("UserScheduleTemplatePage_Friday", resourceCulture);
            }
        }
        
        public static string UserScheduleTemplatePage_Monday {
            get {
                return ResourceManager.GetString("UserScheduleTemplatePage_Monday", resourceCulture);
            }
        }
        
        public static string UserScheduleTemplatePage_Name {
            get {
                return ResourceManager.GetString("UserScheduleTemplatePage_Name", resourceCulture);
            }
        }
        
        public static string UserScheduleTemplatePage_Saturday {
            get {
                return ResourceManager.GetString("UserScheduleTemplatePage_Saturday", resourceCulture);
            }
        }
        
        public static string UserScheduleTemplatePage_Sunday {
            get {
                return ResourceManager.GetString("UserScheduleTemplatePage_Sunday", resourceCulture);
            }
        }
        
        public static string UserScheduleTemplatePage_Thursday {
            get {
                return ResourceManager.GetString("UserScheduleTemplatePage_Thursday", resourceCulture);
            }
        }
        
        public static string UserScheduleTemplatePage_Tuesday {
            get {
                return ResourceManager.GetString("UserScheduleTemplatePage_Tuesday", resourceCulture);
            }
        }
        
        public static string UserScheduleTemplatePage_Wednesday {
            get {
                return ResourceManager.GetString("UserScheduleTemplatePage_Wednesday", resourceCulture);
            }
        }
        
        public static string UserScheduleTemplateView_InfoAssignUsers {
            get {
                return ResourceManager.GetString("UserScheduleTemplateView_InfoAssignUsers", resourceCulture);
            }
        }
        
        public static string UsersSchedule_AssignUserMetodAndroid {
            get {
                return ResourceManager.GetString("UsersSchedule_AssignUserMetodAndroid", resourceCulture);
            }
        }
        
        public static string UsersSchedule_AssignUserMetodIOS {
            get {
                return ResourceManager.GetString("UsersSchedule_AssignUserMetodIOS", resourceCulture);
            }
        }
        
        public static string UserWithPendingAssistanceTimeRecords {
            get {
                return ResourceManager.GetString("UserWithPendingAssistanceTimeRecords", resourceCulture);
            }
        }
        
        public static string ValidateEmailPage_Title {
            get {
                return ResourceManager.GetString("ValidateEmailPage_Title", resourceCulture);
            }
        }
        
        public static string ValidateEmailPage_TokenExpiredOrNotValidError {
            get {
                return ResourceManager.GetString("ValidateEmailPage_TokenExpiredOrNotValidError", resourceCulture);
            }
        }
        
        public static string ValidateEmailPage_ValidateSuccesfully {
            get {
                return ResourceManager.GetString("ValidateEmailPage_ValidateSuccesfully", resourceCulture);
            }
        }
        
        public static string WelcomeCarousel_Accept {
            get {
                return ResourceManager.GetString("WelcomeCarousel_Accept", resourceCulture);
            }
        }
        
        public static string WelcomeCarousel_TitleSlide1 {
            get {
                return ResourceManager.GetString("WelcomeCarousel_TitleSlide1", resourceCulture);
            }
        }
        
        public static string WelcomeCarousel_TitleSlide2 {
            get {
                return ResourceManager.GetString("WelcomeCarousel_TitleSlide2", resourceCulture);
            }
        }
        
        public static string WelcomeCarousel_TitleSlide3 {
            get {
                return ResourceManager.GetString("WelcomeCarousel_TitleSlide3", resourceCulture);
            }
        }
        
        public static string WorkCalendarDayType_NonWorkingDay {
            get {
                return ResourceManager.GetString("WorkCalendarDayType_NonWorkingDay", resourceCulture);
            }
        }
        
        public static string WorkCalendarDayType_PublicHoliday {
            get {
                return ResourceManager.GetString("WorkCalendarDayType_PublicHoliday", resourceCulture);
            }
        }
        
        public static string WorkCalendarDayType_RestDay {
            get {
                return ResourceManager.GetString("WorkCalendarDayType_RestDay", resourceCulture);
            }
        }
        
        public static string WorkCalendarDayType_UserHoliday {
            get {
                return ResourceManager.GetString("WorkCalendarDayType_UserHoliday", resourceCulture);
            }
        }
        
        public static string WorkCalendarDayType_WorkingDay {
            get {
                return ResourceManager.GetString("WorkCalendarDayType_WorkingDay", resourceCulture);
            }
        }
        
        public static string WorkCalendarListPage_NoWorkCalendarDescription {
            get {
                return ResourceManager.GetString("WorkCalendarListPage_NoWorkCalendarDescription", resourceCulture);
            }
        }
        
        public static string WorkCalendarListPage_NoWorkCalendarTitle {
            get {
                return ResourceManager.GetString("WorkCalendarListPage_NoWorkCalendarTitle", resourceCulture);
            }
        }
        
        public static string WorkCalendarListPage_Title {
            get {
                return ResourceManager.GetString("WorkCalendarListPage_Title", resourceCulture);
            }
        }
        
        public static string WorkCalendarPage_AllInformationWillBeDeleted {
            get {
                return ResourceManager.GetString("WorkCalendarPage_AllInformationWillBeDeleted", resourceCulture);
            }
        }
        
        public static string WorkCalendarPage_AssignedUsers {
            get {
                return ResourceManager.GetString("WorkCalendarPage_AssignedUsers", resourceCulture);
            }
        }
        
        public static string WorkCalendarPage_AssignedUsersPlaceholder {
            get {
                return ResourceManager.GetString("WorkCalendarPage_AssignedUsersPlaceholder", resourceCulture);
            }
        }
        
        public static string WorkCalendarPage_DayType {
            get {
                return ResourceManager.GetString("WorkCalendarPage_DayType", resourceCulture);
            }
        }
        
        public static string WorkCalendarPage_Delete {
            get {
                return ResourceManager.GetString("WorkCalendarPage_Delete", resourceCulture);
            }
        }
        
        public static string WorkCalendarPage_Description {
            get {
                return ResourceManager.GetString("WorkCalendarPage_Description", resourceCulture);
            }
        }
        
        public static string WorkCalendarPage_EnterWorkCalendarName {
            get {
                return ResourceManager.GetString("WorkCalendarPage_EnterWorkCalendarName", resourceCulture);
            }
        }
        
        public static string WorkCalendarPage_EnterWorkCalendarNameDuplicate {
            get {
                return ResourceManager.GetString("WorkCalendarPage_EnterWorkCalendarNameDuplicate", resourceCulture);
            }
        }
        
        public static string WorkCalendarPage_IsNotEmpty {
            get {
                return ResourceManager.GetString("WorkCalendarPage_IsNotEmpty", resourceCulture);
            }
        }
        
        public static string WorkCalendarPage_Month {
            get {
                return ResourceManager.GetString("WorkCalendarPage_Month", resourceCulture);
            }
        }
        
        public static string WorkCalendarPage_NoUsersSelected {
            get {
                return ResourceManager.GetString("WorkCalendarPage_NoUsersSelected", resourceCulture);
            }
        }
        
        public static string WorkCalendarPage_Save {
            get {
                return ResourceManager.GetString("WorkCalendarPage_Save", resourceCulture);
            }
        }
        
        public static string WorkCalendarPage_SaveAndContinue {
            get {
                return ResourceManager.GetString("WorkCalendarPage_SaveAndContinue", resourceCulture);
            }
        }
        
        public static string WorkCalendarPage_SaveAndContinueDescription {
            get {
                return ResourceManager.GetString("WorkCalendarPage_SaveAndContinueDescription", resourceCulture);
            }
        }
        
        public static string WorkCalendarPage_SaveSuccessfully {
            get {
                return ResourceManager.GetString("WorkCalendarPage_SaveSuccessfully", resourceCulture);
            }
        }
        
        public static string WorkCalendarPage_SelectUsers {
            get {
                return ResourceManager.GetString("WorkCalendarPage_SelectUsers", resourceCulture);
            }
        }
        
        public static string WorkCalendarPage_Title {
            get {
                return ResourceManager.GetString("WorkCalendarPage_Title", resourceCulture);
            }
        }
        
        public static string WorkCalendarPage_WeekendAsNoWorkingDay {
            get {
                return ResourceManager.GetString("WorkCalendarPage_WeekendAsNoWorkingDay", resourceCulture);
            }
        }
        
        public static string WorkCalendarPage_WorkCalendarName {
            get {
                return ResourceManager.GetString("WorkCalendarPage_WorkCalendarName", resourceCulture);
            }
        }
        
        public static string WorkCalendarPage_WorkCalendarNamePlaceholder {
            get {
                return ResourceManager.GetString("WorkCalendarPage_WorkCalendarNamePlaceholder", resourceCulture);
            }
        }
        
        public static string WorkCalendarPage_WorkCalendarPlaceholder {
            get {
                return ResourceManager.GetString("WorkCalendarPage_WorkCalendarPlaceholder", resourceCulture);
            }
        }
        
        public static string WorkCalendarPage_Year {
            get {
                return ResourceManager.GetString("WorkCalendarPage_Year", resourceCulture);
            }
        }
        
        public static string WorkCalendarPage_YearChange {
            get {
                return ResourceManager.GetString("WorkCalendarPage_YearChange", resourceCulture);
            }
        }
        
        public static string WorkCalendarSelectPage_MoreCalendars {
            get {
                return ResourceManager.GetString("WorkCalendarSelectPage_MoreCalendars", resourceCulture);
            }
        }
        
        public static string WorkCalendarSelectPage_NoUsersTitle {
            get {
                return ResourceManager.GetString("WorkCalendarSelectPage_NoUsersTitle", resourceCulture);
            }
        }
        
        public static string WorkCalendarSelectPage_Title {
            get {
                return ResourceManager.GetString("WorkCalendarSelectPage_Title", resourceCulture);
            }
        }
        
        public static string WorkDayAllEmployeeReport_Description {
            get {
                return ResourceManager.GetString("WorkDayAllEmployeeReport_Description", resourceCulture);
            }
        }
        
        public static string WorkDayAllEmployeeReport_EndDate {
            get {
                return ResourceManager.GetString("WorkDayAllEmployeeReport_EndDate", resourceCulture);
            }
        }
        
        public static string WorkDayAllEmployeeReport_SelectPeriod {
            get {
                return ResourceManager.GetString("WorkDayAllEmployeeReport_SelectPeriod", resourceCulture);
            }
        }
        
        public static string WorkDayAllEmployeeReport_StartDate {
            get {
                return ResourceManager.GetString("WorkDayAllEmployeeReport_StartDate", resourceCulture);
            }
        }
        
        public static string WorkDayAllEmployeeReport_Title {
            get {
                return ResourceManager.GetString("WorkDayAllEmployeeReport_Title", resourceCulture);
            }
        }
        
        public static string WorkDayAllEmployeeReport_Title2 {
            get {
                return ResourceManager.GetString("WorkDayAllEmployeeReport_Title2", resourceCulture);
            }
        }
        
        public static string WorkDayAlreadyStartedException {
            get {
                return ResourceManager.GetString("WorkDayAlreadyStartedException", resourceCulture);
            }
        }
        
        public static string WorkdayEditPage_Delete {
            get {
                return ResourceManager.GetString("WorkdayEditPage_Delete", resourceCulture);
            }
        }
        
        public static string WorkdayEditPage_DeleteConfirmation {
            get {
                return ResourceManager.GetString("WorkdayEditPage_DeleteConfirmation", resourceCulture);
            }
        }
        
        public static string WorkdayEditPage_DeleteConfirmationWithProjects {
            get {
                return ResourceManager.GetString("WorkdayEditPage_DeleteConfirmationWithProjects", resourceCulture);
            }
        }
        
        public static string WorkdayEditPage_Employee {
            get {
                return ResourceManager.GetString("WorkdayEditPage_Employee", resourceCulture);
            }
        }
        
        public static string WorkdayEditPage_ErrorStartEndDate {
            get {
                return ResourceManager.GetString("WorkdayEditPage_ErrorStartEndDate", resourceCulture);
            }
        }
        
        public static string WorkdayEditPage_HasPendingAssistanceTimeRecords {
            get {
                return ResourceManager.GetString("WorkdayEditPage_HasPendingAssistanceTimeRecords", resourceCulture);
            }
        }
        
        public static string WorkdayEditPage_InfoPremiumEmployee {
            get {
                return ResourceManager.GetString("WorkdayEditPage_InfoPremiumEmployee", resourceCulture);
            }
        }
        
        public static string WorkdayEditPage_InfoPremiumManager {
            get {
                return ResourceManager.GetString("WorkdayEditPage_InfoPremiumManager", resourceCulture);
            }
        }
        
        public static string WorkdayEditPage_InfoValidate {
            get {
                return ResourceManager.GetString("WorkdayEditPage_InfoValidate", resourceCulture);
            }
        }
        
        public static string WorkdayEditPage_MainInformationTitle {
            get {
                return ResourceManager.GetString("WorkdayEditPage_MainInformationTitle", resourceCulture);
            }
        }
        
        public static string WorkdayEditPage_MaintainLocationEnd {
            get {
                return ResourceManager.GetString("WorkdayEditPage_MaintainLocationEnd", resourceCulture);
            }
        }
        
        public static string WorkdayEditPage_MaintainLocationStart {
            get {
                return ResourceManager.GetString("WorkdayEditPage_MaintainLocationStart", resourceCulture);
            }
        }
        
        public static string WorkdayEditPage_NoEdit {
            get {
                return ResourceManager.GetString("WorkdayEditPage_NoEdit", resourceCulture);
            }
        }
        
        public static string WorkdayEditPage_NoEditPermission {
            get {
                return ResourceManager.GetString("WorkdayEditPage_NoEditPermission", resourceCulture);
            }
        }
        
        public static string WorkdayEditPage_NoteToApprovers {
            get {
                return ResourceManager.GetString("WorkdayEditPage_NoteToApprovers", resourceCulture);
            }
        }
        
        public static string WorkdayEditPage_NotExistWorkday {
            get {
                return ResourceManager.GetString("WorkdayEditPage_NotExistWorkday", resourceCulture);
            }
        }
        
        public static string WorkdayEditPage_NoUserSelected {
            get {
                return ResourceManager.GetString("WorkdayEditPage_NoUserSelected", resourceCulture);
            }
        }
        
        public static string WorkdayEditPage_PauseLaterEndDate {
            get {
                return ResourceManager.GetString("WorkdayEditPage_PauseLaterEndDate", resourceCulture);
            }
        }
        
        public static string WorkdayEditPage_PausePriorStartDate {
            get {
                return ResourceManager.GetString("WorkdayEditPage_PausePriorStartDate", resourceCulture);
            }
        }
        
        public static string WorkdayEditPage_PausesDescriptionANDROID {
            get {
                return ResourceManager.GetString("WorkdayEditPage_PausesDescriptionANDROID", resourceCulture);
            }
        }
        
        public static string WorkdayEditPage_PausesDescriptionIOS {
            get {
                return ResourceManager.GetString("WorkdayEditPage_PausesDescriptionIOS", resourceCulture);
            }
        }
        
        public static string WorkdayEditPage_PausesTitle {
            get {
                return ResourceManager.GetString("WorkdayEditPage_PausesTitle", resourceCulture);
            }
        }
        
        public static string WorkdayEditPage_ProjectDateOutOfWorkdayBounds {
            get {
                return ResourceManager.GetString("WorkdayEditPage_ProjectDateOutOfWorkdayBounds", resourceCulture);
            }
        }
        
        public static string WorkdayEditPage_ProjectsDescriptionANDROID {
            get {
                return ResourceManager.GetString("WorkdayEditPage_ProjectsDescriptionANDROID", resourceCulture);
            }
        }
        
        public static string WorkdayEditPage_ProjectsDescriptionIOS {
            get {
                return ResourceManager.GetString("WorkdayEditPage_ProjectsDescriptionIOS", resourceCulture);
            }
        }
        
        public static string WorkdayEditPage_ProjectsTitle {
            get {
                return ResourceManager.GetString("WorkdayEditPage_ProjectsTitle", resourceCulture);
            }
        }
        
        public static string WorkdayEditPage_ResumeLaterEndDate {
            get {
                return ResourceManager.GetString("WorkdayEditPage_ResumeLaterEndDate", resourceCulture);
            }
        }
        
        public static string WorkdayEditPage_ResumePriorStartDate {
            get {
                return ResourceManager.GetString("WorkdayEditPage_ResumePriorStartDate", resourceCulture);
            }
        }
        
        public static string WorkdayEditPage_SavedSuccesfullyEmployee {
            get {
                return ResourceManager.GetString("WorkdayEditPage_SavedSuccesfullyEmployee", resourceCulture);
            }
        }
        
        public static string WorkdayEditPage_SavedSuccesfullyManager {
            get {
                return ResourceManager.GetString("WorkdayEditPage_SavedSuccesfullyManager", resourceCulture);
            }
        }
    }
}
