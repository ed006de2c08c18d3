using System;
using System.Globalization;
using System.Windows.Data;

namespace WPF
{
    /// <summary>
    /// Base class for multi-value converters used only in one-way bindings; ConvertBack throws.
    /// </summary>
    public abstract class OneWayMultiValueConverter : IMultiValueConverter
    {
        public abstract object Convert(object[] values, Type targetType, object parameter, CultureInfo culture);

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException("This is a one-way value converter. ConvertBack method is not supported.");
        }
    }
}
