/*
 * A WPF binding rule: the value is turned to text, trimmed and parsed, then compared with the
 * bounds; the defaults accept any int and fail with an empty message.
 */
using System.Globalization;
using System.Windows.Controls;

namespace Versus.Infrastructure.ValidationRules
{
    /// <summary>
    /// Checks that text parses as a whole number within Minimum and Maximum, both inclusive.
    /// </summary>
    public class IntegerRangeValidationRule : ValidationRule
    {
        public int Minimum { get; set; }
        public int Maximum { get; set; }
        public string ErrorMessage { get; set; }

        public IntegerRangeValidationRule()
        {
            Minimum = int.MinValue;
            Maximum = int.MaxValue;
            ErrorMessage = string.Empty;
        }

        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            int number;
            // Only digits with an optional leading sign pass, so "1,000" or "1.5" fail, as do null
            // (read as empty text) and numbers beyond int's range; signs follow the current
            // culture, not cultureInfo.
            if (!int.TryParse((value ?? string.Empty).ToString().Trim(), NumberStyles.AllowLeadingSign, NumberFormatInfo.CurrentInfo, out number)
                || number < Minimum || number > Maximum)
            {
                return new ValidationResult(false, ErrorMessage);
            }
            return ValidationResult.ValidResult;
        }
    }
}
