// Stands in for the Android and Google Play Services vision types that the camera binding (002) names:
// an app's Context, a vision Detector, the camera1 Camera and the preview's SurfaceHolder. Here they are
// only peers of Java side objects; the camera's state is kept by JavaSide/Camera.cs.
using System;
using Android.Runtime;

namespace Android.Content
{
    public class Context : Java.Lang.Object { }
}

namespace Android.Gms.Vision
{
    public class Detector : Java.Lang.Object { }
}

namespace Android.Hardware
{
    public class Camera : Java.Lang.Object
    {
        protected Camera(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }
}

namespace Android.Views
{
    public interface ISurfaceHolder : IJavaObject { }
}
