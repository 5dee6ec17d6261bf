// Stand-in for Android.Views.View and ViewGroup of Mono.Android: a view's state (id, visibility,
// background, alpha, layout parameters, focus), its events and its children. Nothing is drawn; the host
// reads the state.
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Runtime;

namespace Android.Views
{
    public enum ViewStates { Visible = 0, Invisible = 4, Gone = 8 }

    public partial class View : Java.Lang.Object
    {
        IOnKeyListener keyListener;

        public View(Context context) { Context = context; }

        public Context Context { get; }
        /// <summary>
        /// An unset id is 0 here, where Android's default is View.NO_ID, which is -1; Find never
        /// matches id 0.
        /// </summary>
        public int Id { get; set; }
        ViewStates visibility;

        // A view that hides gives up the focus held inside it.
        public virtual ViewStates Visibility
        {
            get => visibility;
            set
            {
                visibility = value;
                for (var f = Activity?.CurrentFocus; f != null && value != ViewStates.Visible; f = f.Parent)
                    if (f == this) { Activity.FocusFirst(); break; }
            }
        }
        public float Alpha { get; set; } = 1f;
        public ViewGroup.LayoutParams LayoutParameters { get; set; }
        internal ViewGroup Parent { get; set; }
        internal string Layout { get; set; }
        public Drawable Background { get; set; }
        public bool Focusable { get; set; }
        public bool FocusableInTouchMode { get; set; }
        public StatusBarVisibility SystemUiVisibility { get; set; }

        public event EventHandler Click;
        public event EventHandler<FocusChangeEventArgs> FocusChange;
        public event EventHandler<TouchEventArgs> Touch;

        Activity Activity => Context as Activity;

        public bool IsFocused => Activity?.CurrentFocus == this;
        /// <summary>
        /// Here HasFocus is true only when this view itself holds the focus; Android's hasFocus is
        /// also true when a view inside it holds the focus.
        /// </summary>
        public bool HasFocus => IsFocused;

        // Shown when it and every parent are visible, in the activity's window or a popup that shows.
        internal bool IsShown
        {
            get
            {
                var v = this;
                for (; v.Parent != null; v = v.Parent)
                    if (v.Visibility != ViewStates.Visible) return false;
                return v.Visibility == ViewStates.Visible
                    && (v == Activity?.Window.DecorView || Android.Widget.PopupWindow.Showing.Exists(p => p.ContentView == v));
            }
        }

        public T FindViewById<T>(int id) where T : View => (T)Find(id);

        internal virtual View Find(int id) => Id == id && id != 0 ? this : null;

        /// <summary>
        /// Any non-zero resource gives a blank Drawable; the resource itself is never loaded, as
        /// Android would load it.
        /// </summary>
        public void SetBackgroundResource(int resid) => Background = resid == 0 ? null : new Drawable();

        public bool RequestFocus()
        {
            // FocusableInTouchMode is never read here, so touch mode never blocks focus; Android
            // refuses the focus in touch mode to a view that is not focusable in touch mode.
            if (!Focusable || !IsShown || Activity == null) return false;
            Activity.MoveFocus(this);
            return true;
        }

        public bool RequestFocusFromTouch() => RequestFocus();

        public void ClearFocus()
        {
            if (IsFocused) Activity.MoveFocus(null);
        }

        internal void OnFocusChanged(bool hasFocus) => FocusChange?.Invoke(this, new FocusChangeEventArgs(hasFocus));

        public bool PerformClick()
        {
            if (Click == null) return false;
            Click(this, EventArgs.Empty);
            return true;
        }

        public bool Post(Action action)
        {
            Android.OS.Looper.MainLooper.Post(action);
            return true;
        }

        public void SetOnKeyListener(IOnKeyListener listener) => keyListener = listener;

        // A key goes to the focused view's listener first; a view that is clicked takes the centre key.
        internal virtual bool DispatchKey(KeyEvent e)
        {
            if (keyListener != null && keyListener.OnKey(this, e.KeyCode, e)) return true;
            if ((e.KeyCode == Keycode.DpadCenter || e.KeyCode == Keycode.Enter) && Click != null)
            {
                if (e.Action == KeyEventActions.Up) PerformClick();
                return true;
            }
            return false;
        }

        // The Touch handlers see the event first; a touch released on a clickable view clicks it.
        public virtual bool DispatchTouchEvent(MotionEvent e)
        {
            if (Touch != null)
            {
                var args = new TouchEventArgs(true, e);
                Touch(this, args);
                if (args.Handled) return true;
            }
            if (e.Action == MotionEventActions.Up) return PerformClick();
            return Click != null;
        }

        public interface IOnKeyListener
        {
            bool OnKey(View v, [GeneratedEnum] Keycode keyCode, KeyEvent e);
        }

        public class FocusChangeEventArgs : EventArgs
        {
            public FocusChangeEventArgs(bool hasFocus) { HasFocus = hasFocus; }
            public bool HasFocus { get; }
        }

        public class TouchEventArgs : EventArgs
        {
            public TouchEventArgs(bool handled, MotionEvent e) { Handled = handled; Event = e; }
            public bool Handled { get; set; }
            public MotionEvent Event { get; }
        }
    }

    public class ViewGroup : View
    {
        internal readonly List<View> Children = new List<View>();

        public ViewGroup(Context context) : base(context) { }

        internal void AddView(View child)
        {
            Children.Add(child);
            child.Parent = this;
        }

        internal override View Find(int id)
        {
            if (base.Find(id) != null) return this;
            foreach (var child in Children)
            {
                var found = child.Find(id);
                if (found != null) return found;
            }
            return null;
        }

        public class LayoutParams : Java.Lang.Object
        {
            public const int MatchParent = -1;
            public const int WrapContent = -2;

            public LayoutParams(int width, int height) { Width = width; Height = height; }

            public int Width { get; set; }
            public int Height { get; set; }
        }

        public class MarginLayoutParams : LayoutParams
        {
            public MarginLayoutParams(int width, int height) : base(width, height) { }

            public int LeftMargin { get; set; }
            public int TopMargin { get; set; }
            public int RightMargin { get; set; }
            public int BottomMargin { get; set; }
        }
    }
}
