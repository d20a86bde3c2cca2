// Stands in for the Java virtual machine behind JNI: JNI handles name Java objects of this table, and a
// call reaches the object's Invoke by method name and JNI signature, its arguments read as that signature says.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Android.Runtime;
using Java.Interop;

namespace Android.JavaSide
{
    internal class JavaObject
    {
        readonly string[] interfaces;
        public JavaObject(string className, params string[] interfaces) { ClassName = className; this.interfaces = interfaces; }
        public string ClassName { get; }
        public Java.Lang.Object Peer { get; set; }
        public bool IsInstanceOf(string className) => className == ClassName || interfaces.Contains(className);

        public virtual object Invoke(string name, string signature, object[] args)
            => throw new MissingMethodException(ClassName.Replace('/', '.') + "." + name + signature);

        public override string ToString() => ClassName.Replace('/', '.') + "@" + GetHashCode().ToString("x");
    }

    internal sealed class JavaClass : JavaObject
    {
        public JavaClass(string name) : base("java/lang/Class") { Name = name; }
        public string Name { get; }
    }

    internal sealed class JavaMethod : JavaObject
    {
        public JavaMethod(string name, string signature) : base("java/lang/reflect/Method") { Name = name; Signature = signature; }
        public string Name { get; }
        public string Signature { get; }
    }

    internal sealed class JavaString : JavaObject
    {
        public JavaString(string text) : base("java/lang/String") { Text = text; }
        public string Text { get; }
        public override string ToString() => Text;
    }

    internal sealed class JavaArray : JavaObject
    {
        public JavaArray(byte[] bytes) : base("[B") { Bytes = bytes; }
        public byte[] Bytes { get; }
    }

    // The Java object of a managed class (on a phone, its callable wrapper): a call on it goes to the
    // handler that the connector of the method's [Register] names, as Java's native method would.
    internal sealed class ManagedPeer : JavaObject
    {
        readonly Type type;
        public ManagedPeer(Type type)
            : base(type.FullName, type.GetInterfaces().Select(i => i.GetCustomAttribute<RegisterAttribute>()?.Name).Where(n => n != null).ToArray())
        {
            this.type = type;
        }

        public override object Invoke(string name, string signature, object[] args)
        {
            var register = type.GetInterfaces().SelectMany(i => i.GetMethods()).Concat(type.GetMethods())
                .Select(m => (Method: m, Attribute: m.GetCustomAttribute<RegisterAttribute>()))
                .FirstOrDefault(m => m.Attribute?.Name == name && m.Attribute.Signature == signature);
            if (register.Attribute == null)
                return base.Invoke(name, signature, args);
            string[] connector = register.Attribute.Connector.Split(':');
            Type handlerType = connector.Length > 1 ? Type.GetType(connector[1].Replace('/', '+'), true) : register.Method.DeclaringType;
            var handler = (Delegate)handlerType.GetMethod(connector[0], BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Invoke(null, null);
            // The handler's first argument, which is the JNIEnv pointer on a device, is zero here.
            var jniArgs = new object[] { IntPtr.Zero, Vm.NewRef(this) }
                .Concat(args.Select(a => a is JavaObject o ? Vm.NewRef(o) : a ?? IntPtr.Zero)).ToArray();
            try
            {
                object result = handler.DynamicInvoke(jniArgs);
                return result is IntPtr local ? Vm.Release(Vm.Get(local), local, JniHandleOwnership.TransferLocalRef) : result;
            }
            finally
            {
                foreach (var local in jniArgs.Skip(1).OfType<IntPtr>())
                    Vm.DeleteRef(local);
            }
        }
    }

    internal static unsafe class Vm
    {
        /// <summary>
        /// Local and global references share this one table and lapse only when deleted; JNI also
        /// frees local references when the native call returns.
        /// </summary>
        static readonly Dictionary<IntPtr, JavaObject> refs = new Dictionary<IntPtr, JavaObject>();
        static readonly Dictionary<string, JavaClass> classes = new Dictionary<string, JavaClass>();
        static long last;

        public static IntPtr NewRef(JavaObject target)
        {
            if (target == null)
                return IntPtr.Zero;
            lock (refs)
            {
                var handle = new IntPtr(++last);
                refs[handle] = target;
                return handle;
            }
        }

        public static JavaObject Get(IntPtr handle)
        {
            if (handle == IntPtr.Zero)
                return null;
            // An unknown or deleted handle throws ArgumentException here; a VM running CheckJNI
            // aborts instead.
            lock (refs)
                return refs.TryGetValue(handle, out var target) ? target : throw new ArgumentException("JNI reference " + handle + " is not valid.");
        }

        public static void DeleteRef(IntPtr handle)
        {
            lock (refs)
                refs.Remove(handle);
        }

        public static T Release<T>(T value, IntPtr handle, JniHandleOwnership transfer)
        {
            if (transfer == JniHandleOwnership.TransferLocalRef)
                DeleteRef(handle);
            return value;
        }

        public static IntPtr ToRef(object result) => NewRef(result as JavaObject);

        /// <summary>
        /// Any name yields a class here, made on first use; JNI's FindClass throws
        /// NoClassDefFoundError for a class that does not exist.
        /// </summary>
        public static JavaClass FindClass(string name)
        {
            lock (classes)
                return classes.TryGetValue(name, out var found) ? found : classes[name] = new JavaClass(name);
        }

        /// <summary>
        /// Only classes listed in CameraLibrary.Classes can be allocated; JNI's AllocObject works
        /// for any class that is not abstract.
        /// </summary>
        public static JavaObject Allocate(string className)
            => CameraLibrary.Classes.TryGetValue(className, out var create) ? create() : throw new TypeLoadException("Java class " + className + " not found.");

        // encodedMember is "name.signature", as the binding writes it.
        public static object Call(IntPtr self, string encodedMember, JniArgumentValue* args)
        {
            int dot = encodedMember.IndexOf('.');
            string signature = encodedMember.Substring(dot + 1);
            return Get(self).Invoke(encodedMember.Substring(0, dot), signature, Args(signature, args));
        }

        public static object Call(IntPtr self, IntPtr methodId, JniArgumentValue* args)
        {
            var method = (JavaMethod)Get(methodId);
            return Get(self).Invoke(method.Name, method.Signature, Args(method.Signature, args));
        }

        static object[] Args(string signature, JniArgumentValue* args)
        {
            var values = new List<object>();
            for (int i = 1; signature[i] != ')'; i++)
            {
                char kind = signature[i];
                while (signature[i] == '[')
                    i++;
                if (signature[i] == 'L')
                    i = signature.IndexOf(';', i);
                JniArgumentValue value = args[values.Count];
                values.Add(kind == 'I' ? value.i : kind == 'F' ? value.f : (object)Get(value.l));
            }
            return values.ToArray();
        }
    }
}
