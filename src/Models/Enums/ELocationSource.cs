/*
 * Implicit values: GPS 0, Wifi 1, CannotDetect 2 and NotAuthorized 3.
 */
namespace RalleLia.Models.Enums
{
    public enum ELocationSource
    {
        GPS,
        Wifi,
        CannotDetect,
        NotAuthorized
    }
}
