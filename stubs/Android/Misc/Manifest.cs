// Stand-in for Android.Manifest.Permission of Mono.Android: the permission the app checks and asks for.
namespace Android
{
    public static class Manifest
    {
        public static class Permission
        {
            public const string WriteExternalStorage = "android.permission.WRITE_EXTERNAL_STORAGE";
        }
    }
}
