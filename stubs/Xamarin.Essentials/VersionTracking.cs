// Stand-in for Xamarin.Essentials VersionTracking and AppInfo: the versions seen are kept in the
// preferences file (see Preferences.cs); the current version is the starting program's.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Xamarin.Essentials
{
    public static class VersionTracking
    {
        const string Section = "versiontracking";
        static bool? isFirstLaunchEver;

        public static string CurrentVersion =>
            (Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly()).GetName().Version.ToString();

        // True when no version was recorded before this start.
        public static bool IsFirstLaunchEver
        {
            get
            {
                Track();
                return isFirstLaunchEver.Value;
            }
        }

        public static void Track()
        {
            if (isFirstLaunchEver.HasValue)
                return;
            var versions = FileStore.Get(Section, "versions", new List<string>());
            isFirstLaunchEver = versions.Count == 0;
            if (!versions.Contains(CurrentVersion))
                versions.Add(CurrentVersion);
            FileStore.Set(Section, "versions", versions);
        }
    }

    public static class AppInfo
    {
        public static void ShowSettingsUI() => Console.WriteLine("[settings] the app's settings page is opened");
    }
}
