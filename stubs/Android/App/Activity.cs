// Stand-in for Android.App.Activity of Mono.Android: the lifecycle the host drives, the content view
// built from a layout resource, the window, key dispatch and the focused view.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Android.App
{
    public class Activity : ContextWrapper
    {
        public Activity()
        {
            Application.Attach(GetType().Assembly);
            Window = new Window(this);
        }

        public Window Window { get; }
        public IWindowManager WindowManager { get; } = new WindowManager();
        internal View ContentView { get; private set; }
        internal View CurrentFocus { get; private set; }
        internal bool IsFinishing { get; private set; }

        protected virtual void OnCreate(Bundle savedInstanceState) { }
        protected virtual void OnStart() { }
        protected virtual void OnResume() { }
        protected virtual void OnPause() { }
        protected virtual void OnStop() { }
        public virtual void OnConfigurationChanged(Configuration newConfig) { }

        // The host's lifecycle calls, in Android's order.
        internal void PerformCreate(Bundle state) => OnCreate(state);
        internal void PerformStart() => OnStart();
        internal void PerformResume()
        {
            OnResume();
            if (CurrentFocus == null) FocusFirst();
        }

        // Out of touch mode (a TV's remote) the first focusable view that shows takes the focus; else none.
        internal void FocusFirst()
        {
            MoveFocus(null);
            if (DeviceProfile.Current.Television) Views().FirstOrDefault(v => v.Focusable && v.IsShown)?.RequestFocus();
        }
        internal void PerformPause() => OnPause();
        internal void PerformStop() => OnStop();

        public void SetTheme(int resid) => Resources.Table.Name(resid, "style");

        public bool RequestWindowFeature(WindowFeatures featureId) => true;

        public void SetContentView(int layoutResID)
        {
            var decor = (ViewGroup)Window.DecorView;
            decor.Children.Clear();
            ContentView = LayoutInflater.From(this).Build(Resources.Table.Layout(layoutResID), decor);
        }

        public T FindViewById<T>(int id) where T : View => ContentView?.FindViewById<T>(id);

        public void RunOnUiThread(Action action)
        {
            var looper = Looper.MainLooper;
            if (looper.IsCurrentThread) action(); else looper.Post(action);
        }

        // Every view of the content and of the popups that show, in tree order.
        internal IEnumerable<View> Views()
        {
            IEnumerable<View> Walk(View v) => new[] { v }.Concat(v is ViewGroup g ? g.Children.SelectMany(Walk) : Enumerable.Empty<View>());
            return (ContentView == null ? Enumerable.Empty<View>() : Walk(ContentView))
                .Concat(PopupWindow.Showing.SelectMany(p => Walk(p.ContentView)));
        }

        internal void MoveFocus(View view)
        {
            var old = CurrentFocus;
            if (old == view) return;
            CurrentFocus = view;
            old?.OnFocusChanged(false);
            view?.OnFocusChanged(true);
        }

        // A key goes to the focused view first, then to OnKeyDown / OnKeyUp.
        public virtual bool DispatchKeyEvent(KeyEvent e)
        {
            if (CurrentFocus != null && CurrentFocus.DispatchKey(e)) return true;
            return e.Action == KeyEventActions.Down ? OnKeyDown(e.KeyCode, e) : KeyUp(e.KeyCode);
        }

        // Back is tracked on the way down and acts on the way up (an up whose down went elsewhere does not).
        public virtual bool OnKeyDown([GeneratedEnum] Keycode keyCode, KeyEvent e) => backTracked = keyCode == Keycode.Back;

        bool backTracked;

        internal bool KeyUp(Keycode keyCode)
        {
            if (keyCode != Keycode.Back || !backTracked) return false;
            backTracked = false;
            OnBackPressed();
            return true;
        }

        public virtual void OnBackPressed() => Finish();

        internal void Finish() => IsFinishing = true;

        public virtual bool DispatchTouchEvent(MotionEvent e) => ContentView != null && ContentView.DispatchTouchEvent(e);
    }
}
