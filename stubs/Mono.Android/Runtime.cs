// Stands in for Android.Runtime of Mono.Android: the attribute, handle and JNI entry points that the
// generated camera binding (002) calls. Each JNI call is served by the Java side stand-in (JavaSide/).
using System;
using Android.JavaSide;
using Java.Interop;

namespace Android.Runtime
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface | AttributeTargets.Method | AttributeTargets.Constructor | AttributeTargets.Field | AttributeTargets.Property)]
    public sealed class RegisterAttribute : Attribute
    {
        public RegisterAttribute(string name) { Name = name; }
        public RegisterAttribute(string name, string signature, string connector) { Name = name; Signature = signature; Connector = connector; }
        public string Name { get; }
        public string Signature { get; }
        public string Connector { get; }
        public bool DoNotGenerateAcw { get; set; }
    }

    /// <summary>
    /// Mono.Android's enum also has TransferGlobalRef and DoNotRegister.
    /// </summary>
    public enum JniHandleOwnership { DoNotTransfer = 0, TransferLocalRef = 1 }

    public interface IJavaObject : IDisposable
    {
        IntPtr Handle { get; }
    }

    /// <summary>
    /// Holds only an object handle; Mono.Android's JValue also holds each primitive type.
    /// </summary>
    public struct JValue
    {
        internal IntPtr l;
        public JValue(IntPtr value) { l = value; }
    }

    public class XAPeerMembers : JniPeerMembers
    {
        public XAPeerMembers(string jniPeerTypeName, Type managedPeerType) : base(jniPeerTypeName, managedPeerType) { }
    }

    public static class JNINativeWrapper
    {
        // On a phone it wraps the delegate to carry managed exceptions over to Java; here the call is direct.
        public static Delegate CreateDelegate(Delegate dlg) => dlg;
    }

    public static unsafe class JNIEnv
    {
        public static IntPtr ToLocalJniHandle(IJavaObject value) => value == null || value.Handle == IntPtr.Zero ? IntPtr.Zero : Vm.NewRef(Vm.Get(value.Handle));
        public static IntPtr NewString(string text) => text == null ? IntPtr.Zero : Vm.NewRef(new JavaString(text));
        public static string GetString(IntPtr value, JniHandleOwnership transfer) => Vm.Release(((JavaString)Vm.Get(value))?.Text, value, transfer);
        public static IntPtr NewGlobalRef(IntPtr value) => Vm.NewRef(Vm.Get(value));
        public static void DeleteLocalRef(IntPtr value) => Vm.DeleteRef(value);
        public static void DeleteGlobalRef(IntPtr value) => Vm.DeleteRef(value);
        /// <summary>
        /// Matches only the object's own class and its listed interfaces; JNI's IsInstanceOf also
        /// accepts superclasses.
        /// </summary>
        public static bool IsInstanceOf(IntPtr value, IntPtr jclass) => Vm.Get(value).IsInstanceOf(((JavaClass)Vm.Get(jclass)).Name);
        public static string GetClassNameFromInstance(IntPtr value) => Vm.Get(value).ClassName.Replace('/', '.');
        public static IntPtr GetObjectClass(IntPtr value) => Vm.NewRef(Vm.FindClass(Vm.Get(value).ClassName));
        /// <summary>
        /// Succeeds even for a method the object lacks, which then fails at call time with
        /// MissingMethodException; Mono.Android's GetMethodID throws NoSuchMethodError at lookup.
        /// </summary>
        public static IntPtr GetMethodID(IntPtr jclass, string name, string signature) => Vm.NewRef(new JavaMethod(name, signature));
        public static IntPtr CallObjectMethod(IntPtr value, IntPtr method, JValue* args) => Vm.ToRef(Vm.Call(value, method, (JniArgumentValue*)args));
        public static void CallVoidMethod(IntPtr value, IntPtr method) => Vm.Call(value, method, null);
        public static void CallVoidMethod(IntPtr value, IntPtr method, JValue* args) => Vm.Call(value, method, (JniArgumentValue*)args);
        public static IntPtr NewArray(byte[] array) => array == null ? IntPtr.Zero : Vm.NewRef(new JavaArray((byte[])array.Clone()));
        public static Array GetArray(IntPtr array, JniHandleOwnership transfer, Type elementType) => Vm.Release((byte[])((JavaArray)Vm.Get(array))?.Bytes.Clone(), array, transfer);
        public static void CopyArray(byte[] source, IntPtr destination) => source.CopyTo(((JavaArray)Vm.Get(destination)).Bytes, 0);
        public static void CopyArray(IntPtr source, byte[] destination) => ((JavaArray)Vm.Get(source)).Bytes.CopyTo(destination, 0);
    }
}
