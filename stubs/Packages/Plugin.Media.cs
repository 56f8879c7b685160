// Stand-in for Plugin.Media, a camera and gallery: each photo is a small image file made on the
// spot by the Xamarin.Essentials MediaPicker stand-in.
using System.IO;
using System.Threading.Tasks;
using Plugin.Media.Abstractions;
using Xamarin.Essentials;

namespace Plugin.Media.Abstractions
{
    public enum CameraDevice { Rear, Front }

    public class StoreCameraMediaOptions
    {
        public bool RotateImage { get; set; }
        public CameraDevice DefaultCamera { get; set; }
        public int? MaxWidthHeight { get; set; }
        public int CompressionQuality { get; set; }
    }

    public class MediaFile
    {
        public MediaFile(string path)
        {
            Path = path;
        }

        public string Path { get; }

        public Stream GetStream() => File.OpenRead(Path);

        /// <summary>
        /// Gives the file as it is, with no rotation applied.
        /// </summary>
        public Stream GetStreamWithImageRotatedForExternalStorage() => GetStream();
    }
}

namespace Plugin.Media
{
    public class MediaImplementation
    {
        public bool IsPickPhotoSupported => true;

        public async Task<MediaFile> PickPhotoAsync() => new MediaFile((await MediaPicker.PickPhotoAsync()).FullPath);

        /// <summary>
        /// The options, such as camera, size, compression and rotation, are ignored.
        /// </summary>
        public async Task<MediaFile> TakePhotoAsync(StoreCameraMediaOptions options) => new MediaFile((await MediaPicker.CapturePhotoAsync()).FullPath);
    }

    public static class CrossMedia
    {
        public static MediaImplementation Current { get; } = new MediaImplementation();
    }
}
