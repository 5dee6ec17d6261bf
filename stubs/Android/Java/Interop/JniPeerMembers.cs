// Stand-in for Java.Interop.JniPeerMembers (and JniType, JniInstanceMethods, JniStaticMethods,
// JniInstanceFields, JniStaticFields) of Java.Interop: resolves the member ids the binding code passes
// ("name.(sig)ret" methods, constructor signatures, "name.Descriptor" fields) on the Java side of the class.
using System;
using System.Linq;
using System.Reflection;

namespace Java.Interop
{
    public class JniPeerMembers
    {
        public JniPeerMembers (string jniPeerTypeName, Type managedPeerType)
        {
            ManagedPeerType = managedPeerType;
            JniPeerType = new JniType (jniPeerTypeName, managedPeerType.Assembly);
            InstanceMethods = new JniInstanceMethods (JniPeerType);
            StaticMethods = new JniStaticMethods (JniPeerType);
            InstanceFields = new JniInstanceFields (JniPeerType);
            StaticFields = new JniStaticFields (JniPeerType);
            // This stub registers the managed type with TypeManager from the constructor; the
            // Java.Interop assembly does not reference Mono.Android, where TypeManager lives, so
            // its JniPeerMembers never does this.
            TypeManager.RegisterType (jniPeerTypeName, managedPeerType);
        }

        public Type ManagedPeerType { get; }
        public JniType JniPeerType { get; }
        public JniInstanceMethods InstanceMethods { get; }
        public JniStaticMethods StaticMethods { get; }
        public JniInstanceFields InstanceFields { get; }
        public JniStaticFields StaticFields { get; }

        /// <summary>Splits "name.(sig)ret" or "name.Descriptor" at its first dot.</summary>
        internal static (string name, string signature) Split (string id) => (id.Substring (0, id.IndexOf ('.')), id.Substring (id.IndexOf ('.') + 1));
    }

    public sealed class JniType
    {
        readonly Assembly from;
        IntPtr classRef;

        internal JniType (string name, Assembly from) { Name = name; this.from = from; }

        internal string Name { get; }

        internal Type JavaClass => JavaVM.FindClass (Name, from) ?? throw new TypeLoadException ("java.lang.NoClassDefFoundError: " + Name);

        internal object Allocate () => JavaVM.Allocate (Name, from);

        public JniObjectReference PeerReference {
            get {
                if (classRef == IntPtr.Zero)
                    classRef = JavaVM.NewRef ((object) JavaVM.FindClass (Name, from) ?? Name);
                return new JniObjectReference (classRef, JniObjectReferenceType.Global);
            }
        }
    }

    public sealed unsafe class JniInstanceMethods
    {
        readonly JniType type;
        internal JniInstanceMethods (JniType type) { this.type = type; }

        /// <summary>AllocObject of the class; the constructor runs in FinishCreateInstance, once the peer holds the handle.</summary>
        public JniObjectReference StartCreateInstance (string constructorSignature, Type declaringType, JniArgumentValue* parameters) =>
            JavaVM.Local (type.Allocate ());

        public void FinishCreateInstance (string constructorSignature, Java.Lang.Object self, JniArgumentValue* parameters) =>
            JavaVM.Construct (JavaVM.Target (self.Handle), constructorSignature, JavaVM.Arguments (constructorSignature, parameters));

        public JniObjectReference InvokeVirtualObjectMethod (string encodedMember, Java.Lang.Object self, JniArgumentValue* parameters) =>
            JavaVM.Local (Invoke (encodedMember, self, parameters));

        public void InvokeVirtualVoidMethod (string encodedMember, Java.Lang.Object self, JniArgumentValue* parameters) => Invoke (encodedMember, self, parameters);

        object Invoke (string encodedMember, Java.Lang.Object self, JniArgumentValue* parameters)
        {
            var (name, signature) = JniPeerMembers.Split (encodedMember);
            return JavaVM.CallJava (type.JavaClass, JavaVM.Target (self.Handle), name, JavaVM.Arguments (signature, parameters));
        }
    }

    public sealed unsafe class JniStaticMethods
    {
        readonly JniType type;
        internal JniStaticMethods (JniType type) { this.type = type; }

        public JniObjectReference InvokeObjectMethod (string encodedMember, JniArgumentValue* parameters) => JavaVM.Local (Invoke (encodedMember, parameters));

        public void InvokeVoidMethod (string encodedMember, JniArgumentValue* parameters) => Invoke (encodedMember, parameters);

        public bool InvokeBooleanMethod (string encodedMember, JniArgumentValue* parameters) => (bool) Invoke (encodedMember, parameters);

        object Invoke (string encodedMember, JniArgumentValue* parameters)
        {
            var (name, signature) = JniPeerMembers.Split (encodedMember);
            return JavaVM.CallJava (type.JavaClass, null, name, JavaVM.Arguments (signature, parameters));
        }
    }

    public sealed class JniInstanceFields
    {
        readonly JniType type;
        internal JniInstanceFields (JniType type) { this.type = type; }

        public JniObjectReference GetObjectValue (string encodedMember, Java.Lang.Object self) => JavaVM.Local (Get (encodedMember, self));

        public bool GetBooleanValue (string encodedMember, Java.Lang.Object self) => (bool) Get (encodedMember, self);

        public void SetValue (string encodedMember, Java.Lang.Object self, JniObjectReference value) => Set (encodedMember, self, JavaVM.Target (value.Handle));

        public void SetValue (string encodedMember, Java.Lang.Object self, bool value) => Set (encodedMember, self, value);

        /// <summary>
        /// Fields are looked up by name alone, and the descriptor after the dot is dropped. JNI's
        /// GetFieldID, which Java.Interop uses, needs both the name and the type signature.
        /// </summary>
        object Get (string encodedMember, Java.Lang.Object self) => JavaVM.GetField (type.JavaClass, JavaVM.Target (self.Handle), JniPeerMembers.Split (encodedMember).name);

        void Set (string encodedMember, Java.Lang.Object self, object value) => JavaVM.SetField (type.JavaClass, JavaVM.Target (self.Handle), JniPeerMembers.Split (encodedMember).name, value);
    }

    public sealed class JniStaticFields
    {
        readonly JniType type;
        internal JniStaticFields (JniType type) { this.type = type; }

        public JniObjectReference GetObjectValue (string encodedMember) => JavaVM.Local (JavaVM.GetField (type.JavaClass, null, JniPeerMembers.Split (encodedMember).name));
    }
}
