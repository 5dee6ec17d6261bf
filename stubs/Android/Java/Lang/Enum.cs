// Stand-in for Java.Lang.Enum of Mono.Android: the peer of a Java enum constant.
using System;
using Android.Runtime;

namespace Java.Lang
{
    public abstract class Enum : Object
    {
        protected Enum (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
    }
}
