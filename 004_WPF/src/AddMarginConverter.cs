/*
 * Adds a numeric margin, taken from the converter parameter, to a bound value whose text parses as
 * a double; conversion works one way only.
 */
using System;

using System.Windows;
using System.Windows.Data;

namespace WPF
{
    public class AddMarginConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null) return null;

            double i;

            double marg = 0;
            string s = value.ToString();
            string p = parameter as string;
            if (p != null)
            {
                // A missing or unparsable parameter leaves marg at 0, so value "10" with parameter
                // "5" gives 15 and with "abc" gives 10.
                Double.TryParse(p, out marg);
            }
            if (s != null && Double.TryParse(s, out i))
            {
                return i + marg;
            }
            

            // Value text that is not a number gives null, not the original value.
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
