using RalleLia.Models.Enums;
using RalleLia.Styles;
using System;
using Xamarin.Forms;

namespace RalleLia.Converters
{
    /// <summary>
    /// Gives the colour of a workday status, as the status photo paints it.
    /// </summary>
    public class StatusColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            switch (value as EWorkDayStatus?)
            {
                case EWorkDayStatus.NotWorking:
                    return RentariaColors.StatusNotWorking;

                case EWorkDayStatus.Paused:
                    return RentariaColors.StatusPaused;

                case EWorkDayStatus.Working:
                    return RentariaColors.StatusWorking;

                default:
                    return Color.White;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
