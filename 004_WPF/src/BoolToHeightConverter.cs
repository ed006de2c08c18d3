/*
 * Maps a bool to a height. True gives double.NaN, which WPF layout treats as automatic height, and
 * false gives 0 so the element takes no space. Any non-bool value also gives NaN.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace WPF
{
    public class BoolToHeightConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {

            if (value is bool)
            {
                return ((bool)value) ? double.NaN : 0d;
            }
            return double.NaN;

        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
