/*
 * Shows recently_viewed_layout. The activity is not exported, so only components of this app can
 * start it.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Orientation = Android.Widget.Orientation;

namespace SymeLio
{
  [Activity(Label = "RecentlyViewedActivity", Exported = false)]
  public class RecentlyViewedActivity : Activity
  {
    protected override void OnCreate(Bundle savedInstanceState)
    {
      base.OnCreate(savedInstanceState);

      SetContentView(Resource.Layout.recently_viewed_layout);
    }
  }
}
