// Stands in for the Java side of the camera: the camera library that 002 binds (package
// com.valsalin.play.services.vision: CameraSource, its Builder, DefaultConfigurator) and the device's
// android.hardware.Camera. No sensor here: the camera keeps its state (open, previewing, facing, zoom,
// flash and focus modes, preview size, frame rate) and reports it through toString(); a picture is a
// blank grey frame of the preview size (a PGM image).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Android.JavaSide
{
    internal static class CameraLibrary
    {
        public const string Package = "com/valsalin/play/services/vision/";

        public static readonly Dictionary<string, Func<JavaObject>> Classes = new Dictionary<string, Func<JavaObject>>
        {
            [Package + "CameraSource$Builder"] = () => new CameraSourceBuilder(),
            [Package + "DefaultConfigurator"] = () => new DefaultConfigurator(),
        };
    }

    internal sealed class HardwareCamera : JavaObject
    {
        /// <summary>
        /// A fixed zoom range; on Android, Camera.Parameters.getMaxZoom gives a value that depends
        /// on the device.
        /// </summary>
        public const int MaxZoom = 10;
        public HardwareCamera(int facing) : base("android/hardware/Camera") { Facing = facing; }
        public int Facing { get; }
        /// <summary>
        /// Of these flags, only TakePicture in this class checks Released; Android's Camera throws
        /// a RuntimeException for most calls made after release().
        /// </summary>
        public bool Previewing, Released;
        /// <summary>
        /// Fixed starting preview size, flash mode and focus mode; on a device these defaults
        /// depend on the hardware.
        /// </summary>
        public int Zoom, PreviewWidth = 640, PreviewHeight = 480;
        public string FlashMode = "off", FocusMode = "auto";
        public float Fps = 30;

        /// <summary>
        /// The frame goes back to the caller at once; Android's Camera.takePicture delivers its
        /// image later, through its callbacks.
        /// </summary>
        public byte[] TakePicture()
        {
            if (Released || !Previewing)
                throw new InvalidOperationException("takePicture failed");
            byte[] header = Encoding.ASCII.GetBytes("P5\n" + PreviewWidth + " " + PreviewHeight + "\n255\n");
            return header.Concat(Enumerable.Repeat((byte)128, PreviewWidth * PreviewHeight)).ToArray();
        }

        public override string ToString()
            => "camera " + (Facing == 1 ? "front" : "back") + ": " + (Released ? "released" : Previewing ? "previewing" : "open")
               + ", zoom " + Zoom + "/" + MaxZoom + ", flash " + FlashMode + ", focus " + FocusMode
               + ", preview " + PreviewWidth + "x" + PreviewHeight + ", " + Fps + " fps";
    }

    internal sealed class CameraSourceBuilder : JavaObject
    {
        JavaObject context, detector, configurator;
        int facing;
        public CameraSourceBuilder() : base(CameraLibrary.Package + "CameraSource$Builder") { }

        public override object Invoke(string name, string signature, object[] args)
        {
            switch (name + signature)
            {
                case "<init>(Landroid/content/Context;Lcom/google/android/gms/vision/Detector;)V":
                    context = (JavaObject)args[0];
                    detector = (JavaObject)args[1];
                    return null;
                case "setFacing(I)L" + CameraLibrary.Package + "CameraSource$Builder;":
                    facing = (int)args[0];
                    return this;
                case "setConfigurator(L" + CameraLibrary.Package + "CameraSource$ConfigurationCallback;)L" + CameraLibrary.Package + "CameraSource$Builder;":
                    configurator = (JavaObject)args[0];
                    return this;
                case "build()L" + CameraLibrary.Package + "CameraSource;":
                    return new CameraSource(context, detector, facing, configurator);
            }
            return base.Invoke(name, signature, args);
        }
    }

    internal sealed class CameraSource : JavaObject
    {
        const string Self = "L" + CameraLibrary.Package + "CameraSource;";
        JavaObject context, detector, configurator, surfaceHolder;
        readonly int facing;
        HardwareCamera camera;
        bool processing, released;

        public CameraSource(JavaObject context, JavaObject detector, int facing, JavaObject configurator) : base(CameraLibrary.Package + "CameraSource")
        {
            this.context = context;
            this.detector = detector;
            this.facing = facing;
            this.configurator = configurator;
        }

        public override object Invoke(string name, string signature, object[] args)
        {
            switch (name + signature)
            {
                case "getCamera()Landroid/hardware/Camera;": return camera;
                case "getCameraFacing()I": return facing;
                case "doZoom(F)I": return DoZoom((float)args[0]);
                case "open()" + Self: return Open();
                case "start()" + Self: return Start(surfaceHolder);
                case "start(Landroid/view/SurfaceHolder;)" + Self: return Start((JavaObject)args[0]);
                case "startPreview(Landroid/view/SurfaceHolder;)" + Self:
                    surfaceHolder = (JavaObject)args[0];
                    Open().camera.Previewing = true;
                    return this;
                case "startFrameProcessor()" + Self:
                    processing = true;
                    return this;
                case "stopFrameProcessor()" + Self:
                    processing = false;
                    return this;
                case "stopPreview()" + Self:
                    if (camera != null)
                        camera.Previewing = false;
                    return this;
                case "stop()V":
                    Stop();
                    return null;
                case "release()V":
                    Stop();
                    context = detector = configurator = null;
                    released = true;
                    return null;
                case "takePicture(L" + CameraLibrary.Package + "CameraSource$ShutterCallback;L" + CameraLibrary.Package + "CameraSource$PictureCallback;)V":
                    byte[] picture = (camera ?? throw new InvalidOperationException("takePicture failed")).TakePicture();
                    ((JavaObject)args[0])?.Invoke("onShutter", "()V", new object[0]);
                    ((JavaObject)args[1])?.Invoke("onPictureTaken", "([B)V", new object[] { new JavaArray(picture) });
                    return null;
            }
            return base.Invoke(name, signature, args);
        }

        // Opens the camera of the chosen facing once and lets the configurator set it up.
        CameraSource Open()
        {
            if (camera == null)
            {
                camera = new HardwareCamera(facing);
                if (configurator != null)
                    camera = (HardwareCamera)configurator.Invoke("configure", "(Landroid/hardware/Camera;)Landroid/hardware/Camera;", new object[] { camera }) ?? camera;
            }
            return this;
        }

        CameraSource Start(JavaObject holder)
        {
            surfaceHolder = holder;
            Open().camera.Previewing = true;
            processing = true;
            return this;
        }

        void Stop()
        {
            processing = false;
            if (camera == null)
                return;
            camera.Previewing = false;
            camera.Released = true;
            camera = null;
        }

        // A pinch scale above 1 zooms in and below 1 zooms out, by that share of the camera's zoom range.
        int DoZoom(float scale)
        {
            if (camera == null)
                return 0;
            camera.Zoom = Math.Max(0, Math.Min(HardwareCamera.MaxZoom, camera.Zoom + (int)Math.Round((scale - 1) * HardwareCamera.MaxZoom)));
            return camera.Zoom;
        }

        public override string ToString()
            => "camera source " + (facing == 1 ? "front" : "back") + ": " + (released ? "released" : camera == null ? "stopped" : processing ? "started" : "open");
    }

    internal sealed class DefaultConfigurator : JavaObject
    {
        const string Self = "L" + CameraLibrary.Package + "DefaultConfigurator;";
        string flashMode, focusMode;
        float fps;
        int width, height;
        public DefaultConfigurator() : base(CameraLibrary.Package + "DefaultConfigurator", CameraLibrary.Package + "CameraSource$ConfigurationCallback") { }

        public override object Invoke(string name, string signature, object[] args)
        {
            switch (name + signature)
            {
                case "<init>()V": return null;
                case "setFlashMode(Ljava/lang/String;)" + Self: flashMode = ((JavaString)args[0])?.Text; return this;
                case "setFocusMode(Ljava/lang/String;)" + Self: focusMode = ((JavaString)args[0])?.Text; return this;
                case "setRequestedFps(F)" + Self: fps = (float)args[0]; return this;
                case "setRequestedPreviewSize(II)" + Self: width = (int)args[0]; height = (int)args[1]; return this;
                case "configure(Landroid/hardware/Camera;)Landroid/hardware/Camera;": return Configure((HardwareCamera)args[0]);
            }
            return base.Invoke(name, signature, args);
        }

        // Sets on the camera what was asked for; what was not asked for keeps the camera's own value.
        HardwareCamera Configure(HardwareCamera camera)
        {
            camera.FlashMode = flashMode ?? camera.FlashMode;
            camera.FocusMode = focusMode ?? camera.FocusMode;
            camera.Fps = fps > 0 ? fps : camera.Fps;
            if (width > 0 && height > 0)
            {
                camera.PreviewWidth = width;
                camera.PreviewHeight = height;
            }
            return camera;
        }
    }
}
