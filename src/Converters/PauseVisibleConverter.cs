using System;
using Xamarin.Forms;

namespace RalleLia.Converters
{
    /// <summary>
    /// A pause duration in seconds is shown only when it is not zero.
    /// </summary>
    public class PauseVisibleConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return System.Convert.ToInt64(value) != 0;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
