// Stands in for Java.Lang.Object of Mono.Android: the managed peer of a Java object, held by a JNI handle of
// the Java side stand-in (JavaSide/). ToString gives the Java object's own report, as toString() does.
using System;
using System.Reflection;
using Android.JavaSide;
using Android.Runtime;
using Java.Interop;

namespace Java.Lang
{
    public class Object : IJavaObject, IDisposable
    {
        static readonly JniPeerMembers _members = new XAPeerMembers("java/lang/Object", typeof(Object));

        // A managed class of its own (a callback, a context) gets a Java object that calls back into it.
        public Object() { SetHandle(Vm.NewRef(new ManagedPeer(GetType())), JniHandleOwnership.TransferLocalRef); }

        public Object(IntPtr handle, JniHandleOwnership transfer) { SetHandle(handle, transfer); }

        public IntPtr Handle { get; private set; }

        public virtual JniPeerMembers JniPeerMembers => _members;
        protected virtual IntPtr ThresholdClass => _members.JniPeerType.PeerReference.Handle;
        protected virtual Type ThresholdType => typeof(Object);

        protected void SetHandle(IntPtr value, JniHandleOwnership transfer)
        {
            if (value == IntPtr.Zero)
                return;
            Handle = JNIEnv.NewGlobalRef(value);
            if (transfer == JniHandleOwnership.TransferLocalRef)
                JNIEnv.DeleteLocalRef(value);
            Vm.Get(Handle).Peer = this;
        }

        public static T GetObject<T>(IntPtr jnienv, IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject
            => GetObject<T>(handle, transfer);

        // The Java object's managed peer when it has one, else a new wrapper (an interface's invoker for an interface).
        public static T GetObject<T>(IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject
        {
            if (handle == IntPtr.Zero)
                return null;
            T peer = Vm.Get(handle).Peer as T;
            if (peer == null)
            {
                Type type = typeof(T);
                if (type.IsInterface)
                    type = type.Assembly.GetType(type.GetCustomAttribute<RegisterAttribute>().Connector.Replace('/', '+'), true);
                peer = (T)Activator.CreateInstance(type, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null,
                    new object[] { handle, JniHandleOwnership.DoNotTransfer }, null);
            }
            if (transfer == JniHandleOwnership.TransferLocalRef)
                JNIEnv.DeleteLocalRef(handle);
            return peer;
        }

        public override string ToString() => Handle == IntPtr.Zero ? base.ToString() : Vm.Get(Handle).ToString();

        public void Dispose() => Dispose(true);

        protected virtual void Dispose(bool disposing)
        {
            if (Handle == IntPtr.Zero)
                return;
            var target = Vm.Get(Handle);
            if (target.Peer == this)
                target.Peer = null;
            JNIEnv.DeleteGlobalRef(Handle);
            Handle = IntPtr.Zero;
        }
    }
}
