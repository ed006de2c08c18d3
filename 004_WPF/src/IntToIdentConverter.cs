/*
 * Turns an int or float bound value into a double scaled by MultiplyFactor, which starts at 2, so
 * 3 becomes 6.0. Any other type, null included, gives null. ConvertBack throws
 * NotSupportedException, so the converter only works one way.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace WPF
{
    /// <summary>
    /// Converts an int to double indent
    /// </summary>
    public class IntToIdentConverter : IValueConverter
    {
        public IntToIdentConverter()
        {
            MultiplyFactor = 2;
        }

        public int MultiplyFactor { get; set; }

        /// <summary>
        /// Converts int to double
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is int)
            {
                return (double)((int)value * MultiplyFactor);
            }
            else if (value is float)
            {
                return (double)((float)value * MultiplyFactor);
            }

            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
