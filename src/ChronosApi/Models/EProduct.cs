namespace RalleLia.ChronosApi.Models
{
    public enum EProduct
    {
        CHRONOS
    }
}
