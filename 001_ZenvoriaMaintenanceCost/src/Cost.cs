/*
 * Models a cost item whose Low, Normal and High unit rates are recomputed on every read from the
 * stored original rates. For the energy account the rate is rescaled to the current energy price,
 * and each attached correction's factor is then applied. TotalCost multiplies the rate picked by
 * SelectedIndex by the building area. Corrections are kept one per group, and adding one or
 * changing EnergyPrice raises change notifications for the three rates. Equality and hashing use
 * ID alone.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Zenvoria.MaintenanceCost
{
    public class Cost: CostTriple, ICorrectionOwner
    {
        internal static Dictionary<int, Correction> _availableCorrections;
        internal static Dictionary<int, Correction> AvailableCorrections
        {
            get { return Cost._availableCorrections; }
            set { Cost._availableCorrections = value; }
        }

        public static int EnergyCostsAccountNumber { get; set; }

        decimal _energyPrice;
        private List<Correction> _costCorrections;

        public Cost()
        {
            _costCorrections = new List<Correction>();
            Children = new List<CostTriple>();
            
            // Listening to its own event lets an EnergyPrice change cascade into notifications for
            // the derived rates and DisplayText.
            PropertyChanged += Cost_PropertyChanged;
        }

        #region Properties
        public int ID { get; set; }

        internal decimal OrgEnergyPrice
        {
            get { return BuildingCost.OrgEnergyPrice; }
        }

        internal decimal OrgLow { get; set; }

        internal decimal OrgNormal { get; set; }

        internal decimal OrgHigh { get; set; }

        public string Name { get; set; }

        public override decimal TotalCost
        {
            get 
            {
                // Any index other than 0 to 2 falls back to Normal; for example Normal 12 and Area
                // 100 give 1200.
                switch (SelectedIndex)
                {
                    case 0:
                        return Low * Convert.ToDecimal(BuildingCost.Area);
                    case 1:
                        return Normal * Convert.ToDecimal(BuildingCost.Area);
                    case 2:
                        return High * Convert.ToDecimal(BuildingCost.Area);
                }
                return Normal * Convert.ToDecimal(BuildingCost.Area);
            }
        }

        public override decimal Low
        {
            get
            {
                // The zero start value is discarded, because applyCorrections overwrites it with
                // the original rate.
                var low = new decimal(0);
                low = applyCorrections(low, this.OrgLow);
                return low;
            }
        }

        public override decimal Normal
        {
            get
            {
                var normal = new decimal(0);
                normal = applyCorrections(normal, this.OrgNormal);
                return normal;
            }
        }

        public override decimal High
        {
            get
            {
                var high = new decimal(0);
                high = applyCorrections(high, this.OrgHigh);
                return high;
            }
        }

        public decimal EnergyPrice
        {
            get { return _energyPrice; }
            set
            {
                _energyPrice = value;
                SendPropertyChanged("EnergyPrice");
            }
        }

        public IEnumerable<Correction> Corrections
        {
            get
            {
                foreach (var cc in _costCorrections)
                    yield return cc;
            }
        }

        public void AddCostCorrection(Correction corr, bool isSelected)
        {
            // Walking backwards keeps RemoveAt from skipping items. Every correction in the same
            // group is dropped, including the same instance if it was already added.
            for (int i = _costCorrections.Count - 1; i >= 0; i--)
            {
                var c = _costCorrections[i];
                if (c.Group == corr.Group)
                    _costCorrections.RemoveAt(i);
            }
            
            _costCorrections.Add(corr);

            corr.IsSelected = isSelected;

            // The rates are computed rather than stored, so listeners must be told they changed.
            this.SendPropertyChanged("Low");
            this.SendPropertyChanged("Normal");
            this.SendPropertyChanged("High");
        }

        #endregion

        #region Methods

        private decimal applyCorrections(decimal number, decimal orgNumber)
        {
            if (this.Number == Cost.EnergyCostsAccountNumber)
            {
                // Converts a rate priced at the original energy price to the current one, for
                // example OrgLow 10, OrgEnergyPrice 2 and EnergyPrice 3 give 15. A zero
                // OrgEnergyPrice throws DivideByZeroException.
                number = orgNumber / OrgEnergyPrice * this.EnergyPrice;
            }
            else
            {
                number = orgNumber;
            }
   
            foreach (var corr in this.Corrections)
            {
                // special on correction
                var specCorr = this.BuildingCost.CostCorrections.SingleOrDefault(c => c.Group == corr.Group && c.IsDefault); 
                if (specCorr != null)
                    number = (decimal)((double)number / specCorr.Factor * corr.Factor).Value;
                else
                    number = (decimal)((double)number * corr.Factor).Value;
            }
            return number;
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            var c = obj as Cost;
            if (c == null)
                return false;

            // Two costs left at the default ID of 0 compare equal.
            return c.ID == this.ID;
        }

        public override int GetHashCode()
        {
            return ID.GetHashCode();
        }

        void Cost_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "EnergyPrice")
            {
                SendPropertyChanged("Low");
                SendPropertyChanged("Normal");
                SendPropertyChanged("High");
                SendPropertyChanged("DisplayText");
            }
        }

        public void ApplyCorrectionSelection(Correction correction)
        {
            foreach (var corr in Corrections)
            {
                // Only other corrections of the same group are deselected, and the passed
                // correction itself is left as it is.
                if (!ReferenceEquals(corr, correction) && corr.Group == correction.Group)
                    corr.SetSelection(false);
            }
        }

        #endregion
    }
}
