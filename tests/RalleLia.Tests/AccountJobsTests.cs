/*
 * End-to-end tests of the app's account flows. They cover signed-out and signed-in starts,
 * registration, sign-in and sign-out, password recovery, e-mail validation and change, legal
 * conditions, app links and push data, all driven through the real view models and pages. Most
 * tests create a company through the shared fixture, start the app, act on a view model inside
 * f.Main, and then poll with AppFixture.Until for the page or message they expect, because the
 * commands are fired without awaiting their work. SessionData, the environment variables,
 * UserDialogs.Shown and PlatformStub.Alerts are static and outlive each test. For that reason the
 * message lists are cleared just before the step whose messages are checked, and switched settings
 * are put back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using Acr.UserDialogs;
using Microsoft.Extensions.DependencyInjection;
using RalleLia.BL;
using RalleLia.Helpers;
using RalleLia.Models.Enums;
using RalleLia.Resources;
using RalleLia.ViewModels;
using RalleLia.Views;
using Stubs.Platform;
using Xamarin.Forms;
using Xunit;

using static RalleLia.Tests.AppFixture;

namespace RalleLia.Tests
{
    /// <summary>
    /// Sharing the "App" collection makes xUnit inject the one AppFixture and keeps these tests
    /// from running in parallel with others in it, which the static session and alert state
    /// require.
    /// </summary>
    [Collection("App")]
    public class AccountJobsTests
    {
        readonly AppFixture f;
        public AccountJobsTests(AppFixture f) { this.f = f; }

        /// <summary>
        /// Signing out here is a reset of SessionData, not a menu action.
        /// </summary>
        Task SignOutAsync() => f.Main(() => SessionData.Reset());

        /// <summary>
        /// A page bound to another view-model type makes this cast throw InvalidCastException at
        /// that step.
        /// </summary>
        static T Vm<T>(Page page) => (T)page.BindingContext;

        /// <summary>The page the menu shows, inside its navigation pages.</summary>
        static Page Detail(App app)
        {
            // The cast throws unless the menu is the main page, so callers wait for MenuView
            // first. Nested NavigationPages are unwrapped to the page on top: a NavigationPage
            // holding ManagerDashboardView gives ManagerDashboardView.
            Page page = ((MenuView)app.MainPage).Detail;
            while (page is NavigationPage n) page = n.CurrentPage;
            return page;
        }

        /// <summary>A signed-out start: the welcome carousel, whose last slide is the login screen.</summary>
        async Task<(App App, LoginViewModel Login)> StartSignedOutAsync()
        {
            // Signing out first makes the start show the welcome carousel whatever session an
            // earlier test left behind.
            await SignOutAsync();
            await Task.Delay(1000); // the last app's screens end their loading (refused once signed out) before the next start
            var app = await f.StartAppAsync();
            await AppFixture.Until(() => app.MainPage is WelcomeCarouselView);
            var carousel = (WelcomeCarouselView)app.MainPage;
            // Jumping to the last child skips the intro slides. The view model is then read from
            // the shown screen, which the first test checks is LoginView.
            await f.Main(() => carousel.CurrentPage = carousel.Children.Last());
            return (app, Vm<LoginViewModel>(await ScreenOf(app)));
        }

        /// <summary>Signs the manager's legal conditions through the app's BL, as the sign screen does.</summary>
        Task SignLegalAsync() => f.Main(async () =>
        {
            // With both condition types signed beforehand, a later login reaches the menu. Without
            // this step, as in the legal-conditions test, it stops at SignNewLegalConditionsView.
            var legal = Startup.ServiceProvider.GetService<LegalConditionsBL>();
            Assert.True(await legal.SignLastVersionAsync(ELegalConditionType.PersonalData));
            Assert.True(await legal.SignLastVersionAsync(ELegalConditionType.GeneralConditions));
        });

        /// <summary>
        /// The command runs without awaiting its work, so callers wait on the resulting page, alert
        /// or error flag.
        /// </summary>
        Task LogInAsync(LoginViewModel login, string email, string password) => f.Main(() =>
        {
            login.EmailText = email;
            login.PasswordText = password;
            login.LoginCommand.Execute(null);
        });

        [Fact]
        public async Task First_launch_signed_out_shows_welcome_carousel_ending_in_login()
        {
            var (app, _) = await StartSignedOutAsync();
            Assert.IsType<LoginView>(await ScreenOf(app));
        }

        [Theory]
        [InlineData(ERole.Manager, typeof(ManagerDashboardView))]
        [InlineData(ERole.Employee, typeof(TimeRecordPanelView))]
        public async Task Signed_in_start_shows_the_menu_with_the_roles_home(ERole role, Type home)
        {
            await f.NewCompanyAsync();
            // The Manager row signs in no one, so it relies on NewCompanyAsync leaving its manager
            // signed in. For another role, a user is added and signed in over that session.
            if (role != ERole.Manager)
            {
                var user = await f.AddUserAsync(role);
                Assert.True(await f.SignInAsync(user.Email, user.Password));
            }
            var app = await StartSignedInAsync();
            Assert.IsType(home, Detail(app));
        }

        [Fact]
        public async Task A_signed_in_start_in_pin_mode_shows_the_pin_screen()
        {
            await f.NewCompanyAsync();
            // InPinMode is static, so the finally puts it back even when the wait fails; otherwise
            // later starts would also open PinView.
            SessionData.InPinMode = true;
            try
            {
                var app = await f.StartAppAsync();
                await AppFixture.Until(() => app.MainPage is PinView);
            }
            finally { SessionData.InPinMode = false; }
        }

        [Fact]
        public async Task With_the_sign_in_service_out_of_reach_the_no_connection_page_retries_into_the_menu()
        {
            await f.NewCompanyAsync();
            // An expiry of DateTime.MinValue makes the stored token already expired, so the start
            // has to reach the token service set just below.
            SessionData.TokenExpirationDate = DateTime.MinValue;
            var token = Environment.GetEnvironmentVariable("RALLELIA_URL_TOKEN");
            // The previous value is restored in the finally even if the start throws. If it was
            // null, SetEnvironmentVariable deletes the variable again.
            Environment.SetEnvironmentVariable("RALLELIA_URL_TOKEN", "http://127.0.0.1:9/connect/token");
            App app;
            try { app = await f.StartAppAsync(); }
            finally { Environment.SetEnvironmentVariable("RALLELIA_URL_TOKEN", token); }
            await AppFixture.Until(() => app.MainPage is NoConnectionForAuthenticationView);

            // The working address is put into Startup.URL_TOKEN before the retry, so the retry can
            // get a token and go on to MenuView.
            Startup.URL_TOKEN = token;
            await f.Main(() => Vm<NoConnectionForAuthenticationViewModel>(app.MainPage).RetryCommand.Execute(null));
            await AppFixture.Until(() => app.MainPage is MenuView);
        }

        /// <summary>From the login screen, "register" and the role chosen: the page it opens, once it has appeared.</summary>
        async Task<(App App, Page Page)> ChooseRoleAsync(string role)
        {
            var (app, login) = await StartSignedOutAsync();
            await f.Main(() => login.RegisterFreeCommand.Execute(null));
            // Waits until both roles are loaded, since the choice below looks its role up by RolId
            // and First would throw on a missing one.
            await AppFixture.Until(() => Vm<SelectCompanyOrEmployeeViewModel>(Stubs.Platform.Screen.Current(app))?.RolesItems?.Count == 2);
            var select = Vm<SelectCompanyOrEmployeeViewModel>(await ScreenOf(app));
            // Setting SelectedRole is what navigates; the next wait holds until the selection
            // screen has gone.
            await f.Main(() => select.SelectedRole = select.RolesItems.First(r => r.RolId == role));
            await AppFixture.Until(() => Stubs.Platform.Screen.Current(app) is not SelectCompanyOrEmployeeView);
            await Task.Delay(200); // its Appearing resets the error labels
            return (app, await ScreenOf(app));
        }

        [Fact]
        public async Task Registering_a_taken_e_mail_or_bad_fields_is_refused_with_the_views_messages()
        {
            // The new company's manager already owns this e-mail, which makes it the taken
            // address.
            var taken = await f.NewCompanyAsync();
            var register = Vm<RegisterViewModel>((await ChooseRoleAsync("Manager")).Page);
            // Cleared so that Single below sees only the dialog raised by this command.
            UserDialogs.Shown.Clear();
            await f.Main(() =>
            {
                register.EmailText = taken.Email;
                // "a+b" draws the invalid-characters message and differs from its confirmation,
                // while the name, company and acceptance fields stay empty so their errors show as
                // well.
                register.PasswordText = "a+b";
                register.ConfirmPasswordText = "other";
                register.RegisterFreeCommand.Execute(null);
            });
            await AppFixture.Until(() => UserDialogs.Shown.Any());
            // Only one alert appears, for the taken address; the other faults show as field
            // errors, checked next.
            Assert.Equal($"[alert] {AppResources.Alert_Warning}: {AppResources.Register_EmailAlreadyRegistered}", UserDialogs.Shown.Single());
            Assert.True(register.AcceptConditionsErrorIsVisible && register.YourNameErrorIsVisible && register.CustomerNameErrorIsVisible);
            Assert.Equal(AppResources.Login_PasswordInvalidCharacters, register.PasswordErrorText);
            Assert.Null(SessionData.LoggedUser);
        }

        [Fact]
        public async Task A_company_registers_and_its_manager_reaches_the_menu()
        {
            Environment.SetEnvironmentVariable("RALLELIA_TIMEZONE", "Asia/Tokyo"); // a phone zone the app's time-zone table lacks
            var (app, page) = await ChooseRoleAsync("Manager");
            var register = Vm<RegisterViewModel>(page);
            await f.Main(() => register.ViewLegalConditionsCommand.Execute(null));
            var doc = Vm<LegalConditionsDocViewModel>(await f.ShownAsync<LegalConditionsDocView>(app));
            // The document is ready once its browser points at some version of the general
            // conditions and CanExecute is set; only then is it popped.
            await AppFixture.Until(() => doc.BrowserSource?.Url?.Contains("/legal/GeneralConditions?version=") == true && doc.CanExecute);
            await f.Main(() => page.Navigation.PopAsync());
            await f.ShownAsync<RegisterView>(app);
            // A fresh address on each run keeps the registration from clashing with earlier ones.
            var email = $"new{Guid.NewGuid():N}@example.com";
            await f.Main(() =>
            {
                register.CustomerNameText = "Acme";
                register.YourNameText = "Ana";
                register.EmailText = email;
                register.PasswordText = register.ConfirmPasswordText = "pass1";
                register.SwitchAcceptToggle = true;
                register.RegisterFreeCommand.Execute(null);
            });
            // A new registration shows the tutorial as the main page before the menu; its last
            // page holds the one button that finishes it.
            await AppFixture.Until(() => app.MainPage is TutorialView);
            // Single fails if the last tutorial page holds no button or more than one.
            var finish = await f.Main(() => Task.FromResult(((TutorialView)app.MainPage).Children.Last().LogicalChildren
                .SelectMany(Descendants).OfType<Button>().Single()));
            // SendClicked through IButtonController raises the button's Clicked as a tap would.
            await f.Main(() => ((IButtonController)finish).SendClicked());
            await AppFixture.Until(() => app.MainPage is MenuView);
            Assert.IsType<ManagerDashboardView>(Detail(app));
            Assert.Equal(email, SessionData.LoggedUser.Email);
            Assert.Equal(ERole.Manager, SessionData.LoggedUser.Role);
            // The phone's zone is kept on the user even though the app's table lacks it.
            Assert.Equal("Asia/Tokyo", SessionData.LoggedUser.Replicated.TimeZoneId);
        }

        [Fact]
        public async Task An_employee_is_shown_the_sign_up_instructions()
        {
            // The employee role leads to instructions rather than to a registration form.
            Assert.IsType<EmployeeSignupInstructionsView>((await ChooseRoleAsync("Employee")).Page);
        }

        [Fact]
        public async Task Sign_in_then_sign_out_from_the_menu()
        {
            var manager = await f.NewCompanyAsync();
            await SignLegalAsync();
            var (app, login) = await StartSignedOutAsync();
            await LogInAsync(login, manager.Email, manager.Password);
            await AppFixture.Until(() => app.MainPage is MenuView);
            Assert.Equal(manager.Email, SessionData.LoggedUser.Email);

            // Opening the LoginView entry signs out; after that, the stored e-mail is an empty
            // string.
            await OpenFromMenuAsync(app, typeof(LoginView));
            Assert.Equal("", SessionData.Email);

            // An address typed with capitals in its domain signs in as well.
            await LogInAsync(Vm<LoginViewModel>(await ScreenOf(app)), manager.Email.Replace("@example.com", "@Example.COM"), manager.Password);
            await AppFixture.Until(() => app.MainPage is MenuView);
        }

        [Fact]
        public async Task A_wrong_password_shows_the_login_error_and_a_blank_one_the_required_message()
        {
            var manager = await f.NewCompanyAsync();
            var (app, login) = await StartSignedOutAsync();
            // Cleared so that Any and Last see only this attempt's alert.
            PlatformStub.Alerts.Clear();
            await LogInAsync(login, manager.Email, "wrong");
            await AppFixture.Until(() => PlatformStub.Alerts.Any());
            // Contains rather than Equal, since alerts are recorded as "title: message", as the
            // link test compares them.
            Assert.Contains(AppResources.Login_InvalidUserNameOrPassword, PlatformStub.Alerts.Last());

            // A password of spaces counts as blank. It is refused on the screen itself, with a
            // field error and no navigation.
            await LogInAsync(login, manager.Email, "   ");
            await AppFixture.Until(() => login.PasswordErrorIsVisible);
            Assert.Equal(AppResources.Login_PasswordError, login.PasswordErrorText);
            Assert.IsType<LoginView>(await ScreenOf(app));

            PlatformStub.Alerts.Clear();
            await LogInAsync(login, manager.Email, "wrong");
            await AppFixture.Until(() => PlatformStub.Alerts.Any());
            Assert.False(login.PasswordErrorIsVisible); // the blank password's message goes once one is typed
        }

        [Fact]
        public async Task Password_recovery_mails_a_link_that_sets_a_new_password()
        {
            var manager = await f.NewCompanyAsync();
            // Signed in advance so that the final login with the new password reaches the menu.
            await SignLegalAsync();
            var (app, login) = await StartSignedOutAsync();
            await f.Main(() => login.ForgotPasswordCommand.Execute(null));
            await AppFixture.Until(() => Stubs.Platform.Screen.Current(app) is RecoverPasswordView);
            var recover = Vm<RecoverPasswordViewModel>(await ScreenOf(app));
            await f.Main(() => { recover.EmailText = manager.Email; recover.RecoverPasswordCommand.Execute(null); });
            await AppFixture.Until(() => recover.ExplanationIsVisible);
            Assert.Equal(AppResources.RecoverPassword_Instructions, recover.ExplanationText);

            // The last mail to the manager carries the link parameters, copied into a new
            // Dictionary for OnAppLinkReceived.
            var link = f.Outbox.Mails.Last(m => m.To == manager.Email).Link.ToDictionary(p => p.Key, p => p.Value);
            await f.Main(() => app.OnAppLinkReceived(link));
            await AppFixture.Until(() => Stubs.Platform.Screen.Current(app) is SetNewPasswordView);
            var set = Vm<SetNewPasswordViewModel>(await ScreenOf(app));
            // The legal-conditions link opens NavigationWebView on its address; its close button comes back.
            await f.Main(() => set.LegalConditionsCommand.Execute(null));
            var web = await f.ShownAsync<NavigationWebView>(app);
            // The WebView named Browser has to show the fixed personal-data address that this link
            // opens.
            Assert.Equal("https://www.company.example/tratamiento-de-datos-personales-2/", ((UrlWebViewSource)web.FindByName<WebView>("Browser").Source).Url);
            // The close control is taken as the only ImageButton among the children of the
            // StackLayouts directly inside the page's AbsoluteLayout; Single fails if the layout
            // changes.
            await f.Main(() => ((AbsoluteLayout)web.Content).Children.OfType<StackLayout>().SelectMany(s => s.Children).OfType<ImageButton>().Single().SendClicked());
            await f.ShownAsync<SetNewPasswordView>(app);
            await f.Main(() =>
            {
                set.NewPassword = set.ConfirmPassword = "newpass";
                set.IsLegalConditionsChecked = true;
                set.SetPasswordCommand.Execute(null);
            });
            // Success shows LoginView as the main page. Signing in with "newpass" then proves that
            // the new password was stored.
            await AppFixture.Until(() => app.MainPage is LoginView);
            await LogInAsync(Vm<LoginViewModel>(app.MainPage), manager.Email, "newpass");
            await AppFixture.Until(() => app.MainPage is MenuView);
        }

        [Fact]
        public async Task A_refused_new_password_shows_the_views_message_and_keeps_the_old_one()
        {
            var manager = await f.NewCompanyAsync();
            // Recovery is asked through the BL directly, skipping the screens, only to get a token
            // from the mailed link.
            await f.Main(() => Startup.ServiceProvider.GetService<UsersBL>().RecoverPasswordAsync(manager.Email));
            var token = f.Outbox.Mails.Last(m => m.To == manager.Email).Link["token"];
            // The view is built by hand with that token instead of being navigated to, and only
            // its view model is used.
            var set = await f.Main(() => Task.FromResult(Vm<SetNewPasswordViewModel>(new SetNewPasswordView(token))));
            UserDialogs.Shown.Clear();
            // "one" and "two" differ, so the single warning is the no-match message.
            await f.Main(() => { set.NewPassword = "one"; set.ConfirmPassword = "two"; set.SetPasswordCommand.Execute(null); });
            await AppFixture.Until(() => UserDialogs.Shown.Any());
            Assert.Equal($"[alert] {AppResources.Alert_Warning}: {AppResources.SetNewPasswordPage_PasswordsNoMatchError}", UserDialogs.Shown.Single());
            // The old password still signs in, so the refused change altered nothing.
            Assert.True(await f.SignInAsync(manager.Email, manager.Password));
        }

        /// <summary>Taps the menu item that opens the page type and returns the page shown.</summary>
        async Task<Page> OpenFromMenuAsync(App app, Type target)
        {
            // The wait compares exact types, so a page that only derives from target would not
            // count as opened.
            await f.TapMenuAsync(app, target);
            await AppFixture.Until(() => Stubs.Platform.Screen.Current(app).GetType() == target);
            return await ScreenOf(app);
        }

        /// <summary>A signed-in start, once the refresh it runs in the background has ended (it signs in again).</summary>
        async Task<App> StartSignedInAsync()
        {
            bool refreshed = false;
            // A fresh object is the subscriber key, so Unsubscribe removes this handler and no
            // other.
            var token = new object();
            // Subscribed before the start so that a menu update sent while the app starts is not
            // missed.
            MessagingCenter.Subscribe<Application>(token, "MenuViewFlyout_MenuUpdate", _ => refreshed = true);
            var app = await f.StartAppAsync();
            // MenuView alone is not enough: the flag shows that the background refresh has sent
            // its menu update.
            await AppFixture.Until(() => app.MainPage is MenuView && refreshed);
            MessagingCenter.Unsubscribe<Application>(token, "MenuViewFlyout_MenuUpdate");
            return app;
        }

        [Fact]
        public async Task An_unvalidated_manager_resends_the_validation_mail_and_its_link_validates()
        {
            var manager = await f.NewCompanyAsync();
            var app = await StartSignedInAsync();
            var zone = await OpenFromMenuAsync(app, typeof(EmployeesZoneView));
            // For a manager whose e-mail is unvalidated, adding an employee leads to
            // EmailNotValidatedView instead.
            await f.Main(() => Vm<EmployeesZoneViewModel>(zone).AddEmployeeCommand.Execute(null));
            await AppFixture.Until(() => Stubs.Platform.Screen.Current(app) is EmailNotValidatedView);
            var notValidated = Vm<EmailNotValidatedViewModel>(await ScreenOf(app));

            // Counting first lets the wait below look for exactly one more mail to this address,
            // whatever earlier mails exist.
            int mails = f.Outbox.Mails.Count(m => m.To == manager.Email);
            await f.Main(() => notValidated.ResendEmailCommand.Execute(null));
            await AppFixture.Until(() => f.Outbox.Mails.Count(m => m.To == manager.Email) == mails + 1);

            var link = f.Outbox.Mails.Last(m => m.To == manager.Email).Link.ToDictionary(p => p.Key, p => p.Value);
            // The resent mail links to the validation view.
            Assert.Equal("ValidateEmail", link["view"]);
            await f.Main(() => app.OnAppLinkReceived(link));
            // The link first shows ValidateEmailView, and the app then returns to the waiting
            // screen; both waits are needed to see that round trip.
            await AppFixture.Until(() => Stubs.Platform.Screen.Current(app) is ValidateEmailView);
            await AppFixture.Until(() => Stubs.Platform.Screen.Current(app) is EmailNotValidatedView);
            // Once validated, the command lets the manager through to the employees zone.
            await f.Main(() => notValidated.ValidatedCommand.Execute(null));
            await AppFixture.Until(() => Stubs.Platform.Screen.Current(app) is EmployeesZoneView);
        }

        [Fact]
        public async Task The_e_mail_is_changed_with_the_mailed_code_and_then_signs_in()
        {
            var manager = await f.NewCompanyAsync();
            var app = await StartSignedInAsync();
            var profile = await OpenFromMenuAsync(app, typeof(ProfileView));
            await f.Main(() => Vm<ProfileViewModel>(profile).ChangeEmailCommand.Execute(null));
            await AppFixture.Until(() => Stubs.Platform.Screen.Current(app) is ChangeEmailView);
            var change = Vm<ChangeEmailViewModel>(await ScreenOf(app));
            // Sends a code to the current address; the second step of the form appears when that
            // is done.
            await f.Main(() => change.SendCodeCommand.Execute(null));
            await AppFixture.Until(() => change.StackStep2IsVisible);
            var newEmail = $"moved{Guid.NewGuid():N}@example.com";
            UserDialogs.Shown.Clear();
            await f.Main(() =>
            {
                // The mail body is the code itself.
                change.CodeText = f.Outbox.Mails.Last(m => m.To == manager.Email).Body;
                change.NewEmailText = newEmail;
                change.ChangeEmailCommand.Execute(null);
            });
            // Success returns to the profile with a warning-titled alert and mails a validation
            // link to the new address, both checked below.
            await AppFixture.Until(() => Stubs.Platform.Screen.Current(app) is ProfileView);
            Assert.Contains($"[alert] {AppResources.Alert_Warning}: {AppResources.ChangeEmail_ChangedSuccesfully}", UserDialogs.Shown);
            Assert.Contains(f.Outbox.Mails, m => m.To == newEmail && m.Link["view"] == "ValidateEmail");
            // A new start signs in with the stored address, the new one, and shows the menu.
            await StartSignedInAsync();
        }

        [Fact]
        public async Task A_wrong_code_is_refused_with_the_views_message()
        {
            var manager = await f.NewCompanyAsync();
            // The view is built by hand; only its view model is driven.
            var change = await f.Main(() => Task.FromResult(Vm<ChangeEmailViewModel>(new ChangeEmailView())));
            UserDialogs.Shown.Clear();
            // "123" is three characters, which draws the short-code message.
            await f.Main(() => { change.CodeText = "123"; change.NewEmailText = "x@example.com"; change.ChangeEmailCommand.Execute(null); });
            await AppFixture.Until(() => UserDialogs.Shown.Any());
            Assert.Equal($"[alert] {AppResources.Alert_Warning}: {AppResources.ChangeEmail_ErrorShortCode}", UserDialogs.Shown.Single());
            // The account still signs in with its old address.
            Assert.True(await f.SignInAsync(manager.Email, manager.Password));
        }

        [Fact]
        public async Task Legal_conditions_are_shown_read_and_signed_at_sign_in_and_again_for_a_new_version()
        {
            var manager = await f.NewCompanyAsync();
            // No SignLegalAsync here, so the manager's login stops at SignNewLegalConditionsView.
            var (app, login) = await StartSignedOutAsync();
            await LogInAsync(login, manager.Email, manager.Password);
            await AppFixture.Until(() => Stubs.Platform.Screen.Current(app) is SignNewLegalConditionsView);
            var sign = Vm<SignNewLegalConditionsViewModel>(await ScreenOf(app));

            await f.Main(() => sign.ViewLegalConditionsCommand.Execute(null));
            // The null-conditional chain keeps the wait going while another screen shows or the
            // source is not yet a URL source.
            await AppFixture.Until(() => (Stubs.Platform.Screen.Current(app)?.BindingContext as LegalConditionsViewModel)?.Source is UrlWebViewSource);
            var read = Vm<LegalConditionsViewModel>(await ScreenOf(app));
            Assert.Contains("/legal/GeneralConditions", ((UrlWebViewSource)read.Source).Url);
            // Pops back to the signing screen.
            await f.Main(() => app.MainPage.Navigation.PopAsync());

            // Continuing without the switch only sets the please-accept message; it is checked
            // straight after, with no wait.
            await f.Main(() => sign.ContinueCommand.Execute(null));
            Assert.True(sign.PleaseAcceptIsVisible);
            await f.Main(() => { sign.SwitchAcceptToggle = true; sign.ContinueCommand.Execute(null); });
            await AppFixture.Until(() => app.MainPage is MenuView);

            // Publishing a newer general-conditions version in the server's store makes the next
            // login ask for a signature again.
            ApiServer.AccountRoutes.PublishLegal(f.Api.Services.GetRequiredService<ApiServer.Store>(), "GeneralConditions", "http://127.0.0.1");
            // Signs out through the menu.
            await OpenFromMenuAsync(app, typeof(LoginView));
            await LogInAsync(Vm<LoginViewModel>(app.MainPage), manager.Email, manager.Password);
            await AppFixture.Until(() => Stubs.Platform.Screen.Current(app) is SignNewLegalConditionsView);
        }

        [Fact]
        public async Task An_employee_who_accepted_the_legal_conditions_goes_home_at_the_next_sign_in()
        {
            await f.NewCompanyAsync();
            var employee = await f.AddUserAsync(ERole.Employee);
            var (app, login) = await StartSignedOutAsync();
            await LogInAsync(login, employee.Email, employee.Password);
            // An employee's first login asks for the conditions too.
            await AppFixture.Until(() => Stubs.Platform.Screen.Current(app) is SignNewLegalConditionsView);
            var sign = Vm<SignNewLegalConditionsViewModel>(await ScreenOf(app));
            await f.Main(() => { sign.SwitchAcceptToggle = true; sign.ContinueCommand.Execute(null); });
            await AppFixture.Until(() => app.MainPage is MenuView);

            await OpenFromMenuAsync(app, typeof(LoginView));
            await LogInAsync(Vm<LoginViewModel>(app.MainPage), employee.Email, employee.Password);
            // Waiting for either screen means that a second request to sign fails the type check
            // below quickly instead of timing out.
            await AppFixture.Until(() => app.MainPage is MenuView || Stubs.Platform.Screen.Current(app) is SignNewLegalConditionsView);
            Assert.IsType<TimeRecordPanelView>(Detail(app));
        }

        [Fact]
        public async Task App_links_open_their_pages_and_refuse_with_the_codes_messages()
        {
            var manager = await f.NewCompanyAsync();
            var app = await StartSignedInAsync();
            // A base link with every key present, the unused ones blank or "0"; later copies
            // change only controller and view.
            var link = new Dictionary<string, string> { ["controller"] = "Subscriptions", ["view"] = "MeetPremium", ["token"] = "", ["email"] = "", ["id"] = "0", ["url"] = "" };
            await f.Main(() => app.OnAppLinkReceived(link));
            // On the free plan, MeetPremium opens the premium page.
            await AppFixture.Until(() => Detail(app) is PremiumInfoView);

            PlatformStub.Alerts.Clear();
            // Each premium-only route raises one plan alert; clearing after each route makes Count
            // == 1 refer to the current one.
            foreach (var route in new[] { ("Holidays", "HolidaysRequesting"), ("Holidays", "ApproveRejectHolidays"), ("TimeRecordsAssistance", "AssistedSigningPending") })
            {
                await f.Main(() => app.OnAppLinkReceived(new Dictionary<string, string>(link) { ["controller"] = route.Item1, ["view"] = route.Item2 }));
                await AppFixture.Until(() => PlatformStub.Alerts.Count == 1);
                Assert.Equal($"{AppResources.Alert_Informative}: {AppResources.App_OnlyPlanPremium}", PlatformStub.Alerts.Single());
                PlatformStub.Alerts.Clear();
            }

            // The employee signs in over the manager's session while the app stays open, so the
            // same link is now refused for the role.
            var employee = await f.AddUserAsync(ERole.Employee);
            Assert.True(await f.SignInAsync(employee.Email, employee.Password));
            await f.Main(() => app.OnAppLinkReceived(link));
            await AppFixture.Until(() => PlatformStub.Alerts.Count == 1);
            Assert.Equal($"{AppResources.Alert_Informative}: {AppResources.App_NotManagerToPremium}", PlatformStub.Alerts.Single());

            // Once signed out, the same link only asks for a login first.
            await SignOutAsync();
            PlatformStub.Alerts.Clear();
            await f.Main(() => app.OnAppLinkReceived(link));
            await AppFixture.Until(() => PlatformStub.Alerts.Count == 1);
            Assert.Equal($"{AppResources.Alert_Informative}: {AppResources.App_LoginBefore}", PlatformStub.Alerts.Single());
        }

        [Fact]
        public async Task On_the_premium_plan_links_open_their_pages_or_say_there_is_nothing_to_open()
        {
            var manager = await f.NewCompanyAsync();
            await f.PremiumAsync();
            var app = await StartSignedInAsync();
            var link = new Dictionary<string, string> { ["controller"] = "Holidays", ["view"] = "HolidaysRequesting", ["token"] = "", ["email"] = "", ["id"] = "0", ["url"] = "" };
            await f.Main(() => app.OnAppLinkReceived(link));
            await AppFixture.Until(() => Detail(app) is HolidaysRequestListView);

            var approve = new Dictionary<string, string>(link) { ["view"] = "ApproveRejectHolidays" };
            var assisted = new Dictionary<string, string>(link) { ["controller"] = "TimeRecordsAssistance", ["view"] = "AssistedSigningPending" };
            // With no holiday policy naming the manager and no pending assisted records, both
            // routes only alert.
            foreach (var (route, message) in new[] { (approve, AppResources.App_UserIsNotApprover), (assisted, AppResources.App_NoAssistedPending) })
            {
                PlatformStub.Alerts.Clear();
                await f.Main(() => app.OnAppLinkReceived(route));
                await AppFixture.Until(() => PlatformStub.Alerts.Count == 1);
                Assert.Equal($"{AppResources.Alert_Informative}: {message}", PlatformStub.Alerts.Single());
            }

            // Naming the signed-in manager as the only approver is what lets the approve link open
            // the approvals list below.
            var policy = new RalleLia.Models.HolidaysPolicy { Name = "Standard", TotalDaysPerYear = 22, MaxMonthValid = 12, MaxDayValid = 31, Approvers = new List<long> { SessionData.LoggedUser.Id }, AssignedUsers = new List<long>() };
            await f.Main(() => Startup.ServiceProvider.GetService<HolidaysBL>().AddPolicyAsync(policy));
            await f.Main(() => app.OnAppLinkReceived(approve));
            await AppFixture.Until(() => Detail(app) is HolidaysApprovalsListView);

            var store = f.Api.Services.GetRequiredService<ApiServer.Store>();
            // One start-of-workday record at 08:00 yesterday, written as a local time with no
            // zone.
            var record = new JsonObject { ["LocalTime"] = DateTime.Today.AddDays(-1).AddHours(8).ToString("yyyy-MM-ddTHH:mm:ss"), ["OperationToExecute"] = (int)EOperationToExecute.StartWorkday };
            lock (store) ApiServer.TimeRecordRoutes.ProposeAssisted(store, new JsonObject { ["UserId"] = SessionData.LoggedUser.Id, ["Records"] = new JsonArray(record) });
            Assert.True(await f.SignInAsync(manager.Email, manager.Password));
            // The link used is the last mail to the manager, expected to come from the proposal
            // above.
            var mailed = f.Outbox.Mails.Last(m => m.To == manager.Email).Link.ToDictionary(p => p.Key, p => p.Value);
            await f.Main(() => app.OnAppLinkReceived(mailed));
            await AppFixture.Until(() => Detail(app) is AssistedTimeRecordConfirmationView);
        }

        [Fact]
        public async Task Push_data_shows_the_toast_and_updates_debug_mode_notifications_and_licence()
        {
            await f.NewCompanyAsync();
            var app = await StartSignedInAsync();
            var menu = Vm<LeftMenuViewModel>(app.MainPage);
            // Storing one notice for the user on the server lets the in-app count reach "1" once
            // the push asks for an update.
            ApiServer.AccountRoutes.Notify(f.Api.Services.GetRequiredService<ApiServer.Store>(), SessionData.LoggedUser.Id, "Hello", "A notice");
            UserDialogs.Shown.Clear();
            // Flag values in the push data are the strings "true" and "false".
            await f.Main(() => Plugin.FirebasePushNotification.CrossFirebasePushNotification.Current.RaiseNotificationReceived(new Dictionary<string, object>
            {
                ["title"] = "Leave approved", ["body"] = "Leave approved", ["silent"] = "false",
                ["debugmode"] = "true", ["inappnotificationsupdate"] = "true",
            }));
            await AppFixture.Until(() => menu.DebugModeIsVisible && menu.NotificationsNumberText == "1");
            // Cleared so that the wait below sees the licence fetched because of the licenceupdate
            // push.
            SessionData.Licence = null;
            await f.Main(() => Plugin.FirebasePushNotification.CrossFirebasePushNotification.Current.RaiseNotificationReceived(
                new Dictionary<string, object> { ["licenceupdate"] = "true" }));
            await AppFixture.Until(() => SessionData.Licence != null);
            Assert.Contains("[toast] Leave approved" + Environment.NewLine, UserDialogs.Shown);
            // A new company's licence comes back on the free plan.
            Assert.Equal(EProductPlans.CHRONOS_FREE, SessionData.Licence.ProductPlan);
            // Debug mode is switched back off so that later tests do not start with it.
            await f.Main(() => { SessionData.DebugMode = false; });
        }
    }
}
