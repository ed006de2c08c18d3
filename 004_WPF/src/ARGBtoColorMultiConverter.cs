/*
 * Builds a Color from four bound double values read in alpha, red, green, blue order. For two-way
 * bindings it also splits a Color back into its four channels.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;

namespace WPF
{
  public class ARGBtoColorMultiConverter : IMultiValueConverter
  {
    public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
    {
      if(values == null)
        return null;

      // Any other number of values, or any value not boxed exactly as a double (a boxed int, for
      // instance), gives null instead of a color.
      if(values.Length == 4 && values[0] != null && values[0].GetType() == typeof(double) 
        && values[1] != null && values[1].GetType() == typeof(double)
        && values[2] != null && values[2].GetType() == typeof(double)
        && values[3] != null && values[3].GetType() == typeof(double))
      {

        Color color;
        double dbl = (double)values[0];
        // Each double is rounded by the "000" format and then parsed as a byte, so 12.4 becomes
        // "012" and then 12. A rounded value above 255 makes byte.Parse throw.
        color = Color.FromArgb(byte.Parse(dbl.ToString("000")), byte.Parse(((double)values[1]).ToString("000")),
          byte.Parse(((double)values[2]).ToString("000")), byte.Parse(((double)values[3]).ToString("000")));

        return color;
      }
      return null;
    }

    public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
    {
      if(value is Color)
      {
        Color col = (Color)value;
        // Channels come back as bytes, in the same order Convert reads them.
        return new object[] { col.A, col.R, col.G, col.B };
      }

      return null;
    }
  }
}
