/*
 * Validates that a value's text parses as a decimal in the current culture and falls within
 * Minimum and Maximum. Each bound can be inclusive or exclusive, and failures return ErrorMessage.
 * The four flag combinations each get their own comparison.
 */
using System;
using System.Globalization;
using System.Windows.Controls;

namespace Versus.Infrastructure.ValidationRules
{
    public class DecimalRangeValidationRule : ValidationRule
    {
        public decimal Minimum { get; set; }
        public decimal Maximum { get; set; }
        public bool IncludesMinimum { get; set; }
        public bool IncludesMaxiumum { get; set; }
        public string ErrorMessage { get; set; }

        /// <summary>
        /// With these defaults, every parsable decimal passes: the range covers all decimals and
        /// both ends are included.
        /// </summary>
        public DecimalRangeValidationRule()
            : base()
        {
            Minimum = decimal.MinValue;
            Maximum = decimal.MaxValue;
            IncludesMinimum = true;
            IncludesMaxiumum = true;
            ErrorMessage = string.Empty;
        }

        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            ValidationResult vr = new ValidationResult(true, null);

            string strValue = (value ?? string.Empty).ToString();
            // Trimming is needed because the NumberStyles used below does not allow leading or
            // trailing white space. A null value becomes an empty string and fails to parse.
            strValue = strValue.Trim();
            decimal numVal;
            // Only a decimal point is allowed, so signs and thousands separators fail. That means
            // "-1" is rejected even if Minimum is negative.
            bool isNum = decimal.TryParse(strValue, NumberStyles.AllowDecimalPoint, NumberFormatInfo.CurrentInfo, out numVal);

            if (!isNum)
            {
                vr = new ValidationResult(false, ErrorMessage);
            }
            else if (IncludesMinimum && IncludesMaxiumum)
            {
                // Both ends are inclusive. With Minimum 0 and Maximum 10, both 0 and 10 pass.
                if ((numVal < Minimum) || (numVal > Maximum))
                {
                    vr = new ValidationResult(false, ErrorMessage);
                }
            }
            else if (!IncludesMinimum && !IncludesMaxiumum)
            {
                // Both ends are exclusive. With the same bounds, 0 and 10 fail while 0.5 passes.
                if ((numVal <= Minimum) || (numVal >= Maximum))
                {
                    vr = new ValidationResult(false, ErrorMessage);
                }
            }
            else if (IncludesMinimum && !IncludesMaxiumum)
            {
                // The range is half-open as [Minimum, Maximum): 0 passes and 10 fails.
                if ((numVal < Minimum) || (numVal >= Maximum))
                {
                    vr = new ValidationResult(false, ErrorMessage);
                }
            }
            else if (!IncludesMinimum && IncludesMaxiumum)
            {
                // The range is half-open as (Minimum, Maximum]: 0 fails and 10 passes.
                if ((numVal <= Minimum) || (numVal > Maximum))
                {
                    vr = new ValidationResult(false, ErrorMessage);
                }
            }

            return vr;
        }
    }
}
