// Stand-in for Android.Graphics.Point and Bitmap, and Android.Graphics.Drawables.Drawable and
// ColorDrawable, of Mono.Android. Nothing is drawn: a drawable keeps its alpha (0..255).
namespace Android.Graphics
{
    public class Point : Java.Lang.Object
    {
        public int X;
        public int Y;
    }

    // A page's favicon; pages here have none, so the WebView hands on null.
    public sealed class Bitmap : Java.Lang.Object
    {
        Bitmap() { }
    }
}

namespace Android.Graphics.Drawables
{
    public class Drawable : Java.Lang.Object
    {
        public virtual int Alpha { get; set; } = 255;
    }

    // A colour "#RRGGBB" or "#AARRGGBB" from a layout's android:background.
    public class ColorDrawable : Drawable
    {
        internal readonly string Color;

        internal ColorDrawable(string color) { Color = color; }
    }
}
