// Stand-in for Plugin.Media: the camera and the photo picker. Both hand back the picture file
// the host gives (the GALNOLOR_PHOTO variable); with none, or a missing file, the user is taken
// to have cancelled (null).
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Plugin.Media.Abstractions;

namespace Plugin.Media.Abstractions
{
    /// <summary>
    /// This stub has only these values; Plugin.Media's PhotoSize has more.
    /// </summary>
    public enum PhotoSize { Small, MaxWidthHeight }
    public enum CameraDevice { Rear }

    public class StoreMediaOptions
    {
        public string Directory { get; set; }
    }

    public class StoreCameraMediaOptions : StoreMediaOptions
    {
        public bool SaveToAlbum { get; set; }
        public int CompressionQuality { get; set; }
        public int CustomPhotoSize { get; set; }
        public PhotoSize PhotoSize { get; set; }
        public int? MaxWidthHeight { get; set; }
        public CameraDevice DefaultCamera { get; set; }
    }

    public class PickMediaOptions
    {
        public PhotoSize PhotoSize { get; set; }
    }

    public sealed class MediaFile
    {
        readonly string path;
        public MediaFile(string path) { this.path = path; }
        public Stream GetStream() => File.OpenRead(path);
    }

    public interface IMedia
    {
        bool IsCameraAvailable { get; }
        bool IsTakePhotoSupported { get; }
        bool IsPickPhotoSupported { get; }
        Task<MediaFile> TakePhotoAsync(StoreCameraMediaOptions options, CancellationToken token = default);
        Task<MediaFile> PickPhotoAsync(PickMediaOptions options = null, CancellationToken token = default);
    }
}

namespace Plugin.Media
{
    public static class CrossMedia
    {
        public static IMedia Current { get; } = new MediaImplementation();

        class MediaImplementation : IMedia
        {
            /// <summary>
            /// These three are always true here, whereas Plugin.Media reports what the device
            /// offers.
            /// </summary>
            public bool IsCameraAvailable => true;
            public bool IsTakePhotoSupported => true;
            public bool IsPickPhotoSupported => true;

            /// <summary>
            /// Options and token are ignored and the same host file comes back, unlike
            /// Plugin.Media, which stores a new photo as the options ask.
            /// </summary>
            public Task<MediaFile> TakePhotoAsync(StoreCameraMediaOptions options, CancellationToken token = default) => Photo();

            public Task<MediaFile> PickPhotoAsync(PickMediaOptions options = null, CancellationToken token = default) => Photo();

            static Task<MediaFile> Photo()
            {
                var path = Environment.GetEnvironmentVariable("GALNOLOR_PHOTO");
                return Task.FromResult(File.Exists(path) ? new MediaFile(path) : null);
            }
        }
    }
}
