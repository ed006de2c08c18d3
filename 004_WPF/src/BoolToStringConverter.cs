/*
 * Converts both ways between a bool and two configurable display strings, whose defaults are set
 * in the constructor. Non-bool input converts to null.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace WPF
{
    public class BoolToStringConverter : IValueConverter
    {
        public BoolToStringConverter()
        {
            TrueString = "Ja";
            FalseString = "Nei";
        }

        public string TrueString { get; set; }
        public string FalseString { get; set; }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {

            if (value is bool)
            {
                return ((bool)value) ? TrueString : FalseString;
            }
            return null;

        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Converting back is only tried when both strings are non-empty and differ, since
            // otherwise a text could not be matched to one value. Text that matches neither string
            // returns null.
            if (value != null && !string.IsNullOrEmpty(TrueString) && !string.IsNullOrEmpty(FalseString) && TrueString != FalseString)
            {

                if (FalseString == value.ToString())
                    return false;

                if (TrueString == value.ToString())
                    return true;

            }
            return null;
        }
    }
}
