// Stand-in for Android.Runtime.GeneratedEnumAttribute of Mono.Android: marks an int constant mapped to an enum.
using System;

namespace Android.Runtime
{
    [AttributeUsage (AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
    public sealed class GeneratedEnumAttribute : Attribute { }
}
