namespace RalleLia.Resources {
    using System;
    
    
    /// <summary>
    ///   Une classe de ressource fortement typée destinée, entre autres, à la consultation des chaînes localisées.
    /// </summary>
    // Cette classe a été générée automatiquement par la classe StronglyTypedResourceBuilder
    // à l'aide d'un outil, tel que ResGen ou Visual Studio.
    // Pour ajouter ou supprimer un membre, modifiez votre fichier .ResX, puis réexécutez ResGen
    // avec l'option /str ou régénérez votre projet VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Build.Tasks.StronglyTypedResourceBuilder", "15.1.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public partial class AppResources_fr {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal AppResources_fr() {
        }
        
        /// <summary>
        ///   Retourne l'instance de ResourceManager mise en cache utilisée par cette classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("RalleLia.Resources.AppResources.fr", typeof(AppResources_fr).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Remplace la propriété CurrentUICulture du thread actuel pour toutes
        ///   les recherches de ressources à l'aide de cette classe de ressource fortement typée.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Add new pause.
        /// </summary>
        public static string AddWorkday_AddNewPauseText {
            get {
                return ResourceManager.GetString("AddWorkday_AddNewPauseText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Workday cannot be added as the user has pending assisted time records.
        /// </summary>
        public static string AddWorkday_CannotWorkdayAddAsUserHasPendingAssistedTimeRecords {
            get {
                return ResourceManager.GetString("AddWorkday_CannotWorkdayAddAsUserHasPendingAssistedTimeRecords", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Employee.
        /// </summary>
        public static string AddWorkday_Employee {
            get {
                return ResourceManager.GetString("AddWorkday_Employee", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à End workday.
        /// </summary>
        public static string AddWorkday_EndWorkday {
            get {
                return ResourceManager.GetString("AddWorkday_EndWorkday", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Error adding workday.
        /// </summary>
        public static string AddWorkday_ErrorAdding {
            get {
                return ResourceManager.GetString("AddWorkday_ErrorAdding", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à End date is later than the following work day.
        /// </summary>
        public static string AddWorkday_ErrorPauseLaterEndDateException {
            get {
                return ResourceManager.GetString("AddWorkday_ErrorPauseLaterEndDateException", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Start date is before the prior work day or in a pause..
        /// </summary>
        public static string AddWorkday_ErrorPausePriorStartDateException {
            get {
                return ResourceManager.GetString("AddWorkday_ErrorPausePriorStartDateException", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à End date is later than the following work day.
        /// </summary>
        public static string AddWorkday_ErrorResumeLaterEndDateException {
            get {
                return ResourceManager.GetString("AddWorkday_ErrorResumeLaterEndDateException", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à End date is earlier than the prior pause..
        /// </summary>
        public static string AddWorkday_ErrorResumePriorPauseException {
            get {
                return ResourceManager.GetString("AddWorkday_ErrorResumePriorPauseException", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Error: wrong dates.
        /// </summary>
        public static string AddWorkday_ErrorWrongDates {
            get {
                return ResourceManager.GetString("AddWorkday_ErrorWrongDates", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Pauses.
        /// </summary>
        public static string AddWorkday_Pauses {
            get {
                return ResourceManager.GetString("AddWorkday_Pauses", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à There are work days edited or added by the employee pending to approve..
        /// </summary>
        public static string AddWorkday_PendingApproval {
            get {
                return ResourceManager.GetString("AddWorkday_PendingApproval", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Saving workday....
        /// </summary>
        public static string AddWorkday_SavingWorkday {
            get {
                return ResourceManager.GetString("AddWorkday_SavingWorkday", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Start date.
        /// </summary>
        public static string AddWorkday_StartDate {
            get {
                return ResourceManager.GetString("AddWorkday_StartDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Manage the employee&apos;s daily log as follows.
        /// </summary>
        public static string AddWorkday_SubtitleTitle {
            get {
                return ResourceManager.GetString("AddWorkday_SubtitleTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à End date.
        /// </summary>
        public static string AddWorkdayAddPausePage_EndDate {
            get {
                return ResourceManager.GetString("AddWorkdayAddPausePage_EndDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Select pause reason.
        /// </summary>
        public static string AddWorkdayAddPausePage_PauseReason {
            get {
                return ResourceManager.GetString("AddWorkdayAddPausePage_PauseReason", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Start date.
        /// </summary>
        public static string AddWorkdayAddPausePage_StartDate {
            get {
                return ResourceManager.GetString("AddWorkdayAddPausePage_StartDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Manage the breaks of the day.
        /// </summary>
        public static string AddWorkdayAddPausePage_SubTitle {
            get {
                return ResourceManager.GetString("AddWorkdayAddPausePage_SubTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Adding break.
        /// </summary>
        public static string AddWorkdayAddPausePage_Title {
            get {
                return ResourceManager.GetString("AddWorkdayAddPausePage_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Adding manual workday.
        /// </summary>
        public static string AddWorkdayPage_Title {
            get {
                return ResourceManager.GetString("AddWorkdayPage_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Buy licenses.
        /// </summary>
        public static string Alert_BuyMoreLicences {
            get {
                return ResourceManager.GetString("Alert_BuyMoreLicences", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Cancel.
        /// </summary>
        public static string Alert_Cancel {
            get {
                return ResourceManager.GetString("Alert_Cancel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à The employee is deactivated.
        /// </summary>
        public static string Alert_EmployeeDisabled {
            get {
                return ResourceManager.GetString("Alert_EmployeeDisabled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à In order to carry out time control tasks, it must be an active employee..
        /// </summary>
        public static string Alert_EmployeeDisabledExplanation {
            get {
                return ResourceManager.GetString("Alert_EmployeeDisabledExplanation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à In order to carry out time control tasks, it must be an active employee. The Premium plan includes a certain number of available employees. To have more available licenses, you must contact your provider..
        /// </summary>
        public static string Alert_EmployeeDisabledNotSelectable {
            get {
                return ResourceManager.GetString("Alert_EmployeeDisabledNotSelectable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Info.
        /// </summary>
        public static string Alert_Informative {
            get {
                return ResourceManager.GetString("Alert_Informative", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Ok.
        /// </summary>
        public static string Alert_Ok {
            get {
                return ResourceManager.GetString("Alert_Ok", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Warning.
        /// </summary>
        public static string Alert_Warning {
            get {
                return ResourceManager.GetString("Alert_Warning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à All.
        /// </summary>
        public static string All {
            get {
                return ResourceManager.GetString("All", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à You need to log in before you can use this feature..
        /// </summary>
        public static string App_LoginBefore {
            get {
                return ResourceManager.GetString("App_LoginBefore", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à No pending assisted clocks.
        /// </summary>
        public static string App_NoAssistedPending {
            get {
                return ResourceManager.GetString("App_NoAssistedPending", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à You are not a manager yet..
        /// </summary>
        public static string App_NotManagerToPremium {
            get {
                return ResourceManager.GetString("App_NotManagerToPremium", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Only allowed for premium plans..
        /// </summary>
        public static string App_OnlyPlanPremium {
            get {
                return ResourceManager.GetString("App_OnlyPlanPremium", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à You are not an authorized supervisor, therefore the this action cannot be done..
        /// </summary>
        public static string App_UserIsNotApprover {
            get {
                return ResourceManager.GetString("App_UserIsNotApprover", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Chronos.
        /// </summary>
        public static string appname {
            get {
                return ResourceManager.GetString("appname", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à A working day shift is equivalent to 24 hours of uninterrupted work which may be carried out by 24 hours with two staff on call on issues which are essential for the safety and order of operations. This activity must be subject to a specific calendar. In the annual employee schedule a calendar is assigned to each day and another working day shift is assigned to the calendar (Working day shift works in schedule - calendar - annual schedule).
        /// </summary>
        public static string AssignSchedules_Description {
            get {
                return ResourceManager.GetString("AssignSchedules_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Work day shifts.
        /// </summary>
        public static string AssignSchedules_Title {
            get {
                return ResourceManager.GetString("AssignSchedules_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Selected prior clock is &quot;START&quot;.
        /// </summary>
        public static string assistedPriorTimeRecordIsResumeWorkDay {
            get {
                return ResourceManager.GetString("assistedPriorTimeRecordIsResumeWorkDay", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à The date and time are earlier than the prior work day..
        /// </summary>
        public static string AssistedTimeRecordConfirmationPage_AssistedDateBeforePriorWorkdayException {
            get {
                return ResourceManager.GetString("AssistedTimeRecordConfirmationPage_AssistedDateBeforePriorWorkdayException", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à There are one or more prior clocks than this day..
        /// </summary>
        public static string AssistedTimeRecordConfirmationPage_AssistedDatePriorCurrentWorkDayTimerecords {
            get {
                return ResourceManager.GetString("AssistedTimeRecordConfirmationPage_AssistedDatePriorCurrentWorkDayTimerecords", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à End date is earlier than prior workday..
        /// </summary>
        public static string AssistedTimeRecordConfirmationPage_AssistedPriorTimeRecordIsEndWorkDay {
            get {
                return ResourceManager.GetString("AssistedTimeRecordConfirmationPage_AssistedPriorTimeRecordIsEndWorkDay", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Selected prior clock is not &quot;End&quot;..
        /// </summary>
        public static string AssistedTimeRecordConfirmationPage_AssistedPriorTimeRecordIsNotEndWorkDay {
            get {
                return ResourceManager.GetString("AssistedTimeRecordConfirmationPage_AssistedPriorTimeRecordIsNotEndWorkDay", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Selected prior clock is &quot;Pause&quot;..
        /// </summary>
        public static string AssistedTimeRecordConfirmationPage_AssistedPriorTimeRecordIsPauseWorkDay {
            get {
                return ResourceManager.GetString("AssistedTimeRecordConfirmationPage_AssistedPriorTimeRecordIsPauseWorkDay", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Selected prior clock is &quot;START&quot;.
        /// </summary>
        public static string AssistedTimeRecordConfirmationPage_AssistedPriorTimeRecordIsResumeWorkDay {
            get {
                return ResourceManager.GetString("AssistedTimeRecordConfirmationPage_AssistedPriorTimeRecordIsResumeWorkDay", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Change date.
        /// </summary>
        public static string AssistedTimeRecordConfirmationPage_ChangeDate {
            get {
                return ResourceManager.GetString("AssistedTimeRecordConfirmationPage_ChangeDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à A previous working day was assisted and not finished, please confirm whether you wish to:.
        /// </summary>
        public static string AssistedTimeRecordConfirmationPage_Description {
            get {
                return ResourceManager.GetString("AssistedTimeRecordConfirmationPage_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Assisted time record must be prior to the current date..
        /// </summary>
        public static string AssistedTimeRecordConfirmationPage_FutureDateException {
            get {
                return ResourceManager.GetString("AssistedTimeRecordConfirmationPage_FutureDateException", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à You must log an &quot;Start&quot;..
        /// </summary>
        public static string AssistedTimeRecordConfirmationPage_GeneralException {
            get {
                return ResourceManager.GetString("AssistedTimeRecordConfirmationPage_GeneralException", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à You must log an &quot;End break&quot;..
        /// </summary>
        public static string AssistedTimeRecordConfirmationPage_NotPaused {
            get {
                return ResourceManager.GetString("AssistedTimeRecordConfirmationPage_NotPaused", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à You must log an &quot;End&quot;..
        /// </summary>
        public static string AssistedTimeRecordConfirmationPage_NotWorkToday {
            get {
                return ResourceManager.GetString("AssistedTimeRecordConfirmationPage_NotWorkToday", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Now.
        /// </summary>
        public static string AssistedTimeRecordConfirmationPage_Now {
            get {
                return ResourceManager.GetString("AssistedTimeRecordConfirmationPage_Now", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Record the current day new clock..
        /// </summary>
        public static string AssistedTimeRecordConfirmationPage_Ok {
            get {
                return ResourceManager.GetString("AssistedTimeRecordConfirmationPage_Ok", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Return.
        /// </summary>
        public static string AssistedTimeRecordConfirmationPage_Return {
            get {
                return ResourceManager.GetString("AssistedTimeRecordConfirmationPage_Return", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Clock.
        /// </summary>
        public static string AssistedTimeRecordConfirmationPage_TimeRecordDescription {
            get {
                return ResourceManager.GetString("AssistedTimeRecordConfirmationPage_TimeRecordDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Selected clock.
        /// </summary>
        public static string AssistedTimeRecordConfirmationPage_TimeRecordInfo {
            get {
                return ResourceManager.GetString("AssistedTimeRecordConfirmationPage_TimeRecordInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à at {0}.
        /// </summary>
        public static string At_address {
            get {
                return ResourceManager.GetString("At_address", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à The calendar schedule establishes the availability by date. In it you must define the calendar for each day of the year in each workplace, which must match with one of those defined in each template..
        /// </summary>
        public static string CalendarScheduleTemplate_Description {
            get {
                return ResourceManager.GetString("CalendarScheduleTemplate_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à It is created automatically with the current year. You can create a new calendar by deleting this one and pressing the  button..
        /// </summary>
        public static string CalendarScheduleTemplate_Description2 {
            get {
                return ResourceManager.GetString("CalendarScheduleTemplate_Description2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Years.
        /// </summary>
        public static string CalendarScheduleTemplate_Return {
            get {
                return ResourceManager.GetString("CalendarScheduleTemplate_Return", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Annual calendar.
        /// </summary>
        public static string CalendarScheduleTemplate_Subtitle {
            get {
                return ResourceManager.GetString("CalendarScheduleTemplate_Subtitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Please allow this app to access the camera..
        /// </summary>
        public static string CameraCapture_ErrorDescription {
            get {
                return ResourceManager.GetString("CameraCapture_ErrorDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Camera access is necessary.
        /// </summary>
        public static string CameraCapture_ErrorTitle {
            get {
                return ResourceManager.GetString("CameraCapture_ErrorTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Cancel.
        /// </summary>
        public static string Cancel {
            get {
                return ResourceManager.GetString("Cancel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Change.
        /// </summary>
        public static string ChangeEmail_ChangeButton {
            get {
                return ResourceManager.GetString("ChangeEmail_ChangeButton", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Success!.
        /// </summary>
        public static string ChangeEmail_ChangedSuccesfully {
            get {
                return ResourceManager.GetString("ChangeEmail_ChangedSuccesfully", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Changing.
        /// </summary>
        public static string ChangeEmail_ChangingEmail {
            get {
                return ResourceManager.GetString("ChangeEmail_ChangingEmail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Code.
        /// </summary>
        public static string ChangeEmail_Code {
            get {
                return ResourceManager.GetString("ChangeEmail_Code", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à The email address field refers to the email with which the account is accessed, therefore the new email address must be confirmed with a code they are going to receive..
        /// </summary>
        public static string ChangeEmail_Description {
            get {
                return ResourceManager.GetString("ChangeEmail_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à The code should be automatic, but you can try to check your junk mail if you can&apos;t find it..
        /// </summary>
        public static string ChangeEmail_Description2 {
            get {
                return ResourceManager.GetString("ChangeEmail_Description2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Email.
        /// </summary>
        public static string ChangeEmail_Email {
            get {
                return ResourceManager.GetString("ChangeEmail_Email", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Email address already registered. Try again..
        /// </summary>
        public static string ChangeEmail_EmailAlreadyRegistered {
            get {
                return ResourceManager.GetString("ChangeEmail_EmailAlreadyRegistered", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à There has been a problem with the server and the email cannot be changed for the moment, please try again later..
        /// </summary>
        public static string ChangeEmail_ErrorChanging {
            get {
                return ResourceManager.GetString("ChangeEmail_ErrorChanging", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Code confirmation is too short, once you get the code from your email, please, write it carefully with all digits..
        /// </summary>
        public static string ChangeEmail_ErrorShortCode {
            get {
                return ResourceManager.GetString("ChangeEmail_ErrorShortCode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Email is incorrect. Please try again..
        /// </summary>
        public static string ChangeEmail_ErrorWrongEmail {
            get {
                return ResourceManager.GetString("ChangeEmail_ErrorWrongEmail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Send code.
        /// </summary>
        public static string ChangeEmail_SendCode {
            get {
                return ResourceManager.GetString("ChangeEmail_SendCode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à 1. Type your new email.
        /// </summary>
        public static string ChangeEmail_Step1 {
            get {
                return ResourceManager.GetString("ChangeEmail_Step1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à 2. Wait for the code sent to your email.
        /// </summary>
        public static string ChangeEmail_Step2 {
            get {
                return ResourceManager.GetString("ChangeEmail_Step2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Change email address.
        /// </summary>
        public static string ChangeEmail_Title {
            get {
                return ResourceManager.GetString("ChangeEmail_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Continue..
        /// </summary>
        public static string ChangeLicenceInfoPage_Continue {
            get {
                return ResourceManager.GetString("ChangeLicenceInfoPage_Continue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Free.
        /// </summary>
        public static string ChangeLicenceInfoPage_Free {
            get {
                return ResourceManager.GetString("ChangeLicenceInfoPage_Free", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Premium.
        /// </summary>
        public static string ChangeLicenceInfoPage_Premium {
            get {
                return ResourceManager.GetString("ChangeLicenceInfoPage_Premium", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à You have hired more licenses than you have available..
        /// </summary>
        public static string ChangeLicenceInfoPage_Subtitle1 {
            get {
                return ResourceManager.GetString("ChangeLicenceInfoPage_Subtitle1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Manage your current licences..
        /// </summary>
        public static string ChangeLicenceInfoPage_Subtitle2 {
            get {
                return ResourceManager.GetString("ChangeLicenceInfoPage_Subtitle2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Date.
        /// </summary>
        public static string ChronosDateTimePicker_Date {
            get {
                return ResourceManager.GetString("ChronosDateTimePicker_Date", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Time.
        /// </summary>
        public static string ChronosDateTimePicker_Time {
            get {
                return ResourceManager.GetString("ChronosDateTimePicker_Time", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Continue.
        /// </summary>
        public static string Continue {
            get {
                return ResourceManager.GetString("Continue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Current year.
        /// </summary>
        public static string CurrentYear {
            get {
                return ResourceManager.GetString("CurrentYear", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Client.
        /// </summary>
        public static string Customer {
            get {
                return ResourceManager.GetString("Customer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à End.
        /// </summary>
        public static string DashBoard_End {
            get {
                return ResourceManager.GetString("DashBoard_End", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Global status.
        /// </summary>
        public static string DashBoard_GlobalStatusEmployees {
            get {
                return ResourceManager.GetString("DashBoard_GlobalStatusEmployees", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Latest records.
        /// </summary>
        public static string DashBoard_LastTimeRecordsTitle {
            get {
                return ResourceManager.GetString("DashBoard_LastTimeRecordsTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à No records yet.
        /// </summary>
        public static string DashBoard_NoTimeRecordsYet {
            get {
                return ResourceManager.GetString("DashBoard_NoTimeRecordsYet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à It is important to configure jobs in &apos;General Settings&apos; after previous step.
        /// </summary>
        public static string DashBoard_NoTimeRecordsYetDescription {
            get {
                return ResourceManager.GetString("DashBoard_NoTimeRecordsYetDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Breaks.
        /// </summary>
        public static string DashBoard_Paused {
            get {
                return ResourceManager.GetString("DashBoard_Paused", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Control.
        /// </summary>
        public static string DashBoard_Title {
            get {
                return ResourceManager.GetString("DashBoard_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Working.
        /// </summary>
        public static string DashBoard_Working {
            get {
                return ResourceManager.GetString("DashBoard_Working", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Date.
        /// </summary>
        public static string Date {
            get {
                return ResourceManager.GetString("Date", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Custom.
        /// </summary>
        public static string DateFilter_Custom {
            get {
                return ResourceManager.GetString("DateFilter_Custom", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Last month.
        /// </summary>
        public static string DateFilter_PreviousMonth {
            get {
                return ResourceManager.GetString("DateFilter_PreviousMonth", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Last week.
        /// </summary>
        public static string DateFilter_PreviousWeek {
            get {
                return ResourceManager.GetString("DateFilter_PreviousWeek", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Select interval.
        /// </summary>
        public static string DateFilter_SelectInterval {
            get {
                return ResourceManager.GetString("DateFilter_SelectInterval", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à This month.
        /// </summary>
        public static string DateFilter_ThisMonth {
            get {
                return ResourceManager.GetString("DateFilter_ThisMonth", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à This week.
        /// </summary>
        public static string DateFilter_ThisWeek {
            get {
                return ResourceManager.GetString("DateFilter_ThisWeek", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Today.
        /// </summary>
        public static string DateFilter_Today {
            get {
                return ResourceManager.GetString("DateFilter_Today", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à day.
        /// </summary>
        public static string DateUtils_Day {
            get {
                return ResourceManager.GetString("DateUtils_Day", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à hour.
        /// </summary>
        public static string DateUtils_Hour {
            get {
                return ResourceManager.GetString("DateUtils_Hour", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à hours.
        /// </summary>
        public static string DateUtils_Hours {
            get {
                return ResourceManager.GetString("DateUtils_Hours", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Less than a minute.
        /// </summary>
        public static string DateUtils_LessThanOneMinute {
            get {
                return ResourceManager.GetString("DateUtils_LessThanOneMinute", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à minute.
        /// </summary>
        public static string DateUtils_Minute {
            get {
                return ResourceManager.GetString("DateUtils_Minute", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à second.
        /// </summary>
        public static string DateUtils_Second {
            get {
                return ResourceManager.GetString("DateUtils_Second", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Day.
        /// </summary>
        public static string Day {
            get {
                return ResourceManager.GetString("Day", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Fri.
        /// </summary>
        public static string DayAbb_Friday {
            get {
                return ResourceManager.GetString("DayAbb_Friday", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Mon.
        /// </summary>
        public static string DayAbb_Monday {
            get {
                return ResourceManager.GetString("DayAbb_Monday", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Sat.
        /// </summary>
        public static string DayAbb_Saturday {
            get {
                return ResourceManager.GetString("DayAbb_Saturday", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Sun.
        /// </summary>
        public static string DayAbb_Sunday {
            get {
                return ResourceManager.GetString("DayAbb_Sunday", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Thu.
        /// </summary>
        public static string DayAbb_Thursday {
            get {
                return ResourceManager.GetString("DayAbb_Thursday", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Tue.
        /// </summary>
        public static string DayAbb_Tuesday {
            get {
                return ResourceManager.GetString("DayAbb_Tuesday", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Wed.
        /// </summary>
        public static string DayAbb_Wednesday {
            get {
                return ResourceManager.GetString("DayAbb_Wednesday", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Days.
        /// </summary>
        public static string Days {
            get {
                return ResourceManager.GetString("Days", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Delete.
        /// </summary>
        public static string Delete {
            get {
                return ResourceManager.GetString("Delete", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Details.
        /// </summary>
        public static string Detail {
            get {
                return ResourceManager.GetString("Detail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Info.
        /// </summary>
        public static string Dialog_Informative {
            get {
                return ResourceManager.GetString("Dialog_Informative", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à There was a problem of mobile coverage. Action will be retried when coverage recovers..
        /// </summary>
        public static string DidntHaveGoodCoverageException {
            get {
                return ResourceManager.GetString("DidntHaveGoodCoverageException", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Lack of coverage, it is possible that the application could go to close. Enable location services or move to an area with better coverage to avoid it..
        /// </summary>
        public static string DidntHaveGoodCoverageInLoginException {
            get {
                return ResourceManager.GetString("DidntHaveGoodCoverageInLoginException", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Edit.
        /// </summary>
        public static string Edit {
            get {
                return ResourceManager.GetString("Edit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Email.
        /// </summary>
        public static string Email {
            get {
                return ResourceManager.GetString("Email", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Email Already registered..
        /// </summary>
        public static string EmailAlreadyRegisteredException {
            get {
                return ResourceManager.GetString("EmailAlreadyRegisteredException", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Email not validated.
        /// </summary>
        public static string EmailNotValidatedView_Title {
            get {
                return ResourceManager.GetString("EmailNotValidatedView_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Email already validated. Go to login..
        /// </summary>
        public static string EmailNotVerified_AlreadyValidatedDescription {
            get {
                return ResourceManager.GetString("EmailNotVerified_AlreadyValidatedDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Email already validated..
        /// </summary>
        public static string EmailNotVerified_AlreadyValidatedTitle {
            get {
                return ResourceManager.GetString("EmailNotVerified_AlreadyValidatedTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Check.
        /// </summary>
        public static string EmailNotVerified_Check {
            get {
                return ResourceManager.GetString("EmailNotVerified_Check", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à 1. Check your inbox and wait for our email with a verification link..
        /// </summary>
        public static string EmailNotVerified_Description1 {
            get {
                return ResourceManager.GetString("EmailNotVerified_Description1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à 2. If you cannot find it in your inbox try also inside your Spam or Junk folder, it sometimes end up there..
        /// </summary>
        public static string EmailNotVerified_Description2 {
            get {
                return ResourceManager.GetString("EmailNotVerified_Description2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à 3. Validate the email address by accessing the link and try again in this app. If the other person already did it you will be able to access right now to your account..
        /// </summary>
        public static string EmailNotVerified_Description3 {
            get {
                return ResourceManager.GetString("EmailNotVerified_Description3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Resend email verification.
        /// </summary>
        public static string EmailNotVerified_EmailResend {
            get {
                return ResourceManager.GetString("EmailNotVerified_EmailResend", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Check error.
        /// </summary>
        public static string EmailNotVerified_Error {
            get {
                return ResourceManager.GetString("EmailNotVerified_Error", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Before any further action you must activate your account to confirm your email address..
        /// </summary>
        public static string EmailNotVerified_MustActivateAccount {
            get {
                return ResourceManager.GetString("EmailNotVerified_MustActivateAccount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Please check your inbox or junk email for the verification link we’ve sent over. If you have trouble activating your account, please contact your manager..
        /// </summary>
        public static string EmailNotVerified_NotVerifiedErrorMessage {
            get {
                return ResourceManager.GetString("EmailNotVerified_NotVerifiedErrorMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Try now..
        /// </summary>
        public static string EmailNotVerified_ResendAgain {
            get {
                return ResourceManager.GetString("EmailNotVerified_ResendAgain", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Employee.
        /// </summary>
        public static string Employee {
            get {
                return ResourceManager.GetString("Employee", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Deactived.
        /// </summary>
        public static string Employee_Disabled {
            get {
                return ResourceManager.GetString("Employee_Disabled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Create employee, check data and send the system access link to validate them..
        /// </summary>
        public static string Employee_EmployeeDescription {
            get {
                return ResourceManager.GetString("Employee_EmployeeDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à View status.
        /// </summary>
        public static string Employee_MenuViewStatus {
            get {
                return ResourceManager.GetString("Employee_MenuViewStatus", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Status.
        /// </summary>
        public static string Employee_StatusTitle {
            get {
                return ResourceManager.GetString("Employee_StatusTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Add employee.
        /// </summary>
        public static string Employee_Title {
            get {
                return ResourceManager.GetString("Employee_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Last activity.
        /// </summary>
        public static string EmployeeLastActivity_Title {
            get {
                return ResourceManager.GetString("EmployeeLastActivity_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Choose among the following employees in charge..
        /// </summary>
        public static string EmployeeSelectionPage_DescriptionTeamLeader {
            get {
                return ResourceManager.GetString("EmployeeSelectionPage_DescriptionTeamLeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Select employee.
        /// </summary>
        public static string EmployeeSelectionPage_Title {
            get {
                return ResourceManager.GetString("EmployeeSelectionPage_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Go to login page.
        /// </summary>
        public static string EmployeeSignupInstructions_GoToLoginPage {
            get {
                return ResourceManager.GetString("EmployeeSignupInstructions_GoToLoginPage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Go to Login page and write your email and password to access the system..
        /// </summary>
        public static string EmployeeSignupInstructions_LoginDescription {
            get {
                return ResourceManager.GetString("EmployeeSignupInstructions_LoginDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à 3.Login.
        /// </summary>
        public static string EmployeeSignupInstructions_LoginTitle {
            get {
                return ResourceManager.GetString("EmployeeSignupInstructions_LoginTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Need help.
        /// </summary>
        public static string EmployeeSignupInstructions_NeedHelp {
            get {
                return ResourceManager.GetString("EmployeeSignupInstructions_NeedHelp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Go to your email in search of the email sent by Chronos..
        /// </summary>
        public static string EmployeeSignupInstructions_ReceiveMailDescription {
            get {
                return ResourceManager.GetString("EmployeeSignupInstructions_ReceiveMailDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à 1.Receive an email.
        /// </summary>
        public static string EmployeeSignupInstructions_ReceiveMailTitle {
            get {
                return ResourceManager.GetString("EmployeeSignupInstructions_ReceiveMailTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Open the mail and click the first button. A new password will be requested. We recommend: letters, at least one lowercase and uppercase, and a number, just like you do in important accounts..
        /// </summary>
        public static string EmployeeSignupInstructions_SetPasswordDescription {
            get {
                return ResourceManager.GetString("EmployeeSignupInstructions_SetPasswordDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à 2.Set your password.
        /// </summary>
        public static string EmployeeSignupInstructions_SetPasswordTitle {
            get {
                return ResourceManager.GetString("EmployeeSignupInstructions_SetPasswordTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Let&apos;s help you log in.
        /// </summary>
        public static string EmployeeSignupInstructions_Title {
            get {
                return ResourceManager.GetString("EmployeeSignupInstructions_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à See licences.
        /// </summary>
        public static string EmployeesZonePage_BtnAddLicensesText {
            get {
                return ResourceManager.GetString("EmployeesZonePage_BtnAddLicensesText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Cancel.
        /// </summary>
        public static string EmployeesZonePage_BtnCancelText {
            get {
                return ResourceManager.GetString("EmployeesZonePage_BtnCancelText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Disable.
        /// </summary>
        public static string EmployeesZonePage_BtnDisabledText {
            get {
                return ResourceManager.GetString("EmployeesZonePage_BtnDisabledText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Ok.
        /// </summary>
        public static string EmployeesZonePage_BtnOkText {
            get {
                return ResourceManager.GetString("EmployeesZonePage_BtnOkText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Inhibited edit for inactive users.
        /// </summary>
        public static string EmployeesZonePage_DisabledForEdition {
            get {
                return ResourceManager.GetString("EmployeesZonePage_DisabledForEdition", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Employees deactivated, if needed add licenses as a premium user in &apos;More options&apos; section..
        /// </summary>
        public static string EmployeesZonePage_DisabledUser {
            get {
                return ResourceManager.GetString("EmployeesZonePage_DisabledUser", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Enable.
        /// </summary>
        public static string EmployeesZonePage_EnabledText {
            get {
                return ResourceManager.GetString("EmployeesZonePage_EnabledText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Employee cannot be activated. All licenses are in use. For added license go to Licence Management..
        /// </summary>
        public static string EmployeesZonePage_NoLicenses {
            get {
                return ResourceManager.GetString("EmployeesZonePage_NoLicenses", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Add employee.
        /// </summary>
        public static string EmployeeTemplate_AddEmployeeTitle {
            get {
                return ResourceManager.GetString("EmployeeTemplate_AddEmployeeTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à All information will be deleted..
        /// </summary>
        public static string EmployeeTemplate_AllInformationWillBeDeleted {
            get {
                return ResourceManager.GetString("EmployeeTemplate_AllInformationWillBeDeleted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Annual plan is not assigned, must be assigned for an employee to be able to access to Chronos..
        /// </summary>
        public static string EmployeeTemplate_AnnualScheduleNotAssignedError {
            get {
                return ResourceManager.GetString("EmployeeTemplate_AnnualScheduleNotAssignedError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à In case an assisted time record is necessary, please edit it by the "..." menu in selected employee..
        /// </summary>
        public static string EmployeeTemplate_AssistanceTimeRecordsDescription {
            get {
                return ResourceManager.GetString("EmployeeTemplate_AssistanceTimeRecordsDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Add manual daily log.
        /// </summary>
        public static string EmployeeTemplate_AssistanceTimeRecordsText {
            get {
                return ResourceManager.GetString("EmployeeTemplate_AssistanceTimeRecordsText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Some or all information includes data about time records, which could not be deleted..
        /// </summary>
        public static string EmployeeTemplate_CannotDeleteEmployee {
            get {
                return ResourceManager.GetString("EmployeeTemplate_CannotDeleteEmployee", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Email already registered..
        /// </summary>
        public static string EmployeeTemplate_CannotSendEmail {
            get {
                return ResourceManager.GetString("EmployeeTemplate_CannotSendEmail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Delete employee.
        /// </summary>
        public static string EmployeeTemplate_DeleteAccount {
            get {
                return ResourceManager.GetString("EmployeeTemplate_DeleteAccount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Allow location.
        /// </summary>
        public static string EmployeeTemplate_DetectLocation {
            get {
                return ResourceManager.GetString("EmployeeTemplate_DetectLocation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Not available licenses. For more licenses buy them from Licence management section..
        /// </summary>
        public static string EmployeeTemplate_DontHaveFreeLicences {
            get {
                return ResourceManager.GetString("EmployeeTemplate_DontHaveFreeLicences", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Email already registered..
        /// </summary>
        public static string EmployeeTemplate_EmailAlreadyRegistered {
            get {
                return ResourceManager.GetString("EmployeeTemplate_EmailAlreadyRegistered", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Please enter an email..
        /// </summary>
        public static string EmployeeTemplate_EmailEmpty {
            get {
                return ResourceManager.GetString("EmployeeTemplate_EmailEmpty", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Please correct email..
        /// </summary>
        public static string EmployeeTemplate_EmailIncorrect {
            get {
                return ResourceManager.GetString("EmployeeTemplate_EmailIncorrect", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Aren&apos;t you sure you want to delete the following employee and all of their information?.
        /// </summary>
        public static string EmployeeTemplate_EmailLongDescription {
            get {
                return ResourceManager.GetString("EmployeeTemplate_EmailLongDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Email sent.
        /// </summary>
        public static string EmployeeTemplate_EmailSent {
            get {
                return ResourceManager.GetString("EmployeeTemplate_EmailSent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Employee was succesfully deleted..
        /// </summary>
        public static string EmployeeTemplate_EmployeeDeleted {
            get {
                return ResourceManager.GetString("EmployeeTemplate_EmployeeDeleted", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Please select employees in charge..
        /// </summary>
        public static string EmployeeTemplate_ErrorEmptyAssignedEmployees {
            get {
                return ResourceManager.GetString("EmployeeTemplate_ErrorEmptyAssignedEmployees", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Already exist an employee with the same department and pin..
        /// </summary>
        public static string EmployeeTemplate_ErrorPinAlreadyInUse {
            get {
                return ResourceManager.GetString("EmployeeTemplate_ErrorPinAlreadyInUse", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à The employee has been successfully added. You cannot login to the mobile application until the welcome email has been accepted..
        /// </summary>
        public static string EmployeeTemplate_InstructionEmployeeAdded {
            get {
                return ResourceManager.GetString("EmployeeTemplate_InstructionEmployeeAdded", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Employee added correctly.
        /// </summary>
        public static string EmployeeTemplate_InstructionEmployeeAddedTitle {
            get {
                return ResourceManager.GetString("EmployeeTemplate_InstructionEmployeeAddedTitle", resourceCulture);
            }
        }
    }
}
