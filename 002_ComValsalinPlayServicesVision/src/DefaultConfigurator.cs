/*
 * Lets .NET code create and drive a Java configurator class over JNI, and lets Java call back into
 * managed overrides of the same methods. Calls from managed code follow one path: the arguments go
 * into a stack-allocated JniArgumentValue array, the Java virtual method is invoked by its name
 * and signature through the shared _members table, and the returned reference is wrapped. Calls
 * from Java work the other way. Each Register attribute names a static getter that lazily builds
 * and caches a delegate to an n_ method. That method turns the JNI handles into managed objects
 * and calls the virtual C# method, so a subclass override runs. Configure fulfils
 * CameraSource.IConfigurationCallback, and the four setters each return a DefaultConfigurator
 * wrapper.
 */
using System;
using System.Runtime.CompilerServices;

using Android;
using Android.Runtime;
using Java.Interop;

namespace Com.Valsalin.Play.Services.Vision {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.valsalin.play.services.vision']/class[@name='DefaultConfigurator']"
	[global::Android.Runtime.Register ("com/valsalin/play/services/vision/DefaultConfigurator", DoNotGenerateAcw=true)]
	public class DefaultConfigurator : global::Java.Lang.Object, CameraSource.IConfigurationCallback {

		/// <summary>
		/// Peer table shared by every instance and keyed by the Java class name. That name must
		/// match the Register attribute on the class, or method lookups resolve against the wrong
		/// class.
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/valsalin/play/services/vision/DefaultConfigurator", typeof (DefaultConfigurator));

		/// <summary>
		/// Raw JNI class handle, taken from the same peer table that the instance calls use.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Gives the base Java.Lang.Object access to this type's peer table, so inherited members
		/// resolve against the right Java class.
		/// </summary>
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Together with ThresholdType, this identifies the bound Java class to the base object for
		/// the runtime's dispatch decisions.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// The managed type registered with the peer table, which is DefaultConfigurator itself.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps a Java object that already exists instead of creating one; transfer decides
		/// whether this wrapper takes ownership of javaReference.
		/// </summary>
		protected DefaultConfigurator (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.valsalin.play.services.vision']/class[@name='DefaultConfigurator']/constructor[@name='DefaultConfigurator' and count(parameter)=0]"
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe DefaultConfigurator () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A handle is already set when the object is being activated around an existing Java
			// instance, so creating a second Java object here would orphan the first.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// Passing GetType() lets a managed subclass get its own Java peer class. The
				// handle must be set before FinishCreateInstance runs the Java no-argument
				// constructor, because that step needs a valid this.
				JniObjectReference __result = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				SetHandle (__result.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		/// <summary>
		/// One cached callback delegate per method Java can call into; each stays null until its
		/// handler getter first runs.
		/// </summary>
		static Delegate cb_configure_Landroid_hardware_Camera_;
		static Delegate cb_setFlashMode_Ljava_lang_String_;
		static Delegate cb_setFocusMode_Ljava_lang_String_;
		static Delegate cb_setRequestedFps_F;
		static Delegate cb_setRequestedPreviewSize_II;
#pragma warning disable 0169
		/// <summary>
		/// Found by the string name in Configure's Register attribute, so renaming this method
		/// breaks callback registration. The delegate is built once and reused on later calls.
		/// </summary>
		static Delegate GetConfigure_Landroid_hardware_Camera_Handler ()
		{
			if (cb_configure_Landroid_hardware_Camera_ == null)
				cb_configure_Landroid_hardware_Camera_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_Configure_Landroid_hardware_Camera_);
			return cb_configure_Landroid_hardware_Camera_;
		}

		/// <summary>
		/// Borrows both incoming references (DoNotTransfer) rather than owning them, calls the
		/// virtual Configure, and hands Java back a fresh local reference to the result.
		/// </summary>
		static IntPtr n_Configure_Landroid_hardware_Camera_ (IntPtr jnienv, IntPtr native__this, IntPtr native_camera)
		{
			global::Com.Valsalin.Play.Services.Vision.DefaultConfigurator __this = global::Java.Lang.Object.GetObject<global::Com.Valsalin.Play.Services.Vision.DefaultConfigurator> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Hardware.Camera p0 = global::Java.Lang.Object.GetObject<global::Android.Hardware.Camera> (native_camera, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.Configure (p0));
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.valsalin.play.services.vision']/class[@name='DefaultConfigurator']/method[@name='configure' and count(parameter)=1 and parameter[1][@type='android.hardware.Camera']]"
		[Register ("configure", "(Landroid/hardware/Camera;)Landroid/hardware/Camera;", "GetConfigure_Landroid_hardware_Camera_Handler")]
		public unsafe virtual global::Android.Hardware.Camera Configure (global::Android.Hardware.Camera camera)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null camera is passed to Java as a null reference (IntPtr.Zero).
				__args [0] = new JniArgumentValue ((camera == null) ? IntPtr.Zero : ((global::Java.Lang.Object) camera).Handle);
				// The key is the name, a dot, then the JNI signature. It must match the Java
				// method exactly, or the lookup fails at call time.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("configure.(Landroid/hardware/Camera;)Landroid/hardware/Camera;", this, __args);
				// TransferLocalRef makes the wrapper take over the local reference that Java
				// returned, so it is not left open.
				return global::Java.Lang.Object.GetObject<global::Android.Hardware.Camera> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Named by SetFlashMode's Register attribute; like the other getters, it caches its
		/// delegate in a static field.
		/// </summary>
		static Delegate GetSetFlashMode_Ljava_lang_String_Handler ()
		{
			if (cb_setFlashMode_Ljava_lang_String_ == null)
				cb_setFlashMode_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_SetFlashMode_Ljava_lang_String_);
			return cb_setFlashMode_Ljava_lang_String_;
		}

		static IntPtr n_SetFlashMode_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_mode)
		{
			// native__this is looked up rather than owned, so the managed wrapper does not release
			// Java's reference to the object.
			global::Com.Valsalin.Play.Services.Vision.DefaultConfigurator __this = global::Java.Lang.Object.GetObject<global::Com.Valsalin.Play.Services.Vision.DefaultConfigurator> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Copies the Java string into a managed string; the JNI reference stays owned by the
			// caller.
			string p0 = JNIEnv.GetString (native_mode, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.SetFlashMode (p0));
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.valsalin.play.services.vision']/class[@name='DefaultConfigurator']/method[@name='setFlashMode' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("setFlashMode", "(Ljava/lang/String;)Lcom/valsalin/play/services/vision/DefaultConfigurator;", "GetSetFlashMode_Ljava_lang_String_Handler")]
		public unsafe virtual global::Com.Valsalin.Play.Services.Vision.DefaultConfigurator SetFlashMode (string mode)
		{
			// Creates a local Java string reference, which the finally block below releases.
			IntPtr native_mode = JNIEnv.NewString (mode);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_mode);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("setFlashMode.(Ljava/lang/String;)Lcom/valsalin/play/services/vision/DefaultConfigurator;", this, __args);
				return global::Java.Lang.Object.GetObject<global::Com.Valsalin.Play.Services.Vision.DefaultConfigurator> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Runs even when the Java call throws, so the temporary string reference is never
				// leaked.
				JNIEnv.DeleteLocalRef (native_mode);
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Named by SetFocusMode's Register attribute; it is the focus-mode counterpart of the
		/// flash-mode handler getter.
		/// </summary>
		static Delegate GetSetFocusMode_Ljava_lang_String_Handler ()
		{
			if (cb_setFocusMode_Ljava_lang_String_ == null)
				cb_setFocusMode_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_SetFocusMode_Ljava_lang_String_);
			return cb_setFocusMode_Ljava_lang_String_;
		}

		static IntPtr n_SetFocusMode_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_mode)
		{
			global::Com.Valsalin.Play.Services.Vision.DefaultConfigurator __this = global::Java.Lang.Object.GetObject<global::Com.Valsalin.Play.Services.Vision.DefaultConfigurator> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Java's focus-mode string is converted here, and its reference remains owned by the
			// JNI caller.
			string p0 = JNIEnv.GetString (native_mode, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.SetFocusMode (p0));
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.valsalin.play.services.vision']/class[@name='DefaultConfigurator']/method[@name='setFocusMode' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("setFocusMode", "(Ljava/lang/String;)Lcom/valsalin/play/services/vision/DefaultConfigurator;", "GetSetFocusMode_Ljava_lang_String_Handler")]
		public unsafe virtual global::Com.Valsalin.Play.Services.Vision.DefaultConfigurator SetFocusMode (string mode)
		{
			// Same temporary-string handling as SetFlashMode: the string is created here and
			// released in finally.
			IntPtr native_mode = JNIEnv.NewString (mode);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_mode);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("setFocusMode.(Ljava/lang/String;)Lcom/valsalin/play/services/vision/DefaultConfigurator;", this, __args);
				return global::Java.Lang.Object.GetObject<global::Com.Valsalin.Play.Services.Vision.DefaultConfigurator> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_mode);
			}
		}

#pragma warning disable 0169
		static Delegate GetSetRequestedFps_FHandler ()
		{
			// The delegate type takes a float, matching the (F) in the Register signature, so
			// Java's jfloat arrives unconverted.
			if (cb_setRequestedFps_F == null)
				cb_setRequestedFps_F = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, float, IntPtr>) n_SetRequestedFps_F);
			return cb_setRequestedFps_F;
		}

		static IntPtr n_SetRequestedFps_F (IntPtr jnienv, IntPtr native__this, float fps)
		{
			global::Com.Valsalin.Play.Services.Vision.DefaultConfigurator __this = global::Java.Lang.Object.GetObject<global::Com.Valsalin.Play.Services.Vision.DefaultConfigurator> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// No object conversion is needed for fps; only the returned configurator becomes a new
			// local reference.
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.SetRequestedFps (fps));
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.valsalin.play.services.vision']/class[@name='DefaultConfigurator']/method[@name='setRequestedFps' and count(parameter)=1 and parameter[1][@type='float']]"
		[Register ("setRequestedFps", "(F)Lcom/valsalin/play/services/vision/DefaultConfigurator;", "GetSetRequestedFps_FHandler")]
		public unsafe virtual global::Com.Valsalin.Play.Services.Vision.DefaultConfigurator SetRequestedFps (float fps)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The float goes straight into the argument slot with no range check on this side.
				__args [0] = new JniArgumentValue (fps);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("setRequestedFps.(F)Lcom/valsalin/play/services/vision/DefaultConfigurator;", this, __args);
				return global::Java.Lang.Object.GetObject<global::Com.Valsalin.Play.Services.Vision.DefaultConfigurator> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

#pragma warning disable 0169
		static Delegate GetSetRequestedPreviewSize_IIHandler ()
		{
			// Its Func has two int parameters, matching the (II) signature that Java calls with.
			if (cb_setRequestedPreviewSize_II == null)
				cb_setRequestedPreviewSize_II = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, int, IntPtr>) n_SetRequestedPreviewSize_II);
			return cb_setRequestedPreviewSize_II;
		}

		static IntPtr n_SetRequestedPreviewSize_II (IntPtr jnienv, IntPtr native__this, int width, int height)
		{
			global::Com.Valsalin.Play.Services.Vision.DefaultConfigurator __this = global::Java.Lang.Object.GetObject<global::Com.Valsalin.Play.Services.Vision.DefaultConfigurator> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Width and height reach the managed method exactly as Java sent them.
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.SetRequestedPreviewSize (width, height));
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.valsalin.play.services.vision']/class[@name='DefaultConfigurator']/method[@name='setRequestedPreviewSize' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='int']]"
		[Register ("setRequestedPreviewSize", "(II)Lcom/valsalin/play/services/vision/DefaultConfigurator;", "GetSetRequestedPreviewSize_IIHandler")]
		public unsafe virtual global::Com.Valsalin.Play.Services.Vision.DefaultConfigurator SetRequestedPreviewSize (int width, int height)
		{
			try {
				// The slot order follows the (II) signature: slot 0 is width and slot 1 is height.
				// Swapping them would silently transpose the requested size, for example 640x480
				// becoming 480x640.
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (width);
				__args [1] = new JniArgumentValue (height);
				// The returned DefaultConfigurator reference is whatever the Java method produced.
				// It is wrapped below without checking that it is this same instance.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("setRequestedPreviewSize.(II)Lcom/valsalin/play/services/vision/DefaultConfigurator;", this, __args);
				return global::Java.Lang.Object.GetObject<global::Com.Valsalin.Play.Services.Vision.DefaultConfigurator> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}
	}
}
