/*
 * Explicit values 0 to 2, so default(EWorkDayStatus) is NotWorking.
 */
namespace RalleLia.Models.Enums
{
    public enum EWorkDayStatus
    {
        NotWorking = 0,
        Working = 1,
        Paused = 2
    }
}
