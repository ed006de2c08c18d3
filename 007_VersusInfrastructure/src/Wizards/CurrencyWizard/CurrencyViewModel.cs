using System.ComponentModel;

namespace Versus.Infrastructure.Wizards.CurrencyWizard
{
    /// <summary>
    /// Holds the currency text settings and notifies bindings when they change.
    /// </summary>
    public class CurrencyViewModel: INotifyPropertyChanged
    {
        private CurrencyOrder _currencyOrder;
        /// <summary>
        /// Describes in what order the currency signs, and numeric combintaion is writen in currency texts.
        /// </summary>
        public CurrencyOrder CurrencyOrder { 
            get
            {
                return _currencyOrder;
            }
            set
            {
                _currencyOrder = value;
                PropertyChanged(this, new PropertyChangedEventArgs("CurrencyOrder"));
                // Changing the order also raises CurrencyDecimalDigits, so anything bound to the
                // digits re-reads them.
                PropertyChanged(this, new PropertyChangedEventArgs("CurrencyDecimalDigits"));
            }
        }

        /// <summary>
        /// The empty delegate lets the setters raise events with no subscribers attached.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };

        /// <summary>
        /// Starts at 0 decimal digits until it is set.
        /// </summary>
        private int _currencyDecimalDigits;
        /// <summary>
        /// Describes how many decimal digits will the currency text show.
        /// </summary>
        public int CurrencyDecimalDigits { 
            get
            {
                return _currencyDecimalDigits;
            }
            set
            {
                _currencyDecimalDigits = value;
                PropertyChanged(this, new PropertyChangedEventArgs("CurrencyDecimalDigits"));
            }
        }

        /// <summary>
        /// The constructor for the CurrencyViewModel
        /// </summary>
        public CurrencyViewModel()
        {
        }
    }
}
