namespace RalleLia.ChronosApi.Models
{
    public enum ELicenceInterval
    {
        Month,
        Year
    }
}
