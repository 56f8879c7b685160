namespace RalleLia.Resources {
    public partial class AppResources_fr {

        public static string MyCalendarHolidaysPage_PendingHolidayDaysPrevYear {
            get {
                return ResourceManager.GetString("MyCalendarHolidaysPage_PendingHolidayDaysPrevYear", resourceCulture);
            }
        }

        public static string MyCalendarHolidaysPage_PendingHolidayDaysThisYear {
            get {
                return ResourceManager.GetString("MyCalendarHolidaysPage_PendingHolidayDaysThisYear", resourceCulture);
            }
        }

        public static string MyCalendarHolidaysPage_ToDate {
            get {
                return ResourceManager.GetString("MyCalendarHolidaysPage_ToDate", resourceCulture);
            }
        }

        public static string MyCalendarPage_Custom {
            get {
                return ResourceManager.GetString("MyCalendarPage_Custom", resourceCulture);
            }
        }

        public static string MyCalendarPage_Day {
            get {
                return ResourceManager.GetString("MyCalendarPage_Day", resourceCulture);
            }
        }

        public static string MyCalendarPage_HolidaysTitle {
            get {
                return ResourceManager.GetString("MyCalendarPage_HolidaysTitle", resourceCulture);
            }
        }

        public static string MyCalendarPage_Month {
            get {
                return ResourceManager.GetString("MyCalendarPage_Month", resourceCulture);
            }
        }

        public static string MyCalendarPage_ProjectsTitle {
            get {
                return ResourceManager.GetString("MyCalendarPage_ProjectsTitle", resourceCulture);
            }
        }

        public static string MyCalendarPage_TimeRecordsTitle {
            get {
                return ResourceManager.GetString("MyCalendarPage_TimeRecordsTitle", resourceCulture);
            }
        }

        public static string MyCalendarPage_Title {
            get {
                return ResourceManager.GetString("MyCalendarPage_Title", resourceCulture);
            }
        }

        public static string MyCalendarPage_Week {
            get {
                return ResourceManager.GetString("MyCalendarPage_Week", resourceCulture);
            }
        }

        public static string MyCalendarPage_Year {
            get {
                return ResourceManager.GetString("MyCalendarPage_Year", resourceCulture);
            }
        }

        public static string MyCalendarProjectsPage_Cancel {
            get {
                return ResourceManager.GetString("MyCalendarProjectsPage_Cancel", resourceCulture);
            }
        }

        public static string MyCalendarProjectsPage_Customer {
            get {
                return ResourceManager.GetString("MyCalendarProjectsPage_Customer", resourceCulture);
            }
        }

        public static string MyCalendarProjectsPage_Date {
            get {
                return ResourceManager.GetString("MyCalendarProjectsPage_Date", resourceCulture);
            }
        }

        public static string MyCalendarProjectsPage_FromDate {
            get {
                return ResourceManager.GetString("MyCalendarProjectsPage_FromDate", resourceCulture);
            }
        }

        public static string MyCalendarProjectsPage_NoProjects {
            get {
                return ResourceManager.GetString("MyCalendarProjectsPage_NoProjects", resourceCulture);
            }
        }

        public static string MyCalendarProjectsPage_Ok {
            get {
                return ResourceManager.GetString("MyCalendarProjectsPage_Ok", resourceCulture);
            }
        }

        public static string MyCalendarProjectsPage_Project {
            get {
                return ResourceManager.GetString("MyCalendarProjectsPage_Project", resourceCulture);
            }
        }

        public static string MyCalendarProjectsPage_Task {
            get {
                return ResourceManager.GetString("MyCalendarProjectsPage_Task", resourceCulture);
            }
        }

        public static string MyCalendarProjectsPage_ToDate {
            get {
                return ResourceManager.GetString("MyCalendarProjectsPage_ToDate", resourceCulture);
            }
        }

        public static string MyCalendarProjectsPage_TotalTimeProjects {
            get {
                return ResourceManager.GetString("MyCalendarProjectsPage_TotalTimeProjects", resourceCulture);
            }
        }

        public static string MyCalendarTimerecordsPage_ApprovedHolidays {
            get {
                return ResourceManager.GetString("MyCalendarTimerecordsPage_ApprovedHolidays", resourceCulture);
            }
        }

        public static string MyCalendarTimerecordsPage_Cancel {
            get {
                return ResourceManager.GetString("MyCalendarTimerecordsPage_Cancel", resourceCulture);
            }
        }

        public static string MyCalendarTimerecordsPage_Date {
            get {
                return ResourceManager.GetString("MyCalendarTimerecordsPage_Date", resourceCulture);
            }
        }

        public static string MyCalendarTimerecordsPage_Deviation {
            get {
                return ResourceManager.GetString("MyCalendarTimerecordsPage_Deviation", resourceCulture);
            }
        }

        public static string MyCalendarTimerecordsPage_FromDate {
            get {
                return ResourceManager.GetString("MyCalendarTimerecordsPage_FromDate", resourceCulture);
            }
        }

        public static string MyCalendarTimerecordsPage_Holidays {
            get {
                return ResourceManager.GetString("MyCalendarTimerecordsPage_Holidays", resourceCulture);
            }
        }

        public static string MyCalendarTimerecordsPage_Month {
            get {
                return ResourceManager.GetString("MyCalendarTimerecordsPage_Month", resourceCulture);
            }
        }

        public static string MyCalendarTimerecordsPage_NoSchedule {
            get {
                return ResourceManager.GetString("MyCalendarTimerecordsPage_NoSchedule", resourceCulture);
            }
        }

        public static string MyCalendarTimerecordsPage_NoScheduleAssigned {
            get {
                return ResourceManager.GetString("MyCalendarTimerecordsPage_NoScheduleAssigned", resourceCulture);
            }
        }

        public static string MyCalendarTimerecordsPage_Ok {
            get {
                return ResourceManager.GetString("MyCalendarTimerecordsPage_Ok", resourceCulture);
            }
        }

        public static string MyCalendarTimerecordsPage_Pauses {
            get {
                return ResourceManager.GetString("MyCalendarTimerecordsPage_Pauses", resourceCulture);
            }
        }

        public static string MyCalendarTimerecordsPage_PendingHolidays {
            get {
                return ResourceManager.GetString("MyCalendarTimerecordsPage_PendingHolidays", resourceCulture);
            }
        }

        public static string MyCalendarTimerecordsPage_Planned {
            get {
                return ResourceManager.GetString("MyCalendarTimerecordsPage_Planned", resourceCulture);
            }
        }

        public static string MyCalendarTimerecordsPage_Projects {
            get {
                return ResourceManager.GetString("MyCalendarTimerecordsPage_Projects", resourceCulture);
            }
        }

        public static string MyCalendarTimerecordsPage_ScheduledProvided {
            get {
                return ResourceManager.GetString("MyCalendarTimerecordsPage_ScheduledProvided", resourceCulture);
            }
        }

        public static string MyCalendarTimerecordsPage_ShowDetail {
            get {
                return ResourceManager.GetString("MyCalendarTimerecordsPage_ShowDetail", resourceCulture);
            }
        }

        public static string MyCalendarTimerecordsPage_Timerecords {
            get {
                return ResourceManager.GetString("MyCalendarTimerecordsPage_Timerecords", resourceCulture);
            }
        }

        public static string MyCalendarTimerecordsPage_ToDate {
            get {
                return ResourceManager.GetString("MyCalendarTimerecordsPage_ToDate", resourceCulture);
            }
        }

        public static string MyCalendarTimerecordsPage_TotalWorked {
            get {
                return ResourceManager.GetString("MyCalendarTimerecordsPage_TotalWorked", resourceCulture);
            }
        }

        public static string MyCalendarTimerecordsPage_Week {
            get {
                return ResourceManager.GetString("MyCalendarTimerecordsPage_Week", resourceCulture);
            }
        }

        public static string MyCalendarTimerecordsPage_Without {
            get {
                return ResourceManager.GetString("MyCalendarTimerecordsPage_Without", resourceCulture);
            }
        }

        public static string MyCalendarTimerecordsPage_Worked {
            get {
                return ResourceManager.GetString("MyCalendarTimerecordsPage_Worked", resourceCulture);
            }
        }

        public static string MyCalendarTimerecordsPage_Year {
            get {
                return ResourceManager.GetString("MyCalendarTimerecordsPage_Year", resourceCulture);
            }
        }

        public static string MyCustomersListPage_NoCustomersDescription {
            get {
                return ResourceManager.GetString("MyCustomersListPage_NoCustomersDescription", resourceCulture);
            }
        }

        public static string MyCustomersListPage_NoCustomersTitle {
            get {
                return ResourceManager.GetString("MyCustomersListPage_NoCustomersTitle", resourceCulture);
            }
        }

        public static string MyCustomersListPage_Title {
            get {
                return ResourceManager.GetString("MyCustomersListPage_Title", resourceCulture);
            }
        }

        public static string MyCustomersPage_AllInformationWillBeDeleted {
            get {
                return ResourceManager.GetString("MyCustomersPage_AllInformationWillBeDeleted", resourceCulture);
            }
        }

        public static string MyCustomersPage_CustomerName {
            get {
                return ResourceManager.GetString("MyCustomersPage_CustomerName", resourceCulture);
            }
        }

        public static string MyCustomersPage_CustomerNamePlaceholder {
            get {
                return ResourceManager.GetString("MyCustomersPage_CustomerNamePlaceholder", resourceCulture);
            }
        }

        public static string MyCustomersPage_Delete {
            get {
                return ResourceManager.GetString("MyCustomersPage_Delete", resourceCulture);
            }
        }

        public static string MyCustomersPage_Description {
            get {
                return ResourceManager.GetString("MyCustomersPage_Description", resourceCulture);
            }
        }

        public static string MyCustomersPage_EnterCustomerName {
            get {
                return ResourceManager.GetString("MyCustomersPage_EnterCustomerName", resourceCulture);
            }
        }

        public static string MyCustomersPage_IsNotEmpty {
            get {
                return ResourceManager.GetString("MyCustomersPage_IsNotEmpty", resourceCulture);
            }
        }

        public static string MyCustomersPage_NamePlaceHolder {
            get {
                return ResourceManager.GetString("MyCustomersPage_NamePlaceHolder", resourceCulture);
            }
        }

        public static string MyCustomersPage_ProjectNamePlaceholder {
            get {
                return ResourceManager.GetString("MyCustomersPage_ProjectNamePlaceholder", resourceCulture);
            }
        }

        public static string MyCustomersPage_Save {
            get {
                return ResourceManager.GetString("MyCustomersPage_Save", resourceCulture);
            }
        }

        public static string MyCustomersPage_SaveAndContinue {
            get {
                return ResourceManager.GetString("MyCustomersPage_SaveAndContinue", resourceCulture);
            }
        }

        public static string MyCustomersPage_SaveAndContinueDescription {
            get {
                return ResourceManager.GetString("MyCustomersPage_SaveAndContinueDescription", resourceCulture);
            }
        }

        public static string MyCustomersPage_Title {
            get {
                return ResourceManager.GetString("MyCustomersPage_Title", resourceCulture);
            }
        }

        public static string MyCustomersSelectPage_AddCustomer {
            get {
                return ResourceManager.GetString("MyCustomersSelectPage_AddCustomer", resourceCulture);
            }
        }

        public static string MyCustomersSelectPage_NoCustomers {
            get {
                return ResourceManager.GetString("MyCustomersSelectPage_NoCustomers", resourceCulture);
            }
        }

        public static string MyCustomersSelectPage_NoCustomersDescription {
            get {
                return ResourceManager.GetString("MyCustomersSelectPage_NoCustomersDescription", resourceCulture);
            }
        }

        public static string MyCustomersSelectPage_NoCustomersTitle {
            get {
                return ResourceManager.GetString("MyCustomersSelectPage_NoCustomersTitle", resourceCulture);
            }
        }

        public static string MyCustomersSelectPage_Title {
            get {
                return ResourceManager.GetString("MyCustomersSelectPage_Title", resourceCulture);
            }
        }

        public static string MyCustomersView_CustomerNotExist {
            get {
                return ResourceManager.GetString("MyCustomersView_CustomerNotExist", resourceCulture);
            }
        }

        public static string MyFirstProjectPage_Customer {
            get {
                return ResourceManager.GetString("MyFirstProjectPage_Customer", resourceCulture);
            }
        }

        public static string MyFirstProjectPage_CustomerDescription {
            get {
                return ResourceManager.GetString("MyFirstProjectPage_CustomerDescription", resourceCulture);
            }
        }

        public static string MyFirstProjectPage_CustomerPlaceholder {
            get {
                return ResourceManager.GetString("MyFirstProjectPage_CustomerPlaceholder", resourceCulture);
            }
        }

        public static string MyFirstProjectPage_EntryAllValues {
            get {
                return ResourceManager.GetString("MyFirstProjectPage_EntryAllValues", resourceCulture);
            }
        }

        public static string MyFirstProjectPage_Project {
            get {
                return ResourceManager.GetString("MyFirstProjectPage_Project", resourceCulture);
            }
        }

        public static string MyFirstProjectPage_ProjectDescription {
            get {
                return ResourceManager.GetString("MyFirstProjectPage_ProjectDescription", resourceCulture);
            }
        }

        public static string MyFirstProjectPage_ProjectDescription2 {
            get {
                return ResourceManager.GetString("MyFirstProjectPage_ProjectDescription2", resourceCulture);
            }
        }

        public static string MyFirstProjectPage_ProjectPlaceholder {
            get {
                return ResourceManager.GetString("MyFirstProjectPage_ProjectPlaceholder", resourceCulture);
            }
        }

        public static string MyFirstProjectPage_Save {
            get {
                return ResourceManager.GetString("MyFirstProjectPage_Save", resourceCulture);
            }
        }

        public static string MyFirstProjectPage_SubTitle {
            get {
                return ResourceManager.GetString("MyFirstProjectPage_SubTitle", resourceCulture);
            }
        }

        public static string MyFirstProjectPage_Title {
            get {
                return ResourceManager.GetString("MyFirstProjectPage_Title", resourceCulture);
            }
        }

        public static string MyProjectsPage_AllInformationWillBeDeleted {
            get {
                return ResourceManager.GetString("MyProjectsPage_AllInformationWillBeDeleted", resourceCulture);
            }
        }

        public static string MyProjectsPage_Customer {
            get {
                return ResourceManager.GetString("MyProjectsPage_Customer", resourceCulture);
            }
        }

        public static string MyProjectsPage_EnterCustomerName {
            get {
                return ResourceManager.GetString("MyProjectsPage_EnterCustomerName", resourceCulture);
            }
        }

        public static string MyProjectsPage_EnterProjectName {
            get {
                return ResourceManager.GetString("MyProjectsPage_EnterProjectName", resourceCulture);
            }
        }

        public static string MyProjectsPage_Project {
            get {
                return ResourceManager.GetString("MyProjectsPage_Project", resourceCulture);
            }
        }

        public static string MyProjectsPage_ProjectName {
            get {
                return ResourceManager.GetString("MyProjectsPage_ProjectName", resourceCulture);
            }
        }

        public static string MyProjectsPage_Save {
            get {
                return ResourceManager.GetString("MyProjectsPage_Save", resourceCulture);
            }
        }

        public static string MyProjectsPage_SaveAndContinue {
            get {
                return ResourceManager.GetString("MyProjectsPage_SaveAndContinue", resourceCulture);
            }
        }

        public static string MyProjectsPage_SaveAndContinueDescription {
            get {
                return ResourceManager.GetString("MyProjectsPage_SaveAndContinueDescription", resourceCulture);
            }
        }

        public static string MyProjectsPage_SelectCustomer {
            get {
                return ResourceManager.GetString("MyProjectsPage_SelectCustomer", resourceCulture);
            }
        }

        public static string MyProjectsPage_Title {
            get {
                return ResourceManager.GetString("MyProjectsPage_Title", resourceCulture);
            }
        }

        public static string Name {
            get {
                return ResourceManager.GetString("Name", resourceCulture);
            }
        }

        public static string NextYear {
            get {
                return ResourceManager.GetString("NextYear", resourceCulture);
            }
        }

        public static string No {
            get {
                return ResourceManager.GetString("No", resourceCulture);
            }
        }
        
        public static string NoAuthenticatedException {
            get {
                return ResourceManager.GetString("NoAuthenticatedException", resourceCulture);
            }
        }
        
        public static string NoConnection_EndWorkday {
            get {
                return ResourceManager.GetString("NoConnection_EndWorkday", resourceCulture);
            }
        }
        
        public static string NoConnection_ErrorTitle {
            get {
                return ResourceManager.GetString("NoConnection_ErrorTitle", resourceCulture);
            }
        }
        
        public static string NoConnection_FailedLoadWorkdatData {
            get {
                return ResourceManager.GetString("NoConnection_FailedLoadWorkdatData", resourceCulture);
            }
        }
        
        public static string NoConnection_NeedInternetConnection {
            get {
                return ResourceManager.GetString("NoConnection_NeedInternetConnection", resourceCulture);
            }
        }
        
        public static string NoConnection_PauseWorkday {
            get {
                return ResourceManager.GetString("NoConnection_PauseWorkday", resourceCulture);
            }
        }
        
        public static string NoConnection_ResumeWorkday {
            get {
                return ResourceManager.GetString("NoConnection_ResumeWorkday", resourceCulture);
            }
        }
        
        public static string NoConnection_StartWorkday {
            get {
                return ResourceManager.GetString("NoConnection_StartWorkday", resourceCulture);
            }
        }
        
        public static string NoConnection_Title {
            get {
                return ResourceManager.GetString("NoConnection_Title", resourceCulture);
            }
        }
        
        public static string NoConnection_TryBetterCoverage {
            get {
                return ResourceManager.GetString("NoConnection_TryBetterCoverage", resourceCulture);
            }
        }
        
        public static string NoGPSDetected {
            get {
                return ResourceManager.GetString("NoGPSDetected", resourceCulture);
            }
        }
        
        public static string NoGPSEnabledException {
            get {
                return ResourceManager.GetString("NoGPSEnabledException", resourceCulture);
            }
        }
        
        public static string NoInfoYet_GoToEmployees {
            get {
                return ResourceManager.GetString("NoInfoYet_GoToEmployees", resourceCulture);
            }
        }
        
        public static string NoInfoYet_GoToTimeEmployeesButton {
            get {
                return ResourceManager.GetString("NoInfoYet_GoToTimeEmployeesButton", resourceCulture);
            }
        }
        
        public static string NoInfoYet_GoToTimeRecordsButton {
            get {
                return ResourceManager.GetString("NoInfoYet_GoToTimeRecordsButton", resourceCulture);
            }
        }
        
        public static string NoInfoYet_GoToTimeRecordsForTimeRecords {
            get {
                return ResourceManager.GetString("NoInfoYet_GoToTimeRecordsForTimeRecords", resourceCulture);
            }
        }
        
        public static string NoInfoYet_GoToTimeRecordsForWorkdays {
            get {
                return ResourceManager.GetString("NoInfoYet_GoToTimeRecordsForWorkdays", resourceCulture);
            }
        }
        
        public static string NoInfoYet_NoTimeRecords {
            get {
                return ResourceManager.GetString("NoInfoYet_NoTimeRecords", resourceCulture);
            }
        }
        
        public static string NoInfoYet_NoWorkDays {
            get {
                return ResourceManager.GetString("NoInfoYet_NoWorkDays", resourceCulture);
            }
        }
        
        public static string NoInfoYet_oops {
            get {
                return ResourceManager.GetString("NoInfoYet_oops", resourceCulture);
            }
        }
        
        public static string NoInfoYet_Title {
            get {
                return ResourceManager.GetString("NoInfoYet_Title", resourceCulture);
            }
        }
        
        public static string NoInternetException {
            get {
                return ResourceManager.GetString("NoInternetException", resourceCulture);
            }
        }
        
        public static string NotLicencesFreeException {
            get {
                return ResourceManager.GetString("NotLicencesFreeException", resourceCulture);
            }
        }
        
        public static string NotManagerException {
            get {
                return ResourceManager.GetString("NotManagerException", resourceCulture);
            }
        }
        
        public static string NotWorking {
            get {
                return ResourceManager.GetString("NotWorking", resourceCulture);
            }
        }
        
        public static string Ok {
            get {
                return ResourceManager.GetString("Ok", resourceCulture);
            }
        }
        
        public static string Paused {
            get {
                return ResourceManager.GetString("Paused", resourceCulture);
            }
        }
        
        public static string PauseOptions_Breakfast {
            get {
                return ResourceManager.GetString("PauseOptions_Breakfast", resourceCulture);
            }
        }
        
        public static string PauseOptions_Description {
            get {
                return ResourceManager.GetString("PauseOptions_Description", resourceCulture);
            }
        }
        
        public static string PauseOptions_Doctor {
            get {
                return ResourceManager.GetString("PauseOptions_Doctor", resourceCulture);
            }
        }
        
        public static string PauseOptions_Lunch {
            get {
                return ResourceManager.GetString("PauseOptions_Lunch", resourceCulture);
            }
        }
        
        public static string PauseOptions_Other {
            get {
                return ResourceManager.GetString("PauseOptions_Other", resourceCulture);
            }
        }
        
        public static string PauseOptions_Personal {
            get {
                return ResourceManager.GetString("PauseOptions_Personal", resourceCulture);
            }
        }
        
        public static string PauseOptions_PleaseInsertDescription {
            get {
                return ResourceManager.GetString("PauseOptions_PleaseInsertDescription", resourceCulture);
            }
        }
        
        public static string PauseOptions_Title {
            get {
                return ResourceManager.GetString("PauseOptions_Title", resourceCulture);
            }
        }
        
        public static string PauseReason_Breakfast {
            get {
                return ResourceManager.GetString("PauseReason_Breakfast", resourceCulture);
            }
        }
        
        public static string PauseReason_Dinner {
            get {
                return ResourceManager.GetString("PauseReason_Dinner", resourceCulture);
            }
        }
        
        public static string PauseReason_Doctor {
            get {
                return ResourceManager.GetString("PauseReason_Doctor", resourceCulture);
            }
        }
        
        public static string PauseReason_Lunch {
            get {
                return ResourceManager.GetString("PauseReason_Lunch", resourceCulture);
            }
        }
        
        public static string PauseReason_Other {
            get {
                return ResourceManager.GetString("PauseReason_Other", resourceCulture);
            }
        }
        
        public static string PauseReason_Personal {
            get {
                return ResourceManager.GetString("PauseReason_Personal", resourceCulture);
            }
        }
        
        public static string PendingRequestOperation_AddPause {
            get {
                return ResourceManager.GetString("PendingRequestOperation_AddPause", resourceCulture);
            }
        }
        
        public static string PendingRequestOperation_AddUpdateCompleteWorkday {
            get {
                return ResourceManager.GetString("PendingRequestOperation_AddUpdateCompleteWorkday", resourceCulture);
            }
        }
        
        public static string PendingRequestOperation_AddWorkday {
            get {
                return ResourceManager.GetString("PendingRequestOperation_AddWorkday", resourceCulture);
            }
        }
        
        public static string PendingRequestOperation_DeleteWorkday {
            get {
                return ResourceManager.GetString("PendingRequestOperation_DeleteWorkday", resourceCulture);
            }
        }
        
        public static string PendingRequestOperation_UpdateTimeRecord {
            get {
                return ResourceManager.GetString("PendingRequestOperation_UpdateTimeRecord", resourceCulture);
            }
        }
        
        public static string Photo {
            get {
                return ResourceManager.GetString("Photo", resourceCulture);
            }
        }
        
        public static string PinAlreadyInUseException {
            get {
                return ResourceManager.GetString("PinAlreadyInUseException", resourceCulture);
            }
        }
        
        public static string PinClockIn_EndWorkday {
            get {
                return ResourceManager.GetString("PinClockIn_EndWorkday", resourceCulture);
            }
        }
        
        public static string PinClockIn_ResumeWorkday {
            get {
                return ResourceManager.GetString("PinClockIn_ResumeWorkday", resourceCulture);
            }
        }
        
        public static string PinClockIn_Return {
            get {
                return ResourceManager.GetString("PinClockIn_Return", resourceCulture);
            }
        }
        
        public static string PinClockIn_StartDate {
            get {
                return ResourceManager.GetString("PinClockIn_StartDate", resourceCulture);
            }
        }
        
        public static string PinClockIn_StartWorkday {
            get {
                return ResourceManager.GetString("PinClockIn_StartWorkday", resourceCulture);
            }
        }
        
        public static string PinClockIn_Title {
            get {
                return ResourceManager.GetString("PinClockIn_Title", resourceCulture);
            }
        }
        
        public static string PinClockInl_PauseWorkday {
            get {
                return ResourceManager.GetString("PinClockInl_PauseWorkday", resourceCulture);
            }
        }
        
        public static string PinModeConfig_CheckBothCodesEqual {
            get {
                return ResourceManager.GetString("PinModeConfig_CheckBothCodesEqual", resourceCulture);
            }
        }
        
        public static string PinModeConfig_ConfirmUnlockCode {
            get {
                return ResourceManager.GetString("PinModeConfig_ConfirmUnlockCode", resourceCulture);
            }
        }
        
        public static string PinModeConfig_Description {
            get {
                return ResourceManager.GetString("PinModeConfig_Description", resourceCulture);
            }
        }
        
        public static string PinModeConfig_Description2 {
            get {
                return ResourceManager.GetString("PinModeConfig_Description2", resourceCulture);
            }
        }
        
        public static string PinModeConfig_Description3 {
            get {
                return ResourceManager.GetString("PinModeConfig_Description3", resourceCulture);
            }
        }
        
        public static string PinModeConfig_EnterDescription {
            get {
                return ResourceManager.GetString("PinModeConfig_EnterDescription", resourceCulture);
            }
        }
        
        public static string PinModeConfig_EnterPin {
            get {
                return ResourceManager.GetString("PinModeConfig_EnterPin", resourceCulture);
            }
        }
        
        public static string PinModeConfig_EnterUnlockCode {
            get {
                return ResourceManager.GetString("PinModeConfig_EnterUnlockCode", resourceCulture);
            }
        }
        
        public static string PinModeConfig_StartPinMode {
            get {
                return ResourceManager.GetString("PinModeConfig_StartPinMode", resourceCulture);
            }
        }
        
        public static string PinModeConfig_Title {
            get {
                return ResourceManager.GetString("PinModeConfig_Title", resourceCulture);
            }
        }
        
        public static string PinModeConfig_UnlockCode {
            get {
                return ResourceManager.GetString("PinModeConfig_UnlockCode", resourceCulture);
            }
        }
        
        public static string PinPage_DeviceUnlockDisabled {
            get {
                return ResourceManager.GetString("PinPage_DeviceUnlockDisabled", resourceCulture);
            }
        }
        
        public static string PinPage_EnterPin {
            get {
                return ResourceManager.GetString("PinPage_EnterPin", resourceCulture);
            }
        }
        
        public static string PinPage_EnterPinToUnlock {
            get {
                return ResourceManager.GetString("PinPage_EnterPinToUnlock", resourceCulture);
            }
        }
        
        public static string PinPage_Title {
            get {
                return ResourceManager.GetString("PinPage_Title", resourceCulture);
            }
        }
        
        public static string PinPage_Unlock {
            get {
                return ResourceManager.GetString("PinPage_Unlock", resourceCulture);
            }
        }
        
        public static string PinPage_WrongUnlockCode {
            get {
                return ResourceManager.GetString("PinPage_WrongUnlockCode", resourceCulture);
            }
        }
        
        public static string PinPageCarousel_ActivatePinMode {
            get {
                return ResourceManager.GetString("PinPageCarousel_ActivatePinMode", resourceCulture);
            }
        }
        
        public static string PinPageCarousel_Description1 {
            get {
                return ResourceManager.GetString("PinPageCarousel_Description1", resourceCulture);
            }
        }
        
        public static string PinPageCarousel_Description2_1 {
            get {
                return ResourceManager.GetString("PinPageCarousel_Description2_1", resourceCulture);
            }
        }
        
        public static string PinPageCarousel_Description2_2 {
            get {
                return ResourceManager.GetString("PinPageCarousel_Description2_2", resourceCulture);
            }
        }
        
        public static string PinPageCarousel_Description3_1 {
            get {
                return ResourceManager.GetString("PinPageCarousel_Description3_1", resourceCulture);
            }
        }
        
        public static string PinPageCarousel_Description3_2 {
            get {
                return ResourceManager.GetString("PinPageCarousel_Description3_2", resourceCulture);
            }
        }
        
        public static string PinPageCarousel_Title1 {
            get {
                return ResourceManager.GetString("PinPageCarousel_Title1", resourceCulture);
            }
        }
        
        public static string PinPageCarousel_Title2 {
            get {
                return ResourceManager.GetString("PinPageCarousel_Title2", resourceCulture);
            }
        }
        
        public static string PinPageCarousel_Title3 {
            get {
                return ResourceManager.GetString("PinPageCarousel_Title3", resourceCulture);
            }
        }
        
        public static string PinUnlock_Email {
            get {
                return ResourceManager.GetString("PinUnlock_Email", resourceCulture);
            }
        }
        
        public static string PinUnlock_Example {
            get {
                return ResourceManager.GetString("PinUnlock_Example", resourceCulture);
            }
        }
        
        public static string PinUnlock_ExitPinMode {
            get {
                return ResourceManager.GetString("PinUnlock_ExitPinMode", resourceCulture);
            }
        }
        
        public static string PinUnlock_OperationNotAllowed {
            get {
                return ResourceManager.GetString("PinUnlock_OperationNotAllowed", resourceCulture);
            }
        }
        
        public static string PinUnlock_Password {
            get {
                return ResourceManager.GetString("PinUnlock_Password", resourceCulture);
            }
        }
        
        public static string PinUnlock_PasswordError {
            get {
                return ResourceManager.GetString("PinUnlock_PasswordError", resourceCulture);
            }
        }
        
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
    }
}
