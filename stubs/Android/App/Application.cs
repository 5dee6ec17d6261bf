// Stand-in for Android.App.Application of Mono.Android: the app's own context, with the resources of the
// app assembly (the one that holds the activities and the Resource class).
using System.Reflection;
using Android.Content;
using Android.Content.Res;

namespace Android.App
{
    public class Application : ContextWrapper
    {
        readonly Resources resources;

        Application(Assembly app) { resources = new Resources(new ResourceTable(app)); }

        public static Context Context { get; private set; }

        public override Resources Resources => resources;

        internal static void Attach(Assembly app)
        {
            if (Context == null) Context = new Application(app);
        }
    }
}
