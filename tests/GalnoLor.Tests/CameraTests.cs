/*
 * Exercises the camera source's whole life cycle in order: build it with a configurator, start it,
 * zoom, take a picture, stop it and release it. Each step is checked through the ToString text of
 * the source and of its camera, which reports state, zoom, flash, focus, preview size and frame
 * rate.
 */
using System.Text;
using Android.Content;
using Android.Gms.Vision;
using Com.Valsalin.Play.Services.Vision;
using Xunit;

namespace GalnoLor.Tests
{
    public class CameraTests
    {
        /// <summary>
        /// Implements the shutter callback on a Java object and only records that it was called.
        /// </summary>
        class Shutter : Java.Lang.Object, CameraSource.IShutterCallback
        {
            public bool Fired;
            public void OnShutter() { Fired = true; }
        }

        /// <summary>
        /// Implements the picture callback on a Java object and keeps the bytes it receives for the
        /// assertions.
        /// </summary>
        class Picture : Java.Lang.Object, CameraSource.IPictureCallback
        {
            public byte[] Bytes;
            public void OnPictureTaken(byte[] p0) { Bytes = p0; }
        }

        [Fact]
        public void CameraSourceStartsZoomsTakesAPictureAndStops()
        {
            var source = new CameraSource.Builder(new Context(), new Detector())
                .SetFacing(CameraSource.CameraFacingBack)
                .SetConfigurator(new DefaultConfigurator().SetFlashMode("torch").SetFocusMode("continuous-picture").SetRequestedFps(15f).SetRequestedPreviewSize(320, 240))
                .Build();
            Assert.Same(source, source.Start());
            var camera = source.Camera;
            Assert.Equal("camera back: previewing, zoom 0/10, flash torch, focus continuous-picture, preview 320x240, 15 fps", camera.ToString());
            Assert.Equal("camera source back: started", source.ToString());

            // Zoom starts at 0 of 10; the returned values are the zoom levels reached after each
            // call, and the second call's level also shows in the camera text.
            Assert.Equal(5, source.DoZoom(1.5f));
            Assert.Equal(3, source.DoZoom(0.8f));
            Assert.Contains("zoom 3/10", camera.ToString());

            var shutter = new Shutter();
            var picture = new Picture();
            // The callbacks are checked right after this call, so the picture is delivered before
            // TakePicture returns.
            source.TakePicture(shutter, picture);
            Assert.True(shutter.Fired);
            // The picture is a binary greyscale PGM: the header is 15 ASCII bytes ("P5\n" 3, "320
            // 240\n" 8, "255\n" 4), followed by one byte per pixel, 320 × 240 = 76800.
            Assert.StartsWith("P5\n320 240\n255\n", Encoding.ASCII.GetString(picture.Bytes, 0, 15));
            Assert.Equal(15 + 320 * 240, picture.Bytes.Length);

            // Stop drops the source's camera and releases it, while the reference kept earlier
            // still reports its state; Release then comes after Stop.
            source.Stop();
            Assert.Null(source.Camera);
            Assert.StartsWith("camera back: released", camera.ToString());
            Assert.Equal("camera source back: stopped", source.ToString());
            source.Release();
            Assert.Equal("camera source back: released", source.ToString());
        }
    }
}
