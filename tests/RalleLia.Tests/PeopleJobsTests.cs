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
    [Collection("App")]
    public class PeopleJobsTests
    {
        readonly AppFixture f;
        public PeopleJobsTests(AppFixture f) { this.f = f; }

        /// <summary>Starts the app for the signed-in user and taps the menu entry that opens T.</summary>
        async Task<(App App, T View)> OpenFromMenuAsync<T>() where T : Page
        {
            var app = await f.StartAppAsync();
            await AppFixture.Until(() => app.MainPage is MenuView);
            await f.TapMenuAsync(app, typeof(T));
            await AppFixture.Until(() => Screen.Current(app) is T);
            return (app, (T)await AppFixture.ScreenOf(app));
        }

        static Task<Page> Top(App app) => AppFixture.ScreenOf(app);

        /// <summary>The last page pushed on the menu's detail (a carousel page shows one of its children).</summary>
        static bool Pushed<T>(App app) => ((MenuView)app.MainPage).Detail.Navigation.NavigationStack.Last() is T;

        /// <summary>A new company whose manager has validated the e-mail from the mailed link.</summary>
        async Task<string> ValidatedManagerAsync()
        {
            var (email, _) = await f.NewCompanyAsync();
            var link = f.Outbox.Mails.Last(m => m.To == email && m.Link["view"] == "ValidateEmail").Link;
            Assert.True(await f.Main(() => Startup.ServiceProvider.GetService<UsersBL>().ValidateEmailAsync(link["token"])));
            return email;
        }

        [Fact]
        public async Task Manager_adds_sees_edits_and_deletes_an_employee()
        {
            await ValidatedManagerAsync();
            var (app, zone) = await OpenFromMenuAsync<EmployeesZoneView>();
            var list = (EmployeesZoneViewModel)zone.BindingContext;
            await AppFixture.Until(() => list.CanExecute && list.Items.Count == 1);

            await f.Main(() => list.AddEmployeeCommand.Execute(null));
            await AppFixture.Until(() => Screen.Current(app) is EmployeeTemplateView);
            var template = (EmployeeTemplateViewModel)(await Top(app)).BindingContext;
            await AppFixture.Until(() => template.Roles != null && template.CanExecute);
            var email = $"ann{Guid.NewGuid():N}@example.com";
            await f.Main(() =>
            {
                template.EntryUserNameText = "Ann";
                template.EntryEmailText = email;
                template.SaveEmployeeCommand.Execute(null);
            });
            await AppFixture.Until(() => Screen.Current(app) is EmployeesZoneView && list.Items.Any(i => i.Email == email));
            Assert.Equal(1, f.Outbox.Mails.Count(m => m.To == email));

            await f.Main(() => list.UserSelected = list.Items.Single(i => i.Email == email));
            await AppFixture.Until(() => Screen.Current(app) is EmployeeViewView);
            var view = (EmployeeViewViewModel)(await Top(app)).BindingContext;
            await AppFixture.Until(() => view.NameText == "Ann");
            Assert.Equal(email, view.EmailText);

            await f.Main(() => view.EditEmployeeCommand.Execute(null));
            await AppFixture.Until(() => Screen.Current(app) is EmployeeTemplateView);
            var edit = (EmployeeTemplateViewModel)(await Top(app)).BindingContext;
            await AppFixture.Until(() => edit.EntryUserNameText == "Ann" && edit.CanExecute);
            await f.Main(() => { edit.EntryUserNameText = "Ann Smith"; edit.SaveEmployeeCommand.Execute(null); });
            await AppFixture.Until(() => Screen.Current(app) is EmployeeViewView && view.NameText == "Ann Smith");

            await f.Main(() => view.EditEmployeeCommand.Execute(null));
            await AppFixture.Until(() => Screen.Current(app) is EmployeeTemplateView);
            var delete = (EmployeeTemplateViewModel)(await Top(app)).BindingContext;
            await AppFixture.Until(() => delete.EntryUserNameText == "Ann Smith" && delete.CanExecute);
            await f.Main(() => delete.DeleteEmployeeCommand.Execute(null));
            await AppFixture.Until(() => Screen.Current(app) is EmployeesZoneView && list.CanExecute && !list.Items.Any(i => i.Email == email));
        }

        async Task<(App App, EmployeeTemplateViewModel Template)> AddEmployeeFormAsync()
        {
            var (app, zone) = await OpenFromMenuAsync<EmployeesZoneView>();
            var list = (EmployeesZoneViewModel)zone.BindingContext;
            await AppFixture.Until(() => list.CanExecute && list.Items.Count > 0);
            await f.Main(() => list.AddEmployeeCommand.Execute(null));
            await AppFixture.Until(() => Screen.Current(app) is EmployeeTemplateView);
            var template = (EmployeeTemplateViewModel)(await Top(app)).BindingContext;
            await AppFixture.Until(() => template.Roles != null && template.CanExecute);
            return (app, template);
        }

        static int Said(string line) { lock (UserDialogs.Shown) return UserDialogs.Shown.Count(l => l == line); }

        [Fact]
        public async Task An_empty_or_registered_email_is_refused_with_the_codes_message()
        {
            var manager = await ValidatedManagerAsync();
            var (app, template) = await AddEmployeeFormAsync();
            await f.Main(() => { template.EntryUserNameText = "Bob"; template.SaveEmployeeCommand.Execute(null); });
            await AppFixture.Until(() => template.LabelEmailErrorIsVisible && template.CanExecute);
            Assert.Equal(AppResources.EmployeeTemplate_EmailIncorrect, template.LabelEmailErrorText);

            var warning = $"[alert] {AppResources.Alert_Warning}: {AppResources.EmployeeTemplate_EmailAlreadyRegistered}";
            int before = Said(warning);
            await f.Main(() => { template.EntryEmailText = manager; template.SaveEmployeeCommand.Execute(null); });
            await AppFixture.Until(() => Said(warning) == before + 1 && template.CanExecute);
            Assert.IsType<EmployeeTemplateView>(await Top(app));
            Assert.Single(await f.Main(() => Startup.ServiceProvider.GetService<UsersBL>().GetAllAsync()));
        }

        [Fact]
        public async Task A_team_leader_picks_employees_but_the_free_plan_refuses_the_role()
        {
            await ValidatedManagerAsync();
            var employee = await f.AddUserAsync(ERole.Employee);
            var (app, template) = await AddEmployeeFormAsync();
            await f.Main(() => template.SelectedRole = AppResources.TeamLeader);
            Assert.True(template.SelectEmployeesBtnIsVisible);
            await f.Main(() => template.SelectEmployeesCommand.Execute(null));
            await AppFixture.Until(() => Screen.Current(app) is EmployeeSelectionView);
            var selection = (EmployeeSelectionViewModel)(await Top(app)).BindingContext;
            await AppFixture.Until(() => selection.Employees?.Count == 2);
            await f.Main(() => { selection.Employees.Single(e => e.Id == employee.Id).IsSelected = true; selection.SelectEmployeesCommand.Execute(null); });
            await AppFixture.Until(() => Screen.Current(app) is EmployeeTemplateView && template.CanExecute);
            Assert.Equal(new[] { employee.Id }, selection.UsersSelected);

            await f.Main(() => { template.EntryUserNameText = "Lead"; template.EntryEmailText = $"lead{Guid.NewGuid():N}@example.com"; template.SaveEmployeeCommand.Execute(null); });
            await AppFixture.Until(() => Pushed<PremiumInfoView>(app));
            Assert.Contains($"[confirm] {AppResources.Alert_Warning}: {AppResources.EmployeeTemplate_RoleTeamLeaderOnlyInPremium} -> {AppResources.Alert_Ok}", UserDialogs.Shown);
            Assert.Equal(2, (await f.Main(() => Startup.ServiceProvider.GetService<UsersBL>().GetAllAsync())).Count);
        }

        [Fact]
        public async Task With_every_seat_taken_adding_an_employee_leads_to_the_free_plans_licences()
        {
            await ValidatedManagerAsync();
            for (int i = 0; i < 4; i++) await f.AddUserAsync(ERole.Employee);
            var (app, zone) = await OpenFromMenuAsync<EmployeesZoneView>();
            var list = (EmployeesZoneViewModel)zone.BindingContext;
            await AppFixture.Until(() => list.CanExecute && list.Items.Count == 5);
            await f.Main(() => list.AddEmployeeCommand.Execute(null));
            await AppFixture.Until(() => Screen.Current(app) is FreeAccountView);
            Assert.Contains($"[confirm] {AppResources.Alert_Warning}: {AppResources.EmployeeTemplate_DontHaveFreeLicences} -> {AppResources.Alert_BuyMoreLicences}", UserDialogs.Shown);
        }

        [Theory]
        [InlineData(EEnterpriseOption.Customers)]
        [InlineData(EEnterpriseOption.Projects)]
        public async Task Customers_and_projects_are_refused_on_the_free_plan(EEnterpriseOption option)
        {
            await f.NewCompanyAsync();
            var (app, view) = await OpenFromMenuAsync<EnterpriseView>();
            var enterprise = (EnterpriseViewModel)view.BindingContext;
            await AppFixture.Until(() => enterprise.Items != null);
            await f.Main(() => enterprise.SelectedItem = enterprise.Items.Single(i => i.EnterpriseOption == option));
            await AppFixture.Until(() => Screen.Current(app) is PremiumWarningDialogView);
            Assert.True(Pushed<EnterpriseView>(app));
        }

        [Fact]
        public async Task Profile_changes_name_time_zone_photo_and_language_and_keeps_them_after_signing_in_again()
        {
            var (email, password) = await f.NewCompanyAsync();
            var (app, page) = await OpenFromMenuAsync<ProfileView>();
            var profile = (ProfileViewModel)page.BindingContext;
            await AppFixture.Until(() => profile.PickerTimeZones?.Count > 0 && profile.EntryNameText == "Manager");

            await f.Main(() => profile.OnTapPhotoCommand.Execute(null));
            await AppFixture.Until(() => profile.UserPhotoSource is UriImageSource);
            await AppFixture.Until(() => Screen.Current(app) is ProfileView && profile.CanExecute);

            var tokyo = profile.PickerTimeZones.First(z => z.Contains("Tokyo"));
            var ui = System.Globalization.CultureInfo.CurrentUICulture;
            await f.Main(() =>
            {
                profile.EntryNameText = "Marta Vidal";
                profile.PickerTimeZonesIndex = profile.PickerTimeZones.IndexOf(tokyo);
                System.Globalization.CultureInfo.CurrentUICulture = new System.Globalization.CultureInfo("fr-FR");
                try { profile.SaveProfileCommand.Execute(null); }
                finally { System.Globalization.CultureInfo.CurrentUICulture = ui; }
            });
            await AppFixture.Until(() => profile.CanExecute);

            Assert.True(await f.SignInAsync(email, password));
            var (_, again) = await OpenFromMenuAsync<ProfileView>();
            var reloaded = (ProfileViewModel)again.BindingContext;
            await AppFixture.Until(() => reloaded.PickerTimeZones?.Count > 0 && reloaded.EntryNameText == "Marta Vidal");
            Assert.Equal(tokyo, reloaded.PickerTimeZones[reloaded.PickerTimeZonesIndex]);
            Assert.Equal("Asia/Tokyo", SessionData.LoggedUser.Replicated.TimeZoneId);
            Assert.Contains("/api/Users/Photo", SessionData.LoggedUser.Replicated.PhotoInfo.UrlHiResPhoto);
            var store = f.Api.Services.GetRequiredService<ApiServer.Store>();
            lock (store) Assert.Equal("FRENCH", ApiServer.Store.Str(store.Find("users", SessionData.LoggedUser.Id), "Language"));
        }

        [Fact]
        public async Task A_message_to_marketing_reaches_the_api_and_an_empty_one_is_refused()
        {
            var (email, _) = await f.NewCompanyAsync();
            var (_, page) = await OpenFromMenuAsync<SendMessageToMarketingView>();
            var message = (SendMessageToMarketingViewModel)page.BindingContext;
            var text = $"Please add a dark theme {Guid.NewGuid():N}";
            await f.Main(() => { message.TextMessageText = text; message.SendMessageCommand.Execute(null); });
            await AppFixture.Until(() => message.CanExecute && message.TextMessageText == "");
            var mail = f.Outbox.Mails.Single(m => m.Body == text);
            Assert.Equal("marketing", mail.To);
            Assert.Contains(email, mail.Subject);

            var warning = $"[alert] {AppResources.Alert_Warning}: {AppResources.SendMessageToMarketing_EmptyText}";
            int before = Said(warning), mails = f.Outbox.Mails.Count;
            await f.Main(() => message.SendMessageCommand.Execute(null));
            await AppFixture.Until(() => Said(warning) == before + 1 && message.CanExecute);
            Assert.Equal(mails, f.Outbox.Mails.Count);
        }

        [Theory]
        [InlineData("es-ES", "https://support.example/portal/kb")]
        [InlineData("fr-FR", "https://help.example/kb/english")]
        public async Task Help_opens_the_address_for_the_users_language(string culture, string address)
        {
            await f.NewCompanyAsync();
            var ui = System.Globalization.CultureInfo.DefaultThreadCurrentUICulture;
            System.Globalization.CultureInfo.DefaultThreadCurrentUICulture = new System.Globalization.CultureInfo(culture);
            try
            {
                var (_, page) = await OpenFromMenuAsync<WebHelpView>();
                await AppFixture.Until(() => ((WebHelpViewModel)page.BindingContext).BrowserSource != null && page.FindByName<WebView>("Browser").Source is UrlWebViewSource);
                Assert.Equal(address, ((UrlWebViewSource)page.FindByName<WebView>("Browser").Source).Url);
            }
            finally { System.Globalization.CultureInfo.DefaultThreadCurrentUICulture = ui; }
        }

        [Fact]
        public async Task Notifications_are_listed_and_marked_read_and_the_unread_count_follows()
        {
            var (email, password) = await f.NewCompanyAsync();
            var employee = await f.AddUserAsync(ERole.Employee);
            Assert.True(await f.SignInAsync(employee.Email, employee.Password));
            await f.Main(async () =>
            {
                var records = Startup.ServiceProvider.GetService<TimeRecordsBL>();
                Assert.True(await records.RegisterStartWorkdayAsync(SessionData.LoggedUser));
                var workday = (await records.GetTimeRecordByUserAsync(SessionData.LoggedUser.Id, DateTime.Today.AddDays(-1), DateTime.Now.AddMinutes(1))).Single().WorkDayId;
                await records.DeleteWorkdayAsync(workday);
                await records.DeleteWorkdayAsync(workday);
            });
            Assert.True(await f.SignInAsync(email, password));

            var app = await f.StartAppAsync();
            await AppFixture.Until(() => app.MainPage is MenuView);
            var menu = (LeftMenuViewModel)app.MainPage.BindingContext;
            await AppFixture.Until(() => menu.NotificationsIsVisible && menu.NotificationsNumberText == "2");
            await f.Main(() => menu.InAppNotificationsCommand.Execute(null));
            await AppFixture.Until(() => Screen.Current(app) is InAppNotificationsView);
            var list = (InAppNotificationsViewModel)(await Top(app)).BindingContext;
            await AppFixture.Until(() => list.InAppNotificationsListItemsSource?.Count == 2 && list.CanExecute);
            Assert.All(list.InAppNotificationsListItemsSource, n => Assert.Contains("User Employee", n.Message));

            await f.Main(() => list.MarkReadCommand.Execute(list.InAppNotificationsListItemsSource[0]));
            await AppFixture.Until(() => list.InAppNotificationsListItemsSource?.Count == 1 && list.CanExecute);
            var notifications = Startup.ServiceProvider.GetService<InAppNotificationsBL>();
            Assert.Equal(1, await f.Main(() => notifications.GetNumberUnreadAsync()));

            await f.Main(() => list.MarkAllReadCommand.Execute(null));
            await AppFixture.Until(() => list.StackNoPendingIsVisible && !list.InAppNotificationsListIsVisible && list.CanExecute);
            await AppFixture.Until(() => DeviceServices.Badge == 0);
            Assert.Equal(0, await f.Main(() => notifications.GetNumberUnreadAsync()));
        }
    }
}
