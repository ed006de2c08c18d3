using System;
using System.Windows.Data;
using System.Globalization;
using System.ComponentModel;

namespace WPF
{
	/// <summary>
	/// Formats value with the binding parameter used as a composite format string.
	/// </summary>
	public class FormattingConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			if (parameter != null)
			{
				string format = parameter.ToString();

				if (!String.IsNullOrEmpty(format))
				{
					// The parameter needs placeholder syntax. "{0:N2}" formats 3.14159 as "3.14",
					// but a bare "N2" comes back as the literal text "N2".
					return String.Format(culture, format, value);
				}

			}
			return value == null ? null : value.ToString();
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// check if there's a type converter that converts from
			// the value type to the target type and use it
			TypeConverter converter = TypeDescriptor.GetConverter(targetType);
			object target = null;

			// Returns null for a null value, or when targetType's converter cannot take value's type.
			if (value != null && converter.CanConvertFrom(value.GetType()))
			{
				target = converter.ConvertFrom(value);
			}
			return target;
		}

	}
}
