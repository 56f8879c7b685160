namespace RalleLia.ChronosApi.Models
{
    public enum ELocationSource
    {
        GPS,
        Wifi,
        CannotDetect,
        NotAuthorized
    }
}
