/*
 * Converts loosely typed values into display text and numbers for the reports. It covers
 * fixed-decimal and date formatting, a number format with space-grouped thousands and a comma
 * decimal, and conversions that return 0 or false instead of throwing. Each method stands alone
 * and keeps no state.
 */
using System;
using System.Diagnostics;
using System.Globalization;

namespace Gen
{
    public class Str
    {

        /// <summary>
        /// The "#0.00" pattern always gives two decimals and at least one integer digit, using the
        /// current culture's separator, so 0.5 becomes "0.50".
        /// </summary>
        public static string FormatDouble(double val)
        {
            return val.ToString("#0.00");
        }

        /// <summary>
        /// Null gives an empty string; any other value goes through the dd.MM.yyyy format, which
        /// suits DateTime values.
        /// </summary>
        public static string FormatDate(object val)
        {
            if (val == null)
            {
                return "";
            }
            return string.Format("{0:dd.MM.yyyy}", val);
        }
        /// <summary>
        /// Function is capable of formatting numbers with or without decimals.
        /// </summary>
        public static string FormatNumber(object val, int decimals, Boolean showFirstDecimalIfDecimalIsZero)
        {
            try
            {
                if (val == null)
                {
                    return "";
                }
                if (val.ToString().Length == 0)
                {
                    return "";
                }

                // Builds currency settings with an empty symbol, groups of three separated by
                // spaces and a comma decimal, so 1234.5 with 2 decimals and true prints "1
                // 234,50". Pattern 2 puts the minus first, so -1234 with false prints "-1 234".
                var exactFormatter = new NumberFormatInfo();
                exactFormatter.CurrencySymbol = ""; 
                exactFormatter.CurrencyGroupSeparator = " ";
                exactFormatter.CurrencyGroupSizes = new[] { 3 };
                exactFormatter.CurrencyDecimalDigits = decimals;
                exactFormatter.CurrencyDecimalSeparator = ",";

                //Default 0 (n $), other values: 1, 2, 3
                exactFormatter.CurrencyPositivePattern = 0;

                //Default 0(($n));
                //other values 1, 9, 5, 15, 12, 4, 8, 11, 14, and 2
                exactFormatter.CurrencyNegativePattern = 2;

                // Parsing uses the current culture; if parsing fails, the catch returns the
                // value's own text unformatted.
                decimal n = decimal.Parse(val.ToString());
                // The flag only drops the decimals of whole numbers: with false, 12 prints "12"
                // while 12.5 still prints "12,50".
                if (decimal.Subtract(n, decimal.Truncate(n)) == 0 && !showFirstDecimalIfDecimalIsZero)
                {
                    exactFormatter.CurrencyDecimalDigits = 0;
                }

                return n.ToString("C", exactFormatter);

            }
            catch (Exception e)
            {
                Debug.WriteLine("FormatNumber" + e.Message + " " + e.StackTrace);
                return val.ToString();
            }
        }

        /// <summary>
        /// Any conversion error yields 0, and a null value also gives 0.
        /// </summary>
        public static int ToInt(object value)
        {
            try
            {
                return Convert.ToInt32(value);
            }
            catch(Exception e)
            {
                return 0;
            }
        }
                    
        /// <summary>
        /// Uses the same fallback to 0 as ToInt, but for doubles.
        /// </summary>
        public static double ToDbl(object value)
        {
            try
            {
                return Convert.ToDouble(value);
            }
            catch(Exception e)
            {
                return 0;
            }
        }

        /// <summary>
        /// Only a FormatException becomes false; the text is parsed with the current culture.
        /// </summary>
        public static bool IsNumeric(object value)
        {
            try
            {
                Convert.ToDouble(value.ToString());

                return true;
            }
            catch(FormatException e)
            {
                return false;
            }
        }
    }
}
