// Stand-in for Android.Support.V7.App.AppCompatActivity and Android.Support.V4.App.ActivityCompat of the
// support library: an activity like any other; the one permission asked for (write storage) is already
// granted on this device, so the request has nothing to ask.
using Android.App;

namespace Android.Support.V7.App
{
    public class AppCompatActivity : Activity { }
}

namespace Android.Support.V4.App
{
    public static class ActivityCompat
    {
        public static void RequestPermissions(Activity activity, string[] permissions, int requestCode) { }
    }
}
