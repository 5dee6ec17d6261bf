// Stand-in for Android.Runtime.JNINativeWrapper of Mono.Android: the delegate that Java calls for a
// [Register] connector. Here Java calls it in-process, so an exception simply reaches the Java caller.
using System;

namespace Android.Runtime
{
    public static class JNINativeWrapper
    {
        public static Delegate CreateDelegate (Delegate dlg) => dlg ?? throw new ArgumentNullException (nameof (dlg));
    }
}
