/*
 * Chooses between a photo and a map; Photo is 0, the default.
 */
namespace RalleLia.Models.Enums
{
    public enum EPhotoMap
    {
        Photo,
        Map
    }
}
