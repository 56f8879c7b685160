/*
 * Inverts a boolean in both directions of an XAML binding, so a two-way binding writes back the
 * opposite of what it shows.
 */
using System;
using Xamarin.Forms;

namespace RalleLia.Converters
{
    public class NegativeBooleanConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // System.Convert.ToBoolean gives false for null, so null shows as true.
            return !System.Convert.ToBoolean(value);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return !System.Convert.ToBoolean(value);
        }
    }
}
