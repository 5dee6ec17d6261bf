// Stand-in for Java.Interop.JniObjectReference and JniObjectReferenceType of Java.Interop.
using System;

namespace Java.Interop
{
    public enum JniObjectReferenceType { Invalid, Local, Global }

    public struct JniObjectReference
    {
        /// <summary>
        /// The type argument is dropped; Java.Interop keeps it as Type.
        /// </summary>
        public JniObjectReference (IntPtr handle, JniObjectReferenceType type) { Handle = handle; }

        public IntPtr Handle { get; }
    }
}
