// Stand-in for the phone platform that Xamarin.Forms runs on (the Android/iOS renderers).
// It gives Device.PlatformServices, an ISystemResourcesProvider and a main thread with its own
// dispatcher, so pages, bindings, timers and Device.BeginInvokeOnMainThread work without a renderer.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

[assembly: Dependency(typeof(Stubs.Platform.SystemResourcesProvider))]

namespace Stubs.Platform
{
    /// <summary>The phone's main (UI) thread: one thread running queued work in order.</summary>
    public sealed class MainThreadDispatcher : SynchronizationContext
    {
        readonly BlockingCollection<(SendOrPostCallback, object)> queue = new BlockingCollection<(SendOrPostCallback, object)>();
        readonly Thread thread;

        public MainThreadDispatcher()
        {
            thread = new Thread(Loop) { IsBackground = true, Name = "MainThread" };
            thread.Start();
        }

        public bool IsCurrent => Thread.CurrentThread == thread;

        void Loop()
        {
            SetSynchronizationContext(this);
            foreach (var (callback, state) in queue.GetConsumingEnumerable())
            {
                try { callback(state); }
                catch (Exception e) { PlatformStub.Log("unhandled on main thread: " + e); }
            }
        }

        public override void Post(SendOrPostCallback d, object state) => queue.Add((d, state));

        public override void Send(SendOrPostCallback d, object state)
        {
            if (IsCurrent) { d(state); return; }
            using (var done = new ManualResetEventSlim())
            {
                Exception error = null;
                Post(_ => { try { d(state); } catch (Exception e) { error = e; } finally { done.Set(); } }, null);
                done.Wait();
                if (error != null) throw error;
            }
        }

        /// <summary>Runs work on the main thread and waits for the task it returns.</summary>
        public Task<T> InvokeAsync<T>(Func<Task<T>> work)
        {
            var tcs = new TaskCompletionSource<T>(TaskCreationOptions.RunContinuationsAsynchronously);
            Post(async _ =>
            {
                try { tcs.SetResult(await work()); }
                catch (Exception e) { tcs.SetException(e); }
            }, null);
            return tcs.Task;
        }

        public Task InvokeAsync(Func<Task> work) => InvokeAsync(async () => { await work(); return true; });

        public Task InvokeAsync(Action work) => InvokeAsync(() => { work(); return Task.CompletedTask; });
    }

    public static class PlatformStub
    {
        public static MainThreadDispatcher MainThread { get; private set; }
        public static Action<string> Log { get; set; } = Console.WriteLine;
        /// <summary>The alerts pages showed, as "title: message".</summary>
        public static readonly System.Collections.Generic.List<string> Alerts = new System.Collections.Generic.List<string>();

        /// <summary>What Forms.Init does on a phone: platform services, idiom and resources.</summary>
        public static void Init()
        {
            if (MainThread != null) return;
            MainThread = new MainThreadDispatcher();
            Device.PlatformServices = new PlatformServices();
            Device.Info = new StubDeviceInfo();
            Device.SetIdiom(TargetIdiom.Phone);
            DependencyService.Register<ISystemResourcesProvider, SystemResourcesProvider>();
            // The dialogs a page asks the platform for: printed, kept, and answered with their first button.
            MessagingCenter.Subscribe<Page, AlertArguments>(Alerts, Page.AlertSignalName, (page, a) =>
            {
                Alerts.Add($"{a.Title}: {a.Message}");
                Log($"[alert] {a.Title}: {a.Message}");
                a.SetResult(a.Accept != null);
            });
            MessagingCenter.Subscribe<Page, ActionSheetArguments>(Alerts, Page.ActionSheetSignalName, (page, a) =>
            {
                Log($"[actionsheet] {a.Title}");
                a.SetResult(a.Buttons?.FirstOrDefault() ?? a.Cancel);
            });
            DependencyService.Register<RalleLia.Interfaces.IAppBadge, DeviceServices>();
            DependencyService.Register<RalleLia.Dependencies.IAppPermissions, DeviceServices>();
            DependencyService.Register<RalleLia.Dependencies.IImageResizer, DeviceServices>();
            DependencyService.Register<RalleLia.Dependencies.IRateApp, DeviceServices>();
            DependencyService.Register<RalleLia.Dependencies.IDateTimeUtils, DeviceServices>();
            DependencyService.Register<RalleLia.ChronosAnalytics.IFirebaseAnalyticsService, DeviceServices>();
        }
    }

    /// <summary>
    /// What the renderer does with pages: it finds the page on screen (top modal, navigation top,
    /// flyout detail), sends it Appearing once it comes up (and the page it covers Disappearing), and reports it.
    /// </summary>
    public static class Screen
    {
        /// <summary>
        /// The page on screen. On the main thread of the running app it is also shown as the
        /// renderer shows it, so no look at the screen sees a page before it has appeared.
        /// </summary>
        public static Page Current(Application app)
        {
            if (app?.MainPage == null) return null;
            var modal = app.MainPage.Navigation.ModalStack;
            var page = Inner(modal.Count > 0 ? modal[modal.Count - 1] : app.MainPage);
            if (page != null && app == Application.Current && PlatformStub.MainThread.IsCurrent && Watched.TryGetValue(app, out var state))
                state.Show(page);
            return page;
        }

        static Page Inner(Page page)
        {
            switch (page)
            {
                case FlyoutPage f: return Inner(f.Detail);
                case NavigationPage n when n.CurrentPage != null: return Inner(n.CurrentPage);
                case TabbedPage t when t.CurrentPage != null: return Inner(t.CurrentPage);
                case CarouselPage c when c.CurrentPage != null: return Inner(c.CurrentPage);
                default: return page;
            }
        }

        static readonly PropertyInfo PlatformEnabled = typeof(VisualElement).GetProperty("IsPlatformEnabled", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);

        static readonly System.Collections.Generic.HashSet<NavigationPage> Animated = new System.Collections.Generic.HashSet<NavigationPage>();

        static readonly System.Runtime.CompilerServices.ConditionalWeakTable<Application, Watcher> Watched =
            new System.Runtime.CompilerServices.ConditionalWeakTable<Application, Watcher>();

        class Watcher
        {
            public Page Last;
            public Action<Page> Shown;

            public void Show(Page page)
            {
                if (page == Last) return;
                Last?.SendDisappearing();
                Last = page;
                // The renderer enables each page it shows, up to the root: queued alerts then go out.
                for (Element e = page; e != null; e = e.Parent)
                    if (e is VisualElement v) PlatformEnabled.SetValue(v, true);
                // It animates each pop: the page leaves its navigation stack on a later turn of the main loop.
                for (Element e = page; e != null; e = e.Parent)
                    if (e is NavigationPage n && Animated.Add(n))
                        ((INavigationPageController)n).PopRequested += (sender, pop) => pop.Task = Task.Delay(10).ContinueWith(_ => true);
                Shown?.Invoke(page);
                page.SendAppearing();
            }
        }

        /// <summary>Watches the app on the main thread; calls shown with each new page.</summary>
        public static void Watch(Application app, Action<Page> shown)
        {
            var state = Watched.GetValue(app, _ => new Watcher());
            state.Shown = shown;
            Device.StartTimer(TimeSpan.FromMilliseconds(50), () =>
            {
                // An app that another has replaced is no longer on screen: its pages get no more events.
                if (Application.Current != app)
                {
                    state.Last?.SendDisappearing();
                    return false;
                }
                Current(app);
                return true;
            });
        }
    }

    public class SystemResourcesProvider : ISystemResourcesProvider
    {
        public IResourceDictionary GetSystemResources() => new ResourceDictionary();
    }

    class StubDeviceInfo : DeviceInfo
    {
        public override Size PixelScreenSize => new Size(1080, 1920);
        public override Size ScaledScreenSize => new Size(360, 640);
        public override double ScalingFactor => 3;
    }

    class StubTicker : Ticker
    {
        Timer timer;
        protected override void EnableTimer() =>
            timer = new Timer(_ => PlatformStub.MainThread.Post(__ => SendSignals(), null), null, 0, 16);
        protected override void DisableTimer() { timer?.Dispose(); timer = null; }
    }

    class PlatformServices : IPlatformServices
    {
        public bool IsInvokeRequired => !PlatformStub.MainThread.IsCurrent;
        public OSAppTheme RequestedTheme => OSAppTheme.Light;
        public string RuntimePlatform => Device.Android;

        public void BeginInvokeOnMainThread(Action action) => PlatformStub.MainThread.Post(_ => action(), null);
        public Ticker CreateTicker() => new StubTicker();
        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

        public string GetHash(string input) => GetMD5Hash(input);
        public string GetMD5Hash(string input)
        {
            using (var md5 = MD5.Create())
                return BitConverter.ToString(md5.ComputeHash(Encoding.UTF8.GetBytes(input))).Replace("-", "");
        }

        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
        {
            switch (size)
            {
                case NamedSize.Micro: return 10;
                case NamedSize.Small: return 12;
                case NamedSize.Large: return 22;
                case NamedSize.Title: return 24;
                case NamedSize.Header: return 14;
                case NamedSize.Subtitle: return 16;
                case NamedSize.Caption: return 12;
                default: return 14;
            }
        }

        public Color GetNamedColor(string name) => Color.Default;

        public async Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken)
        {
            using (var client = new System.Net.Http.HttpClient())
                return new MemoryStream(await client.GetByteArrayAsync(uri));
        }

        // The app's own storage (Forms keeps its image cache there): a folder in the temp directory.
        public IIsolatedStorageFile GetUserStoreForApplication() => new AppStorage();

        public void OpenUriAction(Uri uri) => PlatformStub.Log("open uri: " + uri);

        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            Timer timer = null;
            timer = new Timer(_ => PlatformStub.MainThread.Post(__ =>
            {
                if (!callback()) timer.Dispose();
            }, null), null, interval, interval);
        }

        public void QuitApplication() => PlatformStub.Log("quit application");

        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) =>
            new SizeRequest(new Size(Math.Min(widthConstraint, 100), Math.Min(heightConstraint, 40)));
    }

    class AppStorage : IIsolatedStorageFile
    {
        static readonly string Root = Path.Combine(Path.GetTempPath(), "rallelia-storage");
        static string Full(string path) => Path.Combine(Root, path);

        public Task CreateDirectoryAsync(string path) => Task.FromResult(Directory.CreateDirectory(Full(path)));
        public Task<bool> GetDirectoryExistsAsync(string path) => Task.FromResult(Directory.Exists(Full(path)));
        public Task<bool> GetFileExistsAsync(string path) => Task.FromResult(File.Exists(Full(path)));
        public Task<DateTimeOffset> GetLastWriteTimeAsync(string path) => Task.FromResult(new DateTimeOffset(File.GetLastWriteTimeUtc(Full(path))));
        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access) => OpenFileAsync(path, mode, access, FileShare.Read);
        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access, FileShare share) =>
            Task.FromResult<Stream>(new FileStream(Full(path), mode, access, share));
    }
}
