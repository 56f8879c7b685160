namespace RalleLia.Resources {
    public partial class AppResources {
        
        /// <summary>
        ///   Looks up a localized string similar to Here you can add the projects you&apos;ve worked on this day.
        /// </summary>
        public static string WorkdayEditPage_ProjectsDescriptionANDROID {
            get {
                return ResourceManager.GetString("WorkdayEditPage_ProjectsDescriptionANDROID", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Here you can add the projects you&apos;ve worked on this day. Start time and end time should be within your working time.
        /// </summary>
        public static string WorkdayEditPage_ProjectsDescriptionIOS {
            get {
                return ResourceManager.GetString("WorkdayEditPage_ProjectsDescriptionIOS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Add projects.
        /// </summary>
        public static string WorkdayEditPage_ProjectsTitle {
            get {
                return ResourceManager.GetString("WorkdayEditPage_ProjectsTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Resume Later or at Day End.
        /// </summary>
        public static string WorkdayEditPage_ResumeLaterEndDate {
            get {
                return ResourceManager.GetString("WorkdayEditPage_ResumeLaterEndDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Resume Before Start Workday.
        /// </summary>
        public static string WorkdayEditPage_ResumePriorStartDate {
            get {
                return ResourceManager.GetString("WorkdayEditPage_ResumePriorStartDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to A new time record was generated. It will be checked by the managers of your organization.
        /// </summary>
        public static string WorkdayEditPage_SavedSuccesfullyEmployee {
            get {
                return ResourceManager.GetString("WorkdayEditPage_SavedSuccesfullyEmployee", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to A new time record was generated for a user in your organization.
        /// </summary>
        public static string WorkdayEditPage_SavedSuccesfullyManager {
            get {
                return ResourceManager.GetString("WorkdayEditPage_SavedSuccesfullyManager", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This time record is validated. Some data couldn&apos;t be updated..
        /// </summary>
        public static string WorkdayEditPage_TimeRecordsValidatedMessage {
            get {
                return ResourceManager.GetString("WorkdayEditPage_TimeRecordsValidatedMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Add Time Record.
        /// </summary>
        public static string WorkdayEditPage_TitleAdd {
            get {
                return ResourceManager.GetString("WorkdayEditPage_TitleAdd", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Edit Time Record.
        /// </summary>
        public static string WorkdayEditPage_TitleEdit {
            get {
                return ResourceManager.GetString("WorkdayEditPage_TitleEdit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Create a new time record for a user that is disabled is not allowed..
        /// </summary>
        public static string WorkdayEditPage_UserDisabled {
            get {
                return ResourceManager.GetString("WorkdayEditPage_UserDisabled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Workday End.
        /// </summary>
        public static string WorkdayEditPage_WorkdayEndTitle {
            get {
                return ResourceManager.GetString("WorkdayEditPage_WorkdayEndTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Not Ended..
        /// </summary>
        public static string WorkdayEditPage_WorkdayNotEnded {
            get {
                return ResourceManager.GetString("WorkdayEditPage_WorkdayNotEnded", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Workday Start.
        /// </summary>
        public static string WorkdayEditPage_WorkdayStartTitle {
            get {
                return ResourceManager.GetString("WorkdayEditPage_WorkdayStartTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Add Record.
        /// </summary>
        public static string WorkdayEditPausesPage_AddAction {
            get {
                return ResourceManager.GetString("WorkdayEditPausesPage_AddAction", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Edit Record.
        /// </summary>
        public static string WorkdayEditPausesPage_EditAction {
            get {
                return ResourceManager.GetString("WorkdayEditPausesPage_EditAction", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pause dates must be between Resume Later or at Day End and Resume Before Start Workday..
        /// </summary>
        public static string WorkdayEditPausesPage_ErrorDateInInterval {
            get {
                return ResourceManager.GetString("WorkdayEditPausesPage_ErrorDateInInterval", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pause dates must be between Start and End Day.
        /// </summary>
        public static string WorkdayEditPausesPage_ErrorDateOutWorkday {
            get {
                return ResourceManager.GetString("WorkdayEditPausesPage_ErrorDateOutWorkday", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pause Reason is required..
        /// </summary>
        public static string WorkdayEditPausesPage_ErrorPauseReason {
            get {
                return ResourceManager.GetString("WorkdayEditPausesPage_ErrorPauseReason", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Project&apos;s End Time could not be earlier than Project&apos;s Start Time.
        /// </summary>
        public static string WorkdayEditPausesPage_ErrorStartEndDate {
            get {
                return ResourceManager.GetString("WorkdayEditPausesPage_ErrorStartEndDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ATTENTION: The end date (resume) must be within your workday (between start and end of the workday).
        /// </summary>
        public static string WorkdayEditPausesPage_InfoValidate {
            get {
                return ResourceManager.GetString("WorkdayEditPausesPage_InfoValidate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Get GPS coordinates of your current position.
        /// </summary>
        public static string WorkdayEditPausesPage_MaintainLocationEnd {
            get {
                return ResourceManager.GetString("WorkdayEditPausesPage_MaintainLocationEnd", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Get GPS coordinates of your current position.
        /// </summary>
        public static string WorkdayEditPausesPage_MaintainLocationStart {
            get {
                return ResourceManager.GetString("WorkdayEditPausesPage_MaintainLocationStart", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Description.
        /// </summary>
        public static string WorkdayEditPausesPage_PauseDescription {
            get {
                return ResourceManager.GetString("WorkdayEditPausesPage_PauseDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Resume/End.
        /// </summary>
        public static string WorkdayEditPausesPage_PauseEndTitle {
            get {
                return ResourceManager.GetString("WorkdayEditPausesPage_PauseEndTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pauses could not between Work Project times..
        /// </summary>
        public static string WorkdayEditPausesPage_PauseInProjectInterval {
            get {
                return ResourceManager.GetString("WorkdayEditPausesPage_PauseInProjectInterval", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pause Reason.
        /// </summary>
        public static string WorkdayEditPausesPage_PauseReason {
            get {
                return ResourceManager.GetString("WorkdayEditPausesPage_PauseReason", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Start Pause.
        /// </summary>
        public static string WorkdayEditPausesPage_PauseStartTitle {
            get {
                return ResourceManager.GetString("WorkdayEditPausesPage_PauseStartTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Work projects could not between Pauses times.
        /// </summary>
        public static string WorkdayEditPausesPage_ProjectInPausesInterval {
            get {
                return ResourceManager.GetString("WorkdayEditPausesPage_ProjectInPausesInterval", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pauses.
        /// </summary>
        public static string WorkdayEditPausesPage_Title {
            get {
                return ResourceManager.GetString("WorkdayEditPausesPage_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Add Record.
        /// </summary>
        public static string WorkdayEditProjectsPage_AddAction {
            get {
                return ResourceManager.GetString("WorkdayEditProjectsPage_AddAction", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Customer.
        /// </summary>
        public static string WorkdayEditProjectsPage_Customer {
            get {
                return ResourceManager.GetString("WorkdayEditProjectsPage_Customer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Edit Record.
        /// </summary>
        public static string WorkdayEditProjectsPage_EditAction {
            get {
                return ResourceManager.GetString("WorkdayEditProjectsPage_EditAction", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Start/End dates of project must be inside existent time records..
        /// </summary>
        public static string WorkdayEditProjectsPage_ErrorDateInInterval {
            get {
                return ResourceManager.GetString("WorkdayEditProjectsPage_ErrorDateInInterval", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Project dates must be between Start and End Day.
        /// </summary>
        public static string WorkdayEditProjectsPage_ErrorDateOutWorkday {
            get {
                return ResourceManager.GetString("WorkdayEditProjectsPage_ErrorDateOutWorkday", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Customer is required.
        /// </summary>
        public static string WorkdayEditProjectsPage_ErrorNoCustomer {
            get {
                return ResourceManager.GetString("WorkdayEditProjectsPage_ErrorNoCustomer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Project is required.
        /// </summary>
        public static string WorkdayEditProjectsPage_ErrorNoProject {
            get {
                return ResourceManager.GetString("WorkdayEditProjectsPage_ErrorNoProject", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Project End Time could not be earlier than Project&apos;s Start Time.
        /// </summary>
        public static string WorkdayEditProjectsPage_ErrorStartEndDate {
            get {
                return ResourceManager.GetString("WorkdayEditProjectsPage_ErrorStartEndDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Explain what you have done..
        /// </summary>
        public static string WorkdayEditProjectsPage_OtherDescription {
            get {
                return ResourceManager.GetString("WorkdayEditProjectsPage_OtherDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Project.
        /// </summary>
        public static string WorkdayEditProjectsPage_Project {
            get {
                return ResourceManager.GetString("WorkdayEditProjectsPage_Project", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to End Project.
        /// </summary>
        public static string WorkdayEditProjectsPage_ProjectEndTitle {
            get {
                return ResourceManager.GetString("WorkdayEditProjectsPage_ProjectEndTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Start Project.
        /// </summary>
        public static string WorkdayEditProjectsPage_ProjectStartTitle {
            get {
                return ResourceManager.GetString("WorkdayEditProjectsPage_ProjectStartTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Task.
        /// </summary>
        public static string WorkdayEditProjectsPage_Task {
            get {
                return ResourceManager.GetString("WorkdayEditProjectsPage_Task", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Projects.
        /// </summary>
        public static string WorkdayEditProjectsPage_Title {
            get {
                return ResourceManager.GetString("WorkdayEditProjectsPage_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Date must be in range from the signup date and signout date..
        /// </summary>
        public static string WorkdayNotInWorkingException {
            get {
                return ResourceManager.GetString("WorkdayNotInWorkingException", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Workday must be started, please register a start day record..
        /// </summary>
        public static string WorkdayNotStartedException {
            get {
                return ResourceManager.GetString("WorkdayNotStartedException", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Start/end work day time record must be assigned to a project before.
        /// </summary>
        public static string WorkdayPauseOrResumeNotValidException {
            get {
                return ResourceManager.GetString("WorkdayPauseOrResumeNotValidException", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Modified.
        /// </summary>
        public static string WorkdayPendingRequestView_Modified {
            get {
                return ResourceManager.GetString("WorkdayPendingRequestView_Modified", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Original.
        /// </summary>
        public static string WorkdayPendingRequestView_Original {
            get {
                return ResourceManager.GetString("WorkdayPendingRequestView_Original", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Work day hours: .
        /// </summary>
        public static string WorkDayReport_Description {
            get {
                return ResourceManager.GetString("WorkDayReport_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Employee.
        /// </summary>
        public static string WorkDayReport_Employee {
            get {
                return ResourceManager.GetString("WorkDayReport_Employee", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to End.
        /// </summary>
        public static string WorkDayReport_EndDate {
            get {
                return ResourceManager.GetString("WorkDayReport_EndDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The selected person doesn&apos;t have any hours report.
        /// </summary>
        public static string WorkDayReport_ErrorEmptyUser {
            get {
                return ResourceManager.GetString("WorkDayReport_ErrorEmptyUser", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select period.
        /// </summary>
        public static string WorkDayReport_SelectPeriod {
            get {
                return ResourceManager.GetString("WorkDayReport_SelectPeriod", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Start.
        /// </summary>
        public static string WorkDayReport_StartDate {
            get {
                return ResourceManager.GetString("WorkDayReport_StartDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Work day hours.
        /// </summary>
        public static string WorkDayReport_Title {
            get {
                return ResourceManager.GetString("WorkDayReport_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Daily report.
        /// </summary>
        public static string WorkDayReport_Title2 {
            get {
                return ResourceManager.GetString("WorkDayReport_Title2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cannot remove a time record for a user that has assisted pending requests.
        /// </summary>
        public static string Workdays_CannotDeleteAsUserHasPendingAssistedTimeRecords {
            get {
                return ResourceManager.GetString("Workdays_CannotDeleteAsUserHasPendingAssistedTimeRecords", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cannot remove a time record for a user that is validated.
        /// </summary>
        public static string Workdays_CannotDeleteTimeRecordValidated {
            get {
                return ResourceManager.GetString("Workdays_CannotDeleteTimeRecordValidated", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Are you sure you want to remove the selected record?.
        /// </summary>
        public static string Workdays_ConfirmMessage {
            get {
                return ResourceManager.GetString("Workdays_ConfirmMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Remove.
        /// </summary>
        public static string Workdays_Delete {
            get {
                return ResourceManager.GetString("Workdays_Delete", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to There is no worked hours to show with the selected filter...
        /// </summary>
        public static string Workdays_NoDataForFilterSelected {
            get {
                return ResourceManager.GetString("Workdays_NoDataForFilterSelected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pending.
        /// </summary>
        public static string Workdays_PendingApproval {
            get {
                return ResourceManager.GetString("Workdays_PendingApproval", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Time Records Approvals.
        /// </summary>
        public static string Workdays_Title {
            get {
                return ResourceManager.GetString("Workdays_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No pending requests!.
        /// </summary>
        public static string WorkdaysPendingRequestListPage_NoPendingRequestTitle {
            get {
                return ResourceManager.GetString("WorkdaysPendingRequestListPage_NoPendingRequestTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Requested by {0}.
        /// </summary>
        public static string WorkdaysPendingRequestListPage_RequestedBy {
            get {
                return ResourceManager.GetString("WorkdaysPendingRequestListPage_RequestedBy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0} in: {1}.
        /// </summary>
        public static string WorkdaysPendingRequestListPage_RequestedDateText {
            get {
                return ResourceManager.GetString("WorkdaysPendingRequestListPage_RequestedDateText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pending.
        /// </summary>
        public static string WorkdaysPendingRequestListPage_RequestStatusText {
            get {
                return ResourceManager.GetString("WorkdaysPendingRequestListPage_RequestStatusText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pending Requests.
        /// </summary>
        public static string WorkdaysPendingRequestListPage_Title {
            get {
                return ResourceManager.GetString("WorkdaysPendingRequestListPage_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ACCEPT.
        /// </summary>
        public static string WorkdaysPendingRequestPage_BtnAccept {
            get {
                return ResourceManager.GetString("WorkdaysPendingRequestPage_BtnAccept", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to DENY.
        /// </summary>
        public static string WorkdaysPendingRequestPage_BtnDeny {
            get {
                return ResourceManager.GetString("WorkdaysPendingRequestPage_BtnDeny", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Schedule.
        /// </summary>
        public static string WorkdaysPendingRequestPage_MainInformationTitle {
            get {
                return ResourceManager.GetString("WorkdaysPendingRequestPage_MainInformationTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Where were you? I didn&apos;t see you in your working local. Plenty of work to do! Come back!!.
        /// </summary>
        public static string WorkdaysPendingRequestPage_NoteFromEmployee {
            get {
                return ResourceManager.GetString("WorkdaysPendingRequestPage_NoteFromEmployee", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pauses.
        /// </summary>
        public static string WorkdaysPendingRequestPage_PausesTitle {
            get {
                return ResourceManager.GetString("WorkdaysPendingRequestPage_PausesTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Projects.
        /// </summary>
        public static string WorkdaysPendingRequestPage_ProjectsTitle {
            get {
                return ResourceManager.GetString("WorkdaysPendingRequestPage_ProjectsTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Time record added!.
        /// </summary>
        public static string WorkdaysPendingRequestPage_RecordAdded {
            get {
                return ResourceManager.GetString("WorkdaysPendingRequestPage_RecordAdded", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Time record removed!.
        /// </summary>
        public static string WorkdaysPendingRequestPage_RecordDeleted {
            get {
                return ResourceManager.GetString("WorkdaysPendingRequestPage_RecordDeleted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Time Record Pending Request.
        /// </summary>
        public static string WorkdaysPendingRequestPage_Title {
            get {
                return ResourceManager.GetString("WorkdaysPendingRequestPage_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Validate record data. You should define a start and end day..
        /// </summary>
        public static string WorkdaysPendingRequestPage_ValidationError {
            get {
                return ResourceManager.GetString("WorkdaysPendingRequestPage_ValidationError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Actual End.
        /// </summary>
        public static string WorkdaysPendingRequestPage_WorkdayEndTitle {
            get {
                return ResourceManager.GetString("WorkdaysPendingRequestPage_WorkdayEndTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Actual Start.
        /// </summary>
        public static string WorkdaysPendingRequestPage_WorkdayStartTitle {
            get {
                return ResourceManager.GetString("WorkdaysPendingRequestPage_WorkdayStartTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to In any project.
        /// </summary>
        public static string WorkInAnyProjectByUser_Title {
            get {
                return ResourceManager.GetString("WorkInAnyProjectByUser_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Report of people who have been working for HH:MM hours or more in any project.
        /// </summary>
        public static string WorkInAnyProjectByUser_Title2 {
            get {
                return ResourceManager.GetString("WorkInAnyProjectByUser_Title2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Working.
        /// </summary>
        public static string Working {
            get {
                return ResourceManager.GetString("Working", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Extra time.
        /// </summary>
        public static string WorkingAndExtraHoursPerUserReport_Title {
            get {
                return ResourceManager.GetString("WorkingAndExtraHoursPerUserReport_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Report of the working time of the selected user and their extra hours between the dates.
        /// </summary>
        public static string WorkingAndExtraHoursPerUserReport_Title2 {
            get {
                return ResourceManager.GetString("WorkingAndExtraHoursPerUserReport_Title2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Extra time summary.
        /// </summary>
        public static string WorkingAndExtraHoursSummaryReport_Title {
            get {
                return ResourceManager.GetString("WorkingAndExtraHoursSummaryReport_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Report of the summary of working time and extra hours between the dates.
        /// </summary>
        public static string WorkingAndExtraHoursSummaryReport_Title2 {
            get {
                return ResourceManager.GetString("WorkingAndExtraHoursSummaryReport_Title2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Validate fields for Year, Month and Employee to obtain the month hours spent in a project..
        /// </summary>
        public static string WorkingMonthAndEmployeeByProject_Description {
            get {
                return ResourceManager.GetString("WorkingMonthAndEmployeeByProject_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Employee.
        /// </summary>
        public static string WorkingMonthAndEmployeeByProject_Employee {
            get {
                return ResourceManager.GetString("WorkingMonthAndEmployeeByProject_Employee", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to A project is required for this report.
        /// </summary>
        public static string WorkingMonthAndEmployeeByProject_ErrorEmptyProject {
            get {
                return ResourceManager.GetString("WorkingMonthAndEmployeeByProject_ErrorEmptyProject", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Month.
        /// </summary>
        public static string WorkingMonthAndEmployeeByProject_Month {
            get {
                return ResourceManager.GetString("WorkingMonthAndEmployeeByProject_Month", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Project.
        /// </summary>
        public static string WorkingMonthAndEmployeeByProject_Project {
            get {
                return ResourceManager.GetString("WorkingMonthAndEmployeeByProject_Project", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Month.
        /// </summary>
        public static string WorkingMonthAndEmployeeByProject_SelectPeriod {
            get {
                return ResourceManager.GetString("WorkingMonthAndEmployeeByProject_SelectPeriod", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hours for month.
        /// </summary>
        public static string WorkingMonthAndEmployeeByProject_Title {
            get {
                return ResourceManager.GetString("WorkingMonthAndEmployeeByProject_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Report of the work hours in the selected month and employee in a project.
        /// </summary>
        public static string WorkingMonthAndEmployeeByProject_Title2 {
            get {
                return ResourceManager.GetString("WorkingMonthAndEmployeeByProject_Title2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Year.
        /// </summary>
        public static string WorkingMonthAndEmployeeByProject_Year {
            get {
                return ResourceManager.GetString("WorkingMonthAndEmployeeByProject_Year", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0}.
        /// </summary>
        public static string WorkInProject_Customer {
            get {
                return ResourceManager.GetString("WorkInProject_Customer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to A project is required.
        /// </summary>
        public static string WorkInProject_ErrorEmptyProject {
            get {
                return ResourceManager.GetString("WorkInProject_ErrorEmptyProject", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0}.
        /// </summary>
        public static string WorkInProject_Project {
            get {
                return ResourceManager.GetString("WorkInProject_Project", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to In project.
        /// </summary>
        public static string WorkInProject_Title {
            get {
                return ResourceManager.GetString("WorkInProject_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Report of people who have been working for HH:MM hours or more in the selected project.
        /// </summary>
        public static string WorkInProject_Title2 {
            get {
                return ResourceManager.GetString("WorkInProject_Title2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Absence request denied, worker leave has requests.
        /// </summary>
        public static string WorkLeaveHasRequestsException {
            get {
                return ResourceManager.GetString("WorkLeaveHasRequestsException", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Absence request denied, worker leave is disabled.
        /// </summary>
        public static string WorkLeaveIsDisabledException {
            get {
                return ResourceManager.GetString("WorkLeaveIsDisabledException", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Absence request denied, worker leave is null.
        /// </summary>
        public static string WorkLeaveIsNULLException {
            get {
                return ResourceManager.GetString("WorkLeaveIsNULLException", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Absence type was deleted.
        /// </summary>
        public static string WorkLeaveNoteDeleted {
            get {
                return ResourceManager.GetString("WorkLeaveNoteDeleted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to File Upload.
        /// </summary>
        public static string WorkLeaveNoteFileUpload {
            get {
                return ResourceManager.GetString("WorkLeaveNoteFileUpload", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Task not Justified.
        /// </summary>
        public static string WorkLeaveNoteNotJustified {
            get {
                return ResourceManager.GetString("WorkLeaveNoteNotJustified", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Absence type was requested.
        /// </summary>
        public static string WorkLeaveNoteRequest {
            get {
                return ResourceManager.GetString("WorkLeaveNoteRequest", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Absence type request was approved.
        /// </summary>
        public static string WorkLeaveNoteRequestApproved {
            get {
                return ResourceManager.GetString("WorkLeaveNoteRequestApproved", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Absence type request was denied.
        /// </summary>
        public static string WorkLeaveNoteRequestDenied {
            get {
                return ResourceManager.GetString("WorkLeaveNoteRequestDenied", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Absence type was recovered.
        /// </summary>
        public static string WorkLeaveNoteUnDeleted {
            get {
                return ResourceManager.GetString("WorkLeaveNoteUnDeleted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Absence type was updated.
        /// </summary>
        public static string WorkLeaveNoteUpdated {
            get {
                return ResourceManager.GetString("WorkLeaveNoteUpdated", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Absence request denied, worker leave property is not editable.
        /// </summary>
        public static string WorkLeavePropertyNotEditableException {
            get {
                return ResourceManager.GetString("WorkLeavePropertyNotEditableException", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0} asked to {1} in {2} on {3}.
        /// </summary>
        public static string WorkLeaveRequest {
            get {
                return ResourceManager.GetString("WorkLeaveRequest", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Requests from Organization.
        /// </summary>
        public static string WorkLeaveRequestAll {
            get {
                return ResourceManager.GetString("WorkLeaveRequestAll", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Time Off Request Approved.
        /// </summary>
        public static string WorkLeaveRequestApproved {
            get {
                return ResourceManager.GetString("WorkLeaveRequestApproved", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Time Off Request Deleted.
        /// </summary>
        public static string WorkLeaveRequestDeleted {
            get {
                return ResourceManager.GetString("WorkLeaveRequestDeleted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Time Off Request Denied.
        /// </summary>
        public static string WorkLeaveRequestDenied {
            get {
                return ResourceManager.GetString("WorkLeaveRequestDenied", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Absence request denied, worker leave is null.
        /// </summary>
        public static string WorkLeaveRequestIsNullException {
            get {
                return ResourceManager.GetString("WorkLeaveRequestIsNullException", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Justificant uploaded!.
        /// </summary>
        public static string WorkLeaveRequestListPage_JustificationSubmittedText {
            get {
                return ResourceManager.GetString("WorkLeaveRequestListPage_JustificationSubmittedText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Absence request denied, worker request overlaps other requests.
        /// </summary>
        public static string WorkLeaveRequestOverlapsOthersException {
            get {
                return ResourceManager.GetString("WorkLeaveRequestOverlapsOthersException", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0} asked to be absent in {1} on {2}.
        /// </summary>
        public static string WorkLeaveRequestStatus_Request {
            get {
                return ResourceManager.GetString("WorkLeaveRequestStatus_Request", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0} approved the absence request asked in {1} on {2}.
        /// </summary>
        public static string WorkLeaveRequestStatus_RequestApproved {
            get {
                return ResourceManager.GetString("WorkLeaveRequestStatus_RequestApproved", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0} removed the absence request asked in {1} on {2}.
        /// </summary>
        public static string WorkLeaveRequestStatus_RequestDelete {
            get {
                return ResourceManager.GetString("WorkLeaveRequestStatus_RequestDelete", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0} denied the absence request asked in {1} on {2}.
        /// </summary>
        public static string WorkLeaveRequestStatus_RequestDenied {
            get {
                return ResourceManager.GetString("WorkLeaveRequestStatus_RequestDenied", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Or.
        /// </summary>
        public static string WorkLeavesEditPage_CanBeApprovedByOneApprover {
            get {
                return ResourceManager.GetString("WorkLeavesEditPage_CanBeApprovedByOneApprover", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Working Day Duration (days).
        /// </summary>
        public static string WorkLeavesEditPage_DaysError {
            get {
                return ResourceManager.GetString("WorkLeavesEditPage_DaysError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Working Day Duration (Enter 8 hours for 1 day)..
        /// </summary>
        public static string WorkLeavesEditPage_DaysHoursError {
            get {
                return ResourceManager.GetString("WorkLeavesEditPage_DaysHoursError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to It doesn&apos;t matter what it is about..
        /// </summary>
        public static string WorkLeavesEditPage_Description {
            get {
                return ResourceManager.GetString("WorkLeavesEditPage_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Do they need to justify their absences?.
        /// </summary>
        public static string WorkLeavesEditPage_EmployeeCanEdit {
            get {
                return ResourceManager.GetString("WorkLeavesEditPage_EmployeeCanEdit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Working Day Duration (Hours).
        /// </summary>
        public static string WorkLeavesEditPage_HoursError {
            get {
                return ResourceManager.GetString("WorkLeavesEditPage_HoursError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Paid by the company.
        /// </summary>
        public static string WorkLeavesEditPage_IsPaid {
            get {
                return ResourceManager.GetString("WorkLeavesEditPage_IsPaid", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Working Day Duration (Minutes).
        /// </summary>
        public static string WorkLeavesEditPage_MinutesError {
            get {
                return ResourceManager.GetString("WorkLeavesEditPage_MinutesError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Name.
        /// </summary>
        public static string WorkLeavesEditPage_Name {
            get {
                return ResourceManager.GetString("WorkLeavesEditPage_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Name Required.
        /// </summary>
        public static string WorkLeavesEditPage_NameError {
            get {
                return ResourceManager.GetString("WorkLeavesEditPage_NameError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Who can manage this absence type.
        /// </summary>
        public static string WorkLeavesEditPage_SelectEmployees {
            get {
                return ResourceManager.GetString("WorkLeavesEditPage_SelectEmployees", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Who can manage this absence type.
        /// </summary>
        public static string WorkLeavesEditPage_SelectEmployeesTitle {
            get {
                return ResourceManager.GetString("WorkLeavesEditPage_SelectEmployeesTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Time Unit.
        /// </summary>
        public static string WorkLeavesEditPage_TimeUnit {
            get {
                return ResourceManager.GetString("WorkLeavesEditPage_TimeUnit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Absence type.
        /// </summary>
        public static string WorkLeavesEditPage_Title {
            get {
                return ResourceManager.GetString("WorkLeavesEditPage_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select at least one user with permissions to manage this absence type..
        /// </summary>
        public static string WorkLeavesEditPage_UsersError {
            get {
                return ResourceManager.GetString("WorkLeavesEditPage_UsersError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Users that can admin absence type.
        /// </summary>
        public static string WorkLeavesEditPage_UsersExplanation {
            get {
                return ResourceManager.GetString("WorkLeavesEditPage_UsersExplanation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Absence types.
        /// </summary>
        public static string WorkLeavesList_Description {
            get {
                return ResourceManager.GetString("WorkLeavesList_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Absence type is required.
        /// </summary>
        public static string WorkLeavesList_Description2 {
            get {
                return ResourceManager.GetString("WorkLeavesList_Description2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This configuration is to set wich users can manage at least one type of absence.
        /// </summary>
        public static string WorkLeavesList_Subtitle {
            get {
                return ResourceManager.GetString("WorkLeavesList_Subtitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Absence Types Management.
        /// </summary>
        public static string WorkLeavesList_Title {
            get {
                return ResourceManager.GetString("WorkLeavesList_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to {0}.
        /// </summary>
        public static string WorkLeavesListPage_CreationDateText {
            get {
                return ResourceManager.GetString("WorkLeavesListPage_CreationDateText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to By default get: {0:dd/MM/yyyy} between {0:HH:mm} and {1:HH:mm}.
        /// </summary>
        public static string WorkLeavesListPage_DefaultTimeText {
            get {
                return ResourceManager.GetString("WorkLeavesListPage_DefaultTimeText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to DELETE.
        /// </summary>
        public static string WorkLeavesListPage_DeleteConfirmation {
            get {
                return ResourceManager.GetString("WorkLeavesListPage_DeleteConfirmation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Delete.
        /// </summary>
        public static string WorkLeavesListPage_DeleteConfirmationTitle {
            get {
                return ResourceManager.GetString("WorkLeavesListPage_DeleteConfirmationTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Disable.
        /// </summary>
        public static string WorkLeavesListPage_Disable {
            get {
                return ResourceManager.GetString("WorkLeavesListPage_Disable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to DISABLE.
        /// </summary>
        public static string WorkLeavesListPage_DisabledConfirmation {
            get {
                return ResourceManager.GetString("WorkLeavesListPage_DisabledConfirmation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Disable.
        /// </summary>
        public static string WorkLeavesListPage_DisabledConfirmationTitle {
            get {
                return ResourceManager.GetString("WorkLeavesListPage_DisabledConfirmationTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enable.
        /// </summary>
        public static string WorkLeavesListPage_Enable {
            get {
                return ResourceManager.GetString("WorkLeavesListPage_Enable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Is enabled?.
        /// </summary>
        public static string WorkLeavesListPage_IsEnable {
            get {
                return ResourceManager.GetString("WorkLeavesListPage_IsEnable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pay by the Company.
        /// </summary>
        public static string WorkLeavesListPage_IsPaid {
            get {
                return ResourceManager.GetString("WorkLeavesListPage_IsPaid", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Permission to request in hours or minutes.
        /// </summary>
        public static string WorkLeavesListPage_IsTimeEditable {
            get {
                return ResourceManager.GetString("WorkLeavesListPage_IsTimeEditable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Absence type name * .
        /// </summary>
        public static string WorkLeavesListPage_NameText {
            get {
                return ResourceManager.GetString("WorkLeavesListPage_NameText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to There is no absence types.
        /// </summary>
        public static string WorkLeavesListPage_NoWorkLeaves {
            get {
                return ResourceManager.GetString("WorkLeavesListPage_NoWorkLeaves", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to hours or minutes according by the time unit duration.
        /// </summary>
        public static string WorkLeavesListPage_TimeUnitText {
            get {
                return ResourceManager.GetString("WorkLeavesListPage_TimeUnitText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Requested by.
        /// </summary>
        public static string WorkLeavesRequestEditPage_ByTheUser {
            get {
                return ResourceManager.GetString("WorkLeavesRequestEditPage_ByTheUser", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Duration.
        /// </summary>
        public static string WorkLeavesRequestEditPage_Duration {
            get {
                return ResourceManager.GetString("WorkLeavesRequestEditPage_Duration", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to End must be after initial date..
        /// </summary>
        public static string WorkLeavesRequestEditPage_ErrorDates {
            get {
                return ResourceManager.GetString("WorkLeavesRequestEditPage_ErrorDates", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Not Paid.
        /// </summary>
        public static string WorkLeavesRequestEditPage_IsNotPaidDescription {
            get {
                return ResourceManager.GetString("WorkLeavesRequestEditPage_IsNotPaidDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Paid.
        /// </summary>
        public static string WorkLeavesRequestEditPage_IsPaidDescription {
            get {
                return ResourceManager.GetString("WorkLeavesRequestEditPage_IsPaidDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to DAYS.
        /// </summary>
        public static string WorkLeavesRequestEditPage_IsPerDaysDescription {
            get {
                return ResourceManager.GetString("WorkLeavesRequestEditPage_IsPerDaysDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to MINUTES.
        /// </summary>
        public static string WorkLeavesRequestEditPage_IsPerHoursDescription {
            get {
                return ResourceManager.GetString("WorkLeavesRequestEditPage_IsPerHoursDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Modified.
        /// </summary>
        public static string WorkLeavesRequestEditPage_Modified {
            get {
                return ResourceManager.GetString("WorkLeavesRequestEditPage_Modified", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Absence type.
        /// </summary>
        public static string WorkLeavesRequestEditPage_Name {
            get {
                return ResourceManager.GetString("WorkLeavesRequestEditPage_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Absence type is required.
        /// </summary>
        public static string WorkLeavesRequestEditPage_NameRequired {
            get {
                return ResourceManager.GetString("WorkLeavesRequestEditPage_NameRequired", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Notes.
        /// </summary>
        public static string WorkLeavesRequestEditPage_Notes {
            get {
                return ResourceManager.GetString("WorkLeavesRequestEditPage_Notes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Notes to Approvers.
        /// </summary>
        public static string WorkLeavesRequestEditPage_NotesToApprovers {
            get {
                return ResourceManager.GetString("WorkLeavesRequestEditPage_NotesToApprovers", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please ask your administrator to add (Absence Types Managers) to manage absence types for the company..
        /// </summary>
        public static string WorkLeavesRequestEditPage_NoWorkleaveTypesDescription {
            get {
                return ResourceManager.GetString("WorkLeavesRequestEditPage_NoWorkleaveTypesDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Absence types not defined..
        /// </summary>
        public static string WorkLEavesRequestEditPage_NoWorkleaveTypesTitle {
            get {
                return ResourceManager.GetString("WorkLEavesRequestEditPage_NoWorkleaveTypesTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Status.
        /// </summary>
        public static string WorkLeavesRequestEditPage_StatusText {
            get {
                return ResourceManager.GetString("WorkLeavesRequestEditPage_StatusText", resourceCulture);
            }
        }
    }
}
