/*
 * Contract that takes image bytes plus a target width and height and returns a byte array.
 */
namespace RalleLia.Dependencies
{
    public interface IImageResizer
    {
        byte[] ResizeImage(byte[] imageData, float width, float height);
    }
}
