using System;
using Versus.Infrastructure.Models;

namespace Versus.Infrastructure
{
    /// <summary>
    /// Raised when the currency format settings change so displays can reformat.
    /// </summary>
    public delegate void CurrencyFormatInfoChangedHandler(object sender, EventArgs e);

    /// <summary>
    /// Defines a currency order of magnitude.
    /// DisplayString is the usual symbol that represents it.
    /// </summary>
    public enum CurrencyOrder
    {
        /// <summary>
        /// Each step is a factor of 1000; for example 2 500 000 shown in Millions reads as 2.5
        /// MNOK.
        /// </summary>
        [DisplayString("NOK")]
        Ones = 0,
        [DisplayString("kNOK")]
        Thousands = 1,
        [DisplayString("MNOK")]
        Millions = 2,
        [DisplayString("GNOK")]
        Billions = 3,
        /// <summary>
        /// Full amounts, with the currency symbol after them.
        /// </summary>
        Trailing = Ones,
        Prefix = Ones
    }
}

namespace Versus.Infrastructure.Services
{
    /// <summary>
    /// Formats amounts using either the current settings or an explicitly supplied
    /// CurrencyFormatInfo.
    /// </summary>
    public interface ICurrencyFormatterService
    {
        CurrencyFormatInfo CurrentCurrencyFormatInfo { get; set; }

        /// <summary>
        /// Uses CurrentCurrencyFormatInfo.
        /// </summary>
        string FormatToString(decimal amount);

        string FormatToString(decimal amount, CurrencyFormatInfo formatInfo);
    }
}
