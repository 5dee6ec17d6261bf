// Stand-in for Xamarin.Essentials (Platform.Init and Clipboard only): the device clipboard, one text that
// the app copies drama titles to and pastes search words from.
using System.Threading.Tasks;
using Android.App;
using Android.OS;

namespace Xamarin.Essentials
{
    public static class Platform
    {
        public static void Init(Activity activity, Bundle bundle) { }
    }

    public static class Clipboard
    {
        static string text;

        public static Task SetTextAsync(string value)
        {
            text = value;
            System.Console.WriteLine("[clipboard] " + value);
            return Task.CompletedTask;
        }

        public static Task<string> GetTextAsync() => Task.FromResult(text);
    }
}
