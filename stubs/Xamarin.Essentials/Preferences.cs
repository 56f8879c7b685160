// Stand-in for Xamarin.Essentials Preferences and SecureStorage (the served netstandard build only
// throws): the values are kept in a JSON file, at the path in the environment variable
// RALLELIA_PREFERENCES or else under the user's local application data (or temp) folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Xamarin.Essentials
{
    static class FileStore
    {
        static readonly object gate = new object();

        static string FilePath
        {
            get
            {
                var path = Environment.GetEnvironmentVariable("RALLELIA_PREFERENCES");
                if (!string.IsNullOrEmpty(path))
                    return path;
                var folder = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                return Path.Combine(string.IsNullOrEmpty(folder) ? Path.GetTempPath() : folder, "RalleLia", "preferences.json");
            }
        }

        // Runs an action over one section of the file ("preferences", "secure", …) and saves the file
        // unless save is false.
        public static T Use<T>(string section, Func<JObject, T> action, bool save = true)
        {
            lock (gate)
            {
                var path = FilePath;
                var root = File.Exists(path) ? JsonConvert.DeserializeObject<JObject>(File.ReadAllText(path), new JsonSerializerSettings { DateParseHandling = DateParseHandling.None }) : new JObject();
                if (!(root[section] is JObject values))
                    root[section] = values = new JObject();
                var result = action(values);
                if (!save)
                    return result;
                Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
                File.WriteAllText(path, root.ToString(Formatting.Indented));
                return result;
            }
        }

        public static T Get<T>(string section, string key, T defaultValue) =>
            Use(section, values => values.TryGetValue(key, out var value) && value.Type != JTokenType.Null ? value.ToObject<T>() : defaultValue, false);

        public static void Set<T>(string section, string key, T value) =>
            Use(section, values => values[key] = value == null ? JValue.CreateNull() : JToken.FromObject(value));
    }

    public static class Preferences
    {
        const string Section = "preferences";

        public static bool ContainsKey(string key) => FileStore.Use(Section, values => values.ContainsKey(key), false);

        public static void Remove(string key) => FileStore.Use(Section, values => values.Remove(key));

        public static void Clear() => FileStore.Use(Section, values => { values.RemoveAll(); return 0; });

        public static string Get(string key, string defaultValue) => FileStore.Get(Section, key, defaultValue);
        public static bool Get(string key, bool defaultValue) => FileStore.Get(Section, key, defaultValue);
        public static int Get(string key, int defaultValue) => FileStore.Get(Section, key, defaultValue);
        public static long Get(string key, long defaultValue) => FileStore.Get(Section, key, defaultValue);
        public static DateTime Get(string key, DateTime defaultValue) => DateTime.FromBinary(FileStore.Get(Section, key, defaultValue.ToBinary()));

        /// <summary>
        /// A null string is stored as JSON null, so ContainsKey stays true; Xamarin.Essentials
        /// removes the key instead.
        /// </summary>
        public static void Set(string key, string value) => FileStore.Set(Section, key, value);
        public static void Set(string key, bool value) => FileStore.Set(Section, key, value);
        public static void Set(string key, int value) => FileStore.Set(Section, key, value);
        public static void Set(string key, long value) => FileStore.Set(Section, key, value);
        public static void Set(string key, DateTime value) => FileStore.Set(Section, key, value.ToBinary());
    }

    /// <summary>
    /// Values here are written as plain text into the shared preferences file, unlike
    /// Xamarin.Essentials, which encrypts them with the platform key store.
    /// </summary>
    public static class SecureStorage
    {
        const string Section = "secure";

        public static Task<string> GetAsync(string key) => Task.FromResult(FileStore.Get<string>(Section, key, null));

        public static Task SetAsync(string key, string value)
        {
            FileStore.Set(Section, key, value);
            return Task.CompletedTask;
        }

        public static bool Remove(string key) => FileStore.Use(Section, values => values.Remove(key));
    }
}
