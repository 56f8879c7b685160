/*
 * Drives the app through its reports and licence screens and checks the mails captured in the
 * fixture's outbox, the stored licence, and the dialogs and launched links the stubs record. Each
 * test sets up a company through the shared AppFixture. Most also seed a 2.5-hour workday for one
 * employee through the business-layer services inside f.Main, can switch the company to premium,
 * and start the app on the manager dashboard. ReportsAsync and Choose open the report list and
 * pick a report type, and GenerateAsync fills the parameter screen for that type and returns the
 * mail it produced. Every interaction sets view-model properties or runs commands inside f.Main,
 * then polls with AppFixture.Until, usually until CanExecute is true again.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using RalleLia.BL;
using RalleLia.Helpers;
using RalleLia.Models;
using RalleLia.Models.Enums;
using RalleLia.ViewModels;
using RalleLia.Views;
using Stubs.Platform;
using Xunit;
using Acr.UserDialogs;
using static RalleLia.ViewModels.ReportsViewModel;

namespace RalleLia.Tests
{
    /// <summary>
    /// Putting the class in the xUnit "App" collection shares one AppFixture with the other tests
    /// there and runs them one after another, which matters because these tests read and swap
    /// static state such as UserDialogs.Shown, Launcher.Opened and CrossInAppBilling.Current.
    /// </summary>
    [Collection("App")]
    public class ReportsPlansJobsTests
    {
        /// <summary>
        /// The fixture injected by xUnit for the collection; every helper and test goes through it.
        /// </summary>
        readonly AppFixture f;
        public ReportsPlansJobsTests(AppFixture f) { this.f = f; }

        /// <summary>A new company with an employee who worked from 01:00 to 03:30 today in project Build of customer Acme; the manager is on the dashboard.</summary>
        async Task<(App App, string Manager)> CompanyWithWorkdayAsync(bool premium = false)
        {
            // The manager returned here gives the Email that report mails are later matched
            // against.
            var manager = await f.NewCompanyAsync();
            var employee = await f.AddUserAsync(ERole.Employee);
            // The returned customer id is used below to find that customer's projects; mail bodies
            // later name the pair as "Acme / Build".
            long customer = await f.CustomerWithProjectAsync("Build");
            // Seeding goes through the business-layer services resolved from
            // Startup.ServiceProvider, run inside f.Main like the UI steps.
            await f.Main(async () =>
            {
                var records = Startup.ServiceProvider.GetService<TimeRecordsBL>();
                // The employee is looked up again by id among all users, so the object passed to
                // the record calls is the one UsersBL returns; Single throws unless exactly one
                // user matches.
                var user = (await Startup.ServiceProvider.GetService<UsersBL>().GetAllAsync()).Single(u => u.Id == employee.Id);
                var projects = Startup.ServiceProvider.GetService<MyProjectsBL>();
                // The employee is put into the customer's project before the workday starts;
                // Single requires the customer to have exactly one project.
                await projects.StartWorkingInProjectForSupplantedUserAsync(new StartWorkingInProjectForSupplantedUserDTO { SupplantedUserId = user.Id, ProjectId = (await projects.GetByMyCustomerAsync(customer)).Single().Id });
                // Start at 01:00 and end at 03:30 give 2.5 hours, so reports expect "1 workdays"
                // and "02:30:00"; asserting both calls makes a seeding failure stop the test here.
                Assert.True(await records.RegisterStartWorkdayAsync(user, DateTime.Today.AddHours(1), null));
                Assert.True(await records.RegisterEndWorkdayAsync(user, DateTime.Today.AddHours(3.5), null));
            });
            // Premium is applied after seeding and before the app starts, so the app starts with
            // the premium licence already in place.
            if (premium) await f.PremiumAsync();
            var app = await f.StartAppAsync();
            // Waiting for the dashboard means the login has finished before any test step runs.
            await f.ShownAsync<ManagerDashboardView>(app);
            return (app, manager.Email);
        }

        async Task<ReportsViewModel> ReportsAsync(App app)
        {
            // Reports are reached through the side menu from whatever screen is current.
            await f.TapMenuAsync(app, typeof(ReportsView));
            var reports = (ReportsViewModel)(await f.ShownAsync<ReportsView>(app)).BindingContext;
            // The list counts as loaded only when it holds its 8 report entries and the view model
            // is idle; the null-conditional covers the time before the list is set.
            await AppFixture.Until(() => reports.ReportsListItemsSource?.Count == 8 && reports.CanExecute);
            return reports;
        }

        /// <summary>
        /// Setting the selected item is what moves the app to the report's next screen, as the
        /// callers' waits show; Single throws if the type is not in the list.
        /// </summary>
        Task Choose(ReportsViewModel reports, EReportTypes type) =>
            f.Main(() => reports.ReportsListSelectedItem = reports.ReportsListItemsSource.Single(r => r.Type == type));

        [Fact]
        public async Task Manager_reports_the_workdays_an_employee_recorded()
        {
            var (app, manager) = await CompanyWithWorkdayAsync();
            var reports = await ReportsAsync(app);
            await Choose(reports, EReportTypes.EWorkDaysByEmployee);
            // The concrete parameters view shows that the basic report went through for this free
            // company.
            var parameters = (WorkDayByEmployeeParametersViewModel)(await f.ShownAsync<WorkDayByEmployeeParametersView>(app)).BindingContext;
            // Two names are expected: the manager and the seeded employee.
            await AppFixture.Until(() => parameters.PickerUsersItemsSource?.Count == 2 && parameters.CanExecute);
            await f.Main(() =>
            {
                // The picker takes an index, so the employee's name is located by its "Employee"
                // part and turned into its position.
                parameters.PickerUsersSelectedIndex = parameters.PickerUsersItemsSource.IndexOf(parameters.PickerUsersItemsSource.Single(n => n.Contains("Employee")));
                parameters.GenerateReportCommand.Execute(null);
            });
            await f.ShownAsync<ReportGeneratedView>(app);
            // Last picks the newest mail to the manager, so mails from earlier tests or steps
            // don't interfere.
            var mail = f.Outbox.Mails.Last(m => m.To == manager);
            Assert.Equal("Workdays by employee", mail.Subject);
            // 1 workday and 02:30:00 are the seeded 01:00 to 03:30 day.
            Assert.Contains("User Employee: 1 workdays, 02:30:00 worked", mail.Body);
        }
        /// <summary>The premium manager chooses the report, picks the employee (or the project) and this month, and generates it; the mail it sends.</summary>
        async Task<ApiServer.Mail> GenerateAsync(App app, EReportTypes type, Type view)
        {
            var reports = await ReportsAsync(app);
            await Choose(reports, type);
            // Each report type opens a different view, so the wait compares the current screen's
            // type with the one the caller passed.
            await AppFixture.Until(() => Screen.Current(app)?.GetType() == view);
            // The parameters view model is dynamic because the report types use different classes
            // that share member names like CanExecute and GenerateReportCommand.
            dynamic parameters = (await AppFixture.ScreenOf(app)).BindingContext;
            if (type == EReportTypes.EWorkInProject)
            {
                // Work in project needs a customer and then a project, so a typed reference is
                // used for its members.
                var inProject = (WorkInProjectParametersViewModel)parameters;
                await AppFixture.Until(() => inProject.PickerCustomerItemsSource?.Count == 1 && inProject.CanExecute);
                await f.Main(() => inProject.PickerCustomerSelectedItem = inProject.PickerCustomerItemsSource[0]);
                // Choosing the customer fills the project picker, so the second wait must come
                // after the first selection.
                await AppFixture.Until(() => inProject.PickerProjectItemsSource?.Count == 1 && inProject.CanExecute);
                await f.Main(() => inProject.PickerProjectSelectedIndex = 0);
            }
            else if (type == EReportTypes.EWorkAnyProjectUser)
            {
                await AppFixture.Until(() => parameters.PickerUsersItemsSource?.Count == 2 && parameters.CanExecute);
                // The names are copied into a typed collection because a lambda can't be passed to
                // a dynamically dispatched call such as Single on the dynamic picker source.
                System.Collections.ObjectModel.ObservableCollection<string> names = parameters.PickerUsersItemsSource;
                await f.Main(() => { parameters.PickerUsersSelectedIndex = names.IndexOf(names.Single(n => n.Contains("Employee"))); });
            }
            else
            {
                // The remaining types list users in a text entry, which starts filled; focusing it
                // opens the user selection screen.
                await AppFixture.Until(() => !string.IsNullOrEmpty(parameters.EntryUsersText) && parameters.CanExecute);
                await f.Main(() => { parameters.UsersFocusedCommand.Execute(null); });
                var select = (ReportsSelectUsersViewModel)(await f.ShownAsync<ReportsSelectUsersView>(app)).BindingContext;
                await AppFixture.Until(() => select.UsersListItemsSource?.Count == 2 && select.CanExecute);
                // After the Manager row is tapped and the selection added, the wait below expects
                // the entry to read only "User Employee".
                await f.Main(() => select.UsersListSelectedItem = select.UsersListItemsSource.Single(u => u.Name == "Manager"));
                await AppFixture.Until(() => select.CanExecute);
                await f.Main(() => select.AddSelectedUsersCommand.Execute(null));
                // Returning to the parameters screen and seeing exactly "User Employee" confirms
                // the selection was applied before generating.
                await AppFixture.Until(() => Screen.Current(app)?.GetType() == view && parameters.EntryUsersText == "User Employee" && parameters.CanExecute);
            }
            // Only this type shows the month picker checked here.
            if (type == EReportTypes.EWorkMonthUserProject) // the month picker starts on this month, the one the workday is in
                Assert.Equal(DateTime.Today.Month - 1, await f.Main(() => Task.FromResult(((Xamarin.Forms.Picker)Screen.Current(app).FindByName("PickerMonth")).SelectedIndex)));
            await f.Main(() => { parameters.GenerateReportCommand.Execute(null); });
            await f.ShownAsync<ReportGeneratedView>(app);
            // SessionData.Email is the logged-in manager, so the newest mail to it is the one just
            // generated.
            return f.Outbox.Mails.Last(m => m.To == SessionData.Email);
        }

        /// <summary>
        /// Each case supplies the report type, the view its parameters open in, the expected
        /// subject and the lines that must appear; the last values fill the params array, so most
        /// cases check one or two lines.
        /// </summary>
        [Theory]
        [InlineData(EReportTypes.EWorkDaysMultipleEmployees, typeof(WorkDayMultipleEmployeesParametersView), "Workdays of multiple employees", Worked, "Acme / Build")]
        [InlineData(EReportTypes.EWorkSummary, typeof(WorkSummaryParametersView), "Work summary", Worked, "Acme / Build")]
        [InlineData(EReportTypes.EExtraHoursSummary, typeof(WorkingAndExtraHoursSummaryView), "Working and extra hours summary", "User Employee: worked 02:30:00, expected 00:00:00, difference 02:30:00")]
        [InlineData(EReportTypes.EExtraHoursPerUser, typeof(WorkingAndExtraHoursPerUserView), "Working and extra hours per user", "User Employee: worked 02:30:00, expected 00:00:00, difference 02:30:00")]
        [InlineData(EReportTypes.EWorkAnyProjectUser, typeof(WorkInAnyProjectByUserParametersView), "Work in any project by user", Worked, "Acme / Build")]
        [InlineData(EReportTypes.EWorkInProject, typeof(WorkInProjectParametersView), "Work in project", Worked, "Acme / Build")]
        [InlineData(EReportTypes.EWorkMonthUserProject, typeof(WorkingMonthAndEmployeeByProjectView), "Work of employees in projects per month", "User Employee, Acme / Build: 02:30:00")]
        public async Task Premium_reports_take_the_chosen_users_and_report_what_their_names_ask(EReportTypes type, Type view, string subject, params string[] lines)
        {
            var (app, _) = await CompanyWithWorkdayAsync(premium: true);
            // GenerateAsync does the screen work for each type, so every case runs the same
            // generate-and-check path.
            var mail = await GenerateAsync(app, type, view);
            Assert.Equal(subject, mail.Subject);
            foreach (var line in lines) Assert.Contains(line, mail.Body);
            // Only the employee was chosen, so the manager's name must not appear anywhere in the
            // body.
            Assert.DoesNotContain("Manager", mail.Body);
        }

        /// <summary>
        /// Shared expected line for the workday reports; being a const lets the InlineData
        /// attributes above use it.
        /// </summary>
        const string Worked = "User Employee: 1 workdays, 02:30:00 worked";

        [Fact]
        public async Task Extra_hours_report_gives_the_difference_against_the_employees_schedule()
        {
            var (app, _) = await CompanyWithWorkdayAsync(premium: true);
            await f.Main(async () =>
            {
                var schedules = Startup.ServiceProvider.GetService<UsersSchedulesBL>();
                // The test expects 08:00:00 for today, consistent with 480 minutes in the field
                // for each day.
                await schedules.AddVariableScheduleTemplateAsync("Office", 480, 480, 480, 480, 480, 480, 480);
                long employee = (await Startup.ServiceProvider.GetService<UsersBL>().GetAllAsync()).Single(u => u.Name == "User Employee").Id;
                // GetAllByCustomer must return just the template added above for Single to
                // succeed.
                await schedules.AssignUserToScheduleAsync(employee, (await schedules.GetAllByCustomer()).Single().Id);
            });
            var mail = await GenerateAsync(app, EReportTypes.EExtraHoursPerUser, typeof(WorkingAndExtraHoursPerUserView));
            // The per-day line starts with two spaces and an ISO date; 02:30:00 worked minus
            // 08:00:00 expected gives -05:30:00.
            Assert.Contains($"  {DateTime.Today:yyyy-MM-dd}: worked 02:30:00, expected 08:00:00, difference -05:30:00", mail.Body);
        }

        [Fact]
        public async Task A_report_without_its_employee_or_project_is_refused()
        {
            var (app, manager) = await CompanyWithWorkdayAsync();
            // Counting the outbox first lets the end of the test prove that neither refused report
            // sent a mail.
            int mails = f.Outbox.Mails.Count;
            var reports = await ReportsAsync(app);
            await Choose(reports, EReportTypes.EWorkDaysByEmployee);
            var byEmployee = (WorkDayByEmployeeParametersViewModel)(await f.ShownAsync<WorkDayByEmployeeParametersView>(app)).BindingContext;
            await AppFixture.Until(() => byEmployee.PickerUsersItemsSource?.Count == 2 && byEmployee.CanExecute);
            // Index -1 clears the employee choice, and generating in the same f.Main block checks
            // that an empty choice is caught.
            await f.Main(() => { byEmployee.PickerUsersSelectedIndex = -1; byEmployee.GenerateReportCommand.Execute(null); });
            // The empty-user label is what the refusal shows, and CanExecute shows the command has
            // finished.
            await AppFixture.Until(() => byEmployee.LabelEmptyUserIsVisible && byEmployee.CanExecute);

            // Work in project is a premium report, so premium is turned on before going back to
            // the list and choosing it.
            await f.PremiumAsync();
            await f.Main(() => byEmployee.Navigation.PopAsync());
            reports = await ReportsAsync(app);
            await Choose(reports, EReportTypes.EWorkInProject);
            var inProject = (WorkInProjectParametersViewModel)(await f.ShownAsync<WorkInProjectParametersView>(app)).BindingContext;
            // Only the customer list is awaited, so no customer and therefore no project is chosen
            // when the report is requested.
            await AppFixture.Until(() => inProject.PickerCustomerItemsSource != null && inProject.CanExecute);
            await f.Main(() => inProject.GenerateReportCommand.Execute(null));
            await AppFixture.Until(() => inProject.LabelEmptyProjectIsVisible && inProject.CanExecute);
            // Staying on the parameters screen shows the refusal did not move on to
            // ReportGeneratedView.
            Assert.IsType<WorkInProjectParametersView>(await AppFixture.ScreenOf(app));
            Assert.Equal(mails, f.Outbox.Mails.Count);
        }

        [Fact]
        public async Task Free_manager_is_sent_to_the_plans_for_a_premium_report_and_a_purchase_ends_unpaid()
        {
            var (app, _) = await CompanyWithWorkdayAsync();
            var reports = await ReportsAsync(app);
            await Choose(reports, EReportTypes.EWorkSummary);
            // A free manager who chooses a premium report is shown the premium warning instead of
            // the parameters screen.
            var warning = (PremiumWarningDialogViewModel)(await f.ShownAsync<PremiumWarningDialogView>(app)).BindingContext;
            await AppFixture.Until(() => warning.GoToPremiumIsVisible && warning.CanExecute);
            await f.Main(() => warning.GoToPremiumCommand.Execute(null));
            var info = (PremiumInfoViewModel)(await f.ShownAsync<PremiumInfoView>(app)).BindingContext;
            await AppFixture.Until(() => info.CanExecute);
            await f.Main(() => info.OkCommand.Execute(null));
            var plan = (SelectPlanViewModel)(await f.ShownAsync<SelectPlanView>(app)).BindingContext;
            // The plan screen starts at the monthly price; YearCommand switches it to the yearly
            // one, from 10€ to 100€.
            await AppFixture.Until(() => plan.CanExecute && plan.LblPriceText == "10€");
            await f.Main(() => plan.YearCommand.Execute(null));
            await AppFixture.Until(() => plan.CanExecute && plan.LblPriceText == "100€");
            await f.Main(() => plan.ContinueCommand.Execute(null));
            var resume = (ResumeViewModel)(await f.ShownAsync<ResumeView>(app)).BindingContext;
            // The summary shows 5 users and the yearly total carried from the plan screen.
            await AppFixture.Until(() => resume.CanExecute && resume.LblUsersText == "5" && resume.LblTotalText == "100€");
            await f.Main(() => resume.PurchaseCommand.Execute(null));
            // A first purchase without accepting the legal conditions only shows the error label.
            await AppFixture.Until(() => resume.LblErrorLegalConditionsIsVisible && resume.CanExecute);
            await f.Main(() => { resume.SwitchLegalConditionsIsToggled = true; resume.PurchaseCommand.Execute(null); });
            // With the legal conditions accepted, the flow ends on FreeAccountView and the stored
            // licence is still CHRONOS_FREE.
            await f.ShownAsync<FreeAccountView>(app);
            var licence = await f.Main(() => Startup.ServiceProvider.GetService<LicencesBL>().GetLicenceAsync());
            Assert.Equal(EProductPlans.CHRONOS_FREE, licence.ProductPlan);
        }

        /// <summary>The premium manager opens the licences, changes the plan and asks to return to free: the plan's view model and the reason screen.</summary>
        async Task<(dynamic Plan, PremiumReturnToFreeReasonView Reason)> ReturnToFreeAsync(App app)
        {
            await f.EnterpriseOptionAsync(app, EEnterpriseOption.Licences);
            var account = (PremiumAccountViewModel)(await f.ShownAsync<PremiumAccountView>(app)).BindingContext;
            await AppFixture.Until(() => account.CanExecute && account.LblNumberUsersTotalText == "5");
            await f.Main(() => account.ChangePlanCommand.Execute(null));
            // Which screen opens depends on who sold the plan, so the wait accepts either of the
            // two update views.
            await AppFixture.Until(() => Screen.Current(app) is UpdatePlanView || Screen.Current(app) is UpdatePlanExternalView);
            // Both update view models share the members used here, so a dynamic reference serves
            // both.
            dynamic plan = (await AppFixture.ScreenOf(app)).BindingContext;
            await AppFixture.Until(() => plan.CanExecute && plan.LblPriceText == "10€");
            await f.Main(() => { plan.ConvertToFreeCommand.Execute(null); });
            var view = await f.ShownAsync<PremiumReturnToFreeReasonView>(app);
            var reason = (PremiumReturnToFreeReasonViewModel)view.BindingContext;
            // Five reasons must be loaded before callers pick one or press continue.
            await AppFixture.Until(() => reason.CanExecute && reason.PickerReasonItemsSource?.Count == 5);
            return (plan, view);
        }

        [Theory]
        [InlineData("GOOGLE_PLAY", "20€")]
        [InlineData("ZOHO_SUBSCRIPTIONS", "12€")]
        public async Task Premium_manager_changes_the_plan_but_nothing_is_bought_or_dropped(string seller, string price)
        {
            var (app, _) = await CompanyWithWorkdayAsync();
            // The seller given here decides the path: Google Play opens UpdatePlanView, the other
            // seller the external one, as the next assert checks.
            await f.PremiumAsync(seller);
            var (plan, view) = await ReturnToFreeAsync(app);
            Assert.Equal(seller == "GOOGLE_PLAY", plan is UpdatePlanViewModel);
            var reason = (PremiumReturnToFreeReasonViewModel)view.BindingContext;
            // Continuing without a chosen reason keeps the reason screen open, which the next
            // assert checks.
            await f.Main(() => reason.ContinueCommand.Execute(null));
            await AppFixture.Until(() => reason.CanExecute);
            Assert.IsType<PremiumReturnToFreeReasonView>(await AppFixture.ScreenOf(app));
            // Cancel returns to the plan screen, where the changes below are tried.
            await f.Main(() => reason.CancelCommand.Execute(null));
            await AppFixture.Until(() => Screen.Current(app) is UpdatePlanView || Screen.Current(app) is UpdatePlanExternalView);
            await Task.Delay(300); // the page appears again and reloads the licence before the user taps
            await AppFixture.Until(() => plan.CanExecute && plan.LblPriceText == "10€");
            // PlusCommand adds users, and the expected new price comes from the case data.
            await f.Main(() => { plan.PlusCommand.Execute(null); });
            await AppFixture.Until(() => plan.CanExecute && plan.LblPriceText == price);
            await f.Main(() => { plan.ContinueCommand.Execute(null); });
            // The in-app seller goes on to the purchase summary showing 10 users.
            if (plan is UpdatePlanViewModel)
            {
                var resume = (ResumeViewModel)(await f.ShownAsync<ResumeView>(app)).BindingContext;
                await AppFixture.Until(() => resume.CanExecute && resume.LblUsersText == "10");
                // After accepting the conditions and buying, the app returns to the premium
                // account screen.
                await f.Main(() => { resume.SwitchLegalConditionsIsToggled = true; resume.PurchaseCommand.Execute(null); });
                await f.ShownAsync<PremiumAccountView>(app);
            }
            else
            {
                // For the external seller the last two dialogs must be a confirm followed by an
                // alert, and the screen stays on UpdatePlanExternalView.
                await AppFixture.Until(() => plan.CanExecute && UserDialogs.Shown[^2].StartsWith("[confirm]") && UserDialogs.Shown[^1].StartsWith("[alert]"));
                Assert.IsType<UpdatePlanExternalView>(await AppFixture.ScreenOf(app));
            }
            var licence = await f.Main(() => Startup.ServiceProvider.GetService<LicencesBL>().GetLicenceAsync());
            // In both paths the licence is still premium with 5 licences, so the change neither
            // bought more users nor returned to free.
            Assert.Equal((EProductPlans.CHRONOS_PREMIUM, 5), (licence.ProductPlan, licence.NumberLicences));
        }

        [Theory]
        [InlineData("GOOGLE_PLAY", EProductPlans.CHRONOS_PREMIUM)]
        [InlineData("ZOHO_SUBSCRIPTIONS", EProductPlans.CHRONOS_FREE)]
        public async Task Premium_manager_returns_to_free_giving_a_reason_where_the_seller_allows(string seller, EProductPlans after)
        {
            // No workday is needed here, so the company is set up and made premium directly.
            await f.NewCompanyAsync();
            await f.PremiumAsync(seller);
            var app = await f.StartAppAsync();
            var (_, view) = await ReturnToFreeAsync(app);
            var reason = (PremiumReturnToFreeReasonViewModel)view.BindingContext;
            // The count of links already opened lets the check below look only at links opened by
            // this step.
            int opened = Xamarin.Essentials.Launcher.Opened.Count;
            // Reason index 3 is set on the picker control itself before continuing.
            await f.Main(() => { ((Xamarin.Forms.Picker)view.FindByName("PickerReason")).SelectedIndex = 3; reason.ContinueCommand.Execute(null); });
            await f.ShownAsync<EnterpriseView>(app);
            // Only the Google Play seller leads to a play.google.com link being opened.
            Assert.Equal(seller == "GOOGLE_PLAY", Xamarin.Essentials.Launcher.Opened.Skip(opened).Any(u => u.Host == "play.google.com"));
            var licence = await f.Main(() => Startup.ServiceProvider.GetService<LicencesBL>().GetLicenceAsync());
            // The seller decides the outcome: the Google Play licence stays premium while the
            // other seller's drops to free.
            Assert.Equal(after, licence.ProductPlan);
        }

        [Fact]
        public async Task Free_manager_asking_for_more_than_the_last_month_is_offered_premium()
        {
            var (app, manager) = await CompanyWithWorkdayAsync();
            int mails = f.Outbox.Mails.Count;
            var reports = await ReportsAsync(app);
            await Choose(reports, EReportTypes.EWorkDaysByEmployee);
            var page = await f.ShownAsync<WorkDayByEmployeeParametersView>(app);
            var parameters = (WorkDayByEmployeeParametersViewModel)page.BindingContext;
            await AppFixture.Until(() => parameters.PickerUsersItemsSource?.Count == 2 && parameters.CanExecute);
            await f.Main(() =>
            {
                // The date filter is reached through the named stack layout, its DateFilter child
                // and that component's first child grid.
                var filter = (Xamarin.Forms.Grid)((RalleLia.Components.DateFilter)((Xamarin.Forms.StackLayout)page.FindByName("StackDateFilter")).Children[0]).Children[0];
                // The fifth child of that grid is used as the previous-month control.
                var previousMonth = (Xamarin.Forms.View)filter.Children[4];
                ((Xamarin.Forms.TapGestureRecognizer)previousMonth.GestureRecognizers[0]).SendTapped(previousMonth);
                parameters.GenerateReportCommand.Execute(null);
            });
            // A free manager asking for that earlier range is taken to PremiumInfoView with a
            // confirm dialog, and no mail is sent.
            await f.ShownAsync<PremiumInfoView>(app);
            Assert.StartsWith("[confirm]", UserDialogs.Shown.Last());
            Assert.Equal(mails, f.Outbox.Mails.Count);
        }
        /// <summary>Test only: an app store that reports every purchase as bought.</summary>
        class PaidStore : Plugin.InAppBilling.IInAppBilling
        {
            /// <summary>
            /// A fixed receipt, since nothing here reads it.
            /// </summary>
            public string ReceiptData => "receipt";
            public Task<bool> ConnectAsync(bool enablePendingPurchases = true) => Task.FromResult(true);
            public Task DisconnectAsync() => Task.CompletedTask;
            /// <summary>
            /// No past purchases are reported, so nothing is restored from the store.
            /// </summary>
            public Task<System.Collections.Generic.IEnumerable<Plugin.InAppBilling.InAppBillingPurchase>> GetPurchasesAsync(Plugin.InAppBilling.ItemType itemType) =>
                Task.FromResult(Enumerable.Empty<Plugin.InAppBilling.InAppBillingPurchase>());
            /// <summary>
            /// Every purchase comes back at once in the Purchased state with the requested product
            /// id and a fixed transaction id.
            /// </summary>
            public Task<Plugin.InAppBilling.InAppBillingPurchase> PurchaseAsync(string productId, Plugin.InAppBilling.ItemType itemType, string obfuscatedAccountId = null, string obfuscatedProfileId = null) =>
                Task.FromResult(new Plugin.InAppBilling.InAppBillingPurchase { ProductId = productId, TransactionIdentifier = "t1", OriginalJson = "{}", State = Plugin.InAppBilling.PurchaseState.Purchased });
            /// <summary>
            /// The verifying overload and the subscription upgrade both delegate to the plain
            /// purchase, so they report bought too.
            /// </summary>
            public Task<Plugin.InAppBilling.InAppBillingPurchase> PurchaseAsync(string productId, Plugin.InAppBilling.ItemType itemType, Plugin.InAppBilling.IInAppBillingVerifyPurchase verifyPurchase) => PurchaseAsync(productId, itemType);
            public Task<Plugin.InAppBilling.InAppBillingPurchase> UpgradePurchasedSubscriptionAsync(string newProductId, string purchaseTokenOfOriginalSubscription, Plugin.InAppBilling.SubscriptionProrationMode prorationMode) => PurchaseAsync(newProductId, Plugin.InAppBilling.ItemType.Subscription);
            /// <summary>
            /// Finalizing always succeeds, so the flow can't stop at that step.
            /// </summary>
            public Task<bool> FinalizePurchaseAsync(params string[] transactionIdentifier) => Task.FromResult(true);
        }

        [Fact]
        public async Task A_purchase_the_store_reports_as_paid_leaves_the_licence_free_without_the_licence_server()
        {
            var (app, _) = await CompanyWithWorkdayAsync();
            // The current store is kept so the finally block can restore it for the other tests in
            // the collection.
            var store = Plugin.InAppBilling.CrossInAppBilling.Current;
            Plugin.InAppBilling.CrossInAppBilling.Current = new PaidStore();
            try
            {
                await f.EnterpriseOptionAsync(app, EEnterpriseOption.Licences);
                var free = (ViewModels.Subscriptions.FreeAccountViewModel)(await f.ShownAsync<FreeAccountView>(app)).BindingContext;
                await AppFixture.Until(() => free.CanExecute);
                await f.Main(() => free.DiscoverPremiumCommand.Execute(null));
                var info = (PremiumInfoViewModel)(await f.ShownAsync<PremiumInfoView>(app)).BindingContext;
                await AppFixture.Until(() => info.CanExecute);
                await f.Main(() => info.OkCommand.Execute(null));
                var plan = (SelectPlanViewModel)(await f.ShownAsync<SelectPlanView>(app)).BindingContext;
                await AppFixture.Until(() => plan.CanExecute && plan.LblPriceText == "10€");
                await f.Main(() => plan.ContinueCommand.Execute(null));
                var resume = (ResumeViewModel)(await f.ShownAsync<ResumeView>(app)).BindingContext;
                await AppFixture.Until(() => resume.CanExecute && resume.LblTotalText == "10€");
                // The main page is captured so the wait below can detect that the app replaced it
                // after the purchase.
                var menu = app.MainPage;
                // Counting dialogs first lets the check below look only at dialogs raised by the
                // purchase.
                int shown = UserDialogs.Shown.Count;
                await f.Main(() => { resume.SwitchLegalConditionsIsToggled = true; resume.PurchaseCommand.Execute(null); });
                await AppFixture.Until(() => app.MainPage != menu && Screen.Current(app) is FreeAccountView);
                // No alert is raised even though the licence is not upgraded.
                Assert.DoesNotContain(UserDialogs.Shown.Skip(shown), l => l.StartsWith("[alert]"));
                // Although the store reports the purchase as bought, the session keeps the free
                // plan and IsPremium stays false.
                Assert.Equal(EProductPlans.CHRONOS_FREE, SessionData.Licence.ProductPlan);
                Assert.False(SessionData.IsPremium);
            }
            finally { Plugin.InAppBilling.CrossInAppBilling.Current = store; }
        }
    }
}
