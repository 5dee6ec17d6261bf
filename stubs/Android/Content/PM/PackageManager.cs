// Stand-in for Android.Content.PM (PackageManager, PackageInfo, Permission, ScreenOrientation,
// ConfigChanges) of Mono.Android. The one installed package is the app, with its manifest's version.
using System;
using Android.App;

namespace Android.Content.PM
{
    public enum Permission { Denied = -1, Granted = 0 }

    public enum ScreenOrientation { Landscape = 0, SensorLandscape = 6 }

    [Flags]
    public enum ConfigChanges { Orientation = 0x80, ScreenSize = 0x400 }

    public class PackageInfo : Java.Lang.Object
    {
        public string VersionName { get; internal set; }
        public int VersionCode { get; internal set; }
    }

    public class PackageManager : Java.Lang.Object
    {
        /// <summary>
        /// flags is ignored and only the app's own package is found, any other name throwing
        /// NameNotFoundException, whereas Android looks up every installed package.
        /// </summary>
        public PackageInfo GetPackageInfo(string packageName, int flags)
        {
            var app = Application.Context;
            if (packageName != app.PackageName) throw new NameNotFoundException(packageName);
            var table = app.Resources.Table;
            return new PackageInfo { VersionName = table.VersionName, VersionCode = table.VersionCode };
        }

        public class NameNotFoundException : Exception
        {
            public NameNotFoundException(string name) : base(name) { }
        }
    }
}
