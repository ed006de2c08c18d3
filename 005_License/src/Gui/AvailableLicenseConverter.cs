/*
 * Multi-binding converter that turns three integer counts into the remaining available number as
 * text.
 */
using System;
using System.Windows.Data;
using ZENVORIALicense.Tools;
using License.Gui.Properties;
using System.Net.NetworkInformation;
using License.Gui.Subscriptions;
using WPF;
using System.Windows;
using Utilities;
using System.Linq;
using System.ServiceModel;


namespace License.Gui
{
    public class AvailableLicenseConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Expects the total first, then two amounts to subtract; for 10, 3 and 2 it returns
            // "5". Any other number of values, or a value that is not a boxed int, yields null.
            if (values != null && values.Count() == 3)
            {
                try
                {
                    int diff = (int)values[0] - ((int)values[1] + (int)values[2]);
                    return diff.ToString();
                }
                catch
                {
                }
            }
            return null;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
