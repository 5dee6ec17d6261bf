// Stand-in for Android.Provider.Settings.Secure of Mono.Android: the device's secure settings. The one
// setting kept is android_id, made once per data folder; any other reads as unset (null).
using System;
using System.IO;
using Android.Content;

namespace Android.Provider
{
    public static class Settings
    {
        public static class Secure
        {
            public const string AndroidId = "android_id";

            public static string GetString(ContentResolver resolver, string name)
            {
                if (name != AndroidId) return null;
                var file = Path.Combine(DataFolder.Path, "android_id");
                if (!File.Exists(file))
                {
                    Directory.CreateDirectory(DataFolder.Path);
                    File.WriteAllText(file, Convert.ToHexString(System.Security.Cryptography.RandomNumberGenerator.GetBytes(8)).ToLowerInvariant());
                }
                return File.ReadAllText(file);
            }
        }
    }
}
