// Stand-in for the part of Android's ActivityThread that starts an app: the UI thread, the activity marked
// MainLauncher created on it, and its lifecycle. The host and the tests start the app through it.
using System;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using Android.OS;
using Android.Views;
using Android.Widget;

namespace Android.App
{
    internal static class ActivityThread
    {
        internal static Looper Looper => Looper.MainLooper;

        // Creates the app's launcher activity on the UI thread and runs OnCreate, OnStart, OnResume.
        internal static Activity Launch(Assembly app)
        {
            var type = app.GetTypes().Single(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
            Activity activity = null;
            Looper.StartMain().Send(() =>
            {
                activity = (Activity)Activator.CreateInstance(type);
                activity.PerformCreate(null);
                activity.PerformStart();
                activity.PerformResume();
            });
            return activity;
        }

        // OnPause then OnStop, as when the user leaves the app.
        internal static void Stop(Activity activity) => Looper.Send(() => { activity.PerformPause(); activity.PerformStop(); });

        // Waits until the UI loop and the WebViews have had nothing to do for `quiet` ms (at most `max` ms in all).
        internal static void WaitIdle(int quiet = 300, int max = 15000)
        {
            var total = Stopwatch.StartNew();
            var idle = Stopwatch.StartNew();
            while (idle.ElapsedMilliseconds < quiet && total.ElapsedMilliseconds < max)
            {
                Thread.Sleep(20);
                if (!Looper.IsIdle || !Android.Webkit.WebView.IsIdle) idle.Restart();
            }
        }

        // The user presses a key: down and up go to a dialog that shows (Back cancels it), else to a
        // focusable popup that shows (its focused view, then Back dismisses it), else to the activity.
        internal static void PressKey(Activity activity, Keycode code)
        {
            foreach (var action in new[] { KeyEventActions.Down, KeyEventActions.Up })
            {
                var e = new KeyEvent(action, code);
                var popup = PopupWindow.Showing.LastOrDefault(p => p.Focusable);
                if (AlertDialog.Showing.Count > 0)
                {
                    if (code == Keycode.Back && action == KeyEventActions.Up) AlertDialog.Showing.Last().Answer("cancel");
                }
                else if (popup == null) activity.DispatchKeyEvent(e);
                else if (!(Inside(activity.CurrentFocus, popup.ContentView) && activity.CurrentFocus.DispatchKey(e))
                    && code == Keycode.Back && action == KeyEventActions.Up)
                    popup.Dismiss();
            }
        }

        static bool Inside(View view, View root)
        {
            for (; view != null; view = view.Parent)
                if (view == root) return true;
            return false;
        }
    }
}
