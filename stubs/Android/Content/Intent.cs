// Stand-in for Android.Content.Intent of Mono.Android: only its action constant, named in the manifest.
namespace Android.Content
{
    public class Intent : Java.Lang.Object
    {
        public const string ActionMain = "android.intent.action.MAIN";
    }
}
