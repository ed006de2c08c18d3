/*
 * Holds mutable currency-format settings, seeded from the current culture's number format, and
 * raises Changed on every property assignment. Setting CurrencyOrder also derives CurrencySymbol
 * from the order's display string through EnumDisplayer and resets the decimal digits to 0. So one
 * order change raises Changed three times, and any digits set earlier are lost. Clone rebuilds a
 * copy through the same setters.
 */
using System;
using System.Globalization;
using System.Text;
using System.Windows.Data;

namespace Versus.Infrastructure
{
  public class CurrencyFormatInfo
  {
    public int CurrencyDecimalDigits
    {
      get { return _currencyDecimalDigits; }
      set
      {
        _currencyDecimalDigits = value;
        // Every setter raises Changed, even when the value is unchanged.
        Changed(this, new EventArgs());
      }
    }
    public string CurrencyDecimalSeparator
    {
      get { return _currencyDecimalSeparator; }
      set
      {
        _currencyDecimalSeparator = value;
        Changed(this, new EventArgs());
      }
    }
    
    public string CurrencyGroupSeparator
    {
      get { return _currencyGroupSeparator; }
      set
      {
        _currencyGroupSeparator = value;
        Changed(this, new EventArgs());
      }
    }

    public int[] CurrencyGroupSizes
    {
      get { return _currencyGroupSizes; }
      set
      {
        _currencyGroupSizes = value;
        Changed(this, new EventArgs());
      }
    }

    public int CurrencyNegativePattern
    {
      get { return _currencyNegativePattern; }
      set
      {
        _currencyNegativePattern = value;
        Changed(this, new EventArgs());
      }
    }

    public int CurrencyPositivePattern
    {
      get { return _currencyPositivePattern; }
      set
      {
        _currencyPositivePattern = value;
        Changed(this, new EventArgs());
      }
    }
    /// <summary>
    /// The symbol can only be set from CurrencyOrder, never directly.
    /// </summary>
    public string CurrencySymbol
    {
      get { return _currencySymbol; }
      private set
      {
        _currencySymbol = value;
        Changed(this, new EventArgs());
      }
    }
    public CurrencyOrder CurrencyOrder
    {
      get { return _currencyOrder; }
      set
      {
        _currencyOrder = value;
        // The constructor creates the displayer before it assigns CurrencyOrder, so this branch
        // runs from then on.
        if (_enumDisplayer != null)
        {
          // The symbol is the converter's display text for the order. It becomes null if the
          // converter returns something other than a string.
          CurrencySymbol = ((IValueConverter)_enumDisplayer).Convert(_currencyOrder, null, null, null) as string;
          // Any order change discards previously set decimal digits.
          CurrencyDecimalDigits = 0;
        }
        Changed(this, new EventArgs());
      }
    }

    int _currencyDecimalDigits;
    string _currencyDecimalSeparator;
    string _currencyGroupSeparator;
    int[] _currencyGroupSizes;
    int _currencyNegativePattern;
    int _currencyPositivePattern;
    string _currencySymbol;
    CurrencyOrder _currencyOrder;

    EnumDisplayer _enumDisplayer;

    /// <summary>
    /// The empty delegate lets the setters raise Changed without a null check, including during
    /// construction, before anyone can subscribe.
    /// </summary>
    public event CurrencyFormatInfoChangedHandler Changed = delegate { };

    public CurrencyFormatInfo()
    {
      _enumDisplayer = new EnumDisplayer(typeof(CurrencyOrder));

      CurrencyDecimalSeparator = CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator;
      CurrencyGroupSeparator = CultureInfo.CurrentCulture.NumberFormat.CurrencyGroupSeparator;
      CurrencyGroupSizes = CultureInfo.CurrentCulture.NumberFormat.CurrencyGroupSizes;
      CurrencyNegativePattern = CultureInfo.CurrentCulture.NumberFormat.CurrencyNegativePattern;
      CurrencyPositivePattern = CultureInfo.CurrentCulture.NumberFormat.CurrencyPositivePattern;
      // The final assignment sets the starting symbol from Ones and sets the digits to 0.
      CurrencyOrder = CurrencyOrder.Ones;
    }

    /// <summary>
    /// The group sizes array is assigned by reference. The symbol comes from CurrencyOrder; the
    /// decimal digits are copied after it.
    /// </summary>
    public CurrencyFormatInfo Clone()
    {
      // The initializer runs after the constructor has seeded culture defaults and then overwrites
      // them. CurrencyDecimalDigits has to come after CurrencyOrder, because the order setter
      // zeroes the digits.
      CurrencyFormatInfo cloned = new CurrencyFormatInfo()
      {
        CurrencyDecimalSeparator = CurrencyDecimalSeparator,
        CurrencyGroupSeparator = CurrencyGroupSeparator,
        CurrencyGroupSizes = CurrencyGroupSizes,
        CurrencyNegativePattern = CurrencyNegativePattern,
        CurrencyPositivePattern = CurrencyPositivePattern,
        CurrencyOrder = CurrencyOrder,
        CurrencyDecimalDigits = CurrencyDecimalDigits
      };
      return cloned;
    }
  }
}
