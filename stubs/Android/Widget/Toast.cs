// Stand-in for Android.Widget.Toast and ToastLength of Mono.Android: a shown toast prints `[toast] text`.
using System;
using Android.Content;
using Android.Views;

namespace Android.Widget
{
    public enum ToastLength { Short = 0, Long = 1 }

    public class Toast : Java.Lang.Object
    {
        readonly string text;

        Toast(string text) { this.text = text; }

        public static Toast MakeText(Context context, string text, ToastLength duration) => new Toast(text);

        public void SetGravity(GravityFlags gravity, int xOffset, int yOffset) { }

        public void Show() => Console.WriteLine("[toast] " + text);

        public void Cancel() { }
    }
}
