// Stand-in for Android.OS.Environment of Mono.Android: the shared ("external") storage, which on a device
// is /storage/emulated/0; here a folder of the same path under the app's data folder.
using Android.Content;

namespace Android.OS
{
    public static class Environment
    {
        public static Java.IO.File ExternalStorageDirectory => new Java.IO.File(System.IO.Path.Combine(DataFolder.Path, "storage", "emulated", "0"));
    }
}
