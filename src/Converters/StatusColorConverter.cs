using RalleLia.Models.Enums;
using RalleLia.Components;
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
            return StatusPhoto2.GetColor(value as EWorkDayStatus?);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
