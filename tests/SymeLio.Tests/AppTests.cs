// Starts SymeLio's MainActivity the way the host does (stubs/host) and drives it as a user would.
using System;
using System.IO;
using Android.App;
using Android.Webkit;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SymeLio.Tests
{
    public static class App
    {
        // A new app with an empty data folder, started and settled.
        public static Activity Start()
        {
            Android.Content.DataFolder.Path = Directory.CreateTempSubdirectory("symelio").FullName;
            var activity = ActivityThread.Launch(typeof(MainActivity).Assembly);
            Settle();
            return activity;
        }

        public static void Settle()
        {
            for (int i = 0; i < 3; i++)
            {
                ActivityThread.WaitIdle();
                while (!WebView.IsIdle) System.Threading.Thread.Sleep(50);
            }
        }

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
            Assert.Equal("Home", App.Web(activity).Title);
            Assert.Equal("true", App.Js(activity, "document.getElementById('nav-home') != null"));
            ActivityThread.Stop(activity);
        }
    }
}
