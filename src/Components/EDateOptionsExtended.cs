/*
 * Maps each EDateOptions value to its localized date-filter label from AppResources. Because the
 * method is static and takes the enum as a normal parameter, callers write
 * EDateOptionsExtended.ToString(option) instead of using it as an extension method.
 */
namespace RalleLia.Components
{
    static class EDateOptionsExtended
    {
        /*** CLASS METHODS ***/

        public static string ToString(EDateOptions option)
        {
            switch (option)
            {
                case EDateOptions.Today:
                    return Resources.AppResources.DateFilter_Today;
                case EDateOptions.ThisWeek:
                    return Resources.AppResources.DateFilter_ThisWeek;
                case EDateOptions.PreviousWeek:
                    return Resources.AppResources.DateFilter_PreviousWeek;
                case EDateOptions.ThisMonth:
                    return Resources.AppResources.DateFilter_ThisMonth;
                case EDateOptions.PreviousMonth:
                    return Resources.AppResources.DateFilter_PreviousMonth;
                case EDateOptions.Custom:
                    return Resources.AppResources.DateFilter_Custom;
                // Any value outside the six listed cases yields an empty string.
                default:
                    return "";
            }
        }
    }
}
