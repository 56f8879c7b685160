namespace RalleLia.Resources {
    using System;
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    public partial class AppResources_ca {
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string TimeRecordPanel_StartDate {
            get {
                return ResourceManager.GetString("TimeRecordPanel_StartDate", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string TimeRecordPanel_StartWorkday {
            get {
                return ResourceManager.GetString("TimeRecordPanel_StartWorkday", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string TimeRecordPanel_StartWorkdaySuccessfully {
            get {
                return ResourceManager.GetString("TimeRecordPanel_StartWorkdaySuccessfully", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string TimeRecordPanel_Title {
            get {
                return ResourceManager.GetString("TimeRecordPanel_Title", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string TimeRecordPanel_WorkdayAlreadyStartedException {
            get {
                return ResourceManager.GetString("TimeRecordPanel_WorkdayAlreadyStartedException", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string TimeRecordsValidate_ConfirmValidation {
            get {
                return ResourceManager.GetString("TimeRecordsValidate_ConfirmValidation", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string TimeRecordsValidate_Validate {
            get {
                return ResourceManager.GetString("TimeRecordsValidate_Validate", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string TimeRecordsValidate_ValidatedSuccessfully {
            get {
                return ResourceManager.GetString("TimeRecordsValidate_ValidatedSuccessfully", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string TimeRecordsValidatePage_NoPendingTimeRecordsDescription {
            get {
                return ResourceManager.GetString("TimeRecordsValidatePage_NoPendingTimeRecordsDescription", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string TimeRecordsValidatePage_NoPendingTimeRecordsTitle {
            get {
                return ResourceManager.GetString("TimeRecordsValidatePage_NoPendingTimeRecordsTitle", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string TimeRecordsValidatePage_Title {
            get {
                return ResourceManager.GetString("TimeRecordsValidatePage_Title", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string TimeRecordType_EndWorkday {
            get {
                return ResourceManager.GetString("TimeRecordType_EndWorkday", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string TimeRecordType_PauseWorkday {
            get {
                return ResourceManager.GetString("TimeRecordType_PauseWorkday", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string TimeRecordType_ResumeWorkday {
            get {
                return ResourceManager.GetString("TimeRecordType_ResumeWorkday", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string TimeRecordType_StartWorkday {
            get {
                return ResourceManager.GetString("TimeRecordType_StartWorkday", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string TimeZone {
            get {
                return ResourceManager.GetString("TimeZone", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string To {
            get {
                return ResourceManager.GetString("To", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string Tutorial_Apptitle {
            get {
                return ResourceManager.GetString("Tutorial_Apptitle", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string Tutorial_EmployeesDescriptionStep1 {
            get {
                return ResourceManager.GetString("Tutorial_EmployeesDescriptionStep1", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string Tutorial_EmployeesDescriptionStep2 {
            get {
                return ResourceManager.GetString("Tutorial_EmployeesDescriptionStep2", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string Tutorial_EmployeesDescriptionStep3 {
            get {
                return ResourceManager.GetString("Tutorial_EmployeesDescriptionStep3", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string Tutorial_EmployeesTitle {
            get {
                return ResourceManager.GetString("Tutorial_EmployeesTitle", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string Tutorial_Finish {
            get {
                return ResourceManager.GetString("Tutorial_Finish", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string Tutorial_FollowSteps {
            get {
                return ResourceManager.GetString("Tutorial_FollowSteps", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string Tutorial_MenuOptionsDescription {
            get {
                return ResourceManager.GetString("Tutorial_MenuOptionsDescription", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string Tutorial_MenuOptionsTitle {
            get {
                return ResourceManager.GetString("Tutorial_MenuOptionsTitle", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string Tutorial_TimeRecordsStep1 {
            get {
                return ResourceManager.GetString("Tutorial_TimeRecordsStep1", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string Tutorial_TimeRecordsStep2 {
            get {
                return ResourceManager.GetString("Tutorial_TimeRecordsStep2", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string Tutorial_TimeRecordsStep3 {
            get {
                return ResourceManager.GetString("Tutorial_TimeRecordsStep3", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string Tutorial_TimeRecordsTitle {
            get {
                return ResourceManager.GetString("Tutorial_TimeRecordsTitle", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string Tutorial_WelcomeRentaria {
            get {
                return ResourceManager.GetString("Tutorial_WelcomeRentaria", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string Update {
            get {
                return ResourceManager.GetString("Update", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string UpdatePlanExternalPage_ChangesInProgress {
            get {
                return ResourceManager.GetString("UpdatePlanExternalPage_ChangesInProgress", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string UpdatePlanExternalPage_Continue {
            get {
                return ResourceManager.GetString("UpdatePlanExternalPage_Continue", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string UpdatePlanExternalPage_Month {
            get {
                return ResourceManager.GetString("UpdatePlanExternalPage_Month", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string UpdatePlanExternalPage_ReturnToFreePlan {
            get {
                return ResourceManager.GetString("UpdatePlanExternalPage_ReturnToFreePlan", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string UpdatePlanExternalPage_SelectNumberUsers {
            get {
                return ResourceManager.GetString("UpdatePlanExternalPage_SelectNumberUsers", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string UpdatePlanExternalPage_SelectPlan {
            get {
                return ResourceManager.GetString("UpdatePlanExternalPage_SelectPlan", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string UpdatePlanExternalPage_SufixMonth {
            get {
                return ResourceManager.GetString("UpdatePlanExternalPage_SufixMonth", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string UpdatePlanExternalPage_SufixYear {
            get {
                return ResourceManager.GetString("UpdatePlanExternalPage_SufixYear", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string UpdatePlanExternalPage_Title {
            get {
                return ResourceManager.GetString("UpdatePlanExternalPage_Title", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string UpdatePlanExternalPage_Year {
            get {
                return ResourceManager.GetString("UpdatePlanExternalPage_Year", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string UpdatePlanExternalPage_YouWillSave {
            get {
                return ResourceManager.GetString("UpdatePlanExternalPage_YouWillSave", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string UpdatePlanPage_ConfirmPlanChange {
            get {
                return ResourceManager.GetString("UpdatePlanPage_ConfirmPlanChange", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string UpdatePlanPage_Continue {
            get {
                return ResourceManager.GetString("UpdatePlanPage_Continue", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string UpdatePlanPage_PriceExplain {
            get {
                return ResourceManager.GetString("UpdatePlanPage_PriceExplain", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string UpdatePlanPage_PriceExplainWasPremium {
            get {
                return ResourceManager.GetString("UpdatePlanPage_PriceExplainWasPremium", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string UpdatePlanPage_ReturnToFreePlan {
            get {
                return ResourceManager.GetString("UpdatePlanPage_ReturnToFreePlan", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string UpdatePlanPage_SameNumberOfUsers {
            get {
                return ResourceManager.GetString("UpdatePlanPage_SameNumberOfUsers", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string UpdatePlanPage_SelectNumberUsers {
            get {
                return ResourceManager.GetString("UpdatePlanPage_SelectNumberUsers", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string UpdatePlanPage_SelectPlan {
            get {
                return ResourceManager.GetString("UpdatePlanPage_SelectPlan", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string UpdatePlanPage_SubcriptionsError {
            get {
                return ResourceManager.GetString("UpdatePlanPage_SubcriptionsError", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string UpdatePlanPage_SufixMonth {
            get {
                return ResourceManager.GetString("UpdatePlanPage_SufixMonth", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string UpdatePlanPage_SufixYear {
            get {
                return ResourceManager.GetString("UpdatePlanPage_SufixYear", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string UpdatePlanPage_Title {
            get {
                return ResourceManager.GetString("UpdatePlanPage_Title", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string UpdatePlanPage_TwoMonthsFree {
            get {
                return ResourceManager.GetString("UpdatePlanPage_TwoMonthsFree", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string UpdatePlanPage_Year {
            get {
                return ResourceManager.GetString("UpdatePlanPage_Year", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string UpdatePlanPage_YouWillSave {
            get {
                return ResourceManager.GetString("UpdatePlanPage_YouWillSave", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string UserSchedules_Assign {
            get {
                return ResourceManager.GetString("UserSchedules_Assign", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string UserSchedules_AssignToUsers {
            get {
                return ResourceManager.GetString("UserSchedules_AssignToUsers", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string UserSchedules_ConfirmMessage {
            get {
                return ResourceManager.GetString("UserSchedules_ConfirmMessage", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string UserSchedules_Delete {
            get {
                return ResourceManager.GetString("UserSchedules_Delete", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string UserSchedules_NoSchedulesDescription {
            get {
                return ResourceManager.GetString("UserSchedules_NoSchedulesDescription", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string UserSchedules_NoSchedulesTitle {
            get {
                return ResourceManager.GetString("UserSchedules_NoSchedulesTitle", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string UserSchedules_Title {
            get {
                return ResourceManager.GetString("UserSchedules_Title", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string UserScheduleTemplate_AddHeaderDescription {
            get {
                return ResourceManager.GetString("UserScheduleTemplate_AddHeaderDescription", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string UserScheduleTemplate_AddHeaderTitle {
            get {
                return ResourceManager.GetString("UserScheduleTemplate_AddHeaderTitle", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string UserScheduleTemplate_Title {
            get {
                return ResourceManager.GetString("UserScheduleTemplate_Title", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string UserScheduleTemplate_UpdateHeaderDescription {
            get {
                return ResourceManager.GetString("UserScheduleTemplate_UpdateHeaderDescription", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string UserScheduleTemplate_UpdateHeaderTitle {
            get {
                return ResourceManager.GetString("UserScheduleTemplate_UpdateHeaderTitle", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string UserScheduleTemplatePage_EnterName {
            get {
                return ResourceManager.GetString("UserScheduleTemplatePage_EnterName", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string UserScheduleTemplatePage_Friday {
            get {
                return ResourceManager.GetString("UserScheduleTemplatePage_Friday", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string UserScheduleTemplatePage_Monday {
            get {
                return ResourceManager.GetString("UserScheduleTemplatePage_Monday", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string UserScheduleTemplatePage_Name {
            get {
                return ResourceManager.GetString("UserScheduleTemplatePage_Name", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string UserScheduleTemplatePage_Saturday {
            get {
                return ResourceManager.GetString("UserScheduleTemplatePage_Saturday", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string UserScheduleTemplatePage_Sunday {
            get {
                return ResourceManager.GetString("UserScheduleTemplatePage_Sunday", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string UserScheduleTemplatePage_Thursday {
            get {
                return ResourceManager.GetString("UserScheduleTemplatePage_Thursday", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string UserScheduleTemplatePage_Tuesday {
            get {
                return ResourceManager.GetString("UserScheduleTemplatePage_Tuesday", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string UserScheduleTemplatePage_Wednesday {
            get {
                return ResourceManager.GetString("UserScheduleTemplatePage_Wednesday", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string UserScheduleTemplateView_InfoAssignUsers {
            get {
                return ResourceManager.GetString("UserScheduleTemplateView_InfoAssignUsers", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string UsersSchedule_AssignUserMetodAndroid {
            get {
                return ResourceManager.GetString("UsersSchedule_AssignUserMetodAndroid", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string UsersSchedule_AssignUserMetodIOS {
            get {
                return ResourceManager.GetString("UsersSchedule_AssignUserMetodIOS", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string UserWithPendingAssistanceTimeRecords {
            get {
                return ResourceManager.GetString("UserWithPendingAssistanceTimeRecords", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string ValidateEmailPage_Title {
            get {
                return ResourceManager.GetString("ValidateEmailPage_Title", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string ValidateEmailPage_TokenExpiredOrNotValidError {
            get {
                return ResourceManager.GetString("ValidateEmailPage_TokenExpiredOrNotValidError", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string ValidateEmailPage_ValidateSuccesfully {
            get {
                return ResourceManager.GetString("ValidateEmailPage_ValidateSuccesfully", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string WelcomeCarousel_Accept {
            get {
                return ResourceManager.GetString("WelcomeCarousel_Accept", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string WelcomeCarousel_TitleSlide1 {
            get {
                return ResourceManager.GetString("WelcomeCarousel_TitleSlide1", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string WelcomeCarousel_TitleSlide2 {
            get {
                return ResourceManager.GetString("WelcomeCarousel_TitleSlide2", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string WelcomeCarousel_TitleSlide3 {
            get {
                return ResourceManager.GetString("WelcomeCarousel_TitleSlide3", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string WorkCalendarDayType_NonWorkingDay {
            get {
                return ResourceManager.GetString("WorkCalendarDayType_NonWorkingDay", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string WorkCalendarDayType_PublicHoliday {
            get {
                return ResourceManager.GetString("WorkCalendarDayType_PublicHoliday", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string WorkCalendarDayType_RestDay {
            get {
                return ResourceManager.GetString("WorkCalendarDayType_RestDay", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string WorkCalendarDayType_UserHoliday {
            get {
                return ResourceManager.GetString("WorkCalendarDayType_UserHoliday", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string WorkCalendarDayType_WorkingDay {
            get {
                return ResourceManager.GetString("WorkCalendarDayType_WorkingDay", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string WorkCalendarListPage_NoWorkCalendarDescription {
            get {
                return ResourceManager.GetString("WorkCalendarListPage_NoWorkCalendarDescription", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string WorkCalendarListPage_NoWorkCalendarTitle {
            get {
                return ResourceManager.GetString("WorkCalendarListPage_NoWorkCalendarTitle", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string WorkCalendarListPage_Title {
            get {
                return ResourceManager.GetString("WorkCalendarListPage_Title", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string WorkCalendarPage_AllInformationWillBeDeleted {
            get {
                return ResourceManager.GetString("WorkCalendarPage_AllInformationWillBeDeleted", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string WorkCalendarPage_AssignedUsers {
            get {
                return ResourceManager.GetString("WorkCalendarPage_AssignedUsers", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string WorkCalendarPage_AssignedUsersPlaceholder {
            get {
                return ResourceManager.GetString("WorkCalendarPage_AssignedUsersPlaceholder", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string WorkCalendarPage_DayType {
            get {
                return ResourceManager.GetString("WorkCalendarPage_DayType", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string WorkCalendarPage_Delete {
            get {
                return ResourceManager.GetString("WorkCalendarPage_Delete", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string WorkCalendarPage_Description {
            get {
                return ResourceManager.GetString("WorkCalendarPage_Description", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string WorkCalendarPage_EnterWorkCalendarName {
            get {
                return ResourceManager.GetString("WorkCalendarPage_EnterWorkCalendarName", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string WorkCalendarPage_EnterWorkCalendarNameDuplicate {
            get {
                return ResourceManager.GetString("WorkCalendarPage_EnterWorkCalendarNameDuplicate", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string WorkCalendarPage_IsNotEmpty {
            get {
                return ResourceManager.GetString("WorkCalendarPage_IsNotEmpty", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string WorkCalendarPage_Month {
            get {
                return ResourceManager.GetString("WorkCalendarPage_Month", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string WorkCalendarPage_NoUsersSelected {
            get {
                return ResourceManager.GetString("WorkCalendarPage_NoUsersSelected", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string WorkCalendarPage_Save {
            get {
                return ResourceManager.GetString("WorkCalendarPage_Save", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string WorkCalendarPage_SaveAndContinue {
            get {
                return ResourceManager.GetString("WorkCalendarPage_SaveAndContinue", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string WorkCalendarPage_SaveAndContinueDescription {
            get {
                return ResourceManager.GetString("WorkCalendarPage_SaveAndContinueDescription", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string WorkCalendarPage_SaveSuccessfully {
            get {
                return ResourceManager.GetString("WorkCalendarPage_SaveSuccessfully", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string WorkCalendarPage_SelectUSers {
            get {
                return ResourceManager.GetString("WorkCalendarPage_SelectUSers", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string WorkCalendarPage_Title {
            get {
                return ResourceManager.GetString("WorkCalendarPage_Title", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string WorkCalendarPage_WeekendAsNoWorkingDay {
            get {
                return ResourceManager.GetString("WorkCalendarPage_WeekendAsNoWorkingDay", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string WorkCalendarPage_WorkCalendarName {
            get {
                return ResourceManager.GetString("WorkCalendarPage_WorkCalendarName", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string WorkCalendarPage_WorkCalendarNamePlaceholder {
            get {
                return ResourceManager.GetString("WorkCalendarPage_WorkCalendarNamePlaceholder", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string WorkCalendarPage_WorkCalendarPlaceholder {
            get {
                return ResourceManager.GetString("WorkCalendarPage_WorkCalendarPlaceholder", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string WorkCalendarPage_Year {
            get {
                return ResourceManager.GetString("WorkCalendarPage_Year", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string WorkCalendarPage_YearChange {
            get {
                return ResourceManager.GetString("WorkCalendarPage_YearChange", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string WorkCalendarSelectPage_MoreCalendars {
            get {
                return ResourceManager.GetString("WorkCalendarSelectPage_MoreCalendars", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string WorkCalendarSelectPage_NoUsersTitle {
            get {
                return ResourceManager.GetString("WorkCalendarSelectPage_NoUsersTitle", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string WorkCalendarSelectPage_Title {
            get {
                return ResourceManager.GetString("WorkCalendarSelectPage_Title", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string WorkDayAllEmployeeReport_Description {
            get {
                return ResourceManager.GetString("WorkDayAllEmployeeReport_Description", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string WorkDayAllEmployeeReport_EndDate {
            get {
                return ResourceManager.GetString("WorkDayAllEmployeeReport_EndDate", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string WorkDayAllEmployeeReport_SelectPeriod {
            get {
                return ResourceManager.GetString("WorkDayAllEmployeeReport_SelectPeriod", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string WorkDayAllEmployeeReport_StartDate {
            get {
                return ResourceManager.GetString("WorkDayAllEmployeeReport_StartDate", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string WorkDayAllEmployeeReport_Title {
            get {
                return ResourceManager.GetString("WorkDayAllEmployeeReport_Title", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string WorkDayAllEmployeeReport_Title2 {
            get {
                return ResourceManager.GetString("WorkDayAllEmployeeReport_Title2", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string WorkDayAlreadyStartedException {
            get {
                return ResourceManager.GetString("WorkDayAlreadyStartedException", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string WorkdayEditPage_Delete {
            get {
                return ResourceManager.GetString("WorkdayEditPage_Delete", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string WorkdayEditPage_DeleteConfirmation {
            get {
                return ResourceManager.GetString("WorkdayEditPage_DeleteConfirmation", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string WorkdayEditPage_DeleteConfirmationWithProjects {
            get {
                return ResourceManager.GetString("WorkdayEditPage_DeleteConfirmationWithProjects", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string WorkdayEditPage_Employee {
            get {
                return ResourceManager.GetString("WorkdayEditPage_Employee", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string WorkdayEditPage_ErrorStartEndDate {
            get {
                return ResourceManager.GetString("WorkdayEditPage_ErrorStartEndDate", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string WorkdayEditPage_HasPendingAssistanceTimeRecords {
            get {
                return ResourceManager.GetString("WorkdayEditPage_HasPendingAssistanceTimeRecords", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string WorkdayEditPage_InfoPremiumEmployee {
            get {
                return ResourceManager.GetString("WorkdayEditPage_InfoPremiumEmployee", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string WorkdayEditPage_InfoPremiumManager {
            get {
                return ResourceManager.GetString("WorkdayEditPage_InfoPremiumManager", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string WorkdayEditPage_InfoValidate {
            get {
                return ResourceManager.GetString("WorkdayEditPage_InfoValidate", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string WorkdayEditPage_MainInformationTitle {
            get {
                return ResourceManager.GetString("WorkdayEditPage_MainInformationTitle", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string WorkdayEditPage_MaintainLocationEnd {
            get {
                return ResourceManager.GetString("WorkdayEditPage_MaintainLocationEnd", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string WorkdayEditPage_MaintainLocationStart {
            get {
                return ResourceManager.GetString("WorkdayEditPage_MaintainLocationStart", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string WorkdayEditPage_NoEdit {
            get {
                return ResourceManager.GetString("WorkdayEditPage_NoEdit", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string WorkdayEditPage_NoEditPermission {
            get {
                return ResourceManager.GetString("WorkdayEditPage_NoEditPermission", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string WorkdayEditPage_NoteToApprovers {
            get {
                return ResourceManager.GetString("WorkdayEditPage_NoteToApprovers", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string WorkdayEditPage_NotExistWorkday {
            get {
                return ResourceManager.GetString("WorkdayEditPage_NotExistWorkday", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string WorkdayEditPage_NoUserSelected {
            get {
                return ResourceManager.GetString("WorkdayEditPage_NoUserSelected", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string WorkdayEditPage_PauseLaterEndDate {
            get {
                return ResourceManager.GetString("WorkdayEditPage_PauseLaterEndDate", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string WorkdayEditPage_PausePriorStartDate {
            get {
                return ResourceManager.GetString("WorkdayEditPage_PausePriorStartDate", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string WorkdayEditPage_PausesDescriptionANDROID {
            get {
                return ResourceManager.GetString("WorkdayEditPage_PausesDescriptionANDROID", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string WorkdayEditPage_PausesDescriptionIOS {
            get {
                return ResourceManager.GetString("WorkdayEditPage_PausesDescriptionIOS", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string WorkdayEditPage_PausesTitle {
            get {
                return ResourceManager.GetString("WorkdayEditPage_PausesTitle", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string WorkdayEditPage_ProjectDateOutOfWorkdayBounds {
            get {
                return ResourceManager.GetString("WorkdayEditPage_ProjectDateOutOfWorkdayBounds", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string WorkdayEditPage_ProjectsDescriptionANDROID {
            get {
                return ResourceManager.GetString("WorkdayEditPage_ProjectsDescriptionANDROID", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string WorkdayEditPage_ProjectsDescriptionIOS {
            get {
                return ResourceManager.GetString("WorkdayEditPage_ProjectsDescriptionIOS", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string WorkdayEditPage_ProjectsTitle {
            get {
                return ResourceManager.GetString("WorkdayEditPage_ProjectsTitle", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string WorkdayEditPage_ResumeLaterEndDate {
            get {
                return ResourceManager.GetString("WorkdayEditPage_ResumeLaterEndDate", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string WorkdayEditPage_ResumePriorStartDate {
            get {
                return ResourceManager.GetString("WorkdayEditPage_ResumePriorStartDate", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string WorkdayEditPage_SavedSuccesfullyEmployee {
            get {
                return ResourceManager.GetString("WorkdayEditPage_SavedSuccesfullyEmployee", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string WorkdayEditPage_SavedSuccesfullyManager {
            get {
                return ResourceManager.GetString("WorkdayEditPage_SavedSuccesfullyManager", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string WorkdayEditPage_TimeRecordsValidatedMessage {
            get {
                return ResourceManager.GetString("WorkdayEditPage_TimeRecordsValidatedMessage", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string WorkdayEditPage_TitleAdd {
            get {
                return ResourceManager.GetString("WorkdayEditPage_TitleAdd", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string WorkdayEditPage_TitleEdit {
            get {
                return ResourceManager.GetString("WorkdayEditPage_TitleEdit", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string WorkdayEditPage_UserDisabled {
            get {
                return ResourceManager.GetString("WorkdayEditPage_UserDisabled", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string WorkdayEditPage_WorkdayEndTitle {
            get {
                return ResourceManager.GetString("WorkdayEditPage_WorkdayEndTitle", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string WorkdayEditPage_WorkdayNotEnded {
            get {
                return ResourceManager.GetString("WorkdayEditPage_WorkdayNotEnded", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string WorkdayEditPage_WorkdayStartTitle {
            get {
                return ResourceManager.GetString("WorkdayEditPage_WorkdayStartTitle", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string WorkdayEditPausesPage_AddAction {
            get {
                return ResourceManager.GetString("WorkdayEditPausesPage_AddAction", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string WorkdayEditPausesPage_EditAction {
            get {
                return ResourceManager.GetString("WorkdayEditPausesPage_EditAction", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string WorkdayEditPausesPage_ErrorDateInInterval {
            get {
                return ResourceManager.GetString("WorkdayEditPausesPage_ErrorDateInInterval", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string WorkdayEditPausesPage_ErrorDateOutWorkday {
            get {
                return ResourceManager.GetString("WorkdayEditPausesPage_ErrorDateOutWorkday", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string WorkdayEditPausesPage_ErrorPauseReason {
            get {
                return ResourceManager.GetString("WorkdayEditPausesPage_ErrorPauseReason", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string WorkdayEditPausesPage_ErrorStartEndDate {
            get {
                return ResourceManager.GetString("WorkdayEditPausesPage_ErrorStartEndDate", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string WorkdayEditPausesPage_InfoValidate {
            get {
                return ResourceManager.GetString("WorkdayEditPausesPage_InfoValidate", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string WorkdayEditPausesPage_MaintainLocationEnd {
            get {
                return ResourceManager.GetString("WorkdayEditPausesPage_MaintainLocationEnd", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string WorkdayEditPausesPage_MaintainLocationStart {
            get {
                return ResourceManager.GetString("WorkdayEditPausesPage_MaintainLocationStart", resourceCulture);
            }
        }
        
        /// <summary>Localized resource of type System.String.</summary>
        public static string WorkdayEditPausesPage_PauseDescription {
            get {
                return ResourceManager.GetString("WorkdayEditPausesPage_PauseDescription", resourceCulture);
            }
        }
    }
}
