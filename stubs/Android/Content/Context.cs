// Stand-in for Android.Content.Context and ContextWrapper of Mono.Android: the app's access to its
// resources, assets, preferences and system services.
using System;
using Android.App;
using Android.Content.PM;
using Android.Content.Res;
using Android.Media;

namespace Android.Content
{
    public abstract class Context : Java.Lang.Object
    {
        public const string AudioService = "audio";
        public const string UiModeService = "uimode";

        public abstract Resources Resources { get; }
        public AssetManager Assets => Resources.AssetManager;
        public virtual Context ApplicationContext => Application.Context;
        public ContentResolver ContentResolver { get; } = new ContentResolver();
        public PackageManager PackageManager { get; } = new PackageManager();
        public string PackageName => Resources.Table.PackageName;

        public string GetString(int resId) => Resources.Table.StringValue(Resources.Table.Name(resId, "string"));

        public Java.Lang.Object GetSystemService(string name)
        {
            switch (name)
            {
                case AudioService: return AudioManager.Instance;
                case UiModeService: return new UiModeManager();
            }
            return null;
        }

        // Only the write-storage permission is asked for; the stand-in's storage is the data folder,
        // which the app may always write.
        public Permission CheckSelfPermission(string permission) => Permission.Granted;
    }

    public class ContextWrapper : Context
    {
        public override Resources Resources => Application.Context.Resources;
    }

    // Stand-in for Android.Content.ContentResolver: only handed to Settings.Secure.
    public sealed class ContentResolver : Java.Lang.Object { }
}
