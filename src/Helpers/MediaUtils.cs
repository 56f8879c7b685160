/*
 * Reads a picked or captured media file fully into a byte array by copying its read stream into
 * memory; a null FileResult or a null stream returns null rather than an empty array.
 */
using System.IO;
using System.Threading.Tasks;
using Xamarin.Essentials;

namespace RalleLia.Helpers
{
    public static class MediaUtils
    {
        public static async Task<byte[]> ToByteArrayAsync(this FileResult photo)
        {
            byte[] imageData = null;
            if (photo != null)
            {
                // The using blocks dispose both streams once the copy is done.
                using (Stream stream = await photo.OpenReadAsync())
                {
                    if (stream != null)
                    {
                        using (MemoryStream memoryStream = new MemoryStream())
                        {
                            await stream.CopyToAsync(memoryStream);
                            imageData = memoryStream.ToArray();
                        }
                    }
                }
            }

            return imageData;
        }



    }
}
