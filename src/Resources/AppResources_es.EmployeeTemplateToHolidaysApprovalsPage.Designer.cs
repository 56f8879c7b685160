namespace RalleLia.Resources {
    public partial class AppResources_es {
        
        public static string EmployeeTemplate_InstructionEmployeeAddedTitle {
            get {
                return ResourceManager.GetString("EmployeeTemplate_InstructionEmployeeAddedTitle", resourceCulture);
            }
        }
        
        public static string EmployeeTemplate_IntroduceValidPin {
            get {
                return ResourceManager.GetString("EmployeeTemplate_IntroduceValidPin", resourceCulture);
            }
        }
        
        public static string EmployeeTemplate_LastManagerInAccount {
            get {
                return ResourceManager.GetString("EmployeeTemplate_LastManagerInAccount", resourceCulture);
            }
        }
        
        public static string EmployeeTemplate_LocationLongDescription {
            get {
                return ResourceManager.GetString("EmployeeTemplate_LocationLongDescription", resourceCulture);
            }
        }
        
        public static string EmployeeTemplate_NotificationsTitle {
            get {
                return ResourceManager.GetString("EmployeeTemplate_NotificationsTitle", resourceCulture);
            }
        }
        
        public static string EmployeeTemplate_OtherTitle {
            get {
                return ResourceManager.GetString("EmployeeTemplate_OtherTitle", resourceCulture);
            }
        }
        
        public static string EmployeeTemplate_Pin {
            get {
                return ResourceManager.GetString("EmployeeTemplate_Pin", resourceCulture);
            }
        }
        
        public static string EmployeeTemplate_PinDescription {
            get {
                return ResourceManager.GetString("EmployeeTemplate_PinDescription", resourceCulture);
            }
        }
        
        public static string EmployeeTemplate_PinLongDescription1 {
            get {
                return ResourceManager.GetString("EmployeeTemplate_PinLongDescription1", resourceCulture);
            }
        }
        
        public static string EmployeeTemplate_PinLongDescription2 {
            get {
                return ResourceManager.GetString("EmployeeTemplate_PinLongDescription2", resourceCulture);
            }
        }
        
        public static string EmployeeTemplate_PinPlaceholder {
            get {
                return ResourceManager.GetString("EmployeeTemplate_PinPlaceholder", resourceCulture);
            }
        }
        
        public static string EmployeeTemplate_ReceiveEmail {
            get {
                return ResourceManager.GetString("EmployeeTemplate_ReceiveEmail", resourceCulture);
            }
        }
        
        public static string EmployeeTemplate_RequestPhoto {
            get {
                return ResourceManager.GetString("EmployeeTemplate_RequestPhoto", resourceCulture);
            }
        }
        
        public static string EmployeeTemplate_RequestPhotoDescription {
            get {
                return ResourceManager.GetString("EmployeeTemplate_RequestPhotoDescription", resourceCulture);
            }
        }
        
        public static string EmployeeTemplate_ResendNewUserEmail {
            get {
                return ResourceManager.GetString("EmployeeTemplate_ResendNewUserEmail", resourceCulture);
            }
        }
        
        public static string EmployeeTemplate_ResendNewUserEmailDescription {
            get {
                return ResourceManager.GetString("EmployeeTemplate_ResendNewUserEmailDescription", resourceCulture);
            }
        }
        
        public static string EmployeeTemplate_RoleTeamLeaderOnlyInPremium {
            get {
                return ResourceManager.GetString("EmployeeTemplate_RoleTeamLeaderOnlyInPremium", resourceCulture);
            }
        }
        
        public static string EmployeeTemplate_SavingEmployee {
            get {
                return ResourceManager.GetString("EmployeeTemplate_SavingEmployee", resourceCulture);
            }
        }
        
        public static string EmployeeTemplate_SelectEmployees {
            get {
                return ResourceManager.GetString("EmployeeTemplate_SelectEmployees", resourceCulture);
            }
        }
        
        public static string EmployeeTemplate_SetNewPassword {
            get {
                return ResourceManager.GetString("EmployeeTemplate_SetNewPassword", resourceCulture);
            }
        }
        
        public static string EmployeeTemplate_SetNewPasswordDescription {
            get {
                return ResourceManager.GetString("EmployeeTemplate_SetNewPasswordDescription", resourceCulture);
            }
        }
        
        public static string EmployeeTemplate_SettingsTitle {
            get {
                return ResourceManager.GetString("EmployeeTemplate_SettingsTitle", resourceCulture);
            }
        }
        
        public static string EmployeeTemplate_SSN {
            get {
                return ResourceManager.GetString("EmployeeTemplate_SSN", resourceCulture);
            }
        }
        
        public static string EmployeeTemplate_TimeRecordAssistanceTitle {
            get {
                return ResourceManager.GetString("EmployeeTemplate_TimeRecordAssistanceTitle", resourceCulture);
            }
        }
        
        public static string EmployeeTemplate_Title {
            get {
                return ResourceManager.GetString("EmployeeTemplate_Title", resourceCulture);
            }
        }
        
        public static string EmployeeTemplate_TitleOtherOptions {
            get {
                return ResourceManager.GetString("EmployeeTemplate_TitleOtherOptions", resourceCulture);
            }
        }
        
        public static string EmployeeTemplate_TitlePinMode {
            get {
                return ResourceManager.GetString("EmployeeTemplate_TitlePinMode", resourceCulture);
            }
        }
        
        public static string EmployeeTemplate_UsernameEmpty {
            get {
                return ResourceManager.GetString("EmployeeTemplate_UsernameEmpty", resourceCulture);
            }
        }
        
        public static string EmployeeViewPage_DetectLocation {
            get {
                return ResourceManager.GetString("EmployeeViewPage_DetectLocation", resourceCulture);
            }
        }
        
        public static string EmployeeViewPage_EmailOnNewTimeRecord {
            get {
                return ResourceManager.GetString("EmployeeViewPage_EmailOnNewTimeRecord", resourceCulture);
            }
        }
        
        public static string EmployeeViewPage_LastActivity {
            get {
                return ResourceManager.GetString("EmployeeViewPage_LastActivity", resourceCulture);
            }
        }
        
        public static string EmployeeViewPage_PIN {
            get {
                return ResourceManager.GetString("EmployeeViewPage_PIN", resourceCulture);
            }
        }
        
        public static string EmployeeViewPage_TakePhoto {
            get {
                return ResourceManager.GetString("EmployeeViewPage_TakePhoto", resourceCulture);
            }
        }
        
        public static string EnterprisePage_MenuCustomersDescription {
            get {
                return ResourceManager.GetString("EnterprisePage_MenuCustomersDescription", resourceCulture);
            }
        }
        
        public static string EnterprisePage_MenuCustomersTitle {
            get {
                return ResourceManager.GetString("EnterprisePage_MenuCustomersTitle", resourceCulture);
            }
        }
        
        public static string EnterprisePage_MenuHolidaysPoliciesDescription {
            get {
                return ResourceManager.GetString("EnterprisePage_MenuHolidaysPoliciesDescription", resourceCulture);
            }
        }
        
        public static string EnterprisePage_MenuHolidaysPoliciesTitle {
            get {
                return ResourceManager.GetString("EnterprisePage_MenuHolidaysPoliciesTitle", resourceCulture);
            }
        }
        
        public static string EnterprisePage_MenuLicencesDescription {
            get {
                return ResourceManager.GetString("EnterprisePage_MenuLicencesDescription", resourceCulture);
            }
        }
        
        public static string EnterprisePage_MenuLicencesTitle {
            get {
                return ResourceManager.GetString("EnterprisePage_MenuLicencesTitle", resourceCulture);
            }
        }
        
        public static string EnterprisePage_MenuProjectsDescription {
            get {
                return ResourceManager.GetString("EnterprisePage_MenuProjectsDescription", resourceCulture);
            }
        }
        
        public static string EnterprisePage_MenuProjectsTitle {
            get {
                return ResourceManager.GetString("EnterprisePage_MenuProjectsTitle", resourceCulture);
            }
        }
        
        public static string EnterprisePage_MenuSchedulesDescription {
            get {
                return ResourceManager.GetString("EnterprisePage_MenuSchedulesDescription", resourceCulture);
            }
        }
        
        public static string EnterprisePage_MenuSchedulesTitle {
            get {
                return ResourceManager.GetString("EnterprisePage_MenuSchedulesTitle", resourceCulture);
            }
        }
        
        public static string EnterprisePage_MenuUsersDescription {
            get {
                return ResourceManager.GetString("EnterprisePage_MenuUsersDescription", resourceCulture);
            }
        }
        
        public static string EnterprisePage_MenuUsersTitle {
            get {
                return ResourceManager.GetString("EnterprisePage_MenuUsersTitle", resourceCulture);
            }
        }
        
        public static string EnterprisePage_MenuWorkCalendarsDescription {
            get {
                return ResourceManager.GetString("EnterprisePage_MenuWorkCalendarsDescription", resourceCulture);
            }
        }
        
        public static string EnterprisePage_MenuWorkCalendarsTitle {
            get {
                return ResourceManager.GetString("EnterprisePage_MenuWorkCalendarsTitle", resourceCulture);
            }
        }
        
        public static string EnterprisePage_MenuWorkLeavesDescription {
            get {
                return ResourceManager.GetString("EnterprisePage_MenuWorkLeavesDescription", resourceCulture);
            }
        }
        
        public static string EnterprisePage_MenuWorkLeavesTitle {
            get {
                return ResourceManager.GetString("EnterprisePage_MenuWorkLeavesTitle", resourceCulture);
            }
        }
        
        public static string EnterprisePage_Title {
            get {
                return ResourceManager.GetString("EnterprisePage_Title", resourceCulture);
            }
        }
        
        public static string ErrorException {
            get {
                return ResourceManager.GetString("ErrorException", resourceCulture);
            }
        }
        
        public static string EScheduleType_Annual {
            get {
                return ResourceManager.GetString("EScheduleType_Annual", resourceCulture);
            }
        }
        
        public static string EScheduleType_Variable {
            get {
                return ResourceManager.GetString("EScheduleType_Variable", resourceCulture);
            }
        }
        
        public static string ETaskType_Management {
            get {
                return ResourceManager.GetString("ETaskType_Management", resourceCulture);
            }
        }
        
        public static string ETaskType_Meeting {
            get {
                return ResourceManager.GetString("ETaskType_Meeting", resourceCulture);
            }
        }
        
        public static string ETaskType_Other {
            get {
                return ResourceManager.GetString("ETaskType_Other", resourceCulture);
            }
        }
        
        public static string ETaskType_Travel {
            get {
                return ResourceManager.GetString("ETaskType_Travel", resourceCulture);
            }
        }
        
        public static string ExceptionInternetConnection {
            get {
                return ResourceManager.GetString("ExceptionInternetConnection", resourceCulture);
            }
        }
        
        public static string ExceptionNoInternetConnectionOpeningApp {
            get {
                return ResourceManager.GetString("ExceptionNoInternetConnectionOpeningApp", resourceCulture);
            }
        }
        
        public static string Exit {
            get {
                return ResourceManager.GetString("Exit", resourceCulture);
            }
        }
        
        public static string FilterTimeRecord_Employee {
            get {
                return ResourceManager.GetString("FilterTimeRecord_Employee", resourceCulture);
            }
        }
        
        public static string FilterTimeRecord_EndDate {
            get {
                return ResourceManager.GetString("FilterTimeRecord_EndDate", resourceCulture);
            }
        }
        
        public static string FilterTimeRecord_ErrorEmptyUser {
            get {
                return ResourceManager.GetString("FilterTimeRecord_ErrorEmptyUser", resourceCulture);
            }
        }
        
        public static string FilterTimeRecord_OnlyAvailableInPremium {
            get {
                return ResourceManager.GetString("FilterTimeRecord_OnlyAvailableInPremium", resourceCulture);
            }
        }
        
        public static string FilterTimeRecord_OnlyShownLastMonth {
            get {
                return ResourceManager.GetString("FilterTimeRecord_OnlyShownLastMonth", resourceCulture);
            }
        }
        
        public static string FilterTimeRecord_SelectPeriod {
            get {
                return ResourceManager.GetString("FilterTimeRecord_SelectPeriod", resourceCulture);
            }
        }
        
        public static string FilterTimeRecord_StartDate {
            get {
                return ResourceManager.GetString("FilterTimeRecord_StartDate", resourceCulture);
            }
        }
        
        public static string FilterTimeRecord_Title {
            get {
                return ResourceManager.GetString("FilterTimeRecord_Title", resourceCulture);
            }
        }
        
        public static string FilterTimeRecord_YesPlease {
            get {
                return ResourceManager.GetString("FilterTimeRecord_YesPlease", resourceCulture);
            }
        }
        
        public static string FilterWorkdays_Employee {
            get {
                return ResourceManager.GetString("FilterWorkdays_Employee", resourceCulture);
            }
        }
        
        public static string FilterWorkdays_EndDate {
            get {
                return ResourceManager.GetString("FilterWorkdays_EndDate", resourceCulture);
            }
        }
        
        public static string FilterWorkdays_ErrorEmptyUser {
            get {
                return ResourceManager.GetString("FilterWorkdays_ErrorEmptyUser", resourceCulture);
            }
        }
        
        public static string FilterWorkdays_SelectPeriod {
            get {
                return ResourceManager.GetString("FilterWorkdays_SelectPeriod", resourceCulture);
            }
        }
        
        public static string FilterWorkdays_StartDate {
            get {
                return ResourceManager.GetString("FilterWorkdays_StartDate", resourceCulture);
            }
        }
        
        public static string FilterWorkdays_Title {
            get {
                return ResourceManager.GetString("FilterWorkdays_Title", resourceCulture);
            }
        }
        
        public static string FreeAccountPage_DeleteAccount {
            get {
                return ResourceManager.GetString("FreeAccountPage_DeleteAccount", resourceCulture);
            }
        }
        
        public static string FreeAccountPage_DiscoverPremium {
            get {
                return ResourceManager.GetString("FreeAccountPage_DiscoverPremium", resourceCulture);
            }
        }
        
        public static string FreeAccountPage_DiscoverPremiumButton {
            get {
                return ResourceManager.GetString("FreeAccountPage_DiscoverPremiumButton", resourceCulture);
            }
        }
        
        public static string FreeAccountPage_FreePlan {
            get {
                return ResourceManager.GetString("FreeAccountPage_FreePlan", resourceCulture);
            }
        }
        
        public static string FreeAccountPage_Title {
            get {
                return ResourceManager.GetString("FreeAccountPage_Title", resourceCulture);
            }
        }
        
        public static string FreeAccountPage_YourPlan {
            get {
                return ResourceManager.GetString("FreeAccountPage_YourPlan", resourceCulture);
            }
        }
        
        public static string FreeAccountPage_YourUsers {
            get {
                return ResourceManager.GetString("FreeAccountPage_YourUsers", resourceCulture);
            }
        }
        
        public static string From {
            get {
                return ResourceManager.GetString("From", resourceCulture);
            }
        }
        
        public static string Help_ContactUs {
            get {
                return ResourceManager.GetString("Help_ContactUs", resourceCulture);
            }
        }
        
        public static string Help_ContentChangePhoto {
            get {
                return ResourceManager.GetString("Help_ContentChangePhoto", resourceCulture);
            }
        }
        
        public static string Help_ContentChangeTimeZone {
            get {
                return ResourceManager.GetString("Help_ContentChangeTimeZone", resourceCulture);
            }
        }
        
        public static string Help_ContentDashboardGlobalStatus {
            get {
                return ResourceManager.GetString("Help_ContentDashboardGlobalStatus", resourceCulture);
            }
        }
        
        public static string Help_ContentDashboardLastStatus {
            get {
                return ResourceManager.GetString("Help_ContentDashboardLastStatus", resourceCulture);
            }
        }
        
        public static string Help_ContentDashboardWhatIs {
            get {
                return ResourceManager.GetString("Help_ContentDashboardWhatIs", resourceCulture);
            }
        }
        
        public static string Help_ContentEditEmployee {
            get {
                return ResourceManager.GetString("Help_ContentEditEmployee", resourceCulture);
            }
        }
        
        public static string Help_ContentEmployeeCircle {
            get {
                return ResourceManager.GetString("Help_ContentEmployeeCircle", resourceCulture);
            }
        }
        
        public static string Help_ContentEmployeeDataShownTimeLine {
            get {
                return ResourceManager.GetString("Help_ContentEmployeeDataShownTimeLine", resourceCulture);
            }
        }
        
        public static string Help_ContentEmployeeGrayPhoto {
            get {
                return ResourceManager.GetString("Help_ContentEmployeeGrayPhoto", resourceCulture);
            }
        }
        
        public static string Help_ContentEmployeeWhatIsTable {
            get {
                return ResourceManager.GetString("Help_ContentEmployeeWhatIsTable", resourceCulture);
            }
        }
        
        public static string Help_ContentEmployeeWhatIsTimeLine {
            get {
                return ResourceManager.GetString("Help_ContentEmployeeWhatIsTimeLine", resourceCulture);
            }
        }
        
        public static string Help_ContentErrorMaxNumberErrors {
            get {
                return ResourceManager.GetString("Help_ContentErrorMaxNumberErrors", resourceCulture);
            }
        }
        
        public static string Help_ContentHowDoesHeKnowsWhatToDo {
            get {
                return ResourceManager.GetString("Help_ContentHowDoesHeKnowsWhatToDo", resourceCulture);
            }
        }
        
        public static string Help_ContentHowDoesItWorks {
            get {
                return ResourceManager.GetString("Help_ContentHowDoesItWorks", resourceCulture);
            }
        }
        
        public static string Help_ContentHowDoIActivatePinMode {
            get {
                return ResourceManager.GetString("Help_ContentHowDoIActivatePinMode", resourceCulture);
            }
        }
        
        public static string Help_ContentHowItWorks {
            get {
                return ResourceManager.GetString("Help_ContentHowItWorks", resourceCulture);
            }
        }
        
        public static string Help_ContentNeedHelp {
            get {
                return ResourceManager.GetString("Help_ContentNeedHelp", resourceCulture);
            }
        }
        
        public static string Help_ContentOnlyApp {
            get {
                return ResourceManager.GetString("Help_ContentOnlyApp", resourceCulture);
            }
        }
        
        public static string Help_ContentRegisteringEmployees {
            get {
                return ResourceManager.GetString("Help_ContentRegisteringEmployees", resourceCulture);
            }
        }
        
        public static string Help_ContentSoftwareVersion {
            get {
                return ResourceManager.GetString("Help_ContentSoftwareVersion", resourceCulture);
            }
        }
        
        public static string Help_ContentWhatIsACoordinator {
            get {
                return ResourceManager.GetString("Help_ContentWhatIsACoordinator", resourceCulture);
            }
        }
        
        public static string Help_ContentWhatIsAnEmployee {
            get {
                return ResourceManager.GetString("Help_ContentWhatIsAnEmployee", resourceCulture);
            }
        }
        
        public static string Help_ContentWhatIsOnMenu {
            get {
                return ResourceManager.GetString("Help_ContentWhatIsOnMenu", resourceCulture);
            }
        }
        
        public static string Help_ContentWhatIsPinMode {
            get {
                return ResourceManager.GetString("Help_ContentWhatIsPinMode", resourceCulture);
            }
        }
        
        public static string Help_ContentWhatIsProfile {
            get {
                return ResourceManager.GetString("Help_ContentWhatIsProfile", resourceCulture);
            }
        }
        
        public static string Help_ContentWhatIsWorkTimeTracking {
            get {
                return ResourceManager.GetString("Help_ContentWhatIsWorkTimeTracking", resourceCulture);
            }
        }
        
        public static string Help_ContentWhereDoesEmployeesCheckIn {
            get {
                return ResourceManager.GetString("Help_ContentWhereDoesEmployeesCheckIn", resourceCulture);
            }
        }
        
        public static string Help_ContentWhereDoIAssignPin {
            get {
                return ResourceManager.GetString("Help_ContentWhereDoIAssignPin", resourceCulture);
            }
        }
        
        public static string Help_ContentWhereIsMenu {
            get {
                return ResourceManager.GetString("Help_ContentWhereIsMenu", resourceCulture);
            }
        }
        
        public static string Help_ContentWorkdayList {
            get {
                return ResourceManager.GetString("Help_ContentWorkdayList", resourceCulture);
            }
        }
        
        public static string Help_ContentWorkdayListEmpty {
            get {
                return ResourceManager.GetString("Help_ContentWorkdayListEmpty", resourceCulture);
            }
        }
        
        public static string Help_ContentWorkDayRegisterPauseType {
            get {
                return ResourceManager.GetString("Help_ContentWorkDayRegisterPauseType", resourceCulture);
            }
        }
        
        public static string Help_ContentWorkDayRegisterTimeRecord {
            get {
                return ResourceManager.GetString("Help_ContentWorkDayRegisterTimeRecord", resourceCulture);
            }
        }
        
        public static string Help_ContentWorkdaySearchTimeRecords {
            get {
                return ResourceManager.GetString("Help_ContentWorkdaySearchTimeRecords", resourceCulture);
            }
        }
        
        public static string Help_ContentWorkDayWhatIsTimeRecord {
            get {
                return ResourceManager.GetString("Help_ContentWorkDayWhatIsTimeRecord", resourceCulture);
            }
        }
        
        public static string Help_ContentWorkDayWhatIsWorkDay {
            get {
                return ResourceManager.GetString("Help_ContentWorkDayWhatIsWorkDay", resourceCulture);
            }
        }
        
        public static string Help_GlobalSectionDashboard {
            get {
                return ResourceManager.GetString("Help_GlobalSectionDashboard", resourceCulture);
            }
        }
        
        public static string Help_GlobalSectionEmployees {
            get {
                return ResourceManager.GetString("Help_GlobalSectionEmployees", resourceCulture);
            }
        }
        
        public static string Help_GlobalSectionIntroduction {
            get {
                return ResourceManager.GetString("Help_GlobalSectionIntroduction", resourceCulture);
            }
        }
        
        public static string Help_GlobalSectionMenu {
            get {
                return ResourceManager.GetString("Help_GlobalSectionMenu", resourceCulture);
            }
        }
        
        public static string Help_GlobalSectionPinMode {
            get {
                return ResourceManager.GetString("Help_GlobalSectionPinMode", resourceCulture);
            }
        }
        
        public static string Help_GlobalSectionProfile {
            get {
                return ResourceManager.GetString("Help_GlobalSectionProfile", resourceCulture);
            }
        }
        
        public static string Help_GlobalSectionSupportInformation {
            get {
                return ResourceManager.GetString("Help_GlobalSectionSupportInformation", resourceCulture);
            }
        }
        
        public static string Help_GlobalSectionWorkday {
            get {
                return ResourceManager.GetString("Help_GlobalSectionWorkday", resourceCulture);
            }
        }
        
        public static string Help_Title {
            get {
                return ResourceManager.GetString("Help_Title", resourceCulture);
            }
        }
        
        public static string Help_TitleChangePhoto {
            get {
                return ResourceManager.GetString("Help_TitleChangePhoto", resourceCulture);
            }
        }
        
        public static string Help_TitleChangeTimeZone {
            get {
                return ResourceManager.GetString("Help_TitleChangeTimeZone", resourceCulture);
            }
        }
        
        public static string Help_TitleDashboardGlobalStatus {
            get {
                return ResourceManager.GetString("Help_TitleDashboardGlobalStatus", resourceCulture);
            }
        }
        
        public static string Help_TitleDashboardLastStatus {
            get {
                return ResourceManager.GetString("Help_TitleDashboardLastStatus", resourceCulture);
            }
        }
        
        public static string Help_TitleDashboardWhatIs {
            get {
                return ResourceManager.GetString("Help_TitleDashboardWhatIs", resourceCulture);
            }
        }
        
        public static string Help_TitleEditEmployee {
            get {
                return ResourceManager.GetString("Help_TitleEditEmployee", resourceCulture);
            }
        }
        
        public static string Help_TitleEmployeeCircle {
            get {
                return ResourceManager.GetString("Help_TitleEmployeeCircle", resourceCulture);
            }
        }
        
        public static string Help_TitleEmployeeDataShownTimeLine {
            get {
                return ResourceManager.GetString("Help_TitleEmployeeDataShownTimeLine", resourceCulture);
            }
        }
        
        public static string Help_TitleEmployeeGrayPhoto {
            get {
                return ResourceManager.GetString("Help_TitleEmployeeGrayPhoto", resourceCulture);
            }
        }
        
        public static string Help_TitleEmployeeWhatIsTable {
            get {
                return ResourceManager.GetString("Help_TitleEmployeeWhatIsTable", resourceCulture);
            }
        }
        
        public static string Help_TitleEmployeeWhatIsTimeLine {
            get {
                return ResourceManager.GetString("Help_TitleEmployeeWhatIsTimeLine", resourceCulture);
            }
        }
        
        public static string Help_TitleErrorMaxNumberErrors {
            get {
                return ResourceManager.GetString("Help_TitleErrorMaxNumberErrors", resourceCulture);
            }
        }
        
        public static string Help_TitleHowDoesHeKnowsWhatToDo {
            get {
                return ResourceManager.GetString("Help_TitleHowDoesHeKnowsWhatToDo", resourceCulture);
            }
        }
        
        public static string Help_TitleHowDoesItWorks {
            get {
                return ResourceManager.GetString("Help_TitleHowDoesItWorks", resourceCulture);
            }
        }
        
        public static string Help_TitleHowDoIActivatePinMode {
            get {
                return ResourceManager.GetString("Help_TitleHowDoIActivatePinMode", resourceCulture);
            }
        }
        
        public static string Help_TitleHowItWorks {
            get {
                return ResourceManager.GetString("Help_TitleHowItWorks", resourceCulture);
            }
        }
        
        public static string Help_TitleNeedHelp {
            get {
                return ResourceManager.GetString("Help_TitleNeedHelp", resourceCulture);
            }
        }
        
        public static string Help_TitleOnlyApp {
            get {
                return ResourceManager.GetString("Help_TitleOnlyApp", resourceCulture);
            }
        }
        
        public static string Help_TitleRegisteringEmployees {
            get {
                return ResourceManager.GetString("Help_TitleRegisteringEmployees", resourceCulture);
            }
        }
        
        public static string Help_TitleSectionSoftwareVersion {
            get {
                return ResourceManager.GetString("Help_TitleSectionSoftwareVersion", resourceCulture);
            }
        }
        
        public static string Help_TitleWhatIsACoordinator {
            get {
                return ResourceManager.GetString("Help_TitleWhatIsACoordinator", resourceCulture);
            }
        }
        
        public static string Help_TitleWhatIsAnEmployee {
            get {
                return ResourceManager.GetString("Help_TitleWhatIsAnEmployee", resourceCulture);
            }
        }
        
        public static string Help_TitleWhatIsOnMenu {
            get {
                return ResourceManager.GetString("Help_TitleWhatIsOnMenu", resourceCulture);
            }
        }
        
        public static string Help_TitleWhatIsPinMode {
            get {
                return ResourceManager.GetString("Help_TitleWhatIsPinMode", resourceCulture);
            }
        }
        
        public static string Help_TitleWhatIsProfile {
            get {
                return ResourceManager.GetString("Help_TitleWhatIsProfile", resourceCulture);
            }
        }
        
        public static string Help_TitleWhatIsWorkTimeTracking {
            get {
                return ResourceManager.GetString("Help_TitleWhatIsWorkTimeTracking", resourceCulture);
            }
        }
        
        public static string Help_TitleWhereDoesEmployeesCheckIn {
            get {
                return ResourceManager.GetString("Help_TitleWhereDoesEmployeesCheckIn", resourceCulture);
            }
        }
        
        public static string Help_TitleWhereDoIAssignPin {
            get {
                return ResourceManager.GetString("Help_TitleWhereDoIAssignPin", resourceCulture);
            }
        }
        
        public static string Help_TitleWhereIsMenu {
            get {
                return ResourceManager.GetString("Help_TitleWhereIsMenu", resourceCulture);
            }
        }
        
        public static string Help_TitleWorkdayList {
            get {
                return ResourceManager.GetString("Help_TitleWorkdayList", resourceCulture);
            }
        }
        
        public static string Help_TitleWorkdayListEmpty {
            get {
                return ResourceManager.GetString("Help_TitleWorkdayListEmpty", resourceCulture);
            }
        }
        
        public static string Help_TitleWorkDayRegisterPauseType {
            get {
                return ResourceManager.GetString("Help_TitleWorkDayRegisterPauseType", resourceCulture);
            }
        }
        
        public static string Help_TitleWorkDayRegisterTimeRecord {
            get {
                return ResourceManager.GetString("Help_TitleWorkDayRegisterTimeRecord", resourceCulture);
            }
        }
        
        public static string Help_TitleWorkdaySearchTimeRecords {
            get {
                return ResourceManager.GetString("Help_TitleWorkdaySearchTimeRecords", resourceCulture);
            }
        }
        
        public static string Help_TitleWorkDayWhatIsTimeRecord {
            get {
                return ResourceManager.GetString("Help_TitleWorkDayWhatIsTimeRecord", resourceCulture);
            }
        }
        
        public static string Help_TitleWorkDayWhatIsWorkDay {
            get {
                return ResourceManager.GetString("Help_TitleWorkDayWhatIsWorkDay", resourceCulture);
            }
        }
        
        public static string HelpForNoInternetConnection {
            get {
                return ResourceManager.GetString("HelpForNoInternetConnection", resourceCulture);
            }
        }
        
        public static string HolidaysApprovalsListPage_AllTheStatus {
            get {
                return ResourceManager.GetString("HolidaysApprovalsListPage_AllTheStatus", resourceCulture);
            }
        }
        
        public static string HolidaysApprovalsListPage_NoHolidaysRequestTitle {
            get {
                return ResourceManager.GetString("HolidaysApprovalsListPage_NoHolidaysRequestTitle", resourceCulture);
            }
        }
        
        public static string HolidaysApprovalsListPage_RequestedBy {
            get {
                return ResourceManager.GetString("HolidaysApprovalsListPage_RequestedBy", resourceCulture);
            }
        }
        
        public static string HolidaysApprovalsListPage_RequestedDateText {
            get {
                return ResourceManager.GetString("HolidaysApprovalsListPage_RequestedDateText", resourceCulture);
            }
        }
        
        public static string HolidaysApprovalsListPage_RequestStatusText {
            get {
                return ResourceManager.GetString("HolidaysApprovalsListPage_RequestStatusText", resourceCulture);
            }
        }
        
        public static string HolidaysApprovalsListPage_Status {
            get {
                return ResourceManager.GetString("HolidaysApprovalsListPage_Status", resourceCulture);
            }
        }
        
        public static string HolidaysApprovalsListPage_Title {
            get {
                return ResourceManager.GetString("HolidaysApprovalsListPage_Title", resourceCulture);
            }
        }
        
        public static string HolidaysApprovalsListPage_Year {
            get {
                return ResourceManager.GetString("HolidaysApprovalsListPage_Year", resourceCulture);
            }
        }
        
        public static string HolidaysApprovalsPage_Approve {
            get {
                return ResourceManager.GetString("HolidaysApprovalsPage_Approve", resourceCulture);
            }
        }
        
        public static string HolidaysApprovalsPage_DaysLeftText {
            get {
                return ResourceManager.GetString("HolidaysApprovalsPage_DaysLeftText", resourceCulture);
            }
        }
        
        public static string HolidaysApprovalsPage_DaysLeftTextAfter {
            get {
                return ResourceManager.GetString("HolidaysApprovalsPage_DaysLeftTextAfter", resourceCulture);
            }
        }
        
        public static string HolidaysApprovalsPage_DaysLeftTextBefore {
            get {
                return ResourceManager.GetString("HolidaysApprovalsPage_DaysLeftTextBefore", resourceCulture);
            }
        }
        
        public static string HolidaysApprovalsPage_Deny {
            get {
                return ResourceManager.GetString("HolidaysApprovalsPage_Deny", resourceCulture);
            }
        }
        
        public static string HolidaysApprovalsPage_Description {
            get {
                return ResourceManager.GetString("HolidaysApprovalsPage_Description", resourceCulture);
            }
        }
        
        public static string HolidaysApprovalsPage_NoteToUser {
            get {
                return ResourceManager.GetString("HolidaysApprovalsPage_NoteToUser", resourceCulture);
            }
        }
        
        public static string HolidaysApprovalsPage_NoteToUserPlaceholder {
            get {
                return ResourceManager.GetString("HolidaysApprovalsPage_NoteToUserPlaceholder", resourceCulture);
            }
        }
        
        public static string HolidaysApprovalsPage_RequestedLapseText {
            get {
                return ResourceManager.GetString("HolidaysApprovalsPage_RequestedLapseText", resourceCulture);
            }
        }
        
        public static string HolidaysApprovalsPage_RequestedOnText {
            get {
                return ResourceManager.GetString("HolidaysApprovalsPage_RequestedOnText", resourceCulture);
            }
        }
    }
}
