// Starts SymeLio's MainActivity the way the host does (stubs/host) and drives it as a user would.
using System;
using System.IO;
using System.Reflection;
using Android.App;
using Android.Webkit;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SymeLio.Tests
{
    public static class App
    {
        // A new app with an empty data folder, started and settled; the one before ends as its process would.
        public static Activity Start()
        {
            ActivityThread.Looper?.Quit();
            AlertDialog.Showing.Clear();
            Android.Widget.PopupWindow.Showing.Clear();
            Android.Content.DataFolder.Path = Directory.CreateTempSubdirectory("symelio").FullName;
            var activity = ActivityThread.Launch(typeof(MainActivity).Assembly);
            Settle();
            return activity;
        }

        public static void Settle() => ActivityThread.WaitIdle();

        // Settles until the condition holds (network answers come back without the UI loop knowing), at most 30 s (a busy machine loads slowly).
        public static bool WaitFor(Func<bool> condition)
        {
            var until = DateTime.Now.AddSeconds(30);
            // A condition that acts (a tap) is asked once more only when it never held.
            for (; DateTime.Now < until; System.Threading.Thread.Sleep(100), Settle())
                if (condition()) return true;
            return condition();
        }

        public static T Get<T>(object o, string name) =>
            (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);

        public static void Ui(Action action) => ActivityThread.Looper.Send(action);

        // Settles until the page answers the script with "true" (timers of the app run meanwhile).
        public static void Until(Activity a, string script, int seconds = 30)
        {
            for (var end = DateTime.Now.AddSeconds(seconds); DateTime.Now < end; System.Threading.Thread.Sleep(200))
                if (Js(a, script) == "true") return;
            Assert.Fail("page never gave " + script + "; title " + Web(a).Title + "; saw " + Js(a, "[location.href, document.activeElement && document.activeElement.id, document.getElementsByClassName('channel-block').length].join(' ')"));
        }

        // The home page is done once its tiles are in and, a second later, the first menu item has the focus.
        public static void Home(Activity a) =>
            Until(a, "document.getElementsByClassName('channel-block').length > 0 && document.activeElement != null && document.activeElement.id == 'nav-home'");

        public static WebView Web(Activity activity) => activity.FindViewById<WebView>(Resource.Id.webView);

        // Runs a script in the page that the WebView shows, as the page itself would.
        public static string Js(Activity activity, string script)
        {
            var result = Web(activity).EvaluateAsync(script).Result;
            Settle();
            return result;
        }
    }

    public class AppTests
    {
        [Fact]
        public void StartShowsTheHomePage()
        {
            var activity = App.Start();
            Assert.True(App.WaitFor(() => App.Web(activity)?.Title == "Home"));
            Assert.Equal("true", App.Js(activity, "document.getElementById('nav-home') != null"));
            ActivityThread.Stop(activity);
        }
    }
}
