/*
 * A WPF value converter that appends a scale word in parentheses to a currency-order display
 * string and strips it again on the way back. Both directions call ConvertBack on an EnumDisplayer
 * over CurrencyOrder to map display text to an enum value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Data;
using System.Windows;
using System.Globalization;

namespace Versus.Infrastructure.Wizards.CurrencyWizard
{
    public class CurrencyOrderConverter : IValueConverter
    {
        private EnumDisplayer _displayer;
        private IValueConverter _displayerConverter;

        public CurrencyOrderConverter()
        {
            _displayer = new EnumDisplayer(typeof(CurrencyOrder));
            _displayerConverter = _displayer as IValueConverter;
        } 
   
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The value must be a string, because null throws here. A string that maps to Millions
            // comes back as that text plus " (millioner)"; other orders come back trimmed but
            // otherwise unchanged.
            string result = (value as string).Trim();
            CurrencyOrder converted = (CurrencyOrder)_displayerConverter.ConvertBack(result, null, null, null);
            switch(converted)
            {
                case CurrencyOrder.Thousands: 
                    result += " (tusener)";
                    break;
                case CurrencyOrder.Millions:
                    result += " (millioner)";
                    break;
                case CurrencyOrder.Billions:
                    result += " (milliarder)";
                    break;
            }

            return result;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            string viewing = (value as string);
            // Cutting from the first opening parenthesis removes the suffix added by Convert, so
            // the lookup sees the plain display name.
            if (viewing.Contains("(") && viewing.Contains(")"))
            {
                viewing = viewing.Remove(viewing.IndexOf("(")).Trim();
            }

            CurrencyOrder converted = (CurrencyOrder)_displayerConverter.ConvertBack(viewing, null, null, null);
            return converted;
        }
    }
}
