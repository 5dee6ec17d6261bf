// Stand-in for Android.Runtime.JavaList<T> of Mono.Android: an IList<T> over a Java list (a List<object>
// reached through the handle); each read and write goes to that Java list.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Java.Interop;

namespace Android.Runtime
{
    /// <summary>
    /// Enumeration reads this[i] while i is below Count, checking Count again each step, so items
    /// added or removed mid-loop change what is yielded instead of throwing.
    /// </summary>
    public class JavaList<T> : Java.Lang.Object, IList<T>
    {
        public JavaList (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) { }

        List<object> Items => (List<object>) JavaVM.Target (Handle);

        public static IntPtr ToLocalJniHandle (IList<T> items) =>
            items == null ? IntPtr.Zero : items is JavaList<T> j ? JNIEnv.ToLocalJniHandle (j) : JavaVM.NewRef (items.Select (x => JavaVM.ToJava (x)).ToList ());

        public static IList<T> FromJniHandle (IntPtr handle, JniHandleOwnership transfer) =>
            handle == IntPtr.Zero ? null : JavaVM.PeerOf (JavaVM.Target (handle)) as IList<T> ?? new JavaList<T> (handle, transfer);

        public T this [int index] { get => (T) JavaVM.ToManaged (Items [index], typeof (T)); set => Items [index] = JavaVM.ToJava (value); }
        public int Count => Items.Count;
        public bool IsReadOnly => false;
        public void Add (T item) => Items.Add (JavaVM.ToJava (item));
        public void Clear () => Items.Clear ();
        public bool Contains (T item) => IndexOf (item) >= 0;
        public void CopyTo (T [] array, int arrayIndex) { for (int i = 0; i < Count; i++) array [arrayIndex + i] = this [i]; }
        public int IndexOf (T item) => Items.IndexOf (JavaVM.ToJava (item));
        public void Insert (int index, T item) => Items.Insert (index, JavaVM.ToJava (item));
        public bool Remove (T item) => Items.Remove (JavaVM.ToJava (item));
        public void RemoveAt (int index) => Items.RemoveAt (index);
        public IEnumerator<T> GetEnumerator () { for (int i = 0; i < Count; i++) yield return this [i]; }
        IEnumerator IEnumerable.GetEnumerator () => GetEnumerator ();
    }
}
