// Stand-in for the phone's launcher: it does the phone's part and no more. It initialises the
// platform stand-in, creates App with the link parameters given on its command line, starts it,
// prints the page shown each time it changes, and hands on an app link (--link) or push data
// (--push) given on its command line, as the phone would.
//   dotnet run --project stubs/Host -- [key=value ...] [--link key=value ...] [--push key=value ...] [--seconds N]
using System;
using System.Collections.Generic;
using System.Threading;
using Stubs.Platform;

namespace Host
{
    static class Program
    {
        static int Main(string[] args)
        {
            var launch = new Dictionary<string, string>();
            var link = new Dictionary<string, string>();
            var push = new Dictionary<string, object>();
            int seconds = 0;
            var target = "launch";
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--link" || args[i] == "--push") { target = args[i].Substring(2); continue; }
                if (args[i] == "--seconds") { seconds = int.Parse(args[++i]); continue; }
                var kv = args[i].Split('=', 2);
                var value = kv.Length > 1 ? kv[1] : "";
                if (target == "launch") launch[kv[0]] = value;
                else if (target == "link") link[kv[0]] = value;
                else push[kv[0]] = value;
            }

            PlatformStub.Init();
            RalleLia.App app = null;
            PlatformStub.MainThread.InvokeAsync(() =>
            {
                app = new RalleLia.App(launch);
                app.SendStart();
                Screen.Watch(app, page => Console.WriteLine($"[screen] {app.MainPage.GetType().Name}: {page.GetType().FullName}"));
            }).Wait();

            if (link.Count > 0 || push.Count > 0)
            {
                Thread.Sleep(3000);
                PlatformStub.MainThread.InvokeAsync(() =>
                {
                    if (link.Count > 0) app.OnAppLinkReceived(link);
                    if (push.Count > 0) Plugin.FirebasePushNotification.CrossFirebasePushNotification.Current.RaiseNotificationReceived(push);
                }).Wait();
            }

            if (seconds > 0) Thread.Sleep(TimeSpan.FromSeconds(seconds));
            else Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
