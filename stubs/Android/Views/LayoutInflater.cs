// Stand-in for Android.Views.LayoutInflater of Mono.Android: builds the views of a layout resource
// (Resources/layout/<name>.xml) with their ids, texts, visibility, sizes and backgrounds.
using System;
using System.Linq;
using System.Xml.Linq;
using Android.App;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Widget;

namespace Android.Views
{
    public class LayoutInflater : Java.Lang.Object
    {
        static readonly XNamespace android = "http://schemas.android.com/apk/res/android";
        readonly Context context;

        LayoutInflater(Context context) { this.context = context; }

        public static LayoutInflater From(Context context) => new LayoutInflater(context);

        public View Inflate(int resource, ViewGroup root)
        {
            var view = Build(context.Resources.Table.Layout(resource), null);
            view.Layout = context.Resources.Table.Name(resource, "layout");
            if (root != null) root.AddView(view);
            // Returns the new view even when root is given, unlike Android, which adds it to root
            // and returns root.
            return view;
        }

        internal View Build(XElement e, ViewGroup parent)
        {
            var name = e.Name.LocalName;
            var type = name.Contains('.') ? typeof(View).Assembly.GetType(name)
                : new[] { "Android.Widget.", "Android.Views.", "Android.Webkit." }.Select(ns => typeof(View).Assembly.GetType(ns + name)).FirstOrDefault(t => t != null);
            if (type == null) throw new InvalidOperationException("Binary XML: no view class " + name);
            var view = (View)Activator.CreateInstance(type, context);
            var table = context.Resources.Table;
            string Attr(string a) => (string)e.Attribute(android + a);

            if (Attr("id") != null) view.Id = table.Id(Attr("id"));
            if (Attr("visibility") != null) view.Visibility = (ViewStates)Enum.Parse(typeof(ViewStates), Attr("visibility"), true);
            if (Attr("background") != null) view.Background = new ColorDrawable(Attr("background"));
            if (view is TextView text && Attr("text") != null)
                text.Text = Attr("text").StartsWith("@string/") ? table.StringValue(Attr("text").Substring(8)) : Attr("text");
            if (parent != null)
            {
                int w = Size(Attr("layout_width")), h = Size(Attr("layout_height"));
                view.LayoutParameters = parent is LinearLayout ? new LinearLayout.LayoutParams(w, h) : new ViewGroup.MarginLayoutParams(w, h);
                parent.AddView(view);
            }
            foreach (var child in e.Elements())
                Build(child, (ViewGroup)view);
            return view;
        }

        // "match_parent", "wrap_content", "12px", "12dp" (a dp is dpi/160 pixels).
        static int Size(string s)
        {
            if (s == null || s == "wrap_content") return ViewGroup.LayoutParams.WrapContent;
            if (s == "match_parent" || s == "fill_parent") return ViewGroup.LayoutParams.MatchParent;
            var n = new string(s.TakeWhile(char.IsDigit).ToArray());
            return (int)(int.Parse(n) * (s.EndsWith("px") ? 1 : Android.Util.DeviceProfile.Current.Dpi / 160));
        }
    }
}
