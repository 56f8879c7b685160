// Stand-in for Xamarin.Essentials MediaPicker, a camera and gallery: each photo is a small image
// file made on the spot in the temp folder.
using System;
using System.IO;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public class FileResult
    {
        public FileResult(string fullPath)
        {
            FullPath = fullPath;
        }

        public string FullPath { get; }

        public Task<Stream> OpenReadAsync() => Task.FromResult<Stream>(File.OpenRead(FullPath));
    }

    public static class MediaPicker
    {
        public static Task<FileResult> PickPhotoAsync() => Task.FromResult(NewPhoto("gallery"));

        public static Task<FileResult> CapturePhotoAsync() => Task.FromResult(NewPhoto("camera"));

        // Writes an 8x8 24-bit BMP image whose colour comes from the time it was taken.
        static FileResult NewPhoto(string source)
        {
            const int side = 8, rowBytes = side * 3, pixelBytes = rowBytes * side;
            var path = Path.Combine(Path.GetTempPath(), $"photo-{Guid.NewGuid():N}.bmp");
            var colour = BitConverter.GetBytes(DateTime.Now.Ticks);
            using (var writer = new BinaryWriter(File.Create(path)))
            {
                writer.Write((byte)'B'); writer.Write((byte)'M');
                writer.Write(54 + pixelBytes); writer.Write(0); writer.Write(54);
                writer.Write(40); writer.Write(side); writer.Write(side);
                writer.Write((short)1); writer.Write((short)24);
                writer.Write(0); writer.Write(pixelBytes); writer.Write(2835); writer.Write(2835); writer.Write(0); writer.Write(0);
                for (int i = 0; i < side * side; i++)
                    writer.Write(colour, 0, 3);
            }
            Console.WriteLine($"[{source}] photo {path}");
            return new FileResult(path);
        }
    }
}
