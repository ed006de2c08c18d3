/*
 * Formats integral values as text and parses text back into the narrowest fitting integer type.
 * The parameter, if present, is used as a numeric format string, and all formatting and parsing
 * use the current thread's culture.
 */
using System;
using System.Windows.Data;
using System.Windows;
using System.Globalization;
using System.Threading;

namespace WPF
{
    /// <summary>
    /// The class is marked never to be localized.
    /// </summary>
    [Localizability(LocalizationCategory.NeverLocalize)]
    [ValueConversion(typeof(int), typeof(string))]
    public class IntToStringConverter : IValueConverter
    {
        public object Convert(object value, Type typeTarget, object param, System.Globalization.CultureInfo culture)
        {
            if (value == null) return null;
            string format = null;
            if (param != null)
            {
                format = param.ToString();
            }
            
            // The binding's culture argument is ignored; the thread culture decides separators, so
            // "1,234" parses only where a comma is that culture's group separator.
            System.Globalization.CultureInfo cultureInfo = Thread.CurrentThread.CurrentCulture;
            Int64 long_result;
            UInt64 ulong_result;

            // Boxed types are matched exactly; byte, sbyte and other values fall through to the
            // text parsing below.
            if (value is int)
            {
                // A null or empty format falls back to the plain culture-aware ToString.
                if (!String.IsNullOrEmpty(format))
                {
                    return ((int)value).ToString(format, cultureInfo);
                }
                return ((int)value).ToString(cultureInfo);
                
            }
            if (value is short)
            {
                if (!String.IsNullOrEmpty(format))
                {
                    return ((short)value).ToString(format, cultureInfo);
                }
                return ((short)value).ToString(cultureInfo);
            }
            if (value is Int64)
            {
                if (!String.IsNullOrEmpty(format))
                {
                    return ((Int64)value).ToString(format, cultureInfo);
                }
                return ((Int64)value).ToString(cultureInfo);
            }
            if (value is UInt16)
            {
                if (!String.IsNullOrEmpty(format))
                {
                    return ((UInt16)value).ToString(format, cultureInfo);
                }
                return ((UInt16)value).ToString(cultureInfo);
            }
            if (value is UInt32)
            {
                if (!String.IsNullOrEmpty(format))
                {
                    return ((UInt32)value).ToString(format, cultureInfo);
                }
                return ((UInt32)value).ToString(cultureInfo);
            }
            if (value is UInt64)
            {
                if (!String.IsNullOrEmpty(format))
                {
                    return ((UInt64)value).ToString(format, cultureInfo);
                }
                return ((UInt64)value).ToString(cultureInfo);
            }

            // Other values are parsed from their text with sign and group separators allowed;
            // under an en-US thread culture "-1,234" with no format gives "-1234".
            if (Int64.TryParse(value.ToString(), NumberStyles.Integer | NumberStyles.AllowThousands, cultureInfo, out long_result))
            {
                if (!String.IsNullOrEmpty(format))
                {
                    return long_result.ToString(format, cultureInfo);
                }
                return long_result.ToString(cultureInfo);
            }

            // Reached only for text above Int64.MaxValue but within UInt64's range.
            if (UInt64.TryParse(value.ToString(), NumberStyles.Integer | NumberStyles.AllowThousands, cultureInfo, out ulong_result))
            {
                if (!String.IsNullOrEmpty(format))
                {
                    return ulong_result.ToString(format, cultureInfo);
                }
                return ulong_result.ToString(cultureInfo);
            }

            // Text that is not an integer, such as "3.5", comes back unchanged rather than null.
            return value;
        }

        /// <summary>
        /// The boxed result type depends on magnitude: "5" gives int, "3000000000" gives long, and
        /// "10000000000000000000" gives ulong.
        /// </summary>
        public object ConvertBack(object value, Type typeTarget, object param, System.Globalization.CultureInfo culture)
        {
            if (value == null) return null;
            System.Globalization.CultureInfo cultureInfo = Thread.CurrentThread.CurrentCulture;

            int intOut = 0; 
            if (Int32.TryParse(value.ToString(), NumberStyles.Integer | NumberStyles.AllowThousands, cultureInfo, out intOut))
            {
                return intOut;
            }

            Int64 int64Out = 0;
            if (Int64.TryParse(value.ToString(), NumberStyles.Integer | NumberStyles.AllowThousands, cultureInfo, out int64Out))
            {
                return int64Out;
            }

            UInt64 uint64Out = 0;
            if (UInt64.TryParse(value.ToString(), NumberStyles.Integer | NumberStyles.AllowThousands, cultureInfo, out uint64Out))
            {
                return uint64Out;
            }


            // Unparsable input is returned as it came in.
            return value;
        }
    }
}
