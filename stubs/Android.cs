// Stand-in for the Android host: only the members that the program calls. The default shared
// preferences are kept in a file in the personal folder, so a stored choice lasts between runs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace Android.Content
{
    public class Context
    {
        /// <summary>
        /// The host gives the app its personal folder (on .NET here, Documents in HOME), where
        /// the preferences and the program's files are kept.
        /// </summary>
        public Context()
        {
            Environment.GetFolderPath(Environment.SpecialFolder.Personal, Environment.SpecialFolderOption.Create);
        }
    }

    public interface ISharedPreferences
    {
        string GetString(string key, string defValue);
        ISharedPreferencesEditor Edit();
    }

    public interface ISharedPreferencesEditor
    {
        ISharedPreferencesEditor PutString(string key, string value);
        bool Commit();
    }
}

namespace Android.Preferences
{
    using Android.Content;

    public static class PreferenceManager
    {
        static public ISharedPreferences GetDefaultSharedPreferences(Context context)
        {
            return new FileSharedPreferences(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "default_preferences.json"));
        }

        class FileSharedPreferences : ISharedPreferences, ISharedPreferencesEditor
        {
            readonly string path;
            readonly Dictionary<string, string> values = new Dictionary<string, string>();

            public FileSharedPreferences(string path)
            {
                this.path = path;
                if (File.Exists(path))
                {
                    values = JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path));
                }
            }

            public string GetString(string key, string defValue)
            {
                return values.TryGetValue(key, out var value) ? value : defValue;
            }

            public ISharedPreferencesEditor Edit()
            {
                return this;
            }

            public ISharedPreferencesEditor PutString(string key, string value)
            {
                values[key] = value;
                return this;
            }

            public bool Commit()
            {
                File.WriteAllText(path, JsonSerializer.Serialize(values));
                return true;
            }
        }
    }
}
