using System;
using System.Globalization;
using System.Windows.Controls;

namespace WPF
{
    /// <summary>
    /// Accepts text that parses as a whole number within Min to Max inclusive. When Nullable is
    /// set, null, empty or whitespace text passes.
    /// </summary>
    class NumberTextboxIntValidationRule : ValidationRule
    {
        /// <summary>
        /// Custom integer ValidationRule.
        /// </summary>
        public NumberTextboxIntValidationRule()
            : base()
        {
            Nullable = true;
            Min = 0;
            Max = long.MaxValue;
        }

        public object ErrorContent { get; set; }
        public System.Globalization.CultureInfo OverrideCultureInfo { get; set; }
        /// <summary>
        /// Gets or sets the Minimum number for the range.
        /// </summary>
        public Int64 Min { get; set; }

        /// <summary>
        /// Gets or sets the Maximum number for the range.
        /// </summary>
        public Int64 Max { get; set; }
        public Boolean Nullable { get; set; }
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            ValidationResult result = new ValidationResult(true, null);

            if (Nullable && (value == null || (((value is string) && ((value as string).Trim() == "")))))
                return result;

            // Whitespace text with Nullable off passes this check and then fails to parse.
            if (!Nullable && value == null)
                return new ValidationResult(false, ErrorContent);
            // The control's culture wins over the binding's, so group separators match the
            // formatted display.
            var culture = OverrideCultureInfo ?? cultureInfo;
            long i = -1;
            // Parser teksten som blir gitt i value til et heltall.
            if (!Int64.TryParse(value as String, System.Globalization.NumberStyles.AllowLeadingWhite | System.Globalization.NumberStyles.AllowTrailingWhite | System.Globalization.NumberStyles.AllowLeadingSign | System.Globalization.NumberStyles.AllowThousands, culture, out i))
                result = new ValidationResult(false, ErrorContent);

            // Tallet som fikk Errormessage hvis den ikke ligger i spennet mellom min og max.
            else if (i < Min || i > Max)
                result = new ValidationResult(false, ErrorContent);

            return result;
        }
    }


    /// <summary>
    /// Accepts text that parses as a double within Min to Max inclusive, with the same empty-text
    /// rule as the integer rule.
    /// </summary>
    class NumberTextboxDoubleValidationRule : ValidationRule
    {
        /// <summary>
        /// Custom double ValidationRule.
        /// </summary>
        public NumberTextboxDoubleValidationRule()
            : base()
        {
            Nullable = true;
            Min = 0;
            Max = Double.MaxValue;
        }

        public object ErrorContent { get; set; }
        public System.Globalization.CultureInfo OverrideCultureInfo { get; set; }
        /// <summary>
        /// Gets or sets the Minimum number for the range.
        /// </summary>
        public Double Min { get; set; }

        /// <summary>
        /// Gets or sets the Maximum number for the range.
        /// </summary>
        public Double Max { get; set; }
        public Boolean Nullable { get; set; }
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            ValidationResult result = new ValidationResult(true, null);

            if (Nullable && (value == null || (((value is string) && ((value as string).Trim() == "")))))
                return result;

            // Parser teksten som blir gitt i value til et double.
            Double d = 0;
            var culture = OverrideCultureInfo ?? cultureInfo;
            if (value is Double)
            {
                d = (Double)value;
                if (!(d >= Min) || !(d <= Max))
                    result = new ValidationResult(false, ErrorContent);
            }
            else
            {
                // Exponents are allowed, so "1e3" is read as 1000.
                if (!Double.TryParse(value as String, System.Globalization.NumberStyles.AllowLeadingWhite | System.Globalization.NumberStyles.AllowTrailingWhite | System.Globalization.NumberStyles.AllowLeadingSign | System.Globalization.NumberStyles.AllowDecimalPoint | System.Globalization.NumberStyles.AllowThousands | System.Globalization.NumberStyles.AllowExponent, culture, out d))
                    result = new ValidationResult(false, ErrorContent);

                // Tallet som fikk Errormessage hvis den ikke ligger i spennet mellom min og max.
                else if (!(d >= Min) || !(d <= Max))
                    result = new ValidationResult(false, ErrorContent);
            }

            return result;
        }
    }

    /// <summary>
    /// Accepts text that parses as a decimal within Min to Max inclusive, with the same empty-text
    /// rule as the integer rule.
    /// </summary>
    class NumberTextboxDecimalValidationRule : ValidationRule
    {
        public NumberTextboxDecimalValidationRule()
            : base()
        {
            Nullable = true;
            Min = 0;
            Max = Decimal.MaxValue;
        }

        public object ErrorContent { get; set; }
        public System.Globalization.CultureInfo OverrideCultureInfo { get; set; }
        public Decimal Min { get; set; }
        public Decimal Max { get; set; }
        public Boolean Nullable { get; set; }
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            if (Nullable && (value == null || (((value is string) && ((value as string).Trim() == "")))))
                return new ValidationResult(true, null);

            Decimal d;
            if (value is Decimal)
                d = (Decimal)value;
            else if (!Decimal.TryParse(value as String, System.Globalization.NumberStyles.Currency, OverrideCultureInfo ?? cultureInfo, out d))
                return new ValidationResult(false, ErrorContent);

            return (d < Min || d > Max) ? new ValidationResult(false, ErrorContent) : new ValidationResult(true, null);
        }
    }
}
