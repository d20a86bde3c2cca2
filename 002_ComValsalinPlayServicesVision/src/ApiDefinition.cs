/*
 * Exposes a Java camera-source class, its builder and three callback interfaces to C# through JNI.
 * Each public member forwards to the Java method named in its "name.signature" string, either
 * through the class's shared _members table or through cached method IDs, and wraps returned
 * handles with GetObject. Each static Get...Handler lazily builds and caches a delegate to an n_
 * method. When Java calls a member a managed subclass overrides, that n_ method recovers the
 * managed peer and calls the virtual C# member. The usual path is to construct a Builder, chain
 * its setters, call Build, then drive the returned CameraSource. The Invoker classes wrap Java
 * objects that implement the callback interfaces but have no managed peer.
 */
using System;
using Android.Content;
using Android.Hardware;
using Android.Views;
using Android.Gms.Vision;
using Android.Runtime;
using Java.Interop;

namespace Com.Valsalin.Play.Services.Vision
{
    // Metadata.xml XPath class reference: path="/api/package[@name='com.valsalin.play.services.vision']/class[@name='CameraSource']"
    [global::Android.Runtime.Register ("com/valsalin/play/services/vision/CameraSource", DoNotGenerateAcw=true)]
    public class CameraSource : global::Java.Lang.Object {

        /// <summary>
        /// Mirrors the Java constant registered under the same name. CameraFacing is compared
        /// against this value, and it is the expected argument to Builder.SetFacing.
        /// </summary>
        [Register ("CAMERA_FACING_BACK")]
        public const int CameraFacingBack = 0;

        /// <summary>
        /// The other value CameraFacing can be compared against. Being a const, its value is
        /// compiled into calling assemblies.
        /// </summary>
        [Register ("CAMERA_FACING_FRONT")]
        public const int CameraFacingFront = 1;

        /// <summary>
        /// Cached marshalling delegates, one per overridable Java method. Each starts null and is
        /// filled on the first call to its Get...Handler. Because they are static, every instance
        /// and subclass shares them.
        /// </summary>
        static Delegate cb_getCamera;
        static Delegate cb_getCameraFacing;
        static Delegate cb_doZoom_F;
        static Delegate cb_open;
        static Delegate cb_release;
        static Delegate cb_start;
        static Delegate cb_start_Landroid_view_SurfaceHolder_;
        static Delegate cb_startFrameProcessor;
        static Delegate cb_startPreview_Landroid_view_SurfaceHolder_;
        static Delegate cb_stop;
        static Delegate cb_stopFrameProcessor;
        static Delegate cb_stopPreview;
        static Delegate cb_takePicture_Lcom_valsalin_play_services_vision_CameraSource_ShutterCallback_Lcom_valsalin_play_services_vision_CameraSource_PictureCallback_;

        /// <summary>
        /// Handle of the Java class this type binds, taken from _members. Other binding code can
        /// refer to the class through it without creating an instance.
        /// </summary>
        internal static IntPtr class_ref {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        /// <summary>
        /// Hands the base class the member table that every InvokeVirtual... call below resolves
        /// method IDs through.
        /// </summary>
        public override global::Java.Interop.JniPeerMembers JniPeerMembers {
            get { return _members; }
        }

        /// <summary>
        /// These two members give the Java class and the managed type this binding maps. The base
        /// class checks the instance's runtime type against them to decide how calls are
        /// dispatched.
        /// </summary>
        protected override IntPtr ThresholdClass {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        protected override global::System.Type ThresholdType {
            get { return _members.ManagedPeerType; }
        }

        /// <summary>
        /// Used when the runtime wraps a Java object that already exists. transfer says whether
        /// this wrapper takes over javaReference, and so whether it must release it.
        /// </summary>
        protected CameraSource (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
        {
        }

        /// <summary>
        /// Connector named in the Register attribute on Camera. JNINativeWrapper.CreateDelegate
        /// wraps n_GetCamera so Java can call it, and the result is cached so that wrapping happens
        /// once.
        /// </summary>
        static Delegate GetGetCameraHandler ()
        {
            if (cb_getCamera == null)
                cb_getCamera = JNINativeWrapper.CreateDelegate (new Func<IntPtr, IntPtr, IntPtr> (n_GetCamera));
            return cb_getCamera;
        }

        /// <summary>
        /// Java-to-managed entry for getCamera. DoNotTransfer is used because Java still owns
        /// native__this. ToLocalJniHandle turns the managed result into a fresh local reference
        /// that Java receives as the return value.
        /// </summary>
        static IntPtr n_GetCamera (IntPtr jnienv, IntPtr native__this)
        {
            CameraSource __this = global::Java.Lang.Object.GetObject<CameraSource> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.ToLocalJniHandle (__this.Camera);
        }

        public virtual unsafe global::Android.Hardware.Camera Camera {
            [Register ("getCamera", "()Landroid/hardware/Camera;", "GetGetCameraHandler")]
            get {
                // Calls getCamera on the Java object with no arguments. The local reference it
                // returns is handed to GetObject with TransferLocalRef, which takes ownership of
                // it, so it is not deleted here; a null Java result comes back as null.
                JniObjectReference __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("getCamera.()Landroid/hardware/Camera;", this, null);
                return global::Java.Lang.Object.GetObject<global::Android.Hardware.Camera> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        static Delegate GetGetCameraFacingHandler ()
        {
            if (cb_getCameraFacing == null)
                cb_getCameraFacing = JNINativeWrapper.CreateDelegate (new Func<IntPtr, IntPtr, int> (n_GetCameraFacing));
            return cb_getCameraFacing;
        }

        /// <summary>
        /// Returns the managed property's int unchanged, because a primitive needs no handle
        /// conversion on the way back to Java.
        /// </summary>
        static int n_GetCameraFacing (IntPtr jnienv, IntPtr native__this)
        {
            CameraSource __this = global::Java.Lang.Object.GetObject<CameraSource> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return __this.CameraFacing;
        }

        public virtual unsafe int CameraFacing {
            [Register ("getCameraFacing", "()I", "GetGetCameraFacingHandler")]
            get {
                // The Java int is returned as is. Compare it with CameraFacingBack and
                // CameraFacingFront rather than relying on any other range.
                return _members.InstanceMethods.InvokeVirtualInt32Method ("getCameraFacing.()I", this, null);
            }
        }

        static Delegate GetDoZoom_FHandler ()
        {
            if (cb_doZoom_F == null)
                cb_doZoom_F = JNINativeWrapper.CreateDelegate (new Func<IntPtr, IntPtr, float, int> (n_DoZoom_F));
            return cb_doZoom_F;
        }

        /// <summary>
        /// Java passes scale as a raw float. It is forwarded to the virtual DoZoom, so a managed
        /// override receives it untouched.
        /// </summary>
        static int n_DoZoom_F (IntPtr jnienv, IntPtr native__this, float scale)
        {
            CameraSource __this = global::Java.Lang.Object.GetObject<CameraSource> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return __this.DoZoom (scale);
        }

        [Register ("doZoom", "(F)I", "GetDoZoom_FHandler")]
        public virtual unsafe int DoZoom (float scale)
        {
            // One argument slot is reserved on the stack for the single float. It lives only for
            // this call, so nothing needs to be freed afterwards.
            JniArgumentValue* __args = stackalloc JniArgumentValue [1];
            __args [0] = new JniArgumentValue (scale);
            // The int Java returns is passed straight back. This wrapper gives no meaning to its
            // value.
            return _members.InstanceMethods.InvokeVirtualInt32Method ("doZoom.(F)I", this, __args);
        }

        static Delegate GetOpenHandler ()
        {
            if (cb_open == null)
                cb_open = JNINativeWrapper.CreateDelegate (new Func<IntPtr, IntPtr, IntPtr> (n_Open));
            return cb_open;
        }

        /// <summary>
        /// Open, Start, StartFrameProcessor, StopFrameProcessor and StopPreview all follow this
        /// pattern. The managed result is converted to a local reference, or to a null handle if
        /// the result is null.
        /// </summary>
        static IntPtr n_Open (IntPtr jnienv, IntPtr native__this)
        {
            CameraSource __this = global::Java.Lang.Object.GetObject<CameraSource> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.ToLocalJniHandle (__this.Open ());
        }

        [Register ("open", "()Lcom/valsalin/play/services/vision/CameraSource;", "GetOpenHandler")]
        public virtual unsafe CameraSource Open ()
        {
            // The Java method returns a CameraSource, so calls can be chained. Whether Java gives
            // back the same instance or another one depends on the Java side; GetObject reuses an
            // existing managed peer when there is one.
            JniObjectReference __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("open.()Lcom/valsalin/play/services/vision/CameraSource;", this, null);
            return global::Java.Lang.Object.GetObject<CameraSource> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
        }

        static Delegate GetReleaseHandler ()
        {
            if (cb_release == null)
                cb_release = JNINativeWrapper.CreateDelegate (new Action<IntPtr, IntPtr> (n_Release));
            return cb_release;
        }

        static void n_Release (IntPtr jnienv, IntPtr native__this)
        {
            CameraSource __this = global::Java.Lang.Object.GetObject<CameraSource> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.Release ();
        }

        [Register ("release", "()V", "GetReleaseHandler")]
        public virtual unsafe void Release ()
        {
            // A void Java call with no arguments, so nothing is converted or returned.
            _members.InstanceMethods.InvokeVirtualVoidMethod ("release.()V", this, null);
        }

        static Delegate GetStartHandler ()
        {
            if (cb_start == null)
                cb_start = JNINativeWrapper.CreateDelegate (new Func<IntPtr, IntPtr, IntPtr> (n_Start));
            return cb_start;
        }

        static IntPtr n_Start (IntPtr jnienv, IntPtr native__this)
        {
            CameraSource __this = global::Java.Lang.Object.GetObject<CameraSource> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.ToLocalJniHandle (__this.Start ());
        }

        [Register ("start", "()Lcom/valsalin/play/services/vision/CameraSource;", "GetStartHandler")]
        public virtual unsafe CameraSource Start ()
        {
            // The overload without arguments maps to "start.()…". The SurfaceHolder overload below
            // has a different JNI signature, so each overload has its own method ID and its own
            // cached delegate.
            JniObjectReference __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("start.()Lcom/valsalin/play/services/vision/CameraSource;", this, null);
            return global::Java.Lang.Object.GetObject<CameraSource> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
        }

        static Delegate GetStart_Landroid_view_SurfaceHolder_Handler ()
        {
            if (cb_start_Landroid_view_SurfaceHolder_ == null)
                cb_start_Landroid_view_SurfaceHolder_ = JNINativeWrapper.CreateDelegate (new Func<IntPtr, IntPtr, IntPtr, IntPtr> (n_Start_Landroid_view_SurfaceHolder_));
            return cb_start_Landroid_view_SurfaceHolder_;
        }

        /// <summary>
        /// The surface holder comes in as a raw handle. It is resolved as the ISurfaceHolder
        /// interface, which yields the existing managed object or a runtime-provided wrapper, and
        /// the holder is not owned here.
        /// </summary>
        static IntPtr n_Start_Landroid_view_SurfaceHolder_ (IntPtr jnienv, IntPtr native__this, IntPtr native_surfaceHolder)
        {
            CameraSource __this = global::Java.Lang.Object.GetObject<CameraSource> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            global::Android.Views.ISurfaceHolder surfaceHolder = global::Java.Lang.Object.GetObject<global::Android.Views.ISurfaceHolder> (native_surfaceHolder, JniHandleOwnership.DoNotTransfer);
            IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.Start (surfaceHolder));
            return __ret;
        }

        [Register ("start", "(Landroid/view/SurfaceHolder;)Lcom/valsalin/play/services/vision/CameraSource;", "GetStart_Landroid_view_SurfaceHolder_Handler")]
        public virtual unsafe CameraSource Start (global::Android.Views.ISurfaceHolder surfaceHolder)
        {
            JniArgumentValue* __args = stackalloc JniArgumentValue [1];
            // A null surfaceHolder is passed to Java as a null reference (IntPtr.Zero) rather than
            // throwing here. Any null check is left to the Java method.
            __args [0] = new JniArgumentValue (surfaceHolder == null ? IntPtr.Zero : surfaceHolder.Handle);
            JniObjectReference __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("start.(Landroid/view/SurfaceHolder;)Lcom/valsalin/play/services/vision/CameraSource;", this, __args);
            return global::Java.Lang.Object.GetObject<CameraSource> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
        }

        static Delegate GetStartFrameProcessorHandler ()
        {
            if (cb_startFrameProcessor == null)
                cb_startFrameProcessor = JNINativeWrapper.CreateDelegate (new Func<IntPtr, IntPtr, IntPtr> (n_StartFrameProcessor));
            return cb_startFrameProcessor;
        }

        static IntPtr n_StartFrameProcessor (IntPtr jnienv, IntPtr native__this)
        {
            CameraSource __this = global::Java.Lang.Object.GetObject<CameraSource> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.ToLocalJniHandle (__this.StartFrameProcessor ());
        }

        [Register ("startFrameProcessor", "()Lcom/valsalin/play/services/vision/CameraSource;", "GetStartFrameProcessorHandler")]
        public virtual unsafe CameraSource StartFrameProcessor ()
        {
            JniObjectReference __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("startFrameProcessor.()Lcom/valsalin/play/services/vision/CameraSource;", this, null);
            return global::Java.Lang.Object.GetObject<CameraSource> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
        }

        static Delegate GetStartPreview_Landroid_view_SurfaceHolder_Handler ()
        {
            if (cb_startPreview_Landroid_view_SurfaceHolder_ == null)
                cb_startPreview_Landroid_view_SurfaceHolder_ = JNINativeWrapper.CreateDelegate (new Func<IntPtr, IntPtr, IntPtr, IntPtr> (n_StartPreview_Landroid_view_SurfaceHolder_));
            return cb_startPreview_Landroid_view_SurfaceHolder_;
        }

        static IntPtr n_StartPreview_Landroid_view_SurfaceHolder_ (IntPtr jnienv, IntPtr native__this, IntPtr native_surfaceHolder)
        {
            CameraSource __this = global::Java.Lang.Object.GetObject<CameraSource> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            global::Android.Views.ISurfaceHolder surfaceHolder = global::Java.Lang.Object.GetObject<global::Android.Views.ISurfaceHolder> (native_surfaceHolder, JniHandleOwnership.DoNotTransfer);
            IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.StartPreview (surfaceHolder));
            return __ret;
        }

        [Register ("startPreview", "(Landroid/view/SurfaceHolder;)Lcom/valsalin/play/services/vision/CameraSource;", "GetStartPreview_Landroid_view_SurfaceHolder_Handler")]
        public virtual unsafe CameraSource StartPreview (global::Android.Views.ISurfaceHolder surfaceHolder)
        {
            JniArgumentValue* __args = stackalloc JniArgumentValue [1];
            // The null handling is the same as in Start(ISurfaceHolder). Only the Java method name
            // in the signature string differs.
            __args [0] = new JniArgumentValue (surfaceHolder == null ? IntPtr.Zero : surfaceHolder.Handle);
            JniObjectReference __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("startPreview.(Landroid/view/SurfaceHolder;)Lcom/valsalin/play/services/vision/CameraSource;", this, __args);
            return global::Java.Lang.Object.GetObject<CameraSource> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
        }

        static Delegate GetStopHandler ()
        {
            if (cb_stop == null)
                cb_stop = JNINativeWrapper.CreateDelegate (new Action<IntPtr, IntPtr> (n_Stop));
            return cb_stop;
        }

        static void n_Stop (IntPtr jnienv, IntPtr native__this)
        {
            CameraSource __this = global::Java.Lang.Object.GetObject<CameraSource> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.Stop ();
        }

        [Register ("stop", "()V", "GetStopHandler")]
        public virtual unsafe void Stop ()
        {
            // Stop returns void, unlike StopPreview and StopFrameProcessor, which return the
            // CameraSource for chaining.
            _members.InstanceMethods.InvokeVirtualVoidMethod ("stop.()V", this, null);
        }

        static Delegate GetStopFrameProcessorHandler ()
        {
            if (cb_stopFrameProcessor == null)
                cb_stopFrameProcessor = JNINativeWrapper.CreateDelegate (new Func<IntPtr, IntPtr, IntPtr> (n_StopFrameProcessor));
            return cb_stopFrameProcessor;
        }

        static IntPtr n_StopFrameProcessor (IntPtr jnienv, IntPtr native__this)
        {
            CameraSource __this = global::Java.Lang.Object.GetObject<CameraSource> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.ToLocalJniHandle (__this.StopFrameProcessor ());
        }

        [Register ("stopFrameProcessor", "()Lcom/valsalin/play/services/vision/CameraSource;", "GetStopFrameProcessorHandler")]
        public virtual unsafe CameraSource StopFrameProcessor ()
        {
            JniObjectReference __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("stopFrameProcessor.()Lcom/valsalin/play/services/vision/CameraSource;", this, null);
            return global::Java.Lang.Object.GetObject<CameraSource> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
        }

        static Delegate GetStopPreviewHandler ()
        {
            if (cb_stopPreview == null)
                cb_stopPreview = JNINativeWrapper.CreateDelegate (new Func<IntPtr, IntPtr, IntPtr> (n_StopPreview));
            return cb_stopPreview;
        }

        static IntPtr n_StopPreview (IntPtr jnienv, IntPtr native__this)
        {
            CameraSource __this = global::Java.Lang.Object.GetObject<CameraSource> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.ToLocalJniHandle (__this.StopPreview ());
        }

        [Register ("stopPreview", "()Lcom/valsalin/play/services/vision/CameraSource;", "GetStopPreviewHandler")]
        public virtual unsafe CameraSource StopPreview ()
        {
            JniObjectReference __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("stopPreview.()Lcom/valsalin/play/services/vision/CameraSource;", this, null);
            return global::Java.Lang.Object.GetObject<CameraSource> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
        }

        /// <summary>
        /// The delegate's four IntPtr parameters match the environment pointer, the instance and
        /// the two callback handles of takePicture.
        /// </summary>
        static Delegate GetTakePicture_Lcom_valsalin_play_services_vision_CameraSource_ShutterCallback_Lcom_valsalin_play_services_vision_CameraSource_PictureCallback_Handler ()
        {
            if (cb_takePicture_Lcom_valsalin_play_services_vision_CameraSource_ShutterCallback_Lcom_valsalin_play_services_vision_CameraSource_PictureCallback_ == null)
                cb_takePicture_Lcom_valsalin_play_services_vision_CameraSource_ShutterCallback_Lcom_valsalin_play_services_vision_CameraSource_PictureCallback_ = JNINativeWrapper.CreateDelegate (new Action<IntPtr, IntPtr, IntPtr, IntPtr> (n_TakePicture_Lcom_valsalin_play_services_vision_CameraSource_ShutterCallback_Lcom_valsalin_play_services_vision_CameraSource_PictureCallback_));
            return cb_takePicture_Lcom_valsalin_play_services_vision_CameraSource_ShutterCallback_Lcom_valsalin_play_services_vision_CameraSource_PictureCallback_;
        }

        static void n_TakePicture_Lcom_valsalin_play_services_vision_CameraSource_ShutterCallback_Lcom_valsalin_play_services_vision_CameraSource_PictureCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_shutter, IntPtr native_jpeg)
        {
            CameraSource __this = global::Java.Lang.Object.GetObject<CameraSource> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // Each callback handle is resolved through its interface. A Java object without a
            // managed peer is wrapped by the Invoker named in that interface's Register attribute,
            // for example IShutterCallbackInvoker.
            CameraSource.IShutterCallback shutter = global::Java.Lang.Object.GetObject<CameraSource.IShutterCallback> (native_shutter, JniHandleOwnership.DoNotTransfer);
            CameraSource.IPictureCallback jpeg = global::Java.Lang.Object.GetObject<CameraSource.IPictureCallback> (native_jpeg, JniHandleOwnership.DoNotTransfer);
            __this.TakePicture (shutter, jpeg);
        }

        [Register ("takePicture", "(Lcom/valsalin/play/services/vision/CameraSource$ShutterCallback;Lcom/valsalin/play/services/vision/CameraSource$PictureCallback;)V", "GetTakePicture_Lcom_valsalin_play_services_vision_CameraSource_ShutterCallback_Lcom_valsalin_play_services_vision_CameraSource_PictureCallback_Handler")]
        public virtual unsafe void TakePicture (CameraSource.IShutterCallback shutter, CameraSource.IPictureCallback jpeg)
        {
            // There are two slots, filled in the order of the JNI signature: the shutter callback
            // first, then the picture callback. Swapping them would pass each object where Java
            // expects the other type.
            JniArgumentValue* __args = stackalloc JniArgumentValue [2];
            __args [0] = new JniArgumentValue (shutter == null ? IntPtr.Zero : shutter.Handle);
            __args [1] = new JniArgumentValue (jpeg == null ? IntPtr.Zero : jpeg.Handle);
            _members.InstanceMethods.InvokeVirtualVoidMethod ("takePicture.(Lcom/valsalin/play/services/vision/CameraSource$ShutterCallback;Lcom/valsalin/play/services/vision/CameraSource$PictureCallback;)V", this, __args);
        }

        /// <summary>
        /// Member table keyed by the Java class name. Every "name.signature" lookup above goes
        /// through it. Static initialization guarantees it is set before any method in this type
        /// runs, even though it is declared last.
        /// </summary>
        internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/valsalin/play/services/vision/CameraSource", typeof (CameraSource));

        /// <summary>
        /// Wraps the Java builder. Its setters return a Builder so calls can be chained, and Build
        /// produces the CameraSource.
        /// </summary>
        [global::Android.Runtime.Register ("com/valsalin/play/services/vision/CameraSource$Builder", DoNotGenerateAcw=true)]
        public class Builder : global::Java.Lang.Object {

            static Delegate cb_build;
            static Delegate cb_setConfigurator_Lcom_valsalin_play_services_vision_CameraSource_ConfigurationCallback_;
            static Delegate cb_setFacing_I;

            internal static IntPtr class_ref {
                get { return _members.JniPeerType.PeerReference.Handle; }
            }

            public override global::Java.Interop.JniPeerMembers JniPeerMembers {
                get { return _members; }
            }

            protected override IntPtr ThresholdClass {
                get { return _members.JniPeerType.PeerReference.Handle; }
            }

            protected override global::System.Type ThresholdType {
                get { return _members.ManagedPeerType; }
            }

            /// <summary>
            /// Used by the runtime to wrap an existing Java builder instead of creating a new one.
            /// </summary>
            protected Builder (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
            {
            }

            /// <summary>
            /// Creates the Java builder with the given context and detector. The base call starts
            /// with no handle, so the body is what allocates the Java object.
            /// </summary>
            [Register (".ctor", "(Landroid/content/Context;Lcom/google/android/gms/vision/Detector;)V", "")]
            public unsafe Builder (global::Android.Content.Context context, global::Android.Gms.Vision.Detector detector)
                : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
            {
                const string __id = "(Landroid/content/Context;Lcom/google/android/gms/vision/Detector;)V";

                // A handle set before the body runs means the Java object already exists. In that
                // case creating a second one here is skipped.
                if (Handle != IntPtr.Zero)
                    return;

                JniArgumentValue* __args = stackalloc JniArgumentValue [2];
                // Null context or detector is passed to the Java constructor as a null reference.
                // Whether that is accepted is up to the Java side.
                __args [0] = new JniArgumentValue (context == null ? IntPtr.Zero : context.Handle);
                __args [1] = new JniArgumentValue (detector == null ? IntPtr.Zero : detector.Handle);
                // StartCreateInstance creates the Java object for this instance's runtime type,
                // and SetHandle takes ownership of its local reference. The handle is stored
                // before FinishCreateInstance so the managed peer is already known to the runtime
                // when creation completes.
                JniObjectReference __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), __args);
                SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
                _members.InstanceMethods.FinishCreateInstance (__id, this, __args);
            }

            static Delegate GetBuildHandler ()
            {
                if (cb_build == null)
                    cb_build = JNINativeWrapper.CreateDelegate (new Func<IntPtr, IntPtr, IntPtr> (n_Build));
                return cb_build;
            }

            static IntPtr n_Build (IntPtr jnienv, IntPtr native__this)
            {
                CameraSource.Builder __this = global::Java.Lang.Object.GetObject<CameraSource.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                return JNIEnv.ToLocalJniHandle (__this.Build ());
            }

            [Register ("build", "()Lcom/valsalin/play/services/vision/CameraSource;", "GetBuildHandler")]
            public virtual unsafe CameraSource Build ()
            {
                // Returns the Java-built CameraSource as a managed wrapper; a null Java result
                // becomes null.
                JniObjectReference __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("build.()Lcom/valsalin/play/services/vision/CameraSource;", this, null);
                return global::Java.Lang.Object.GetObject<CameraSource> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }

            static Delegate GetSetConfigurator_Lcom_valsalin_play_services_vision_CameraSource_ConfigurationCallback_Handler ()
            {
                if (cb_setConfigurator_Lcom_valsalin_play_services_vision_CameraSource_ConfigurationCallback_ == null)
                    cb_setConfigurator_Lcom_valsalin_play_services_vision_CameraSource_ConfigurationCallback_ = JNINativeWrapper.CreateDelegate (new Func<IntPtr, IntPtr, IntPtr, IntPtr> (n_SetConfigurator_Lcom_valsalin_play_services_vision_CameraSource_ConfigurationCallback_));
                return cb_setConfigurator_Lcom_valsalin_play_services_vision_CameraSource_ConfigurationCallback_;
            }

            /// <summary>
            /// The configuration callback handle is resolved through IConfigurationCallback. A Java
            /// implementation therefore arrives wrapped by IConfigurationCallbackInvoker.
            /// </summary>
            static IntPtr n_SetConfigurator_Lcom_valsalin_play_services_vision_CameraSource_ConfigurationCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_configuration)
            {
                CameraSource.Builder __this = global::Java.Lang.Object.GetObject<CameraSource.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                CameraSource.IConfigurationCallback configuration = global::Java.Lang.Object.GetObject<CameraSource.IConfigurationCallback> (native_configuration, JniHandleOwnership.DoNotTransfer);
                IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.SetConfigurator (configuration));
                return __ret;
            }

            [Register ("setConfigurator", "(Lcom/valsalin/play/services/vision/CameraSource$ConfigurationCallback;)Lcom/valsalin/play/services/vision/CameraSource$Builder;", "GetSetConfigurator_Lcom_valsalin_play_services_vision_CameraSource_ConfigurationCallback_Handler")]
            public virtual unsafe CameraSource.Builder SetConfigurator (CameraSource.IConfigurationCallback configuration)
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                // A null configuration is sent as a null reference, leaving any defaulting to the
                // Java builder.
                __args [0] = new JniArgumentValue (configuration == null ? IntPtr.Zero : configuration.Handle);
                JniObjectReference __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("setConfigurator.(Lcom/valsalin/play/services/vision/CameraSource$ConfigurationCallback;)Lcom/valsalin/play/services/vision/CameraSource$Builder;", this, __args);
                return global::Java.Lang.Object.GetObject<CameraSource.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }

            static Delegate GetSetFacing_IHandler ()
            {
                if (cb_setFacing_I == null)
                    cb_setFacing_I = JNINativeWrapper.CreateDelegate (new Func<IntPtr, IntPtr, int, IntPtr> (n_SetFacing_I));
                return cb_setFacing_I;
            }

            static IntPtr n_SetFacing_I (IntPtr jnienv, IntPtr native__this, int facing)
            {
                CameraSource.Builder __this = global::Java.Lang.Object.GetObject<CameraSource.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                return JNIEnv.ToLocalJniHandle (__this.SetFacing (facing));
            }

            [Register ("setFacing", "(I)Lcom/valsalin/play/services/vision/CameraSource$Builder;", "GetSetFacing_IHandler")]
            public virtual unsafe CameraSource.Builder SetFacing (int facing)
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                // Expected to be CameraFacingBack or CameraFacingFront. The value is passed
                // through unchecked.
                __args [0] = new JniArgumentValue (facing);
                // The Builder returned allows chains such as new Builder(ctx,
                // det).SetFacing(CameraFacingFront).Build().
                JniObjectReference __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("setFacing.(I)Lcom/valsalin/play/services/vision/CameraSource$Builder;", this, __args);
                return global::Java.Lang.Object.GetObject<CameraSource.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }

            /// <summary>
            /// The Builder has its own member table, keyed by the nested Java class name with the
            /// '$' separator.
            /// </summary>
            internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/valsalin/play/services/vision/CameraSource$Builder", typeof (CameraSource.Builder));
        }

        /// <summary>
        /// Lets C# call a Java ConfigurationCallback implementation that has no managed peer. The
        /// runtime picks this type through the third Register argument on IConfigurationCallback.
        /// </summary>
        [global::Android.Runtime.Register ("com/valsalin/play/services/vision/CameraSource$ConfigurationCallback", DoNotGenerateAcw=true)]
        internal class IConfigurationCallbackInvoker : global::Java.Lang.Object, CameraSource.IConfigurationCallback {

            /// <summary>
            /// class_ref is a global reference to the wrapped object's concrete class, and method
            /// IDs are looked up on it. The method ID is cached per instance and stays zero until
            /// the first Configure call.
            /// </summary>
            IntPtr class_ref;
            static Delegate cb_configure_Landroid_hardware_Camera_;
            IntPtr id_configure_Landroid_hardware_Camera_;

            /// <summary>
            /// This is the interface class, not the concrete class. Validate uses it to check that
            /// a handle really implements the interface.
            /// </summary>
            static IntPtr java_class_ref {
                get { return _members.JniPeerType.PeerReference.Handle; }
            }

            public override global::Java.Interop.JniPeerMembers JniPeerMembers {
                get { return _members; }
            }

            /// <summary>
            /// Unlike CameraSource, this returns the per-instance concrete class, because the
            /// wrapped object can be any implementing class.
            /// </summary>
            protected override IntPtr ThresholdClass {
                get { return class_ref; }
            }

            protected override global::System.Type ThresholdType {
                get { return _members.ManagedPeerType; }
            }

            /// <summary>
            /// Resolves a handle as the interface. It returns the existing managed object, or
            /// otherwise a wrapper chosen by the runtime.
            /// </summary>
            public static CameraSource.IConfigurationCallback GetObject (IntPtr handle, JniHandleOwnership transfer)
            {
                return global::Java.Lang.Object.GetObject<CameraSource.IConfigurationCallback> (handle, transfer);
            }

            /// <summary>
            /// Runs before the base constructor stores the handle. An object that does not
            /// implement ConfigurationCallback is therefore rejected with InvalidCastException, and
            /// the message names the object's actual Java class.
            /// </summary>
            static IntPtr Validate (IntPtr handle)
            {
                if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
                    throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
                        JNIEnv.GetClassNameFromInstance (handle), "com.valsalin.play.services.vision.CameraSource.ConfigurationCallback"));
                return handle;
            }

            /// <summary>
            /// Deletes the global class reference exactly once. Zeroing it means a second Dispose
            /// skips the delete, and the base then releases the object handle itself.
            /// </summary>
            protected override void Dispose (bool disposing)
            {
                if (class_ref != IntPtr.Zero)
                    JNIEnv.DeleteGlobalRef (class_ref);
                class_ref = IntPtr.Zero;
                base.Dispose (disposing);
            }

            /// <summary>
            /// GetObjectClass returns a local reference, which is valid only in the current JNI
            /// frame. It is promoted to a global reference for use in later calls and then deleted
            /// so local references do not pile up.
            /// </summary>
            public IConfigurationCallbackInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
            {
                IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
                class_ref = JNIEnv.NewGlobalRef (local_ref);
                JNIEnv.DeleteLocalRef (local_ref);
            }

            static Delegate GetConfigure_Landroid_hardware_Camera_Handler ()
            {
                if (cb_configure_Landroid_hardware_Camera_ == null)
                    cb_configure_Landroid_hardware_Camera_ = JNINativeWrapper.CreateDelegate (new Func<IntPtr, IntPtr, IntPtr, IntPtr> (n_Configure_Landroid_hardware_Camera_));
                return cb_configure_Landroid_hardware_Camera_;
            }

            /// <summary>
            /// Connector for managed classes that implement IConfigurationCallback. Java's
            /// configure call lands here and is forwarded to the C# Configure. The Camera that
            /// comes back is returned to Java as a new local reference.
            /// </summary>
            static IntPtr n_Configure_Landroid_hardware_Camera_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
            {
                CameraSource.IConfigurationCallback __this = global::Java.Lang.Object.GetObject<CameraSource.IConfigurationCallback> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                global::Android.Hardware.Camera p0 = global::Java.Lang.Object.GetObject<global::Android.Hardware.Camera> (native_p0, JniHandleOwnership.DoNotTransfer);
                IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.Configure (p0));
                return __ret;
            }

            /// <summary>
            /// Calls configure on the wrapped Java object. The method ID is resolved on first use
            /// and reused afterwards, and arguments use JValue with JNIEnv instead of the _members
            /// table.
            /// </summary>
            public unsafe global::Android.Hardware.Camera Configure (global::Android.Hardware.Camera p0)
            {
                if (id_configure_Landroid_hardware_Camera_ == IntPtr.Zero)
                    id_configure_Landroid_hardware_Camera_ = JNIEnv.GetMethodID (class_ref, "configure", "(Landroid/hardware/Camera;)Landroid/hardware/Camera;");
                JValue* __args = stackalloc JValue [1];
                __args [0] = new JValue (p0 == null ? IntPtr.Zero : p0.Handle);
                // The returned local reference is handed to GetObject with TransferLocalRef. The
                // caller may get a different Camera from the one passed in, or null.
                global::Android.Hardware.Camera __ret = global::Java.Lang.Object.GetObject<global::Android.Hardware.Camera> (JNIEnv.CallObjectMethod (Handle, id_configure_Landroid_hardware_Camera_, __args), JniHandleOwnership.TransferLocalRef);
                return __ret;
            }

            internal static readonly JniPeerMembers _members = new JniPeerMembers ("com/valsalin/play/services/vision/CameraSource$ConfigurationCallback", typeof (CameraSource.IConfigurationCallbackInvoker));
        }

        /// <summary>
        /// Wraps a Java PictureCallback implementation that has no managed peer. It uses the same
        /// class-reference, validation and dispose scheme as IConfigurationCallbackInvoker.
        /// </summary>
        [global::Android.Runtime.Register ("com/valsalin/play/services/vision/CameraSource$PictureCallback", DoNotGenerateAcw=true)]
        internal class IPictureCallbackInvoker : global::Java.Lang.Object, CameraSource.IPictureCallback {

            IntPtr class_ref;
            static Delegate cb_onPictureTaken_arrayB;
            IntPtr id_onPictureTaken_arrayB;

            static IntPtr java_class_ref {
                get { return _members.JniPeerType.PeerReference.Handle; }
            }

            public override global::Java.Interop.JniPeerMembers JniPeerMembers {
                get { return _members; }
            }

            protected override IntPtr ThresholdClass {
                get { return class_ref; }
            }

            protected override global::System.Type ThresholdType {
                get { return _members.ManagedPeerType; }
            }

            public static CameraSource.IPictureCallback GetObject (IntPtr handle, JniHandleOwnership transfer)
            {
                return global::Java.Lang.Object.GetObject<CameraSource.IPictureCallback> (handle, transfer);
            }

            static IntPtr Validate (IntPtr handle)
            {
                if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
                    throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
                        JNIEnv.GetClassNameFromInstance (handle), "com.valsalin.play.services.vision.CameraSource.PictureCallback"));
                return handle;
            }

            protected override void Dispose (bool disposing)
            {
                if (class_ref != IntPtr.Zero)
                    JNIEnv.DeleteGlobalRef (class_ref);
                class_ref = IntPtr.Zero;
                base.Dispose (disposing);
            }

            public IPictureCallbackInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
            {
                IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
                class_ref = JNIEnv.NewGlobalRef (local_ref);
                JNIEnv.DeleteLocalRef (local_ref);
            }

            static Delegate GetOnPictureTaken_arrayBHandler ()
            {
                if (cb_onPictureTaken_arrayB == null)
                    cb_onPictureTaken_arrayB = JNINativeWrapper.CreateDelegate (new Action<IntPtr, IntPtr, IntPtr> (n_OnPictureTaken_arrayB));
                return cb_onPictureTaken_arrayB;
            }

            /// <summary>
            /// Java's byte array is copied into a new managed array before the handler runs, then
            /// copied back afterwards, so in-place edits reach Java. For example, if the handler
            /// sets p0[0] = 0, Java sees 0 there. A null Java array gives a null p0, and the
            /// copy-back is skipped.
            /// </summary>
            static void n_OnPictureTaken_arrayB (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
            {
                CameraSource.IPictureCallback __this = global::Java.Lang.Object.GetObject<CameraSource.IPictureCallback> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                byte[] p0 = (byte[]) JNIEnv.GetArray (native_p0, JniHandleOwnership.DoNotTransfer, typeof (byte));
                __this.OnPictureTaken (p0);
                if (p0 != null)
                    JNIEnv.CopyArray (p0, native_p0);
            }

            /// <summary>
            /// NewArray makes a Java copy of p0 for the call. Afterwards its contents are copied
            /// back into p0, so changes made by the Java callback appear in the caller's array, and
            /// the local reference is then deleted. When p0 is null, neither the copy-back nor the
            /// delete happens.
            /// </summary>
            public unsafe void OnPictureTaken (byte[] p0)
            {
                if (id_onPictureTaken_arrayB == IntPtr.Zero)
                    id_onPictureTaken_arrayB = JNIEnv.GetMethodID (class_ref, "onPictureTaken", "([B)V");
                IntPtr native_p0 = JNIEnv.NewArray (p0);
                JValue* __args = stackalloc JValue [1];
                __args [0] = new JValue (native_p0);
                JNIEnv.CallVoidMethod (Handle, id_onPictureTaken_arrayB, __args);
                if (p0 != null) {
                    JNIEnv.CopyArray (native_p0, p0);
                    JNIEnv.DeleteLocalRef (native_p0);
                }
            }

            internal static readonly JniPeerMembers _members = new JniPeerMembers ("com/valsalin/play/services/vision/CameraSource$PictureCallback", typeof (CameraSource.IPictureCallbackInvoker));
        }

        /// <summary>
        /// Wraps a Java ShutterCallback implementation, following the same pattern as the other
        /// invokers but with a method that takes no arguments.
        /// </summary>
        [global::Android.Runtime.Register ("com/valsalin/play/services/vision/CameraSource$ShutterCallback", DoNotGenerateAcw=true)]
        internal class IShutterCallbackInvoker : global::Java.Lang.Object, CameraSource.IShutterCallback {

            IntPtr class_ref;
            static Delegate cb_onShutter;
            IntPtr id_onShutter;

            static IntPtr java_class_ref {
                get { return _members.JniPeerType.PeerReference.Handle; }
            }

            public override global::Java.Interop.JniPeerMembers JniPeerMembers {
                get { return _members; }
            }

            protected override IntPtr ThresholdClass {
                get { return class_ref; }
            }

            protected override global::System.Type ThresholdType {
                get { return _members.ManagedPeerType; }
            }

            public static CameraSource.IShutterCallback GetObject (IntPtr handle, JniHandleOwnership transfer)
            {
                return global::Java.Lang.Object.GetObject<CameraSource.IShutterCallback> (handle, transfer);
            }

            static IntPtr Validate (IntPtr handle)
            {
                if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
                    throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
                        JNIEnv.GetClassNameFromInstance (handle), "com.valsalin.play.services.vision.CameraSource.ShutterCallback"));
                return handle;
            }

            protected override void Dispose (bool disposing)
            {
                if (class_ref != IntPtr.Zero)
                    JNIEnv.DeleteGlobalRef (class_ref);
                class_ref = IntPtr.Zero;
                base.Dispose (disposing);
            }

            public IShutterCallbackInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
            {
                IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
                class_ref = JNIEnv.NewGlobalRef (local_ref);
                JNIEnv.DeleteLocalRef (local_ref);
            }

            static Delegate GetOnShutterHandler ()
            {
                if (cb_onShutter == null)
                    cb_onShutter = JNINativeWrapper.CreateDelegate (new Action<IntPtr, IntPtr> (n_OnShutter));
                return cb_onShutter;
            }

            /// <summary>
            /// Java's onShutter call is forwarded to a managed IShutterCallback. No arguments or
            /// return value need converting.
            /// </summary>
            static void n_OnShutter (IntPtr jnienv, IntPtr native__this)
            {
                CameraSource.IShutterCallback __this = global::Java.Lang.Object.GetObject<CameraSource.IShutterCallback> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                __this.OnShutter ();
            }

            /// <summary>
            /// The method ID is looked up once per instance on the concrete class. With no
            /// arguments, CallVoidMethod needs no argument buffer.
            /// </summary>
            public void OnShutter ()
            {
                if (id_onShutter == IntPtr.Zero)
                    id_onShutter = JNIEnv.GetMethodID (class_ref, "onShutter", "()V");
                JNIEnv.CallVoidMethod (Handle, id_onShutter);
            }

            internal static readonly JniPeerMembers _members = new JniPeerMembers ("com/valsalin/play/services/vision/CameraSource$ShutterCallback", typeof (CameraSource.IShutterCallbackInvoker));
        }

        /// <summary>
        /// Implemented in C# to receive configure calls from Java. A managed implementation
        /// normally inherits Java.Lang.Object to provide Handle. The third Register argument names
        /// the invoker used for Java implementations.
        /// </summary>
        [Register ("com/valsalin/play/services/vision/CameraSource$ConfigurationCallback", "", "Com.Valsalin.Play.Services.Vision.CameraSource/IConfigurationCallbackInvoker")]
        public interface IConfigurationCallback : IJavaObject, IDisposable {

            /// <summary>
            /// The connector string names the handler method, the invoker type and the assembly,
            /// MB.CameraSourceBindings. Renaming any of them breaks the link Java uses to reach a
            /// managed Configure.
            /// </summary>
            [Register ("configure", "(Landroid/hardware/Camera;)Landroid/hardware/Camera;", "GetConfigure_Landroid_hardware_Camera_Handler:Com.Valsalin.Play.Services.Vision.CameraSource/IConfigurationCallbackInvoker, MB.CameraSourceBindings")]
            global::Android.Hardware.Camera Configure (global::Android.Hardware.Camera p0);
        }

        [Register ("com/valsalin/play/services/vision/CameraSource$PictureCallback", "", "Com.Valsalin.Play.Services.Vision.CameraSource/IPictureCallbackInvoker")]
        public interface IPictureCallback : IJavaObject, IDisposable {

            /// <summary>
            /// Receives the byte array Java passes. Edits made to p0 inside the handler are copied
            /// back into the Java array after it returns.
            /// </summary>
            [Register ("onPictureTaken", "([B)V", "GetOnPictureTaken_arrayBHandler:Com.Valsalin.Play.Services.Vision.CameraSource/IPictureCallbackInvoker, MB.CameraSourceBindings")]
            void OnPictureTaken (byte[] p0);
        }

        [Register ("com/valsalin/play/services/vision/CameraSource$ShutterCallback", "", "Com.Valsalin.Play.Services.Vision.CameraSource/IShutterCallbackInvoker")]
        public interface IShutterCallback : IJavaObject, IDisposable {

            /// <summary>
            /// Called with no data; the connector names GetOnShutterHandler in
            /// IShutterCallbackInvoker.
            /// </summary>
            [Register ("onShutter", "()V", "GetOnShutterHandler:Com.Valsalin.Play.Services.Vision.CameraSource/IShutterCallbackInvoker, MB.CameraSourceBindings")]
            void OnShutter ();
        }
    }
}
