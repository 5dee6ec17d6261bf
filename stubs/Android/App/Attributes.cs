// Stand-in for Android.App.ActivityAttribute and IntentFilterAttribute of Mono.Android: the manifest
// entries of an activity; the host starts the one marked MainLauncher.
using System;
using Android.Content.PM;

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public bool MainLauncher { get; set; }
        public string Icon { get; set; }
        public string Banner { get; set; }
        public string Logo { get; set; }
        public string Label { get; set; }
        public string Theme { get; set; }
        public ScreenOrientation ScreenOrientation { get; set; }
        public ConfigChanges ConfigurationChanges { get; set; }
        public bool Exported { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class IntentFilterAttribute : Attribute
    {
        public IntentFilterAttribute(string[] actions) { Actions = actions; }

        public string[] Actions { get; }
        public bool AutoVerify { get; set; }
        public string Icon { get; set; }
        public string[] Categories { get; set; }
    }
}
