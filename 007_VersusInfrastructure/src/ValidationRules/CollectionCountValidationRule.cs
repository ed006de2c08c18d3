/*
 * Passes a value only if it is a string that parses as a number greater than zero. Anything else
 * fails with ErrorMessage, which is empty unless it is set.
 */
using System.Windows.Controls;
using System.Globalization;

namespace Versus.Infrastructure.ValidationRules
{
    public class CollectionCountValidationRule : ValidationRule
    {
        private string _errorMessage = string.Empty;
        public string ErrorMessage
        {
            get { return _errorMessage; }
            set { _errorMessage = value; }
        }

        private int _minCount = 0;
        public int MinCount
        {
            get { return _minCount; }
            set { _minCount = value; }
        }

        private int _maxCount = int.MaxValue;
        public int MaxCount
        {
            get { return _maxCount; }
            set { _maxCount = value; }
        }

        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            ValidationResult vr = new ValidationResult(true, null);

            string strValue = (value ?? string.Empty).ToString();
            double numVal;
            // A non-string value, such as a boxed int, becomes null here, so TryParse fails and
            // validation fails. Without AllowLeadingSign or AllowThousands, inputs like "-2" or
            // "1,000" also fail to parse. With the invariant culture, " 3.5 " parses as 3.5.
            bool isNum = double.TryParse(value as string,
                                       NumberStyles.AllowDecimalPoint
                                       | NumberStyles.AllowLeadingWhite
                                       | NumberStyles.AllowTrailingWhite,
                                       NumberFormatInfo.InvariantInfo,
                                       out numVal);

            // Zero and unparsable input both fail, so "0" is rejected while "0.01" passes.
            if (!isNum || (isNum && numVal <= 0))
            {
                vr = new ValidationResult(false, ErrorMessage);
            }

            return vr;
        }
    }
}
