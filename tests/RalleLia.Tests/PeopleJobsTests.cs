/*
 * End-to-end tests that drive the app through its view models and pages. Each test sets up data
 * with the shared AppFixture (new company, extra users, premium licence, sign-in), starts the app,
 * and moves between screens through menu taps and command executions run on the main thread via
 * f.Main. Because navigation and loading are asynchronous, every step polls with AppFixture.Until
 * for the expected screen and view-model state before reading it. Results are checked against the
 * dialog log in UserDialogs.Shown, mails captured in f.Outbox, and data read back through BL
 * services or the API store. The fixture and its logs are shared across tests, so checks count
 * relative to an earlier value or filter by addresses made unique with a Guid.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Acr.UserDialogs;
using Microsoft.Extensions.DependencyInjection;
using RalleLia.BL;
using RalleLia.Helpers;
using RalleLia.Models;
using RalleLia.Models.Enums;
using RalleLia.Resources;
using RalleLia.ViewModels;
using RalleLia.Views;
using Stubs.Platform;
using Xamarin.Forms;
using Xunit;

namespace RalleLia.Tests
{
    /// <summary>
    /// xUnit puts every class marked with this collection name into one collection, so these tests
    /// share a single AppFixture instance and do not run in parallel with each other.
    /// </summary>
    [Collection("App")]
    public class PeopleJobsTests
    {
        /// <summary>
        /// Shared fixture, handed in by xUnit through the constructor; it holds the app host, the
        /// mail outbox and the API server that all tests use.
        /// </summary>
        readonly AppFixture f;
        public PeopleJobsTests(AppFixture f) { this.f = f; }

        /// <summary>Starts the app for the signed-in user and taps the menu entry that opens T.</summary>
        async Task<(App App, T View)> OpenFromMenuAsync<T>() where T : Page
        {
            // Starts a fresh App for whoever is currently signed in, so earlier navigation in the
            // same fixture does not leak into the new screen.
            var app = await f.StartAppAsync();
            await f.TapMenuAsync(app, typeof(T));
            // Menu navigation completes asynchronously; waiting here keeps the cast on the next
            // line from failing on the previous page.
            await AppFixture.Until(() => Screen.Current(app) is T);
            // ScreenOf is read again after Until has confirmed the type, so the cast to T
            // succeeds.
            return (app, (T)await AppFixture.ScreenOf(app));
        }

        /// <summary>Whether the last page pushed on the menu's detail is a T.</summary>
        static bool Pushed<T>(App app) => ((MenuView)app.MainPage).Detail.Navigation.NavigationStack.Last() is T;

        /// <summary>
        /// Reads every stored customer through MyCustomersBL on the main thread, which lets
        /// customer tests check the stored data apart from what the list view model shows.
        /// </summary>
        static Task<System.Collections.Generic.List<RalleLia.Models.GetAllDTO>> Stored() =>
            PlatformStub.MainThread.InvokeAsync(() => Startup.ServiceProvider.GetService<MyCustomersBL>().GetAllAsync());

        /// <summary>A new company whose manager has validated the e-mail from the mailed link.</summary>
        async Task<string> ValidatedManagerAsync()
        {
            // NewCompanyAsync returns the manager's e-mail and password; only the e-mail is needed
            // here.
            var (email, _) = await f.NewCompanyAsync();
            // Takes the latest mail to that address whose link targets the ValidateEmail view;
            // Last throws if no such mail was sent.
            var link = f.Outbox.Mails.Last(m => m.To == email && m.Link["view"] == "ValidateEmail").Link;
            // Passes the link's token to UsersBL on the main thread; the assertion fails if
            // ValidateEmailAsync reports false.
            Assert.True(await f.Main(() => Startup.ServiceProvider.GetService<UsersBL>().ValidateEmailAsync(link["token"])));
            return email;
        }

        [Fact]
        public async Task Manager_adds_sees_edits_and_deletes_an_employee()
        {
            await ValidatedManagerAsync();
            var (app, zone) = await OpenFromMenuAsync<EmployeesZoneView>();
            var list = (EmployeesZoneViewModel)zone.BindingContext;
            // A new company lists only its manager, so the count is exactly one once loading has
            // finished and CanExecute is back on.
            await AppFixture.Until(() => list.CanExecute && list.Items.Count == 1);

            await f.Main(() => list.AddEmployeeCommand.Execute(null));
            await AppFixture.Until(() => Screen.Current(app) is EmployeeTemplateView);
            var template = (EmployeeTemplateViewModel)(await AppFixture.ScreenOf(app)).BindingContext;
            // The form is usable only after its roles have loaded; saving earlier could run
            // without a role list.
            await AppFixture.Until(() => template.Roles != null && template.CanExecute);
            // The N format gives 32 hex digits with no hyphens, so the address is unique even
            // though the outbox is shared by all tests.
            var email = $"ann{Guid.NewGuid():N}@example.com";
            await f.Main(() =>
            {
                template.EntryUserNameText = "Ann";
                template.EntryEmailText = email;
                template.SaveEmployeeCommand.Execute(null);
            });
            // Back on the list, the new employee must appear by e-mail; waiting on the screen type
            // alone would pass before the list refreshes.
            await AppFixture.Until(() => Screen.Current(app) is EmployeesZoneView && list.Items.Any(i => i.Email == email));
            // Adding an employee sends exactly one mail to the new address.
            Assert.Equal(1, f.Outbox.Mails.Count(m => m.To == email));

            // Setting UserSelected is what opens the employee's detail page; no separate command
            // is executed.
            await f.Main(() => list.UserSelected = list.Items.Single(i => i.Email == email));
            await AppFixture.Until(() => Screen.Current(app) is EmployeeViewView);
            var view = (EmployeeViewViewModel)(await AppFixture.ScreenOf(app)).BindingContext;
            // The detail view model fills its fields after the page shows, so the name is polled
            // rather than read at once.
            await AppFixture.Until(() => view.NameText == "Ann");
            Assert.Equal(email, view.EmailText);

            await f.Main(() => view.EditEmployeeCommand.Execute(null));
            await AppFixture.Until(() => Screen.Current(app) is EmployeeTemplateView);
            var edit = (EmployeeTemplateViewModel)(await AppFixture.ScreenOf(app)).BindingContext;
            // The edit form is prefilled from the stored employee; waiting for the old name
            // ensures the new one is not overwritten by that load.
            await AppFixture.Until(() => edit.EntryUserNameText == "Ann" && edit.CanExecute);
            await f.Main(() => { edit.EntryUserNameText = "Ann Smith"; edit.SaveEmployeeCommand.Execute(null); });
            // The detail view model obtained earlier is reused: returning to EmployeeViewView must
            // refresh its NameText to the edited value.
            await AppFixture.Until(() => Screen.Current(app) is EmployeeViewView && view.NameText == "Ann Smith");

            await f.Main(() => view.EditEmployeeCommand.Execute(null));
            await AppFixture.Until(() => Screen.Current(app) is EmployeeTemplateView);
            var delete = (EmployeeTemplateViewModel)(await AppFixture.ScreenOf(app)).BindingContext;
            await AppFixture.Until(() => delete.EntryUserNameText == "Ann Smith" && delete.CanExecute);
            // Deleting is done from the edit form, reached again through the detail page's edit
            // command.
            await f.Main(() => delete.DeleteEmployeeCommand.Execute(null));
            // The deletion is confirmed by the list regaining CanExecute with no item left for the
            // address.
            await AppFixture.Until(() => Screen.Current(app) is EmployeesZoneView && list.CanExecute && !list.Items.Any(i => i.Email == email));
        }

        async Task<(App App, EmployeeTemplateViewModel Template)> AddEmployeeFormAsync()
        {
            var (app, zone) = await OpenFromMenuAsync<EmployeesZoneView>();
            var list = (EmployeesZoneViewModel)zone.BindingContext;
            // Uses Count > 0 rather than an exact number because callers add employees beforehand.
            await AppFixture.Until(() => list.CanExecute && list.Items.Count > 0);
            await f.Main(() => list.AddEmployeeCommand.Execute(null));
            await AppFixture.Until(() => Screen.Current(app) is EmployeeTemplateView);
            var template = (EmployeeTemplateViewModel)(await AppFixture.ScreenOf(app)).BindingContext;
            await AppFixture.Until(() => template.Roles != null && template.CanExecute);
            return (app, template);
        }

        /// <summary>
        /// Counts log entries equal to the given line while holding the lock on UserDialogs.Shown;
        /// it returns 0 when the line was never shown.
        /// </summary>
        static int Said(string line) { lock (UserDialogs.Shown) return UserDialogs.Shown.Count(l => l == line); }

        [Fact]
        public async Task An_empty_or_registered_email_is_refused_with_the_codes_message()
        {
            var manager = await ValidatedManagerAsync();
            var (app, template) = await AddEmployeeFormAsync();
            // Saving with a name and no e-mail triggers the inline error label, not a dialog.
            await f.Main(() => { template.EntryUserNameText = "Bob"; template.SaveEmployeeCommand.Execute(null); });
            await AppFixture.Until(() => template.LabelEmailErrorIsVisible && template.CanExecute);
            // The label text must be the EmailIncorrect resource exactly.
            Assert.Equal(AppResources.EmployeeTemplate_EmailIncorrect, template.LabelEmailErrorText);

            // Alert entries are logged as "[alert] title: message", here the Warning title with
            // the already-registered text.
            var warning = $"[alert] {AppResources.Alert_Warning}: {AppResources.EmployeeTemplate_EmailAlreadyRegistered}";
            // The count taken now lets the wait below detect one new alert even if the same
            // warning was shown by an earlier test.
            int before = Said(warning);
            // The manager's own address is already registered, so this save must be refused.
            await f.Main(() => { template.EntryEmailText = manager; template.SaveEmployeeCommand.Execute(null); });
            await AppFixture.Until(() => Said(warning) == before + 1 && template.CanExecute);
            // After the refusal the form stays on screen.
            Assert.IsType<EmployeeTemplateView>(await AppFixture.ScreenOf(app));
            // No user was added: only the manager is stored.
            Assert.Single(await f.Main(() => Startup.ServiceProvider.GetService<UsersBL>().GetAllAsync()));
        }

        [Fact]
        public async Task A_team_leader_picks_employees_the_free_plan_refuses_the_role_and_the_premium_plan_stores_it()
        {
            await ValidatedManagerAsync();
            // One employee besides the manager, so the selection screen lists two people.
            var employee = await f.AddUserAsync(ERole.Employee);
            var (app, template) = await AddEmployeeFormAsync();
            // Choosing the TeamLeader role reveals the button for picking the team's employees.
            await f.Main(() => template.SelectedRole = AppResources.TeamLeader);
            Assert.True(template.SelectEmployeesBtnIsVisible);
            await f.Main(() => template.SelectEmployeesCommand.Execute(null));
            await AppFixture.Until(() => Screen.Current(app) is EmployeeSelectionView);
            var selection = (EmployeeSelectionViewModel)(await AppFixture.ScreenOf(app)).BindingContext;
            await AppFixture.Until(() => selection.Employees?.Count == 2);
            // Marks only the added employee and confirms, which returns to the same template form.
            await f.Main(() => { selection.Employees.Single(e => e.Id == employee.Id).IsSelected = true; selection.SelectEmployeesCommand.Execute(null); });
            await AppFixture.Until(() => Screen.Current(app) is EmployeeTemplateView && template.CanExecute);
            // The selection view model keeps the chosen ids after closing; exactly that one id is
            // expected.
            Assert.Equal(new[] { employee.Id }, selection.UsersSelected);

            await f.Main(() => { template.EntryUserNameText = "Lead"; template.EntryEmailText = $"lead{Guid.NewGuid():N}@example.com"; template.SaveEmployeeCommand.Execute(null); });
            // On the free plan saving a team leader pushes PremiumInfoView instead of storing the
            // user.
            await AppFixture.Until(() => Pushed<PremiumInfoView>(app));
            // Confirm entries are logged as "[confirm] title: message -> button"; here the button
            // is Ok.
            Assert.Contains($"[confirm] {AppResources.Alert_Warning}: {AppResources.EmployeeTemplate_RoleTeamLeaderOnlyInPremium} -> {AppResources.Alert_Ok}", UserDialogs.Shown);
            // Still two users (manager and employee): the refused team leader was not stored.
            Assert.Equal(2, (await f.Main(() => Startup.ServiceProvider.GetService<UsersBL>().GetAllAsync())).Count);

            // On the premium plan the team leader is stored as such, and a second manager is added too.
            await f.PremiumAsync();
            // Pops the premium page so the template form, still holding the entered name, e-mail
            // and role, is on top again.
            await f.Main(() => ((MenuView)app.MainPage).Detail.Navigation.PopAsync());
            // The same form is saved again, now under the premium licence set just above.
            await f.Main(() => template.SaveEmployeeCommand.Execute(null));
            await AppFixture.Until(() => Screen.Current(app) is EmployeesZoneView);
            // Looks a user up by name in storage and returns the role; Single throws if the name
            // is missing or repeated.
            Func<string, Task<ERole>> role = async name => (await f.Main(() => Startup.ServiceProvider.GetService<UsersBL>().GetAllAsync())).Single(u => u.Name == name).Role;
            // The team leader is stored with the TeamLeader role now that the plan allows it.
            Assert.Equal(ERole.TeamLeader, await role("Lead"));
            (app, template) = await AddEmployeeFormAsync();
            // A second add form is opened; choosing Manager and saving stores another manager.
            await f.Main(() => { template.SelectedRole = AppResources.Manager; template.EntryUserNameText = "Boss"; template.EntryEmailText = $"boss{Guid.NewGuid():N}@example.com"; template.SaveEmployeeCommand.Execute(null); });
            await AppFixture.Until(() => Screen.Current(app) is EmployeesZoneView);
            Assert.Equal(ERole.Manager, await role("Boss"));
        }

        [Fact]
        public async Task My_calendars_filter_picks_one_employee_in_MultiSelectEmployeesView()
        {
            // Two employees are added so that filtering down to one of them is observable.
            await f.NewCompanyAsync();
            var picked = await f.AddUserAsync(ERole.Employee);
            await f.AddUserAsync(ERole.Employee);
            await f.PremiumAsync();
            var app = await f.StartAppAsync();
            await f.TapMenuAsync(app, typeof(MyCalendarView));
            var calendarView = await f.ShownAsync<MyCalendarView>(app);
            var calendar = (MyCalendarTimeRecordsViewModel)(await f.ShownAsync<MyCalendar_TimeRecordsView>(app)).BindingContext;
            // Waits for three calendar items, the same number the employee picker below shows as
            // selected.
            await AppFixture.Until(() => calendar.Items?.Count == 3 && calendar.CanExecute);

            // The toolbar's search button, then in the list: unselect all, tap the employee, accept.
            await f.Main(() => calendarView.ToolbarItems.Single().Command.Execute(null));
            var pick = (MultiSelectEmployeesViewModel)(await f.ShownAsync<MultiSelectEmployeesView>(app)).BindingContext;
            // The picker opens with all three people selected.
            Assert.Equal(3, pick.Items.Count(i => i.IsSelected));
            // SelectAllCommand with false clears every selection.
            await f.Main(() => pick.SelectAllCommand.Execute(false));
            await AppFixture.Until(() => pick.CanExecute);
            // Setting SelectedItem selects that one employee; AcceptCommand then returns to the
            // calendar with the filter applied.
            await f.Main(() => { pick.SelectedItem = pick.Items.Single(i => i.UserId == picked.Id); pick.AcceptCommand.Execute(null); });

            await f.ShownAsync<MyCalendar_TimeRecordsView>(app);
            await AppFixture.Until(() => calendar.Items?.Count == 1 && calendar.CanExecute);
            // The single remaining item belongs to the picked employee.
            Assert.Equal(picked.Id, calendar.Items[0].UserId);
        }

        [Fact]
        public async Task With_every_seat_taken_adding_an_employee_leads_to_the_free_plans_licences()
        {
            await ValidatedManagerAsync();
            // Four employees plus the manager make five users, which fills the free plan's seats
            // in this setup.
            for (int i = 0; i < 4; i++) await f.AddUserAsync(ERole.Employee);
            var (app, zone) = await OpenFromMenuAsync<EmployeesZoneView>();
            var list = (EmployeesZoneViewModel)zone.BindingContext;
            // All five users must be listed before adding, so the seat check sees the full count.
            await AppFixture.Until(() => list.CanExecute && list.Items.Count == 5);
            await f.Main(() => list.AddEmployeeCommand.Execute(null));
            // Instead of the template form, adding leads to FreeAccountView.
            await AppFixture.Until(() => Screen.Current(app) is FreeAccountView);
            // The confirm dialog offers the BuyMoreLicences button.
            Assert.Contains($"[confirm] {AppResources.Alert_Warning}: {AppResources.EmployeeTemplate_DontHaveFreeLicences} -> {AppResources.Alert_BuyMoreLicences}", UserDialogs.Shown);
        }

        /// <summary>
        /// Runs once for customers and once for projects; both must be refused in the same way.
        /// </summary>
        [Theory]
        [InlineData(EEnterpriseOption.Customers)]
        [InlineData(EEnterpriseOption.Projects)]
        public async Task Customers_and_projects_are_refused_on_the_free_plan(EEnterpriseOption option)
        {
            await f.NewCompanyAsync();
            var app = await f.StartAppAsync();
            await f.EnterpriseOptionAsync(app, option);
            // On the free plan choosing either option shows the premium warning dialog.
            await AppFixture.Until(() => Screen.Current(app) is PremiumWarningDialogView);
            // The detail navigation stack still ends in EnterpriseView, so the warning is not
            // pushed onto that stack.
            Assert.True(Pushed<EnterpriseView>(app));
        }

        [Fact]
        public async Task On_the_paid_plan_the_manager_adds_lists_edits_and_deletes_customers()
        {
            // The billing stand-in answers unpaid: the test alone turns the company's licence premium, to reach the paid branch.
            await f.NewCompanyAsync();
            // The premium licence is set before the app starts, so the paid branch is taken from
            // the first screen.
            await f.PremiumAsync();
            var app = await f.StartAppAsync();
            await f.EnterpriseOptionAsync(app, EEnterpriseOption.Customers);

            // With no customer yet the list leads the manager on to the first customer and project; back from there, the list's add button.
            await f.ShownAsync<MyFirstProjectView>(app);
            // Popping that page returns to the customers list underneath it.
            await f.Main(() => ((MenuView)app.MainPage).Detail.Navigation.PopAsync());
            var list = (MyCustomersSelectViewModel)(await f.ShownAsync<MyCustomersSelectView>(app)).BindingContext;
            await AppFixture.Until(() => list.CanExecute && Screen.Current(app) is MyCustomersSelectView);
            await f.Main(() => list.AddCustomerCommand.Execute(null));
            var add = (MyCustomersViewModel)(await f.ShownAsync<MyCustomersView>(app)).BindingContext;
            await f.Main(() => { add.NameText = "Acme"; add.SaveCommand.Execute(null); });
            // The list must be back on screen, idle and holding one customer before its contents
            // are read.
            await AppFixture.Until(() => Screen.Current(app) is MyCustomersSelectView && list.CanExecute && list.Customers?.Count == 1);
            Assert.Equal("Acme", list.Customers[0].Name);
            // With a customer present the list itself is shown.
            Assert.True(list.MyCustomersListIsVisible);

            // EditCommand takes the customer as its parameter and opens the same form used for
            // adding.
            await f.Main(() => list.EditCommand.Execute(list.Customers[0]));
            var edit = (MyCustomersViewModel)(await f.ShownAsync<MyCustomersView>(app)).BindingContext;
            // Waits for the form to load the stored name before replacing it.
            await AppFixture.Until(() => edit.NameText == "Acme" && edit.CanExecute);
            await f.Main(() => { edit.NameText = "Acme Roofing"; edit.SaveCommand.Execute(null); });
            await AppFixture.Until(() => Screen.Current(app) is MyCustomersSelectView && list.CanExecute && list.Customers?.SingleOrDefault()?.Name == "Acme Roofing");
            // Stored reads the BL directly, so this checks storage, not just the list.
            Assert.Equal("Acme Roofing", (await Stored()).Single().Name);

            await f.Main(() => list.DeleteCommand.Execute(list.Customers[0]));
            await AppFixture.Until(() => list.CanExecute && list.Customers?.Count == 0);
            // Deleting a customer with no projects removes it from storage.
            Assert.Empty(await Stored());
        }

        [Fact]
        public async Task A_customer_without_a_name_or_with_projects_is_refused()
        {
            await f.NewCompanyAsync();
            await f.PremiumAsync();
            // Creates a customer holding a project named Roof; the assertion at the end expects
            // that customer to be named Acme.
            await f.CustomerWithProjectAsync("Roof");
            var app = await f.StartAppAsync();
            await f.EnterpriseOptionAsync(app, EEnterpriseOption.Customers);
            var list = (MyCustomersSelectViewModel)(await f.ShownAsync<MyCustomersSelectView>(app)).BindingContext;
            await AppFixture.Until(() => list.CanExecute && list.Customers?.Count == 1);
            // Clears the dialog log so the Contains checks below only see dialogs from this test.
            UserDialogs.Shown.Clear();
            // A customer that still has projects cannot be deleted: an IsNotEmpty warning is shown
            // instead.
            await f.Main(() => list.DeleteCommand.Execute(list.Customers[0]));
            await AppFixture.Until(() => list.CanExecute && UserDialogs.Shown.Contains($"[alert] {AppResources.Alert_Warning}: {AppResources.MyCustomersPage_IsNotEmpty}"));

            await f.Main(() => list.AddCustomerCommand.Execute(null));
            var add = (MyCustomersViewModel)(await f.ShownAsync<MyCustomersView>(app)).BindingContext;
            // A customer with no name is refused; the form stays.
            await f.Main(() => { add.NameText = ""; add.SaveCommand.Execute(null); });
            await AppFixture.Until(() => add.CanExecute && UserDialogs.Shown.Contains($"[alert] {AppResources.Alert_Warning}: {AppResources.MyCustomersPage_EnterCustomerName}"));
            Assert.IsType<MyCustomersView>(await AppFixture.ScreenOf(app));
            // Storage still holds only the original customer: neither the delete nor the empty add
            // changed it.
            Assert.Equal("Acme", (await Stored()).Single().Name);
        }

        [Fact]
        public async Task A_premium_manager_creates_the_first_project_then_adds_and_renames_projects_from_the_list()
        {
            // The billing stand-in answers unpaid: the test alone turns the company's licence premium, to reach the paid branch.
            await f.NewCompanyAsync();
            // Premium is set before start so the Projects option opens the first-project flow
            // rather than the premium warning.
            await f.PremiumAsync();
            var app = await f.StartAppAsync();
            await f.EnterpriseOptionAsync(app, EEnterpriseOption.Projects);

            var first = (MyFirstProjectViewModel)(await f.ShownAsync<MyFirstProjectView>(app)).BindingContext;
            // The first-project form creates both a customer and a project in one save, then shows
            // the projects list.
            await f.Main(() => { first.EntryCustomerNameText = "Acme"; first.EntryProjectNameText = "Roof"; first.SaveCommand.Execute(null); });
            var list = (ProjectsListViewModel)(await f.ShownAsync<ProjectsListView>(app)).BindingContext;
            await AppFixture.Until(() => list.CanExecute && list.PickerCustomersItemsSource?.Count == 1);
            // Projects are listed per customer; selecting the only customer in the picker loads
            // its projects.
            await f.Main(() => list.PickerCustomersSelectedItem = list.PickerCustomersItemsSource[0]);
            await AppFixture.Until(() => list.CanExecute && list.StackProjectsAvailableIsVisible && list.ProjectsListItemsSource?.Single().Name == "Roof");

            await f.Main(() => list.AddProjectCommand.Execute(null));
            var add = (ProjectTemplateViewModel)(await f.ShownAsync<ProjectTemplateView>(app)).BindingContext;
            // The add form preselects the customer chosen in the list and shows its
            // save-and-continue button.
            await AppFixture.Until(() => add.SelectedCustomer?.Name == "Acme" && add.BtnSaveAndContinueIsVisible);
            // A project with no name is refused; the form stays.
            await f.Main(() => { add.NameText = ""; add.SaveCommand.Execute(null); });
            // An empty name is refused with the EnterProjectName warning while the form stays
            // open.
            await AppFixture.Until(() => add.CanExecute && UserDialogs.Shown.Contains($"[alert] {AppResources.Alert_Warning}: {AppResources.MyProjectsPage_EnterProjectName}"));
            Assert.IsType<ProjectTemplateView>(await AppFixture.ScreenOf(app));
            await f.Main(() => { add.NameText = "Walls"; add.SaveCommand.Execute(null); });
            await f.ShownAsync<ProjectsListView>(app);
            // After a valid save the list shows two projects for the customer.
            await AppFixture.Until(() => list.CanExecute && list.ProjectsListItemsSource?.Count == 2);

            // TapCommand with an existing project opens the same template in edit mode.
            await f.Main(() => list.TapCommand.Execute(list.ProjectsListItemsSource.Single(p => p.Name == "Roof")));
            var edit = (ProjectTemplateViewModel)(await f.ShownAsync<ProjectTemplateView>(app)).BindingContext;
            // In edit mode the customer section is hidden, so a project's customer is not changed
            // from this form.
            await AppFixture.Until(() => edit.NameText == "Roof" && !edit.StackCustomerIsVisible);
            await f.Main(() => { edit.NameText = "New roof"; edit.SaveCommand.Execute(null); });
            await f.ShownAsync<ProjectsListView>(app);
            await AppFixture.Until(() => list.CanExecute && list.ProjectsListItemsSource.Any(p => p.Name == "New roof"));

            var customer = list.PickerCustomersItemsSource[0].Id;
            var saved = await f.Main(() => Startup.ServiceProvider.GetService<MyProjectsBL>().GetByMyCustomerAsync(customer));
            // Names are sorted so the check does not depend on the order storage returns.
            Assert.Equal(new[] { "New roof", "Walls" }, saved.Select(p => p.Name).OrderBy(n => n));
        }

        [Fact]
        public async Task At_work_an_employee_changes_the_task_of_the_default_project_then_leaves_the_project()
        {
            // The billing stand-in answers unpaid: the test alone turns the company's licence premium, to reach the paid branch.
            await f.NewCompanyAsync();
            // An employee is created and then signed in, so SessionData.LoggedUser below is that
            // employee.
            var employee = await f.AddUserAsync(ERole.Employee);
            await f.CustomerWithProjectAsync("Roof");
            Assert.True(await f.SignInAsync(employee.Email, employee.Password));
            await f.PremiumAsync();
            var projects = Startup.ServiceProvider.GetService<MyProjectsBL>();
            await f.Main(async () =>
            {
                // Starts the employee's workday before a project is assigned.
                Assert.True(await Startup.ServiceProvider.GetService<TimeRecordsBL>().RegisterStartWorkdayAsync(SessionData.LoggedUser));
                var customer = (await Startup.ServiceProvider.GetService<MyCustomersBL>().GetAllAsync()).Single();
                var roof = (await projects.GetByMyCustomerAsync(customer.Id)).Single();
                // Assigns the Roof project with the Travel task; this becomes the default project
                // shown on the panel.
                await projects.StartWorkingInProjectAsync(new StartWorkingInProjectDTO { ProjectId = roof.Id, TaskType = ETaskType.Travel });
            });
            var app = await f.StartAppAsync();
            var panel = (TimeRecordPanelViewModel)(await f.ShownAsync<TimeRecordPanelView>(app)).BindingContext;
            // The panel label is the project name, a spaced hyphen and the task's friendly name,
            // for example "Roof - " followed by Travel's friendly text.
            await AppFixture.Until(() => panel.ProjectIsVisible && panel.LabelProjectStatusText == "Roof - " + ETaskTypeTypeExtension.ToFriendlyString(ETaskType.Travel) && panel.CanExecute);

            await f.Main(() => panel.ProjectsCommand.Execute(null));
            var options = (ProjectsInitialOptionsViewModel)(await f.ShownAsync<ProjectsInitialOptionsView>(app)).BindingContext;
            // The project options list has four entries once loaded.
            await AppFixture.Until(() => options.Items?.Count == 4);
            await f.Main(() => options.SelectedItem = options.Items.Single(i => i.Type == EOptionType.ChangeTask));
            var task = (SelectPredefinedTaskViewModel)(await f.ShownAsync<SelectPredefinedTaskView>(app)).BindingContext;
            await AppFixture.Until(() => task.StackProjectIsVisible && task.CustomerText == "Acme" && task.ProjectText == "Roof" && task.CanExecute);
            // SelectTaskCommand takes the new task type as its parameter and returns to the panel.
            await f.Main(() => task.SelectTaskCommand.Execute(ETaskType.Meeting));
            await f.ShownAsync<TimeRecordPanelView>(app);
            // The same panel view model now shows Meeting in place of Travel.
            await AppFixture.Until(() => panel.LabelProjectStatusText == "Roof - " + ETaskTypeTypeExtension.ToFriendlyString(ETaskType.Meeting) && panel.CanExecute);

            await f.Main(() => panel.ProjectsCommand.Execute(null));
            options = (ProjectsInitialOptionsViewModel)(await f.ShownAsync<ProjectsInitialOptionsView>(app)).BindingContext;
            await AppFixture.Until(() => options.Items?.Count == 4);
            // Choosing NoProjectAssigned removes the project and returns to the panel.
            await f.Main(() => options.SelectedItem = options.Items.Single(i => i.Type == EOptionType.NoProjectAssigned));
            await f.ShownAsync<TimeRecordPanelView>(app);
            await AppFixture.Until(() => panel.LabelCustomerStatusText == AppResources.TimeRecordPanel_NoProjectAssigned && panel.CanExecute);
            // After leaving, the user has no default project stored.
            Assert.Null(await f.Main(() => projects.GetUserDefaultProjectAsync()));
        }

        [Fact]
        public async Task Profile_changes_name_time_zone_photo_and_language_and_keeps_them_after_signing_in_again()
        {
            // The credentials are kept to sign in again at the end.
            var (email, password) = await f.NewCompanyAsync();
            var (app, page) = await OpenFromMenuAsync<ProfileView>();
            var profile = (ProfileViewModel)page.BindingContext;
            // A new company's manager is named Manager; waiting for it and for the time zones
            // ensures the profile has loaded.
            await AppFixture.Until(() => profile.PickerTimeZones?.Count > 0 && profile.EntryNameText == "Manager");

            await f.Main(() => profile.OnTapPhotoCommand.Execute(null));
            // Tapping the photo replaces the image with one loaded from a URI.
            await AppFixture.Until(() => profile.UserPhotoSource is UriImageSource);
            await AppFixture.Until(() => Screen.Current(app) is ProfileView && profile.CanExecute);

            // Picker entries are display strings; the first one containing Tokyo is the target.
            var tokyo = profile.PickerTimeZones.First(z => z.Contains("Tokyo"));
            var ui = System.Globalization.CultureInfo.CurrentUICulture;
            await f.Main(() =>
            {
                profile.EntryNameText = "Marta Vidal";
                profile.PickerTimeZonesIndex = profile.PickerTimeZones.IndexOf(tokyo);
                // The UI culture is French only while the save command runs and is restored in
                // finally; the stored language is checked later.
                System.Globalization.CultureInfo.CurrentUICulture = new System.Globalization.CultureInfo("fr-FR");
                try { profile.SaveProfileCommand.Execute(null); }
                finally { System.Globalization.CultureInfo.CurrentUICulture = ui; }
            });
            await AppFixture.Until(() => profile.CanExecute);

            // Signing in again reloads the user from the API, so the checks below see stored
            // values, not the edited view model.
            Assert.True(await f.SignInAsync(email, password));
            var (app2, again) = await OpenFromMenuAsync<ProfileView>();
            var reloaded = (ProfileViewModel)again.BindingContext;
            await AppFixture.Until(() => reloaded.PickerTimeZones?.Count > 0 && reloaded.EntryNameText == "Marta Vidal");
            // The reloaded picker points at the same Tokyo entry.
            Assert.Equal(tokyo, reloaded.PickerTimeZones[reloaded.PickerTimeZonesIndex]);
            // The stored time zone id for that entry is Tokyo Standard Time.
            Assert.Equal("Tokyo Standard Time", SessionData.LoggedUser.Replicated.TimeZoneId);
            Assert.Contains("/api/Users/Photo", SessionData.LoggedUser.Replicated.PhotoInfo.UrlHiResPhoto);
            var store = f.Api.Services.GetRequiredService<ApiServer.Store>();
            // The store is locked while reading; the saved language is FRENCH, taken from the UI
            // culture at save time.
            lock (store) Assert.Equal("FRENCH", ApiServer.Store.Str(store.Find("users", SessionData.LoggedUser.Id), "Language"));

            // "Set a new password" mails the link whose page sets it.
            var sent = $"[alert] {AppResources.Alert_Informative}: {AppResources.Profile_EmailSent}";
            // Relative count, as the same informative alert may have been logged by an earlier
            // test.
            int before = Said(sent);
            await f.Main(() => reloaded.SetNewPasswordCommand.Execute(null));
            await AppFixture.Until(() => Said(sent) == before + 1);
            // The link's pairs are copied into a new dictionary and handed to OnAppLinkReceived,
            // as a mailed link would be on the device.
            var link = f.Outbox.Mails.Last(m => m.To == email).Link.ToDictionary(p => p.Key, p => p.Value);
            await f.Main(() => app2.OnAppLinkReceived(link));
            var set = (SetNewPasswordViewModel)(await f.ShownAsync<SetNewPasswordView>(app2)).BindingContext;
            // Both password fields get the same value and the legal conditions box is ticked
            // before the password is set.
            await f.Main(() => { set.NewPassword = set.ConfirmPassword = "secret9"; set.IsLegalConditionsChecked = true; set.SetPasswordCommand.Execute(null); });
            // Setting the password sends the app back to LoginView.
            await AppFixture.Until(() => app2.MainPage is LoginView);
            // Signing in with the new password succeeds.
            Assert.True(await f.SignInAsync(email, "secret9"));
        }

        [Fact]
        public async Task Profile_keeps_the_users_time_zone_when_only_the_name_changes()
        {
            await f.NewCompanyAsync();
            var (_, page) = await OpenFromMenuAsync<ProfileView>();
            var profile = (ProfileViewModel)page.BindingContext;
            // Waits for load and CanExecute so only the name is changed, with the time zone left
            // as loaded.
            await AppFixture.Until(() => profile.PickerTimeZones?.Count > 0 && profile.EntryNameText == "Manager" && profile.CanExecute);
            await f.Main(() => { profile.EntryNameText = "Marta Vidal"; profile.SaveProfileCommand.Execute(null); });
            await AppFixture.Until(() => profile.CanExecute);
            var store = f.Api.Services.GetRequiredService<ApiServer.Store>();
            lock (store)
            {
                var user = store.Find("users", SessionData.LoggedUser.Id);
                // Name and time zone are compared together; the zone stays Romance Standard Time,
                // the value the new company starts with.
                Assert.Equal(("Marta Vidal", "Romance Standard Time"), (ApiServer.Store.Str(user, "Name"), ApiServer.Store.Str((System.Text.Json.Nodes.JsonObject)user["Replicated"], "TimeZoneId")));
            }
        }

        [Fact]
        public async Task A_message_to_marketing_reaches_the_api_and_an_empty_one_is_refused()
        {
            var (email, _) = await f.NewCompanyAsync();
            var (_, page) = await OpenFromMenuAsync<SendMessageToMarketingView>();
            var message = (SendMessageToMarketingViewModel)page.BindingContext;
            var text = $"Please add a dark theme {Guid.NewGuid():N}";
            await f.Main(() => { message.TextMessageText = text; message.SendMessageCommand.Execute(null); });
            // A successful send clears the text field.
            await AppFixture.Until(() => message.CanExecute && message.TextMessageText == "");
            // The body carries a Guid, so Single finds exactly this test's mail.
            var mail = f.Outbox.Mails.Single(m => m.Body == text);
            Assert.Equal("marketing", mail.To);
            // The subject includes the sender's e-mail.
            Assert.Contains(email, mail.Subject);

            var warning = $"[alert] {AppResources.Alert_Warning}: {AppResources.SendMessageToMarketing_EmptyText}";
            // Both the dialog count and the mail count are recorded before sending empty text.
            int before = Said(warning), mails = f.Outbox.Mails.Count;
            await f.Main(() => message.SendMessageCommand.Execute(null));
            await AppFixture.Until(() => Said(warning) == before + 1 && message.CanExecute);
            // An empty message adds no mail.
            Assert.Equal(mails, f.Outbox.Mails.Count);
        }

        [Theory]
        [InlineData("es-ES", "https://support.example/portal/kb")]
        [InlineData("fr-FR", "https://help.example/kb/english")]
        public async Task Help_opens_the_address_for_the_users_language(string culture, string address)
        {
            await f.NewCompanyAsync();
            var ui = System.Globalization.CultureInfo.DefaultThreadCurrentUICulture;
            // DefaultThreadCurrentUICulture sets the UI culture for threads that have none set
            // explicitly, so the page code sees it; it is restored in finally.
            System.Globalization.CultureInfo.DefaultThreadCurrentUICulture = new System.Globalization.CultureInfo(culture);
            try
            {
                var (_, page) = await OpenFromMenuAsync<WebHelpView>();
                // Waits until the view model has a source and the WebView named Browser shows a
                // URL source.
                await AppFixture.Until(() => ((WebHelpViewModel)page.BindingContext).BrowserSource != null && page.FindByName<WebView>("Browser").Source is UrlWebViewSource);
                // The URL opened must match the one given for this culture.
                Assert.Equal(address, ((UrlWebViewSource)page.FindByName<WebView>("Browser").Source).Url);
            }
            finally { System.Globalization.CultureInfo.DefaultThreadCurrentUICulture = ui; }
        }

        [Fact]
        public async Task Notifications_are_listed_and_marked_read_and_the_unread_count_follows()
        {
            // The manager's credentials are kept for signing back in after the employee's actions.
            var (email, password) = await f.NewCompanyAsync();
            var employee = await f.AddUserAsync(ERole.Employee);
            Assert.True(await f.SignInAsync(employee.Email, employee.Password));
            await f.Main(async () =>
            {
                var records = Startup.ServiceProvider.GetService<TimeRecordsBL>();
                Assert.True(await records.RegisterStartWorkdayAsync(SessionData.LoggedUser));
                // Finds the employee's workday from records between yesterday and one minute from
                // now; Single requires exactly one record.
                var workday = (await records.GetTimeRecordByUserAsync(SessionData.LoggedUser.Id, DateTime.Today.AddDays(-1), DateTime.Now.AddMinutes(1))).Single().WorkDayId;
                await records.DeleteWorkdayAsync(workday);
                await records.DeleteWorkdayAsync(workday);
            });
            // Signing back in as the manager, who is the one shown the notifications.
            Assert.True(await f.SignInAsync(email, password));

            var app = await f.StartAppAsync();
            await AppFixture.Until(() => app.MainPage is MenuView);
            var menu = (LeftMenuViewModel)app.MainPage.BindingContext;
            // The menu shows the unread count as text, here "2".
            await AppFixture.Until(() => menu.NotificationsIsVisible && menu.NotificationsNumberText == "2");
            await f.Main(() => menu.InAppNotificationsCommand.Execute(null));
            await AppFixture.Until(() => Screen.Current(app) is InAppNotificationsView);
            var list = (InAppNotificationsViewModel)(await AppFixture.ScreenOf(app)).BindingContext;
            await AppFixture.Until(() => list.InAppNotificationsListItemsSource?.Count == 2 && list.CanExecute);
            // Each notification's message names the employee user.
            Assert.All(list.InAppNotificationsListItemsSource, n => Assert.Contains("User Employee", n.Message));

            // Marking one read removes it from the list.
            await f.Main(() => list.MarkReadCommand.Execute(list.InAppNotificationsListItemsSource[0]));
            await AppFixture.Until(() => list.InAppNotificationsListItemsSource?.Count == 1 && list.CanExecute);
            var notifications = Startup.ServiceProvider.GetService<InAppNotificationsBL>();
            // The stored unread count drops to one.
            Assert.Equal(1, await f.Main(() => notifications.GetNumberUnreadAsync()));

            await f.Main(() => list.MarkAllReadCommand.Execute(null));
            // With nothing unread the empty-state stack replaces the list.
            await AppFixture.Until(() => list.StackNoPendingIsVisible && !list.InAppNotificationsListIsVisible && list.CanExecute);
            // The device badge is cleared to zero as well.
            await AppFixture.Until(() => DeviceServices.Badge == 0);
            Assert.Equal(0, await f.Main(() => notifications.GetNumberUnreadAsync()));
        }
    }
}
