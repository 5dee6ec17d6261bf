// Stand-in for Android.Content.Res.AssetManager and Configuration of Mono.Android: the files of the app's
// Assets folder (copied beside the program) and the device's locale (SYMELIO_LOCALE, default en_US).
using System;
using System.IO;

namespace Android.Content.Res
{
    public sealed class AssetManager : Java.Lang.Object
    {
        readonly string folder;

        internal AssetManager(string folder) { this.folder = folder; }

        public Stream Open(string fileName) => File.OpenRead(Path.Combine(folder, fileName));
    }

    public class Configuration : Java.Lang.Object
    {
        public Java.Util.Locale Locale { get; } = new Java.Util.Locale(Environment.GetEnvironmentVariable("SYMELIO_LOCALE") ?? "en_US");
    }
}

namespace Java.Util
{
    // Stand-in for Java.Util.Locale: a locale such as "zh_TW".
    public sealed class Locale : Java.Lang.Object
    {
        readonly string name;

        internal Locale(string name) { this.name = name; }

        public override string ToString() => name;
    }
}
