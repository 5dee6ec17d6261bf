// Stand-in for Android.Runtime.JavaDictionary<K, V> of Mono.Android: an IDictionary<K, V> over a Java map
// (a Dictionary<object, object> reached through the handle); each read and write goes to that Java map.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Java.Interop;

namespace Android.Runtime
{
    /// <summary>
    /// Keys, Values and the enumerator copy the map into new lists first, so changing the
    /// dictionary while looping over them does not throw, and those copies do not follow later
    /// changes.
    /// </summary>
    public class JavaDictionary<K, V> : Java.Lang.Object, IDictionary<K, V>
    {
        public JavaDictionary (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) { }

        Dictionary<object, object> Map => (Dictionary<object, object>) JavaVM.Target (Handle);

        public static IntPtr ToLocalJniHandle (IDictionary<K, V> dictionary) =>
            dictionary == null ? IntPtr.Zero : dictionary is JavaDictionary<K, V> j ? JNIEnv.ToLocalJniHandle (j)
                : JavaVM.NewRef (dictionary.ToDictionary (e => JavaVM.ToJava (e.Key), e => JavaVM.ToJava (e.Value)));

        public static IDictionary<K, V> FromJniHandle (IntPtr handle, JniHandleOwnership transfer) =>
            handle == IntPtr.Zero ? null : JavaVM.PeerOf (JavaVM.Target (handle)) as IDictionary<K, V> ?? new JavaDictionary<K, V> (handle, transfer);

        static KeyValuePair<K, V> Pair (KeyValuePair<object, object> e) => new KeyValuePair<K, V> ((K) JavaVM.ToManaged (e.Key, typeof (K)), (V) JavaVM.ToManaged (e.Value, typeof (V)));

        /// <summary>Like Java's Map.get, a missing key reads as null.</summary>
        public V this [K key] { get { TryGetValue (key, out var v); return v; } set => Map [JavaVM.ToJava (key)] = JavaVM.ToJava (value); }
        public ICollection<K> Keys => Map.Keys.Select (k => (K) JavaVM.ToManaged (k, typeof (K))).ToList ();
        public ICollection<V> Values => Map.Values.Select (v => (V) JavaVM.ToManaged (v, typeof (V))).ToList ();
        public int Count => Map.Count;
        public bool IsReadOnly => false;
        public void Add (K key, V value) => Map.Add (JavaVM.ToJava (key), JavaVM.ToJava (value));
        public void Add (KeyValuePair<K, V> item) => Add (item.Key, item.Value);
        public void Clear () => Map.Clear ();
        public bool Contains (KeyValuePair<K, V> item) => TryGetValue (item.Key, out var v) && Equals (v, item.Value);
        public bool ContainsKey (K key) => Map.ContainsKey (JavaVM.ToJava (key));
        public void CopyTo (KeyValuePair<K, V> [] array, int arrayIndex) { foreach (var e in this) array [arrayIndex++] = e; }
        public bool Remove (K key) => Map.Remove (JavaVM.ToJava (key));
        public bool Remove (KeyValuePair<K, V> item) => Contains (item) && Remove (item.Key);
        public bool TryGetValue (K key, out V value)
        {
            var found = Map.TryGetValue (JavaVM.ToJava (key), out var v);
            value = found ? (V) JavaVM.ToManaged (v, typeof (V)) : default;
            return found;
        }
        public IEnumerator<KeyValuePair<K, V>> GetEnumerator () => Map.Select (Pair).ToList ().GetEnumerator ();
        IEnumerator IEnumerable.GetEnumerator () => GetEnumerator ();
    }
}
