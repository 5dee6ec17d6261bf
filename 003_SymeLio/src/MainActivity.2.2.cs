using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using Android.Media;
using Android.Support.V4.View;
using Android.Support.V4.Widget;
using Android.Support.V7.App;
using Android.Graphics;
using Android.Graphics.Pdf;
using Android.Net;
using Android.Content.PM;
using Android.Views.Animations;
using Android.Gms.Ads;
using Android.Gms.Ads.Formats;

using Android.Support.V4.App;
using Android.Support.V7.Widget;

using Com.Adcolony.Sdk;
using System.Diagnostics;

using Android.InputMethodServices;
using Java.Net;
using Java.Interop;
using System.Net.Http;

using Android.Graphics.Drawables;
using Android.Gms.Ads.Identifier;

using Xamarin.Essentials;
using Android.Support.V4.Content;

namespace SymeLio
{
    [Activity(Exported=true, Banner = "@drawable/solvatia_tv_banner", Icon = "@drawable/tv_icon", Logo = "@drawable/solvatia_tv_banner", MainLauncher = true, Theme =  "@style/MyTheme.Splash", ScreenOrientation= ScreenOrientation.SensorLandscape, Label = "@string/app_name", ConfigurationChanges = Android.Content.PM.ConfigChanges.ScreenSize | Android.Content.PM.ConfigChanges.Orientation)]
    [IntentFilter(new[] { Android.Content.Intent.ActionMain }, Icon = "@drawable/solvatia_tv_banner", Categories = new[] { "android.intent.category.LEANBACK_LAUNCHER" }, AutoVerify = true)]
    public partial class MainActivity : AppCompatActivity
    {
        
    }

    
      
}
