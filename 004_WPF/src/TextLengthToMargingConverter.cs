using System;
using System.Windows.Data;

namespace WPF
{
    /// <summary>
    /// Hjelpeklasse som strekker margin ut fra hvordan teksten i en textbox endres i lengde.
    /// </summary>
    public class TextLengthToMargingConverter : IValueConverter
    {
        #region IValueConverter Members

        /// <summary>
        /// Both directions throw NotSupportedException, so any binding that uses this converter
        /// fails as soon as it converts.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        #endregion
    }
}
