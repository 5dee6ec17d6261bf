// Stand-in for Android.OS.Bundle and Android.OS.Build of Mono.Android: a map of named values (the saved
// state handed to OnCreate, none when the host starts the app; the ad adapters' parameters) and the
// device's model name.
using System.Collections.Generic;

namespace Android.OS
{
    public sealed class Bundle : Java.Lang.Object
    {
        readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public void PutBoolean(string key, bool value) => values[key] = value;
        public void PutString(string key, string value) => values[key] = value;
        public bool GetBoolean(string key) => values.TryGetValue(key, out var v) && v is bool b && b;
        public string GetString(string key) => values.TryGetValue(key, out var v) ? v as string : null;
    }

    public static class Build
    {
        public static string Model => "SymeLio " + Android.Util.DeviceProfile.Current.Name;
    }
}
