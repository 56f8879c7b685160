using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;
using RalleLia.Helpers;
using Stubs.Platform;
using Xamarin.Forms;
using Xunit;

namespace RalleLia.Tests
{
    /// <summary>
    /// The stand-in API on a loopback port, the platform stand-in, and the app's settings pointed at
    /// that port: what the README's two start commands give, in one process.
    /// </summary>
    public sealed class AppFixture : IAsyncLifetime
    {
        public WebApplication Api { get; private set; }
        public ApiServer.Outbox Outbox => Api.Services.GetRequiredService<ApiServer.Outbox>();

        public async Task InitializeAsync()
        {
            Environment.SetEnvironmentVariable("RALLELIA_PREFERENCES", Path.Combine(Path.GetTempPath(), $"rallelia-{Guid.NewGuid():N}.json"));
            Api = ApiServer.Program.Build(new[] { "--urls", "http://127.0.0.1:0" });
            await Api.StartAsync();
            var url = Api.Urls.First().TrimEnd('/');
            Environment.SetEnvironmentVariable("RALLELIA_URL_API", url + "/api/");
            Environment.SetEnvironmentVariable("RALLELIA_URL_TOKEN", url + "/connect/token");
            Environment.SetEnvironmentVariable("RALLELIA_URL_RESEND_VALIDATION_EMAIL", url + "/account/resendvalidationemail?email=");
            PlatformStub.Init();
            await Main(() => Startup.Init());
        }

        public Task DisposeAsync() => Api.StopAsync();

        public Task Main(Action work) => PlatformStub.MainThread.InvokeAsync(work);
        public Task<T> Main<T>(Func<Task<T>> work) => PlatformStub.MainThread.InvokeAsync(work);
        public Task Main(Func<Task> work) => PlatformStub.MainThread.InvokeAsync(work);

        /// <summary>Starts the app as the host does and returns it once it shows a page.</summary>
        public async Task<App> StartAppAsync(System.Collections.Generic.Dictionary<string, string> link = null)
        {
            App app = null;
            await Main(() =>
            {
                app = new App(link ?? new System.Collections.Generic.Dictionary<string, string>());
                app.SendStart();
                Screen.Watch(app, null);
            });
            return app;
        }

        /// <summary>Waits, as a user looks at the screen, until the condition holds.</summary>
        public static async Task Until(Func<bool> condition, int seconds = 20)
        {
            var end = DateTime.UtcNow.AddSeconds(seconds);
            while (!await PlatformStub.MainThread.InvokeAsync(() => Task.FromResult(condition())))
            {
                if (DateTime.UtcNow > end) throw new TimeoutException("condition not met in time");
                await Task.Delay(50);
            }
        }

        public static T Get<T>() => Startup.ServiceProvider.GetService<T>();

        /// <summary>Runs the command on the main thread, as a tap on what binds it does.</summary>
        public static Task Tap(Command command, object parameter = null) => PlatformStub.MainThread.InvokeAsync(() => command.Execute(parameter));

        /// <summary>How many dialogs the app has shown so far.</summary>
        public static int Dialogs() { lock (Acr.UserDialogs.UserDialogs.Shown) return Acr.UserDialogs.UserDialogs.Shown.Count; }

        /// <summary>The element and every element under it.</summary>
        public static System.Collections.Generic.IEnumerable<Element> Descendants(Element e) => new[] { e }.Concat(e.LogicalChildren.SelectMany(Descendants));

        /// <summary>A new company whose manager is signed in, registered through the app's own BL.</summary>
        public async Task<(string Email, string Password)> NewCompanyAsync()
        {
            var email = $"manager{Guid.NewGuid():N}@example.com";
            await Main(async () =>
            {
                var provisioning = Startup.ServiceProvider.GetService<RalleLia.BL.ProvisioningBL>();
                Assert.True(await provisioning.RegisterNewCustomerInProductAsync("Company " + email, email, "Manager", "secret1"));
                Assert.True(await SignInAsync(email, "secret1"));
            });
            return (email, "secret1");
        }

        public Task<bool> SignInAsync(string email, string password) =>
            Main(() => Startup.ServiceProvider.GetService<RalleLia.Services.AuthenticationMethod>().Authenticated(email, password));

        /// <summary>
        /// The signed-in manager adds a user of the role through the app's BL; the user sets a
        /// password from the e-mailed link, as the link's page does. Signs the manager in again.
        /// </summary>
        public async Task<(long Id, string Email, string Password)> AddUserAsync(RalleLia.Models.Enums.ERole role, string pin = null)
        {
            var email = $"user{Guid.NewGuid():N}@example.com";
            var manager = (RalleLia.Helpers.SessionData.Email, RalleLia.Helpers.SessionData.Password);
            long id = await Main(async () =>
            {
                var provisioning = Startup.ServiceProvider.GetService<RalleLia.BL.ProvisioningBL>();
                var userId = await provisioning.RegisterNewUserInCustomerAsync(email, "User " + role, role, false, pin, false, null);
                var link = Outbox.Mails.Last(m => m.To == email && m.Link["view"] == "SetNewPassword").Link;
                Assert.True(await Startup.ServiceProvider.GetService<RalleLia.BL.UsersBL>().SetNewPasswordAsync(link["token"], "secret2"));
                return userId;
            });
            Assert.True(await SignInAsync(manager.Email, manager.Password));
            return (id, email, "secret2");
        }

        /// <summary>Test only: the company's licence in the stand-in API turned premium, as a paid plan would leave it.</summary>
        public async Task PremiumAsync(string seller = "GOOGLE_PLAY")
        {
            var store = Api.Services.GetRequiredService<ApiServer.Store>();
            lock (store)
            {
                var licence = store.Find("licences", SessionData.LoggedUser.CustomerId, "CustomerId");
                licence["ProductPlan"] = "CHRONOS_PREMIUM";
                licence["SellerSource"] = seller;
                licence["LicenceInterval"] = "Month";
            }
            await Main(() => SessionData.DownloadLicence());
        }

        /// <summary>The signed-in manager's company gets customer Acme with the named project, through the app's BL; the customer's id.</summary>
        public Task<long> CustomerWithProjectAsync(string project) => Main(async () =>
        {
            await Get<RalleLia.BL.MyCustomersBL>().AddAsync("Acme");
            long customer = (await Get<RalleLia.BL.MyCustomersBL>().GetAllAsync()).Single().Id;
            await Get<RalleLia.BL.MyProjectsBL>().AddAsync(new RalleLia.Models.AddMyProjectDTO { Name = project, MyCustomerId = customer });
            return customer;
        });

        /// <summary>Taps the menu item that opens the page type, as the flyout does, once the menu is up.</summary>
        public async Task TapMenuAsync(App app, Type target)
        {
            await Until(() => app.MainPage is RalleLia.Views.MenuView);
            await Main(() =>
            {
                var menu = (RalleLia.Views.MenuView)app.MainPage;
                ((RalleLia.Views.MenuViewFlyout)menu.Flyout).MenuList.SelectedItem =
                    ((RalleLia.ViewModels.LeftMenuViewModel)menu.BindingContext).MenuItems.First(i => i.TargetType == target);
            });
        }

        /// <summary>
        /// Taps the menu's company entry, then its option, once the view model has filled every
        /// option (it fills them on a worker thread after handing the list on).
        /// </summary>
        public async Task EnterpriseOptionAsync(App app, RalleLia.Models.Enums.EEnterpriseOption option)
        {
            await TapMenuAsync(app, typeof(RalleLia.Views.EnterpriseView));
            var enterprise = (RalleLia.ViewModels.EnterpriseViewModel)(await ShownAsync<RalleLia.Views.EnterpriseView>(app)).BindingContext;
            await Until(() => enterprise.Items?.Count == Enum.GetValues(typeof(RalleLia.Models.Enums.EEnterpriseOption)).Length);
            await Main(() => enterprise.SelectedItem = enterprise.Items.Single(i => i.EnterpriseOption == option));
        }

        /// <summary>The page of the type once it is on screen (a carousel page shows one of its children).</summary>
        public async Task<T> ShownAsync<T>(App app) where T : Page
        {
            Func<T> page = () => Screen.Current(app) is var p && p is T ? (T)p : p?.Parent as T;
            await Until(() => page() != null);
            return await Main(() => Task.FromResult(page()));
        }

        /// <summary>The view model of the page on screen once it is of the type and, if given, loaded.</summary>
        public static async Task<TModel> OnScreenAsync<TModel>(App app, Func<TModel, bool> loaded = null) where TModel : RalleLia.ViewModels.BaseViewModel
        {
            await Until(() => Screen.Current(app)?.BindingContext is TModel m && (loaded == null || loaded(m)));
            return (TModel)(await ScreenOf(app)).BindingContext;
        }

        public static Task<Page> ScreenOf(Application app) => PlatformStub.MainThread.InvokeAsync(() => Task.FromResult(Screen.Current(app)));
    }

    [CollectionDefinition("App", DisableParallelization = true)]
    public class AppCollection : ICollectionFixture<AppFixture> { }
}
