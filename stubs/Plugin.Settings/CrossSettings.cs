// Stand-in for the Plugin.Settings package (Xam.Plugins.Settings), which no registry here serves: only
// the members the app calls. It is the phone's settings store: values persist in a text file, one
// "key<TAB>value" line each, at the path in SELBETRA_SETTINGS (default: selbetra.settings in the
// user's local application data folder).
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
        string GetValueOrDefault(string key, string defaultValue);
        int GetValueOrDefault(string key, int defaultValue);
        long GetValueOrDefault(string key, long defaultValue);

        bool AddOrUpdateValue(string key, string value);
        bool AddOrUpdateValue(string key, int value);
        bool AddOrUpdateValue(string key, long value);
    }
}

namespace Plugin.Settings
{
    public static class CrossSettings
    {
        static ISettings _current;

        public static ISettings Current
        {
            get { return _current ?? (_current = new FileSettings(SettingsPath())); }
        }

        static string SettingsPath()
        {
            var path = Environment.GetEnvironmentVariable("SELBETRA_SETTINGS");
            if (string.IsNullOrEmpty(path))
            {
                path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "selbetra.settings");
            }
            return path;
        }
    }

    class FileSettings : ISettings
    {
        readonly string _path;
        readonly Dictionary<string, string> _values = new Dictionary<string, string>();

        public FileSettings(string path)
        {
            _path = path;
            if (File.Exists(path))
            {
                foreach (var line in File.ReadAllLines(path))
                {
                    var tab = line.IndexOf('\t');
                    if (tab > 0)
                    {
                        _values[line.Substring(0, tab)] = line.Substring(tab + 1);
                    }
                }
            }
        }

        public string GetValueOrDefault(string key, string defaultValue)
        {
            string value;
            return _values.TryGetValue(key, out value) ? value : defaultValue;
        }

        public int GetValueOrDefault(string key, int defaultValue)
        {
            string value;
            return _values.TryGetValue(key, out value) ? int.Parse(value, CultureInfo.InvariantCulture) : defaultValue;
        }

        public long GetValueOrDefault(string key, long defaultValue)
        {
            string value;
            return _values.TryGetValue(key, out value) ? long.Parse(value, CultureInfo.InvariantCulture) : defaultValue;
        }

        public bool AddOrUpdateValue(string key, string value)
        {
            // A null value removes the key, so the next read falls back to its default.
            if (value == null)
            {
                _values.Remove(key);
            }
            else
            {
                // Line breaks in a value become spaces here so each entry stays on one line of the
                // file. The package's platform stores keep the string exactly as given.
                _values[key] = value.Replace("\r", " ").Replace("\n", " ");
            }
            var folder = Path.GetDirectoryName(Path.GetFullPath(_path));
            Directory.CreateDirectory(folder);
            File.WriteAllLines(_path, _values.Select(kv => kv.Key + "\t" + kv.Value));
            return true;
        }

        public bool AddOrUpdateValue(string key, int value)
        {
            return AddOrUpdateValue(key, value.ToString(CultureInfo.InvariantCulture));
        }

        public bool AddOrUpdateValue(string key, long value)
        {
            return AddOrUpdateValue(key, value.ToString(CultureInfo.InvariantCulture));
        }
    }
}
