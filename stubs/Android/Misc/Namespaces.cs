// Stand-ins for namespaces of Mono.Android, the support library and Xamarin.Essentials that the app names
// in `using` lines without using anything from them. A namespace exists once it holds a type, so each
// holds one empty internal type; the three named by `using static` are the (empty) classes themselves.
namespace Android.Animation { internal static class Namespace { } }
namespace Android.App.Roles { internal static class Namespace { } }
namespace Android.Appwidget { internal static class Namespace { } }
namespace Android.Hardware.Display { internal static class Namespace { } }
namespace Android.Icu.Util { internal static class Namespace { } }
namespace Android.Media.TV { internal static class Namespace { } }
namespace Android.OS.Storage { internal static class Namespace { } }
namespace Android.Security.Identity { internal static class Namespace { } }
namespace Android.Support.Annotation { internal static class Namespace { } }
namespace Android.Support.V4.Content { internal static class Namespace { } }
namespace Android.Support.V7.Widget { internal static class Namespace { } }
namespace Android.Telephony { internal static class Namespace { } }
namespace Android.Text { internal static class Namespace { } }
namespace Android.Text.Format { internal static class Namespace { } }
namespace Android.Views.Animations { internal static class Namespace { } }
namespace Java.Lang.Reflect { internal static class Namespace { } }
namespace Java.Util.Zip { internal static class Namespace { } }
namespace Java.Text { internal static class Namespace { } }
namespace Javax.Security.Cert { internal static class Namespace { } }

namespace Android.Renderscripts { public class Sampler : Java.Lang.Object { Sampler() { } } }
namespace Android.Icu.Text { public sealed class CaseMap : Java.Lang.Object { CaseMap() { } } }
namespace Android.Provider { public sealed class MediaStore : Java.Lang.Object { MediaStore() { } } }
