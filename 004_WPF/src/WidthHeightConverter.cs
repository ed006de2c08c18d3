/*
 * Computes a width or height from four doubles by passing them, with a vertical flag taken from
 * the Orientation parameter, to NumberUtilities.GetCorrectHeightOrWidth. ConvertBack returns null,
 * so the converter only works one way.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace WPF
{
    public class WidthHeightConverter : IMultiValueConverter
    {

        /// <summary>
        /// Expects: 
        /// Index 0: must be currentHeightOrWidth value
        /// Index 1: must be currentMaxHeightOrWidth
        /// Index 2: dialogWidthOrHeight
        /// Index 3: margin for current
        /// </summary>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // Needs at least four values, each boxed as a double, plus an Orientation parameter.
            // Values past index 3 are ignored. Anything else, such as an int or an unset binding
            // value, gives NaN.
            if (values != null && values.Length > 3 && values[0] is double && values[1] is double && values[2] is double && values[3] is double && parameter is Orientation)
            {
                bool isVertical = ((((Orientation)parameter) == Orientation.Vertical));
                double test = Utilities.NumberUtilities.GetCorrectHeightOrWidth((double)values[0], (double)values[1], (double)values[2], (double)values[3], isVertical);

                return test;
            }

            return double.NaN;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
