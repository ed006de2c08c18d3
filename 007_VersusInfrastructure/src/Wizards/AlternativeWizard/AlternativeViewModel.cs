/*
 * Holds the editable name, description and discount rate of one alternative for the wizard's data
 * binding. Each setter raises PropertyChanged only when it receives a value different from the
 * current one. The constructor fills the fields either from an existing alternative or from fixed
 * defaults.
 */
using System;
using System.ComponentModel;
using Versus.Infrastructure.Models;

namespace Versus.Infrastructure.Wizards.AlternativeWizard
{
    public class AlternativeViewModel : INotifyPropertyChanged
    {
        #region Fields

        private String _name;
        public String Name
        {
            get { return _name; }
            set
            {
                if (_name != value)
                {
                    _name = value;
                    PropertyChanged(this, new PropertyChangedEventArgs("Name"));
                }
            }
        }

        private String _description;
        public String Description
        {
            get { return _description; }
            set
            {
                if (_description != value)
                {
                    _description = value;
                    PropertyChanged(this, new PropertyChangedEventArgs("Description"));
                }
            }
        }

        private Double _discountRate;
        public Double DiscountRate
        {
            get { return _discountRate; }
            set
            {
                if (_discountRate != value)
                {
                    _discountRate = value;
                    PropertyChanged(this, new PropertyChangedEventArgs("DiscountRate"));
                }
            }
        }

        #endregion

        #region INotifyPropertyChanged Members

        /// <summary>
        /// Starts with an empty handler so the setters can invoke the event without a null check,
        /// even when nobody has subscribed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };

        #endregion

        public AlternativeViewModel()  : this(null) { }

        /// <summary>
        /// A null alternative gives the defaults below, such as a 0.05 discount rate; otherwise the
        /// rate is read from the alternative's DiscountRate.Rate. The setters run here too, so
        /// PropertyChanged fires before any listener can be attached.
        /// </summary>
        public AlternativeViewModel(Alternative alternative)
        {
            if (alternative != null)
            {
                Name = alternative.Name;
                Description = alternative.Description;
                DiscountRate = alternative.DiscountRate.Rate;
            }
            else
            {
                Name = "Nytt Alternativ";
                Description = "";
                DiscountRate = 0.05;
            }
        }

    }
}
