/*
 * Base class for one-way converters: subclasses supply only Convert, and ConvertBack always throws
 * NotSupportedException. Bindings that use these converters must therefore not write back to the
 * source.
 */
using System;
using System.Windows.Data;
using System.Globalization;

namespace WPF
{
    public abstract class OneWayValueConverter : IValueConverter
    {
        public abstract object Convert(object value, Type targetType, object parameter, CultureInfo culture);
        
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException("This is a one-way value converter. ConvertBack method is not supported.");
        }
    }
}
