/*
 * Scales a bound number by Factor and back again. Convert reads the value's string form as a
 * double and multiplies it by Factor. ConvertBack divides by Factor. With Factor 2, a source of 3
 * shows as 6, and an entered 6 converts back to 3.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace WPF
{
    public class MulitiplyConverter : IValueConverter
    {
        public double Factor { get; set; }

        public MulitiplyConverter()
        {
            Factor = 1;
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return null;
            }

            double original;
            if (double.TryParse(value.ToString(), out original))
            {
                return (original * Factor);
            }

            // Text that does not parse is passed on unchanged here, while ConvertBack returns null
            // for it.
            return value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if(value==null)
            {
                return null;
            }

            double original;
            if(double.TryParse(value.ToString(), out original))
            {
                return (original / Factor);
            }

            return null;
        }
    }
}
