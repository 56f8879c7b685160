namespace RalleLia.ChronosApi.Models
{
    public enum EProductPlans
    {
        CHRONOS_FREE,
        CHRONOS_PREMIUM
    }
}
