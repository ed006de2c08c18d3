using System;
using System.Windows.Data;
using System.Globalization;
using System.Windows;

namespace WPF
{
    /// <summary>
    /// Can convert a boolean into Visibility.Visible or Visibility.Hidden
    /// Can also convert nullable booleans into Visibility values, which
    /// makes it suitable for use as a converter for IsVisible properties.
    /// Optionally, the Invert property can be used to reverse the conversion.
    /// If the value to convert is not a boolean, the original value is passed through.
    /// To use it as a value converter to toggle the visibility of user elements, specify
    /// this class in the XAML Converter property for the appropriate binding element.
    /// </summary>
    public class BoolToVisibilityConverter : IValueConverter
    {
        /// <summary>
        /// Gets or sets whether to invert the conversion.
        /// If false, visibility is equivalent to boolean.
        /// If true, visibility is inverted from boolean value.
        /// </summary>
        public bool Invert { get; set; }

        public BoolToVisibilityConverter() : this(false) { }

        public BoolToVisibilityConverter(bool invertResult)
        {
            Invert = invertResult;
        }

        // converts a boolean value to a Visibility value
        public object Convert(object value, Type targetType, object parameter,
            CultureInfo culture)
        {
            // if the value can be converted
            if (value == null) return null;

            // A boxed bool gives a value here. Any other type gives an empty nullable and falls
            // through to parsing.
            Nullable<bool> b = value as Nullable<bool>;
            if (b.HasValue)
            {
                // False maps to Hidden, not Collapsed, so the element keeps its layout space. With
                // Invert set, true gives Hidden and false gives Visible.
                return (Invert ^ b.Value) ? Visibility.Visible : Visibility.Hidden;
            }

            // if the value can be converted
            bool boolValue;
            // Strings such as "True" or "false" still convert, since Boolean.TryParse ignores
            // case. Anything else is returned unchanged.
            if (Boolean.TryParse(value.ToString(), out boolValue))
            {
                // if the Invert property is set then revert the
                // boolean
                return (Invert ^ boolValue) ? Visibility.Visible : Visibility.Hidden;
            }
           
            return value;
        }

        // converts a Visibility value back to a boolean value
        public object ConvertBack(object value, Type targetType,
            object parameter, CultureInfo culture)
        {
            if (Enum.IsDefined(typeof(Visibility), value))
            {
                var visibility = (Visibility) value;
                // Both Hidden and Collapsed read back as the value of Invert.
                return (visibility == Visibility.Visible ? !Invert : Invert);
            }
            return null;
        }
    }

}
