/*
 * Lists six date-range choices, ending with Custom; as an enum their values run from 0 to 5.
 */
namespace RalleLia.Components
{
    internal enum EDateOptions
    {
        Today,
        ThisWeek,
        PreviousWeek,
        ThisMonth,
        PreviousMonth,
        Custom
    }
}
