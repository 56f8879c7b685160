/*
 * Builds a generic host only to obtain its dependency injection container. The host reads
 * configuration and calls ConfigureServices once during Build, and that method both copies the
 * settings into the static fields and registers every service as transient. Init has to run before
 * anything reads ServiceProvider or a setting field, since both stay unset until Build has called
 * ConfigureServices. Callers then resolve data stores by interface, and business classes,
 * messaging, purchase verification and view models by their concrete types.
 */
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using RalleLia.BL;
using RalleLia.Interfaces;
using RalleLia.MessageService;
using RalleLia.Purchase;
using RalleLia.Services;
using System;
using System.Reflection;

namespace RalleLia
{
    /// <summary>
    /// Builds the dependency injection container of the app and holds its settings, read from
    /// the embedded appsettings.json; environment variables prefixed RALLELIA_ override them
    /// (the tests point the URLs at the port of their in-process stand-in API that way).
    /// </summary>
    public static class Startup
    {
        /// <summary>
        /// Null until Init has run, then the built host's provider. It has a public setter, so any
        /// code may swap in another provider, and later resolutions go through whichever provider
        /// was assigned last.
        /// </summary>
        public static IServiceProvider ServiceProvider { get; set; }

        /// <summary>
        /// Filled by ConfigureServices with the raw string from configuration; a key absent from
        /// both the JSON and the environment leaves the field null, and nothing checks that it is a
        /// well-formed URL.
        /// </summary>
        public static string URL_API;
        public static string URL_TOKEN;
        public static string URL_RESEND_VALIDATION_EMAIL;
        /// <summary>
        /// Both are read as plain strings from the same merged configuration, so an environment
        /// variable with the prefix replaces the embedded value just as it does for the URLs.
        /// </summary>
        public static string CLIENT_ID;
        public static string CLIENT_SECRET;
        /// <summary>
        /// These three go through GetValue, which converts the text. A missing key yields false, 0
        /// and 0, while text that cannot be converted throws; because this happens inside Build,
        /// Init fails with that exception.
        /// </summary>
        public static bool DEVELOPERMODE;
        public static int LOCATIONATTEMPTS;
        /// <summary>
        /// Read as a 64-bit integer, so a value above int range such as 3000000000 still converts.
        /// </summary>
        public static long DEFAULT_EVENT_COUNT;

        /// <summary>
        /// Must be called before any service is resolved; calling it again builds a new container
        /// and reassigns every static setting from the configuration read at that time.
        /// </summary>
        public static void Init()
        {
            // The resource name is the root namespace plus the file's folder path and name, joined
            // with dots, so moving or renaming appsettings.json changes it; with no exact match
            // the stream is null.
            var stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("RalleLia.appsettings.json");
            // The host is built but never started, so no hosted services run; only its Services
            // provider is kept.
            var host = new HostBuilder()
                .ConfigureHostConfiguration(c =>
                {
                    // Sources added later override earlier ones for the same key, so the JSON
                    // supplies the values and environment variables win over them.
                    c.AddJsonStream(stream);
                    // The prefix is stripped from the key: RALLELIA_LOCATIONATTEMPTS=5 becomes
                    // LOCATIONATTEMPTS with value 5, replacing whatever the JSON holds, and
                    // variables without the prefix are ignored.
                    c.AddEnvironmentVariables("RALLELIA_");
                })
                .ConfigureServices((context, services) => ConfigureServices(context.Configuration, services))
                .Build();

            // Kept as the app-wide provider; the host object itself is not stored anywhere.
            ServiceProvider = host.Services;
        }

        /// <summary>
        /// Runs once inside Build with the merged configuration. The setting fields are assigned
        /// before any registration, and nothing is resolved here, so the order of the registrations
        /// below matters only for duplicates.
        /// </summary>
        static void ConfigureServices(IConfiguration settings, IServiceCollection services)
        {
            // The indexer returns the stored text as it is, or null when the key is missing, with
            // no trimming or conversion.
            URL_API = settings["URL_API"];
            URL_TOKEN = settings["URL_TOKEN"];
            URL_RESEND_VALIDATION_EMAIL = settings["URL_RESEND_VALIDATION_EMAIL"];
            CLIENT_ID = settings["CLIENT_ID"];
            CLIENT_SECRET = settings["CLIENT_SECRET"];
            DEVELOPERMODE = settings.GetValue<bool>("DEVELOPERMODE");
            LOCATIONATTEMPTS = settings.GetValue<int>("LOCATIONATTEMPTS");
            DEFAULT_EVENT_COUNT = settings.GetValue<long>("DEFAULT_EVENT_COUNT");

            // Registers IHttpClientFactory and a client named ChronosApi with no extra
            // configuration; CreateClient with this exact name returns that client, and since
            // nothing is configured its settings are the defaults.
            services.AddHttpClient("ChronosApi");

            // Data stores under their interfaces, and the BL classes
            services.AddTransient<IAssistedTimeRecords, AssistedTimeRecordsDataStore>();
            // Each interface maps to one data store type. AddTransient creates a new instance on
            // every resolution, so a data store keeps no state between callers, and registering an
            // interface twice would make the later line win for single resolution.
            services.AddTransient<IAuthentication, AuthenticationDataStore>();
            services.AddTransient<ICheckConnection, CheckConnectionDataStore>();
            services.AddTransient<ICustomers, CustomersDataStore>();
            services.AddTransient<IHolidays, HolidaysDataStore>();
            services.AddTransient<IHolidaysRequest, HolidaysRequestDataStore>();
            services.AddTransient<IInAppNotifications, InAppNotificationsDataStore>();
            services.AddTransient<ILegalConditions, LEgalConditionsDataStore>();
            services.AddTransient<ILicences, LicencesDataStore>();
            services.AddTransient<IMarketing, MarketingDataStore>();
            services.AddTransient<IMyCustomers, MyCustomersDataStore>();
            services.AddTransient<IMyProjects, MyProjectsDataStore>();
            services.AddTransient<IPayments, PaymentsDataStore>();
            services.AddTransient<IProvisioning, ProvisioningDataStore>();
            services.AddTransient<IReports, ReportsDataStore>();
            services.AddTransient<ITimeRecords, TimeRecordsDataStore>();
            services.AddTransient<ITimeZones, TimeZonesDataStore>();
            services.AddTransient<IUsers, UsersDataStore>();
            services.AddTransient<IUsersSchedules, UsersSchedulesDataStore>();
            services.AddTransient<IWorkCalendars, WorkCalendarsDataStore>();
            services.AddTransient<IWorkLeaves, WorkLeavesDataStore>();
            services.AddTransient<IWorkLeavesRequest, WorkLeavesRequestDataStore>();
            // Business classes are registered under their own types, so they are resolved by class
            // name; the container fills their constructor parameters from these registrations and
            // throws if a parameter's type is not registered.
            services.AddTransient<AssistedTimeRecordsBL>();
            services.AddTransient<AuthenticationBL>();
            services.AddTransient<CheckConnectionBL>();
            services.AddTransient<CustomersBL>();
            services.AddTransient<HolidaysBL>();
            services.AddTransient<HolidaysRequestBL>();
            services.AddTransient<InAppNotificationsBL>();
            services.AddTransient<LegalConditionsBL>();
            services.AddTransient<LicencesBL>();
            services.AddTransient<MarketingBL>();
            services.AddTransient<MyCustomersBL>();
            services.AddTransient<MyProjectsBL>();
            services.AddTransient<PaymentsBL>();
            services.AddTransient<ProvisioningBL>();
            services.AddTransient<ReportsBL>();
            services.AddTransient<TimeRecordsBL>();
            services.AddTransient<TimeZonesBL>();
            services.AddTransient<UsersBL>();
            services.AddTransient<UsersSchedulesBL>();
            services.AddTransient<WorkCalendarsBL>();
            services.AddTransient<WorkLeavesBL>();
            services.AddTransient<WorkLeavesRequestBL>();
            services.AddTransient<AuthenticationMethod>();
            // Registered only as MessagingService, not under IMessagingService, so it is resolved
            // by its concrete type from this container.
            services.AddTransient<MessagingService>();

            // Purchase verification is transient as well, so each resolution gets a fresh
            // InAppVerifyPurchase.
            services.AddTransient<InAppVerifyPurchase>();

            // View models
            services.AddTransient<ViewModels.AssignUserScheduleViewModel>();
            // Every view model is transient: each page or navigation that resolves one gets a new
            // instance, so the container carries no view-model state from one resolution to the
            // next.
            services.AddTransient<ViewModels.AssistedTimeRecordConfirmationViewModel>();
            services.AddTransient<ViewModels.CalendarScheduleTemplateViewModel>();
            services.AddTransient<ViewModels.ChangeEmailViewModel>();
            services.AddTransient<ViewModels.EmailNotValidatedViewModel>();
            services.AddTransient<ViewModels.EmployeeLastActivityViewModel>();
            services.AddTransient<ViewModels.EmployeeSelectionViewModel>();
            services.AddTransient<ViewModels.EmployeeSignupInstructionsViewModel>();
            services.AddTransient<ViewModels.EmployeeTemplateViewModel>();
            services.AddTransient<ViewModels.EmployeeViewViewModel>();
            services.AddTransient<ViewModels.EmployeesZoneViewModel>();
            services.AddTransient<ViewModels.EnterpriseViewModel>();
            services.AddTransient<ViewModels.FilterTimeRecordViewModel>();
            services.AddTransient<ViewModels.FilterWorkdaysViewModel>();
            // View models in a sub-namespace of ViewModels are named with that sub-namespace, as
            // here and for ValidateEmailViewModel below.
            services.AddTransient<ViewModels.Subscriptions.FreeAccountViewModel>();
            services.AddTransient<ViewModels.HolidaysApprovalsListViewModel>();
            services.AddTransient<ViewModels.HolidaysApprovalsViewModel>();
            services.AddTransient<ViewModels.HolidaysPoliciesListViewModel>();
            services.AddTransient<ViewModels.HolidaysPoliciesSelectUsersViewModel>();
            services.AddTransient<ViewModels.HolidaysPoliciesViewModel>();
            services.AddTransient<ViewModels.HolidaysRequestListViewModel>();
            services.AddTransient<ViewModels.HolidaysRequestViewModel>();
            services.AddTransient<ViewModels.InAppNotificationsViewModel>();
            services.AddTransient<ViewModels.LeftMenuViewModel>();
            services.AddTransient<ViewModels.LegalConditionsDocViewModel>();
            services.AddTransient<ViewModels.LegalConditionsViewModel>();
            services.AddTransient<ViewModels.LoadingViewModel>();
            services.AddTransient<ViewModels.LoginViewModel>();
            services.AddTransient<ViewModels.ManagerDashboardViewModel>();
            services.AddTransient<ViewModels.MultiSelectEmployeesViewModel>();
            services.AddTransient<ViewModels.MyCalendarHolidaysViewModel>();
            services.AddTransient<ViewModels.MyCalendarProjectsViewModel>();
            services.AddTransient<ViewModels.MyCalendarTimeRecordsViewModel>();
            services.AddTransient<ViewModels.MyCalendarViewModel>();
            services.AddTransient<ViewModels.MyCustomersSelectViewModel>();
            services.AddTransient<ViewModels.MyCustomersViewModel>();
            services.AddTransient<ViewModels.MyFirstProjectViewModel>();
            services.AddTransient<ViewModels.NoConnectionForAuthenticationViewModel>();
            services.AddTransient<ViewModels.NoConnectionViewModel>();
            services.AddTransient<ViewModels.NoInfoYetViewModel>();
            services.AddTransient<ViewModels.PauseOptionsViewModel>();
            services.AddTransient<ViewModels.PinClockInViewModel>();
            services.AddTransient<ViewModels.PinPageCarouselViewModel>();
            services.AddTransient<ViewModels.PinUnlockPinModeViewModel>();
            services.AddTransient<ViewModels.PinViewModel>();
            services.AddTransient<ViewModels.PremiumAccountViewModel>();
            services.AddTransient<ViewModels.PremiumInfoViewModel>();
            services.AddTransient<ViewModels.PremiumReturnToFreeReasonViewModel>();
            services.AddTransient<ViewModels.PremiumWarningDialogViewModel>();
            services.AddTransient<ViewModels.ProceduresViewModel>();
            services.AddTransient<ViewModels.ProfileViewModel>();
            services.AddTransient<ViewModels.ProjectTemplateViewModel>();
            services.AddTransient<ViewModels.ProjectsInitialOptionsViewModel>();
            services.AddTransient<ViewModels.ProjectsListViewModel>();
            services.AddTransient<ViewModels.RecoverPasswordViewModel>();
            services.AddTransient<ViewModels.RegisterViewModel>();
            services.AddTransient<ViewModels.ReportGeneratedViewModel>();
            services.AddTransient<ViewModels.ReportsSelectUsersViewModel>();
            services.AddTransient<ViewModels.ReportsViewModel>();
            services.AddTransient<ViewModels.ResumeViewModel>();
            services.AddTransient<ViewModels.SelectCompanyOrEmployeeViewModel>();
            services.AddTransient<ViewModels.SelectPlanViewModel>();
            services.AddTransient<ViewModels.SelectPredefinedTaskViewModel>();
            services.AddTransient<ViewModels.SelectProjectViewModel>();
            services.AddTransient<ViewModels.SelectScheduleTypeViewModel>();
            services.AddTransient<ViewModels.SendMessageToMarketingViewModel>();
            services.AddTransient<ViewModels.SetNewPasswordViewModel>();
            services.AddTransient<ViewModels.SignNewLegalConditionsViewModel>();
            services.AddTransient<ViewModels.TakePhotoViewModel>();
            services.AddTransient<ViewModels.TimeRecordDetailViewModel>();
            services.AddTransient<ViewModels.TimeRecordEditViewModel>();
            services.AddTransient<ViewModels.TimeRecordHistoryInfoViewModel>();
            services.AddTransient<ViewModels.TimeRecordListDetailViewModel>();
            services.AddTransient<ViewModels.TimeRecordMoreInfoViewModel>();
            services.AddTransient<ViewModels.TimeRecordPanelViewModel>();
            services.AddTransient<ViewModels.TimeRecordsValidateViewModel>();
            services.AddTransient<ViewModels.UpdatePlanExternalViewModel>();
            services.AddTransient<ViewModels.UpdatePlanViewModel>();
            services.AddTransient<ViewModels.UserScheduleTemplateViewModel>();
            services.AddTransient<ViewModels.UserSchedulesViewModel>();
            services.AddTransient<ViewModels.Help.ValidateEmailViewModel>();
            services.AddTransient<ViewModels.WebHelpViewModel>();
            services.AddTransient<ViewModels.WorkCalendarListViewModel>();
            services.AddTransient<ViewModels.WorkCalendarSelectUsersViewModel>();
            services.AddTransient<ViewModels.WorkCalendarViewModel>();
            services.AddTransient<ViewModels.WorkDayByEmployeeParametersViewModel>();
            services.AddTransient<ViewModels.WorkDayMultipleEmployeesParametersViewModel>();
            services.AddTransient<ViewModels.WorkInAnyProjectByUserParametersViewModel>();
            services.AddTransient<ViewModels.WorkInProjectParametersViewModel>();
            services.AddTransient<ViewModels.WorkLeavesListViewModel>();
            services.AddTransient<ViewModels.WorkLeavesRequestListViewModel>();
            services.AddTransient<ViewModels.WorkLeavesRequestManageListViewModel>();
            services.AddTransient<ViewModels.WorkLeavesRequestManageViewModel>();
            services.AddTransient<ViewModels.WorkLeavesRequestViewModel>();
            services.AddTransient<ViewModels.WorkLeavesViewModel>();
            services.AddTransient<ViewModels.WorkSummaryParametersViewModel>();
            services.AddTransient<ViewModels.WorkdayEditPausesViewModel>();
            services.AddTransient<ViewModels.WorkdayEditProjectsViewModel>();
            services.AddTransient<ViewModels.WorkdayEditViewModel>();
            services.AddTransient<ViewModels.WorkdayListViewModel>();
            services.AddTransient<ViewModels.WorkdayPendingRequestViewModel>();
            services.AddTransient<ViewModels.WorkdaysPendingRequestListViewModel>();
            services.AddTransient<ViewModels.WorkingAndExtraHoursPerUserViewModel>();
            services.AddTransient<ViewModels.WorkingAndExtraHoursSummaryViewModel>();
            // A view model missing from this list is unknown to the container: GetService returns
            // null for it and GetRequiredService throws.
            services.AddTransient<ViewModels.WorkingMonthAndEmployeeByProjectViewModel>();
        }
    }
}
