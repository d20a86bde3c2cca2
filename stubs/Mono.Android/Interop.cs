// Stands in for Java.Interop: the peer members through which the generated camera binding (002) creates
// Java objects and calls their methods by name and JNI signature. The Java side stand-in (JavaSide/) serves them.
using System;
using System.Runtime.InteropServices;
using Android.JavaSide;
using Android.Runtime;

namespace Java.Interop
{
    public struct JniObjectReference
    {
        public JniObjectReference(IntPtr handle) { Handle = handle; }
        public IntPtr Handle { get; }
    }

    /// <summary>
    /// Only object, int and float arguments fit in this union; Java.Interop's JniArgumentValue also
    /// holds bool, byte, char, short, long and double values.
    /// </summary>
    [StructLayout(LayoutKind.Explicit)]
    public struct JniArgumentValue
    {
        [FieldOffset(0)] internal IntPtr l;
        [FieldOffset(0)] internal int i;
        [FieldOffset(0)] internal float f;
        public JniArgumentValue(IntPtr value) { l = value; }
        public JniArgumentValue(int value) { i = value; }
        public JniArgumentValue(float value) { f = value; }
    }

    public sealed class JniType
    {
        internal JniType(string name) { PeerReference = new JniObjectReference(Vm.NewRef(Vm.FindClass(name))); }
        public JniObjectReference PeerReference { get; }
    }

    public class JniPeerMembers
    {
        public JniPeerMembers(string jniPeerTypeName, Type managedPeerType)
        {
            JniPeerTypeName = jniPeerTypeName;
            ManagedPeerType = managedPeerType;
            JniPeerType = new JniType(jniPeerTypeName);
            InstanceMethods = new JniInstanceMethods(this);
        }
        internal string JniPeerTypeName { get; }
        public Type ManagedPeerType { get; }
        public JniType JniPeerType { get; }
        public JniInstanceMethods InstanceMethods { get; }
    }

    public sealed unsafe class JniInstanceMethods
    {
        readonly JniPeerMembers members;
        internal JniInstanceMethods(JniPeerMembers members) { this.members = members; }

        public JniObjectReference StartCreateInstance(string constructorSignature, Type declaringType, JniArgumentValue* parameters)
            => new JniObjectReference(Vm.NewRef(Vm.Allocate(members.JniPeerTypeName)));

        public void FinishCreateInstance(string constructorSignature, IJavaObject self, JniArgumentValue* parameters)
            => Vm.Call(self.Handle, "<init>." + constructorSignature, parameters);

        public JniObjectReference InvokeVirtualObjectMethod(string encodedMember, IJavaObject self, JniArgumentValue* parameters)
            => new JniObjectReference(Vm.ToRef(Vm.Call(self.Handle, encodedMember, parameters)));

        public int InvokeVirtualInt32Method(string encodedMember, IJavaObject self, JniArgumentValue* parameters)
            => (int)Vm.Call(self.Handle, encodedMember, parameters);

        public void InvokeVirtualVoidMethod(string encodedMember, IJavaObject self, JniArgumentValue* parameters)
            => Vm.Call(self.Handle, encodedMember, parameters);
    }
}
