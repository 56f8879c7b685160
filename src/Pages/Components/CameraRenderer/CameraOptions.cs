/*
 * Rear is 0, which makes it the default value, and Front is 1.
 */
namespace RalleLia.Pages.Components.CameraRenderer
{
    public enum CameraOptions
    {
        Rear,
        Front
    }
}
