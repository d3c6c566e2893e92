// Stand-in for the Xam.Plugins.Settings package (not served by NuGet): keeps each value in a text
// file, one "key<TAB>escaped value" line each, so settings survive a restart. The file is
// $SETTINGS_FILE, or Plugin.Settings.txt in the user's local application data folder.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Plugin.Settings.Abstractions;

namespace Plugin.Settings.Abstractions
{
    public interface ISettings
    {
        T GetValueOrDefault<T>(string key, T defaultValue);
        bool AddOrUpdateValue<T>(string key, T value);
    }
}

namespace Plugin.Settings
{
    public static class CrossSettings
    {
        public static ISettings Current { get; } = new FileSettings();
    }

    class FileSettings : ISettings
    {
        static string FilePath =>
            Environment.GetEnvironmentVariable("SETTINGS_FILE") ??
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "Plugin.Settings.txt");

        static Dictionary<string, string> Load() =>
            File.Exists(FilePath)
                ? File.ReadAllLines(FilePath).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => Uri.UnescapeDataString(p[1]))
                : new Dictionary<string, string>();

        public T GetValueOrDefault<T>(string key, T defaultValue) =>
            Load().TryGetValue(key, out var text) ? (T)Convert.ChangeType(text, typeof(T), CultureInfo.InvariantCulture) : defaultValue;

        public bool AddOrUpdateValue<T>(string key, T value)
        {
            var values = Load();
            values[key] = Convert.ToString(value, CultureInfo.InvariantCulture);
            File.WriteAllLines(FilePath, values.Select(p => p.Key + "\t" + Uri.EscapeDataString(p.Value)));
            return true;
        }
    }
}
