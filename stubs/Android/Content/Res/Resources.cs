// Stand-in for Android.Content.Res.Resources of Mono.Android: resources compiled into the app, read
// here from Resources/values/*.xml and Resources/layout/*.xml in the app's output folder, their int
// ids mapped to names through the app's Resource class.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace Android.Content.Res
{
    public sealed partial class Resources : Java.Lang.Object
    {
        internal readonly ResourceTable Table;
        internal readonly AssetManager AssetManager;

        internal Resources(ResourceTable table)
        {
            Table = table;
            AssetManager = new AssetManager(Path.Combine(table.Folder, "Assets"));
        }

        public Configuration Configuration { get; } = new Configuration();

        public string[] GetStringArray(int id) => Table.StringArray(id);
    }

    // The ids of the app's Resource class (nested classes Layout, Id, Array, String, Style, Drawable)
    // and the values they stand for.
    internal sealed class ResourceTable
    {
        internal readonly string Folder = AppContext.BaseDirectory;
        internal readonly string PackageName;
        internal readonly string VersionName;
        internal readonly int VersionCode;
        readonly Dictionary<int, (string Kind, string Name)> names = new Dictionary<int, (string, string)>();
        readonly Dictionary<string, int> ids = new Dictionary<string, int>();
        readonly Dictionary<string, string> strings = new Dictionary<string, string>();
        readonly Dictionary<string, string[]> arrays = new Dictionary<string, string[]>();

        internal ResourceTable(Assembly app)
        {
            XNamespace android = "http://schemas.android.com/apk/res/android";
            var manifest = XDocument.Load(Path.Combine(Folder, "Properties", "AndroidManifest.xml")).Root;
            PackageName = (string)manifest.Attribute("package");
            VersionCode = (int)manifest.Attribute(android + "versionCode");
            VersionName = (string)manifest.Attribute(android + "versionName");
            var resource = app.GetTypes().FirstOrDefault(t => t.Name == "Resource" && !t.IsNested);
            foreach (var kind in resource?.GetNestedTypes() ?? Type.EmptyTypes)
                foreach (var field in kind.GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => f.FieldType == typeof(int)))
                {
                    int id = (int)field.GetValue(null);
                    names[id] = (kind.Name.ToLowerInvariant(), field.Name);
                    ids[kind.Name.ToLowerInvariant() + "/" + field.Name] = id;
                }
            var values = Path.Combine(Folder, "Resources", "values");
            // Only the unqualified values folder is read, so qualified folders such as values-de
            // are never used, unlike Android, which chooses among them by the current
            // configuration.
            foreach (var file in Directory.Exists(values) ? Directory.GetFiles(values, "*.xml") : new string[0])
                foreach (var e in XDocument.Load(file).Root.Elements())
                {
                    string name = (string)e.Attribute("name");
                    if (e.Name.LocalName == "string") strings[name] = Unescape(e.Value);
                    else if (e.Name.LocalName == "string-array") arrays[name] = e.Elements("item").Select(i => Unescape(i.Value)).ToArray();
                }
        }

        static string Unescape(string s) => s.Replace("\\'", "'").Replace("\\\"", "\"").Replace("\\n", "\n");

        internal string Name(int id, string kind)
        {
            if (names.TryGetValue(id, out var n) && n.Kind == kind) return n.Name;
            throw new Resources.NotFoundException("Resource ID #0x" + id.ToString("x"));
        }

        // "@+id/x", "@id/x", "@string/x" -> the id; 0 when the Resource class has none.
        internal int Id(string reference)
        {
            var r = reference.TrimStart('@').Replace("+", "");
            return ids.TryGetValue(r, out int id) ? id : 0;
        }

        internal string IdName(int id) => names.TryGetValue(id, out var n) ? n.Name : null;

        internal string StringValue(string name) =>
            strings.TryGetValue(name, out var s) ? s : throw new Resources.NotFoundException("String resource " + name);

        internal string[] StringArray(int id)
        {
            var name = Name(id, "array");
            return arrays.TryGetValue(name, out var a) ? (string[])a.Clone() : throw new Resources.NotFoundException("Array resource " + name);
        }

        internal XElement Layout(int id) =>
            XDocument.Load(Path.Combine(Folder, "Resources", "layout", Name(id, "layout") + ".xml")).Root;
    }

    public sealed partial class Resources
    {
        public class NotFoundException : Exception
        {
            public NotFoundException(string message) : base(message) { }
        }
    }
}
