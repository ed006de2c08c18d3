using System;
using System.Globalization;
using System.Windows.Data;

namespace WPF
{
    /// <summary>
    /// Formats a double with the parameter as its numeric format ("N2"), and parses the text back.
    /// </summary>
    [ValueConversion(typeof(double), typeof(string))]
    public class DoubleConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null) return null;
            return System.Convert.ToDouble(value).ToString(parameter as string, culture);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            double result;
            return double.TryParse(value as string, NumberStyles.Number, culture, out result) ? (object)result : null;
        }
    }

    /// <summary>
    /// Formats a decimal with the parameter as its numeric format ("C2"), and parses the text back.
    /// </summary>
    [ValueConversion(typeof(decimal), typeof(string))]
    public class DecimalToStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null) return null;
            return System.Convert.ToDecimal(value).ToString(parameter as string, culture);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            decimal result;
            return decimal.TryParse(value as string, NumberStyles.Currency, culture, out result) ? (object)result : null;
        }
    }
}
