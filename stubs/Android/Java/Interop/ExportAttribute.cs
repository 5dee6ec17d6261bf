// Stand-in for Java.Interop.ExportAttribute of Mono.Android.Export: marks a method that Java (a page's
// JavaScript, through AddJavascriptInterface) may call, under its own name or the given one.
using System;

namespace Java.Interop
{
    [AttributeUsage (AttributeTargets.Method | AttributeTargets.Constructor, AllowMultiple = false)]
    public sealed class ExportAttribute : Attribute
    {
        public ExportAttribute () { }
        public ExportAttribute (string name) { Name = name; }
        public string Name { get; }
    }
}
