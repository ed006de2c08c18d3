/*
 * Turns a width and height pair into the angle in degrees of the diagonal from the horizontal;
 * conversion works one way only.
 */
using System;
using System.Windows.Data;

namespace WPF
{
    public class WidthAndHeightToAngleMultiConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (values == null) return null;

            if (values.Length >= 2)
            {
                double width = 0;
                double height = 0;

                if (Double.TryParse(values[0].ToString(), out width) && Double.TryParse(values[1].ToString(), out height))
                {
                    // Atan2 gives radians, which are scaled to degrees: width 100 and height 100
                    // give 45, width 0 and height 50 give 90.
                    return (Math.Atan2(height, width) / Math.PI) * 180;
                }
            }

            // Fewer than two values, or values whose text is not a number, give null.
            return null;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
