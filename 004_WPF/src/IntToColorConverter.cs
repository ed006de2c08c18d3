/*
 * Converts between a packed 32-bit ARGB integer and a Color in both directions. Null becomes
 * Transparent; an int is unpacked directly, other values are parsed from their text, and anything
 * else gives null. ConvertBack packs the four channels back into an int.
 */
using System;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows;

namespace WPF
{
    public class IntToColorConverter : IValueConverter
    {
        private ColorConverter cc;

        public IntToColorConverter()
        {
            cc = new ColorConverter();
        }

        // converts an ARGB integer value to a Color value
        public object Convert(object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            // if the value can be converted
            if (value == null) return Colors.Transparent;

            int c = 0;
            if (value is int)
            {
                Nullable<int> i = value as Nullable<int>;
                if (i.HasValue)
                {
                    c = (value as Nullable<int>).Value;
                    // Shifts pull out the bytes from high to low: 0x80FF0000 gives A=0x80, R=0xFF,
                    // G=0, B=0.
                    return new Color() { A = (byte)(c >> 24), R = (byte)((c & 0x00FF0000) >> 16), G = (byte)((c & 0x0000FF00) >> 8), B = (byte)(c & 0x000000FF) };
                }
            }
            
            // if the value can be converted
            int intValue;
            // Non-int values go through their text, so the string "255" gives A=0, R=0, G=0,
            // B=255, a fully transparent blue.
            if (Int32.TryParse(value.ToString(), out intValue))
            {
                return new Color() { A = (byte)(intValue >> 24) , R = (byte)((intValue & 0x00FF0000) >> 16), G = (byte)((intValue & 0x0000FF00) >> 8), B = (byte)(intValue & 0x000000FF) };
            }
            // Text that is not an integer gives null, while a null input gave Transparent above.
            return null; 
        }

        // converts a Color value back to an ARGB integer value
        public object ConvertBack(object value, Type targetType,
            object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null) return null;

            if (value is Color)
            {
                Nullable<Color> color = value as Nullable<Color>;
                if (color.HasValue)
                {
                    Color c = (value as Nullable<Color>).Value;
                    // Packs the channels in the same A, R, G, B order; an alpha of 128 or more
                    // sets the sign bit, so the result is negative.
                    int colorValue = ( c.A << 24) | (c.R << 16) | (c.G << 8) | c.B;
                    return colorValue;
                }
            }

            return null; 
        }
    }

}
