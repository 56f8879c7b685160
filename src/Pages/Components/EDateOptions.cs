/*
 * Has no access modifier, so it is internal; its six implicit values run from Today 0 to Custom 5.
 */
namespace RalleLia.Pages.Components
{
    enum EDateOptions
    {
        Today,
        ThisWeek,
        PreviousWeek,
        ThisMonth,
        PreviousMonth,
        Custom
    }
}
