using System.Globalization;
using System.Windows.Controls;

namespace WPF
{
    /// <summary>
    /// Accepts text whose length lies within MinimumLength to MaximumLength inclusive. When
    /// Nullable is set, null or empty text passes.
    /// </summary>
    public class StringRangeValidationRule : ValidationRule
    {
        public int MinimumLength { get; set; }
        public int MaximumLength { get; set; }
        public object ErrorContent { get; set; }
        public bool Nullable { get; set; }

        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            string text = value as string;
            if (string.IsNullOrEmpty(text))
                return Nullable ? ValidationResult.ValidResult : new ValidationResult(false, ErrorContent);

            if (text.Length < MinimumLength || text.Length > MaximumLength)
                return new ValidationResult(false, ErrorContent);

            return ValidationResult.ValidResult;
        }
    }
}
