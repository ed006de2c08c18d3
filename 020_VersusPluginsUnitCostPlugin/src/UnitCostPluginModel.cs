/*
 * Holds one unit-priced cost line (description, unit, amount and price per unit) and reports each
 * property change to listeners. The host persists it through SaveState and LoadState, which use
 * the same element names, so a saved item loads back with the same values. Costs turns the current
 * values into a single once-off cost of amount times unit price. The editor sets CostsAvailability
 * internally, which passes the new state on through CostAvailabilityChanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Linq;
using Versus.Extensibility;
using Versus.Infrastructure.Models;

namespace Versus.Plugins.UnitCostPlugin
{
    public class UnitCostPluginModel : IVersusCostPluginCoreModel, INotifyPropertyChanged
    {
        #region Fields

        string _description;

        string _unit;

        double? _amount;

        decimal? _unitPrice;

        VersusCostPluginCostAvailabilityInfo _costAvailabilityInfo;

        #endregion

        #region Properties

        public string Description
        {
            get
            {
                return _description;
            }
            set
            {
                // A notification is raised only when the value really changes, so setting the same
                // text again stays silent.
                if (_description != value)
                {
                    _description = value;
                    RaisePropertyChanged("Description");
                }
            }
        }

        public string Unit
        {
            get
            {
                return _unit;
            }
            set
            {
                if (_unit != value)
                {
                    _unit = value;
                    RaisePropertyChanged("Unit");
                }
            }
        }

        public double? Amount
        {
            get
            {
                return _amount;
            }
            set
            {
                if (_amount != value)
                {
                    _amount = value;
                    RaisePropertyChanged("Amount");
                }
            }
        }


        public decimal? UnitPrice
        {
            get
            {
                return _unitPrice;
            }
            set
            {
                if (_unitPrice != value)
                {
                    _unitPrice = value;
                    RaisePropertyChanged("UnitPrice");
                }
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Unit starts as an empty string, while Description keeps its default of null.
        /// </summary>
        public UnitCostPluginModel()
        {
            _unit = string.Empty;
            _amount = null;
            _unitPrice = null;
        }

        #endregion

        #region IVersusCostPluginCoreModel Implementation

        /// <summary>
        /// A null amount or unit price is written as an empty element, which LoadState reads back
        /// as null.
        /// </summary>
        public XElement SaveState()
        {
            return new XElement("UnitCostPluginRoot",
                new XElement("Description", _description),
                new XElement("Unit", _unit),
                new XElement("Amount", _amount),
                new XElement("UnitPrice", _unitPrice));
        }

        /// <summary>
        /// The values go through the public setters, so bound views get change notifications for
        /// whatever was loaded.
        /// </summary>
        public void LoadState(XElement state)
        {
            XElement root = state;

            Description = (string)root.Element("Description");
            Unit = (string)root.Element("Unit");
            // An empty or absent element becomes null; otherwise the explicit XElement conversion
            // parses the text in XML number format, which is independent of culture.
            Amount = string.IsNullOrEmpty((string)root.Element("Amount")) ? (double?)null : (double)root.Element("Amount");
            UnitPrice = string.IsNullOrEmpty((string)root.Element("UnitPrice")) ? (decimal?)null : (decimal)root.Element("UnitPrice");
        }

        /// <summary>
        /// The empty handler means the event can be raised without a null check.
        /// </summary>
        public event VersusCostPluginCostAvailabilityChangedEventHandler CostAvailabilityChanged = (param0, param1) => { };

        public VersusCostPluginCostAvailabilityInfo CostsAvailability
        {
            get { return _costAvailabilityInfo; }
            // The setter raises CostAvailabilityChanged on every assignment, even if the value is
            // unchanged.
            internal set
            {
                _costAvailabilityInfo = value;
                CostAvailabilityChanged(this, _costAvailabilityInfo);
            }
        }

        #endregion

        #region IVersusCostPluginCostProducer Implementation

        public IEnumerable<PluginCost> Costs
        {
            get
            {
                // A missing amount or unit price counts as zero; for example, amount 2.5 and unit
                // price 4.00 give a price of 10.00.
                decimal price = (decimal)(_amount ?? 0) * (_unitPrice ?? 0);
                var streamer = new OnceOffCostStreamer(0, price);
                // The label joins description, amount and unit with spaces, for example "Paint 2.5
                // l"; a null amount leaves an empty gap.
                var cost = new Cost(string.Format("{0} {1} {2}", _description, _amount.ToString(), _unit.ToString()), "", "", streamer);
                // Because this is an iterator, the price is computed again on each enumeration,
                // and each enumeration yields one cost.
                yield return new PluginCost(Guid.Empty, cost, "UnitCost");
            }
        }
        #endregion

        #region INotifyPropertyChanged Implementation

        public event PropertyChangedEventHandler PropertyChanged;

        internal void RaisePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null) {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion
    }
}
