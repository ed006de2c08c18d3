/*
 * Formats a double fraction as a one-decimal percentage string for a WPF binding, and supports
 * conversion in one direction only.
 */
namespace Versus.Modules.SensitivityAnalysisPage.SensitivityAnalysisPage
{
    using System;
    using System.Windows.Data;

    public class DiscountRateConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value is double)
            {
                // The fraction is scaled to percent and then rounded, so 0.0512 becomes 5.12, then
                // 5.1, and is returned as "5.1%".
                var result = 100 * (double)value;

                result = Math.Round(result, 1);

                return result + "%";
            }
            // Any value that is not a boxed double, including null or a boxed int, throws here
            // instead of returning a fallback.
            throw new Exception("Could not parse the input... KARL -> SensitivityPageView");
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Bindings that use this converter must be one-way.
            throw new NotSupportedException();
        }

        #endregion
    }
}
