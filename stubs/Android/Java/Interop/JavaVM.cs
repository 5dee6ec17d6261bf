// Stand-in for the Java VM that JNI reaches: the table of references to Java objects (strings, lists as
// List<object>, maps as Dictionary<object, object>, arrays as object[], Android stand-ins that are their own
// Java object, and the Java side of bound classes: plain classes marked [Register("jni/Name")]), the
// managed peer bound to each Java object, and the calls into the Java side. A call made from the Java
// side (Call) reaches a managed override through its [Register(name, sig, connector)] connector, as the
// Java wrapper class of a managed type would.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using Android.Runtime;

namespace Java.Interop
{
    public static class JavaVM
    {
        static readonly object gate = new object ();
        static readonly Dictionary<IntPtr, object> refs = new Dictionary<IntPtr, object> ();
        static readonly Dictionary<object, Java.Lang.Object> peers = new Dictionary<object, Java.Lang.Object> (ReferenceEqualityComparer.Instance);
        static readonly Dictionary<string, Type> classes = new Dictionary<string, Type> ();
        static long next = 0x100;
        const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

        /// <summary>An instance of a Java wrapper class generated for a managed type: every call goes to its peer.</summary>
        sealed class Wrapper { public string Class; public override string ToString () => Class + "@" + RuntimeHelpers.GetHashCode (this).ToString ("x"); }

        public static IntPtr NewRef (object javaObject)
        {
            if (javaObject == null)
                return IntPtr.Zero;
            lock (gate) {
                var handle = (IntPtr) (++next);
                refs [handle] = javaObject;
                return handle;
            }
        }

        public static object Target (IntPtr handle)
        {
            if (handle == IntPtr.Zero)
                return null;
            lock (gate)
                return refs.TryGetValue (handle, out var o) ? o : throw new ArgumentException ("JNI reference " + handle + " is not valid (deleted or never made)");
        }

        internal static void DeleteRef (IntPtr handle) { lock (gate) refs.Remove (handle); }

        internal static JniObjectReference Local (object javaObject) => new JniObjectReference (NewRef (javaObject), JniObjectReferenceType.Local);

        internal static void Bind (object javaObject, Java.Lang.Object peer) { lock (gate) peers [javaObject] = peer; }

        internal static void Unbind (object javaObject, Java.Lang.Object peer)
        {
            lock (gate)
                if (peers.TryGetValue (javaObject, out var p) && p == peer)
                    peers.Remove (javaObject);
        }

        internal static Java.Lang.Object PeerOf (object javaObject)
        {
            if (javaObject == null)
                return null;
            lock (gate)
                return peers.TryGetValue (javaObject, out var p) ? p : null;
        }

        /// <summary>The managed value for a Java object: itself when it already is one (string, boxed primitive,
        /// Android stand-in), else its peer, made with the (IntPtr, JniHandleOwnership) constructor when missing.</summary>
        internal static object ToManaged (object javaObject, Type type)
        {
            if (javaObject == null || type.IsInstanceOfType (javaObject))
                return javaObject;
            var peer = PeerOf (javaObject);
            if (peer != null && type.IsInstanceOfType (peer))
                return peer;
            var mapped = javaObject is Wrapper ? null : TypeManager.GetJavaToManagedType (ClassName (javaObject.GetType ()));
            var peerType = mapped != null && type.IsAssignableFrom (mapped) ? mapped : type;
            return Activator.CreateInstance (peerType, All, null, new object [] { NewRef (javaObject), JniHandleOwnership.TransferLocalRef }, null);
        }

        internal static object ToJava (object value) => value is Java.Lang.Object o ? Target (o.Handle) : value;

        static string ClassName (Type javaClass) => javaClass.GetCustomAttribute<RegisterAttribute> (false)?.Name;

        /// <summary>Finds the Java class of a JNI name among the assemblies that hold Java-side stand-ins.</summary>
        internal static Type FindClass (string jniName, Assembly from = null)
        {
            lock (gate)
                if (classes.TryGetValue (jniName, out var c) && c != null)
                    return c;
            var assemblies = AppDomain.CurrentDomain.GetAssemblies ().ToList ();
            if (from != null)
                assemblies.AddRange (from.GetReferencedAssemblies ().Select (Assembly.Load));
            var found = assemblies.Distinct ().Where (a => a.GetReferencedAssemblies ().Any (n => n.Name == "Mono.Android"))
                .SelectMany (a => a.GetTypes ())
                .FirstOrDefault (t => !typeof (Java.Lang.Object).IsAssignableFrom (t) && ClassName (t) == jniName);
            lock (gate)
                classes [jniName] = found;
            return found;
        }

        /// <summary>AllocObject: a Java object of the class whose constructor has not run yet.</summary>
        internal static object Allocate (string jniName, Assembly from)
        {
            var c = FindClass (jniName, from);
            return c == null ? new Wrapper { Class = jniName } : RuntimeHelpers.GetUninitializedObject (c);
        }

        internal static void Construct (object javaObject, string signature, object [] args)
        {
            if (javaObject is Wrapper)
                return;
            var ctor = javaObject.GetType ().GetConstructors ().FirstOrDefault (c => c.GetParameters ().Length == args.Length)
                ?? throw new MissingMethodException (javaObject.GetType ().FullName, "<init>" + signature);
            Unwrap (() => ctor.Invoke (javaObject, args));
        }

        /// <summary>A call of the Java method itself (the managed side calling down, or a non-overridden call).</summary>
        internal static object CallJava (Type javaClass, object self, string name, object [] args)
        {
            var m = javaClass.GetMethods (BindingFlags.Public | (self == null ? BindingFlags.Static : BindingFlags.Instance) | BindingFlags.FlattenHierarchy)
                .FirstOrDefault (x => x.Name == name && x.GetParameters ().Length == args.Length)
                ?? throw new MissingMethodException (javaClass.FullName, name);
            return Unwrap (() => m.Invoke (self, args));
        }

        /// <summary>A virtual call made by Java code on a Java object: a managed override of the method, or a
        /// managed implementation of an interface method, is reached as the Java wrapper class would reach it.</summary>
        public static object Call (object self, string name, string signature, params object [] args)
        {
            var peer = PeerOf (self);
            var target = peer == null ? null : ManagedTarget (peer.GetType (), name, signature);
            if (target == null)
                return self is Wrapper ? throw new MissingMethodException (self.ToString (), name) : CallJava (self.GetType (), self, name, args);
            if (target is MethodInfo m) {
                var ps = m.GetParameters ();
                return ToJava (Unwrap (() => m.Invoke (peer, args.Select ((a, i) => ToManaged (a, ps [i].ParameterType)).ToArray ())));
            }
            // As the JNI calls a native method: the environment, then this and each object argument as a local reference.
            var d = (Delegate) target;
            var types = d.Method.GetParameters ();
            var native = new object [] { IntPtr.Zero, self }.Concat (args)
                .Select ((a, i) => i > 0 && types [i].ParameterType == typeof (IntPtr) ? NewRef (a) : a).ToArray ();
            try {
                var r = Unwrap (() => d.DynamicInvoke (native));
                if (!(r is IntPtr h))
                    return r;
                var result = Target (h);
                DeleteRef (h);
                return result;
            } finally {
                for (int i = 1; i < native.Length; i++)
                    if (types [i].ParameterType == typeof (IntPtr))
                        DeleteRef ((IntPtr) native [i]);
            }
        }

        /// <summary>The delegate a [Register] connector hands out for a method the peer type overrides, or the
        /// implementing method for an interface method registered without a connector; null if neither.</summary>
        static object ManagedTarget (Type peerType, string name, string signature)
        {
            foreach (var t in Hierarchy (peerType))
                foreach (var m in t.GetMethods (All | BindingFlags.DeclaredOnly)) {
                    var reg = m.GetCustomAttribute<RegisterAttribute> (false);
                    if (reg == null || reg.Name != name || reg.Signature != signature)
                        continue;
                    if (!t.IsInterface && !peerType.GetMethods (All).Any (x => x.DeclaringType != t && x.DeclaringType.IsSubclassOf (t)
                            && x.GetBaseDefinition ().MethodHandle == m.GetBaseDefinition ().MethodHandle))
                        return null;
                    if (string.IsNullOrEmpty (reg.Connector)) {
                        if (!t.IsInterface)
                            return null;
                        var map = peerType.GetInterfaceMap (t);
                        return map.TargetMethods [Array.IndexOf (map.InterfaceMethods, m)];
                    }
                    var parts = reg.Connector.Split (':', 2);
                    var owner = parts.Length > 1 ? Type.GetType (parts [1], true) : t;
                    return owner.GetMethod (parts [0], All).Invoke (null, null);
                }
            return null;
        }

        static IEnumerable<Type> Hierarchy (Type type)
        {
            for (var t = type; t != null && t != typeof (Java.Lang.Object); t = t.BaseType)
                yield return t;
            foreach (var i in type.GetInterfaces ())
                yield return i;
        }

        internal static object GetField (Type javaClass, object self, string name)
        {
            var member = Field (javaClass, name);
            return member is FieldInfo f ? f.GetValue (self) : Unwrap (() => ((PropertyInfo) member).GetValue (self));
        }

        internal static void SetField (Type javaClass, object self, string name, object value)
        {
            var member = Field (javaClass, name);
            if (member is FieldInfo f)
                f.SetValue (self, value);
            else
                Unwrap (() => { ((PropertyInfo) member).SetValue (self, value); return null; });
        }

        static MemberInfo Field (Type javaClass, string name) =>
            (MemberInfo) javaClass.GetField (name, All | BindingFlags.FlattenHierarchy) ?? javaClass.GetProperty (name, All | BindingFlags.FlattenHierarchy)
                ?? throw new MissingFieldException (javaClass.FullName, name);

        static object Unwrap (Func<object> call)
        {
            try {
                return call ();
            } catch (TargetInvocationException e) when (e.InnerException != null) {
                ExceptionDispatchInfo.Capture (e.InnerException).Throw ();
                throw;
            }
        }

        /// <summary>The parameter descriptors of a JNI signature such as "(Ljava/lang/String;Z)V".</summary>
        internal static List<string> Parameters (string signature)
        {
            var r = new List<string> ();
            for (int i = signature.IndexOf ('(') + 1; signature [i] != ')';) {
                int start = i;
                while (signature [i] == '[')
                    i++;
                i = signature [i] == 'L' ? signature.IndexOf (';', i) + 1 : i + 1;
                r.Add (signature.Substring (start, i - start));
            }
            return r;
        }

        internal static unsafe object [] Arguments (string signature, JniArgumentValue* args) =>
            Parameters (signature).Select ((d, i) => d == "Z" ? args [i].z : d == "I" ? args [i].i : d == "J" ? (object) args [i].j : Target (args [i].l)).ToArray ();
    }
}
