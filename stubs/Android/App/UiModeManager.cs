// Stand-in for Android.App.UiModeManager and Android.Content.Res.UiMode of Mono.Android: the UI mode of
// the configured device (television for the tv device, normal otherwise).
using Android.Util;

namespace Android.App
{
    public class UiModeManager : Java.Lang.Object
    {
        public Android.Content.Res.UiMode CurrentModeType =>
            DeviceProfile.Current.Television ? Android.Content.Res.UiMode.TypeTelevision : Android.Content.Res.UiMode.TypeNormal;
    }
}

namespace Android.Content.Res
{
    public enum UiMode { TypeNormal = 1, TypeTelevision = 4 }
}
