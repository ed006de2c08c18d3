/*
 * Copies the CurrencyFormatInfo's settings into a fresh NumberFormatInfo, divides the amount by a
 * power of 1000 and formats the result with the standard "C" specifier. The one-argument overload
 * uses CurrentCurrencyFormatInfo, which the constructor fills with a default CurrencyFormatInfo
 * and callers may replace.
 */
using System;
using System.Globalization;

namespace Versus.Infrastructure.Services
{
    /// <summary>
    /// Formats amounts as currency: scaled to the format's order of magnitude (2 500 000 in
    /// Millions reads 2.5 MNOK) and written with its digits, separators, patterns and symbol.
    /// </summary>
    public class CurrencyFormatterService : ICurrencyFormatterService
    {
        public CurrencyFormatterService()
        {
            CurrentCurrencyFormatInfo = new CurrencyFormatInfo();
        }

        public CurrencyFormatInfo CurrentCurrencyFormatInfo { get; set; }

        public string FormatToString(decimal amount)
        {
            return FormatToString(amount, CurrentCurrencyFormatInfo);
        }

        public string FormatToString(decimal amount, CurrencyFormatInfo formatInfo)
        {
            var numberFormat = new NumberFormatInfo
            {
                CurrencyDecimalDigits = formatInfo.CurrencyDecimalDigits,
                CurrencyDecimalSeparator = formatInfo.CurrencyDecimalSeparator,
                CurrencyGroupSeparator = formatInfo.CurrencyGroupSeparator,
                CurrencyGroupSizes = formatInfo.CurrencyGroupSizes,
                CurrencyNegativePattern = formatInfo.CurrencyNegativePattern,
                CurrencyPositivePattern = formatInfo.CurrencyPositivePattern,
                CurrencySymbol = formatInfo.CurrencySymbol
            };
            // The CurrencyOrder value is the exponent: an order of value 2 divides by 1000² = 1
            // 000 000, so 2 500 000 becomes 2.5. "C" then rounds to CurrencyDecimalDigits.
            decimal scaled = amount / (decimal)Math.Pow(1000, (int)formatInfo.CurrencyOrder);
            return scaled.ToString("C", numberFormat);
        }
    }
}
