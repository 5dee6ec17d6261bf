// Stand-in for Android.Views.Window, IWindowManager, Display, WindowManagerLayoutParams and the window
// flags of Mono.Android: the activity's window, its decor view and the configured device's display.
using System;
using Android.Content;
using Android.Graphics;
using Android.Util;

namespace Android.Views
{
    [Flags]
    public enum WindowManagerFlags { KeepScreenOn = 0x80, Fullscreen = 0x400 }

    public enum WindowFeatures { NoTitle = 1 }

    [Flags]
    public enum SystemUiFlags
    {
        HideNavigation = 2, Fullscreen = 4, LayoutStable = 0x100, LayoutHideNavigation = 0x200,
        LayoutFullscreen = 0x400, ImmersiveSticky = 0x1000,
    }

    [Flags]
    public enum StatusBarVisibility { Visible = 0 }

    public class WindowManagerLayoutParams : ViewGroup.LayoutParams
    {
        public WindowManagerLayoutParams() : base(MatchParent, MatchParent) { }

        internal WindowManagerFlags Flags { get; set; }
        // -1: the user's brightness; 0..1 overrides it while the window shows.
        public float ScreenBrightness { get; set; } = -1f;

        public void CopyFrom(WindowManagerLayoutParams o)
        {
            Width = o.Width; Height = o.Height; Flags = o.Flags; ScreenBrightness = o.ScreenBrightness;
        }
    }

    public class Window : Java.Lang.Object
    {
        WindowManagerLayoutParams attributes = new WindowManagerLayoutParams();

        internal Window(Context context) { DecorView = new ViewGroup(context); }

        public View DecorView { get; }

        public WindowManagerLayoutParams Attributes
        {
            // Returns a copy, so a change is lost unless it is assigned back; Android returns the
            // window's own parameters object.
            get { var copy = new WindowManagerLayoutParams(); copy.CopyFrom(attributes); return copy; }
            set { attributes.CopyFrom(value); }
        }

        public void AddFlags(WindowManagerFlags flags) => attributes.Flags |= flags;

        public void SetFlags(WindowManagerFlags flags, WindowManagerFlags mask) => attributes.Flags = (attributes.Flags & ~mask) | (flags & mask);
    }

    public interface IWindowManager
    {
        Display DefaultDisplay { get; }
    }

    internal sealed class WindowManager : Java.Lang.Object, IWindowManager
    {
        public Display DefaultDisplay { get; } = new Display();
    }

    // The configured device's screen; GetMetrics leaves out the navigation bar that GetRealSize counts.
    public sealed class Display : Java.Lang.Object
    {
        public void GetMetrics(DisplayMetrics outMetrics) => DeviceProfile.Current.Fill(outMetrics, false);

        public void GetRealSize(Point outSize)
        {
            var m = new DisplayMetrics();
            DeviceProfile.Current.Fill(m, true);
            outSize.X = m.WidthPixels;
            outSize.Y = m.HeightPixels;
        }
    }
}
