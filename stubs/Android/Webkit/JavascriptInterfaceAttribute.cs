// Stand-in for Android.Webkit.JavascriptInterfaceAttribute of Mono.Android: marks a method that pages may
// call on an object given to AddJavascriptInterface.
using System;

namespace Android.Webkit
{
    [AttributeUsage (AttributeTargets.Method)]
    public sealed class JavascriptInterfaceAttribute : Attribute { }
}
