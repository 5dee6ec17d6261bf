// Stand-in for Android.Util.DisplayMetrics, ComplexUnitType and IAttributeSet of Mono.Android, and the
// one device the host configures (tv, tablet or phone).
using System;

namespace Android.Util
{
    public enum ComplexUnitType { Px = 0, Dip = 1, Sp = 2 }

    public interface IAttributeSet { }

    public class DisplayMetrics : Java.Lang.Object
    {
        public int WidthPixels;
        public int HeightPixels;
        public float Xdpi;
        public float Ydpi;
    }

    // The device the stand-in runs as; the host picks it (SYMELIO_DEVICE = tv, tablet or phone).
    internal sealed class DeviceProfile
    {
        internal static DeviceProfile Current = Named(Environment.GetEnvironmentVariable("SYMELIO_DEVICE") ?? "tv");

        internal string Name;
        internal bool Television;
        internal int Width, Height, NavigationBar;
        internal float Dpi;

        internal static DeviceProfile Named(string name)
        {
            switch (name)
            {
                case "tablet": return new DeviceProfile { Name = name, Width = 2560, Height = 1600, NavigationBar = 96, Dpi = 320f };
                case "phone": return new DeviceProfile { Name = name, Width = 2340, Height = 1080, NavigationBar = 126, Dpi = 420f };
                case "tv": return new DeviceProfile { Name = name, Television = true, Width = 1920, Height = 1080, Dpi = 320f };
            }
            throw new ArgumentException("device is tv, tablet or phone: " + name);
        }

        internal void Fill(DisplayMetrics m, bool real)
        {
            m.WidthPixels = Width - (real ? 0 : NavigationBar);
            m.HeightPixels = Height;
            m.Xdpi = m.Ydpi = Dpi;
        }
    }
}
