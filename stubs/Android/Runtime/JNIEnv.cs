// Stand-in for Android.Runtime.JNIEnv of Mono.Android: strings, local references, arrays and the creation
// of Java wrapper instances, over the reference table of Java.Interop.JavaVM.
using System;
using Java.Interop;

namespace Android.Runtime
{
    public static class JNIEnv
    {
        public static string GetString (IntPtr value, JniHandleOwnership transfer)
        {
            var s = (string) JavaVM.Target (value);
            if (transfer != JniHandleOwnership.DoNotTransfer)
                DeleteLocalRef (value);
            return s;
        }

        public static IntPtr NewString (string text) => JavaVM.NewRef (text);

        public static void DeleteLocalRef (IntPtr handle) => JavaVM.DeleteRef (handle);

        public static IntPtr ToLocalJniHandle (Java.Lang.Object value) => value == null ? IntPtr.Zero : JavaVM.NewRef (JavaVM.Target (value.Handle));

        public static Array GetArray (IntPtr array_ptr, JniHandleOwnership transfer, Type element_type)
        {
            var items = (object []) JavaVM.Target (array_ptr);
            if (items == null)
                return null;
            var r = Array.CreateInstance (element_type, items.Length);
            for (int i = 0; i < items.Length; i++)
                r.SetValue (JavaVM.ToManaged (items [i], element_type), i);
            if (transfer != JniHandleOwnership.DoNotTransfer)
                DeleteLocalRef (array_ptr);
            return r;
        }

        /// <summary>AllocObject of the named class (the Java wrapper class of a managed type when the VM has no such class).</summary>
        public static IntPtr StartCreateInstance (string jniClassName, string signature) => JavaVM.NewRef (JavaVM.Allocate (jniClassName, null));

        public static void FinishCreateInstance (IntPtr instance, string signature) => JavaVM.Construct (JavaVM.Target (instance), signature, new object [0]);
    }
}
