// Stand-in for Plugin.Settings: the values are kept in the same file as the Xamarin.Essentials
// Preferences stand-in.
using Plugin.Settings.Abstractions;
using Xamarin.Essentials;

namespace Plugin.Settings.Abstractions
{
    public interface ISettings
    {
        string GetValueOrDefault(string key, string defaultValue);
        bool AddOrUpdateValue(string key, string value);
    }
}

namespace Plugin.Settings
{
    public static class CrossSettings
    {
        public static ISettings Current { get; } = new PreferencesSettings();

        class PreferencesSettings : ISettings
        {
            public string GetValueOrDefault(string key, string defaultValue) => Preferences.Get(key, defaultValue);

            /// <summary>
            /// Always reports success.
            /// </summary>
            public bool AddOrUpdateValue(string key, string value)
            {
                Preferences.Set(key, value);
                return true;
            }
        }
    }
}
