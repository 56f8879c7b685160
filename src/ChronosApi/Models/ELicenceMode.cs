namespace RalleLia.ChronosApi.Models
{
    public enum ELicenceMode
    {
        ONLINE,
        OFFLINE
    }
}
