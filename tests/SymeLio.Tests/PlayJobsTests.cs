// Jobs J7-J10, J18-J20, J22-J24, J27: playing an episode and its controls, started as the host starts the app.
using System;
using Android.App;
using Xunit;

namespace SymeLio.Tests
{
    public class PlayJobsTests
    {
        [Fact]
        public void Scratch()
        {
            var activity = App.Start();
            var main = (MainActivity)activity;
            main.PlayHLSVideo("http://127.0.0.1:8765/m.m3u8");
            App.WaitFor(() => App.Web(activity).Title == "Video Player");
            System.Threading.Thread.Sleep(1500);
            var s = App.Js(activity, "(function(){var v=document.getElementsByTagName('video')[0];return [v.paused,v.currentTime,v.duration,v.ended].join(' ')})()");
            Console.WriteLine("A " + s);
            App.Js(activity, "document.getElementsByTagName('video')[0].currentTime=23.5");
            System.Threading.Thread.Sleep(1000);
            Console.WriteLine("B " + App.Js(activity, "(function(){var v=document.getElementsByTagName('video')[0];return [v.paused,v.currentTime,v.duration,v.ended].join(' ')})()"));
            App.Js(activity, "document.getElementsByTagName('video')[0].play()");
            Console.WriteLine("C " + App.Js(activity, "(function(){var v=document.getElementsByTagName('video')[0];v.pause();return [v.paused,v.currentTime,v.duration,v.ended].join(' ')})()"));
            ActivityThread.Stop(activity);
        }
    }
}
