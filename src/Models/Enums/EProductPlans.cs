/*
 * CHRONOSPRO_FREE is an alias of CHRONOS_FREE, both 0, and CHRONOS_PREMIUM is 1.
 */
namespace RalleLia.Models.Enums
{
    public enum EProductPlans
    {
        CHRONOS_FREE,
        CHRONOS_PREMIUM,
        CHRONOSPRO_FREE = CHRONOS_FREE
    }
}
