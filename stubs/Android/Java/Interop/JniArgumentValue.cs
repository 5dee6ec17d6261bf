// Stand-in for Java.Interop.JniArgumentValue of Java.Interop: one JNI argument slot (jvalue).
using System;
using System.Runtime.InteropServices;

namespace Java.Interop
{
    [StructLayout (LayoutKind.Explicit)]
    public struct JniArgumentValue
    {
        [FieldOffset (0)] internal bool z;
        [FieldOffset (0)] internal int i;
        [FieldOffset (0)] internal long j;
        [FieldOffset (0)] internal IntPtr l;

        /// <summary>
        /// Java.Interop's struct also has constructors for long, float, double and other types;
        /// this stub has only bool, int and IntPtr.
        /// </summary>
        public JniArgumentValue (bool value) { this = default; z = value; }
        public JniArgumentValue (int value) { this = default; i = value; }
        public JniArgumentValue (IntPtr value) { this = default; l = value; }
    }
}
