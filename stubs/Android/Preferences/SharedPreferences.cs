// Stand-in for Android.Preferences.PreferenceManager and Android.Content.ISharedPreferences /
// ISharedPreferencesEditor of Mono.Android: the app's default preferences, kept in a JSON file in the
// app's data folder (SYMELIO_DATA, else "data" beside the program) so that they last between runs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using Android.Content;

namespace Android.Content
{
    public interface ISharedPreferences
    {
        ISharedPreferencesEditor Edit();
        string GetString(string key, string defValue);
        int GetInt(string key, int defValue);
        float GetFloat(string key, float defValue);
        bool GetBoolean(string key, bool defValue);
    }

    public interface ISharedPreferencesEditor
    {
        ISharedPreferencesEditor PutString(string key, string value);
        ISharedPreferencesEditor PutInt(string key, int value);
        ISharedPreferencesEditor PutFloat(string key, float value);
        ISharedPreferencesEditor PutBoolean(string key, bool value);
        void Apply();
    }

    // The app's data folder on this machine.
    internal static class DataFolder
    {
        internal static string Path = Environment.GetEnvironmentVariable("SYMELIO_DATA") ?? System.IO.Path.Combine(AppContext.BaseDirectory, "data");
    }
}

namespace Android.Preferences
{
    public static class PreferenceManager
    {
        static FilePreferences defaults;

        public static ISharedPreferences GetDefaultSharedPreferences(Context context)
        {
            var file = Path.Combine(DataFolder.Path, "shared_prefs", context.PackageName + "_preferences.json");
            if (defaults?.File != file) defaults = new FilePreferences(file);
            return defaults;
        }

        sealed class FilePreferences : Java.Lang.Object, ISharedPreferences
        {
            internal readonly string File;
            readonly Dictionary<string, JsonElement> values;
            readonly object gate = new object();

            internal FilePreferences(string file)
            {
                File = file;
                values = System.IO.File.Exists(file) ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(System.IO.File.ReadAllText(file)) : new Dictionary<string, JsonElement>();
            }

            T Get<T>(string key, T defValue)
            {
                // A key saved under another type, such as GetInt on a stored string, throws a
                // JsonException here, where Android throws ClassCastException.
                lock (gate) return values.TryGetValue(key, out var v) ? v.Deserialize<T>() : defValue;
            }

            public string GetString(string key, string defValue) => Get(key, defValue);
            public int GetInt(string key, int defValue) => Get(key, defValue);
            public float GetFloat(string key, float defValue) => Get(key, defValue);
            public bool GetBoolean(string key, bool defValue) => Get(key, defValue);

            public ISharedPreferencesEditor Edit() => new Editor(this);

            sealed class Editor : Java.Lang.Object, ISharedPreferencesEditor
            {
                readonly FilePreferences prefs;
                readonly Dictionary<string, JsonElement> changes = new Dictionary<string, JsonElement>();

                internal Editor(FilePreferences prefs) { this.prefs = prefs; }

                ISharedPreferencesEditor Put<T>(string key, T value)
                {
                    changes[key] = JsonSerializer.SerializeToElement(value);
                    return this;
                }

                public ISharedPreferencesEditor PutString(string key, string value) => Put(key, value);
                public ISharedPreferencesEditor PutInt(string key, int value) => Put(key, value);
                public ISharedPreferencesEditor PutFloat(string key, float value) => Put(key, value);
                public ISharedPreferencesEditor PutBoolean(string key, bool value) => Put(key, value);

                // Commits the changes in memory and writes the whole file.
                public void Apply()
                {
                    lock (prefs.gate)
                    {
                        // Writes the whole file synchronously, inside the lock, before Apply
                        // returns; Android's apply updates memory at once but writes to disk in
                        // the background.
                        foreach (var c in changes) prefs.values[c.Key] = c.Value;
                        Directory.CreateDirectory(Path.GetDirectoryName(prefs.File));
                        System.IO.File.WriteAllText(prefs.File, JsonSerializer.Serialize(prefs.values));
                    }
                }
            }
        }
    }
}
