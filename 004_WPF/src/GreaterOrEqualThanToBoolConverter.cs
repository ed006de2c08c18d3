/*
 * Compares a numeric value with the numeric binding parameter and returns whether the value is
 * greater than or equal to it. The result is flipped when Invert is true, and a null or
 * non-numeric input gives null.
 */
using System;

namespace WPF
{
    public class GreaterOrEqualThanToBoolConverter : OneWayValueConverter
    {
        public GreaterOrEqualThanToBoolConverter()
            : base()
        {
            Invert = false;
        }

        public bool Invert { get; set; }

        public override object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value != null && parameter != null)
            {
                long ln;
                long lt;
                // Parsing tries long first, then double, then decimal, each with the current
                // culture. For example, "2.5" against "2" fails as long, then 2.5 >= 2 as double
                // gives true, or false with Invert set.
                if (long.TryParse(value.ToString(), out ln) && long.TryParse(parameter.ToString(), out lt))
                    return (ln >= lt) ^ Invert;
                double dn;
                double dt;
                if (double.TryParse(value.ToString(), out dn) && double.TryParse(parameter.ToString(), out dt))
                    return (dn >= dt) ^ Invert;
                decimal den;
                decimal det;
                if (decimal.TryParse(value.ToString(), out den) && decimal.TryParse(parameter.ToString(), out det))
                    return (den >= det) ^ Invert;
            }
            return null;
        }
    }
}
