/*
 * Folds several bound values into one boolean that is true when any value is a boxed true.
 */
using System;
using System.Linq;
using System.Windows.Data;
using System.Windows;
namespace WPF
{
    [ValueConversion(typeof(bool), typeof(bool))]
    public class BoolOrConverter : OneWayMultiValueConverter
{
        #region IMultiValueConverter Members

        public override object Convert(object[] values, Type targetType,
            object parameter, System.Globalization.CultureInfo culture)
        {
            // Null and non-bool entries never count as true; an empty array gives false.
            return values.Any(a => a is bool && (bool)a == true);
        }

        #endregion
    }
}
