/*
 * Accepts every value: Validate always returns a valid result, so the message it carries is never
 * reported as an error.
 */
using System.Globalization;
using System.Windows;
using System.Windows.Controls;

namespace Versus.Infrastructure.ValidationRules
{
    public class BindingGroupValidationRule : ValidationRule
    {
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            return new ValidationResult(true, "This is crap");
        }
    }
}
