// Stand-in for Android.Widget.PopupWindow of Mono.Android: a window over the activity holding a view
// tree; the host lists the popups that show and reaches their views.
using System.Collections.Generic;
using Android.App;
using Android.Views;

namespace Android.Widget
{
    public class PopupWindow : Java.Lang.Object
    {
        // Popups on the screen, the latest last.
        internal static readonly List<PopupWindow> Showing = new List<PopupWindow>();
        View focusBefore;

        public PopupWindow(View contentView, int width, int height)
        {
            ContentView = contentView;
            Width = width;
            Height = height;
        }

        public View ContentView { get; }
        internal int Width { get; }
        internal int Height { get; }
        internal int X { get; private set; }
        internal int Y { get; private set; }
        public bool Focusable { get; set; }
        public bool Touchable { get; set; } = true;
        public bool IsShowing => Showing.Contains(this);

        public void ShowAtLocation(View parent, GravityFlags gravity, int x, int y)
        {
            if (IsShowing) return;
            X = x;
            Y = y;
            focusBefore = (parent.Context as Activity)?.CurrentFocus;
            Showing.Add(this);
        }

        public void Update() { }

        // Focus inside the popup goes back to where it was before the popup showed.
        public void Dismiss()
        {
            if (!Showing.Remove(this)) return;
            var activity = ContentView.Context as Activity;
            var focus = activity?.CurrentFocus;
            for (var v = focus; v != null; v = v.Parent)
                if (v == ContentView) { activity.MoveFocus(focusBefore != null && focusBefore.IsShown ? focusBefore : null); break; }
        }
    }
}
