/*
 * Choice between the rear and the front camera.
 */
namespace RalleLia.Components
{
    public enum CameraOptions
    {
        Rear,
        Front,
    }
}
