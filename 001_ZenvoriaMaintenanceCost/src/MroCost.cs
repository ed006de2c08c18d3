using System.Collections.Generic;
using System.ComponentModel;

namespace Zenvoria.MaintenanceCost
{
    /// <summary>
    /// A maintenance or running-cost item as the user picks it, with its correction factors.
    /// Low, Normal and High are the intervals as text.
    /// </summary>
    public class MroCost : ICorrectionOwner, INotifyPropertyChanged
    {
        private readonly List<Correction> _corrections = new List<Correction>();

        public MroCost()
        {
        }

        /// <summary>
        /// Copies the row; under NS 3454:2013 the cost type is the row's 2013 account.
        /// </summary>
        public MroCost(BuildingPart5 buildingPart5, Unit unit, ICost cost, bool useNewNS3454)
        {
            BuildingPart5 = buildingPart5;
            Unit = unit;
            ID = cost.ID;
            Text = cost.Name;
            CostType = useNewNS3454 ? cost.NS3454_No ?? 0 : cost.Number;
            BuildingPart2Number = cost.BuildingPart2Number;
            BuildingPart5Number = cost.BuildingPart5Number;
            Dimension = cost.Dimension;
            UnitID = cost.UnitID;
            Fg_id = cost.Fg_id;
            Hours = cost.Hours;
            WorkCost = cost.WorkCost;
            MaterialCost = cost.MaterialCost;
            SubcontractorCost = cost.SubcontractorCost;
            FullCost = cost.FullCost;
            TotalCost = cost.TotalCost;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public int ID { get; set; }
        public string Text { get; set; }
        public int CostType { get; set; }
        public int BuildingPart2Number { get; set; }
        public int BuildingPart5Number { get; set; }
        public BuildingPart5 BuildingPart5 { get; set; }
        public string Dimension { get; set; }
        public int? UnitID { get; set; }
        public Unit Unit { get; set; }
        public int? Fg_id { get; set; }
        public string Low { get; set; }
        public string Normal { get; set; }
        public string High { get; set; }
        public double? Hours { get; set; }
        public decimal? WorkCost { get; set; }
        public decimal? MaterialCost { get; set; }
        public decimal? SubcontractorCost { get; set; }
        public decimal? FullCost { get; set; }
        public decimal? TotalCost { get; set; }

        public int Number
        {
            get { return CostType; }
        }

        /// <summary>
        /// The first four digits of the building part, e.g. 23145 gives 2314.
        /// </summary>
        public int BuildingPart4Number
        {
            get { return int.Parse(BuildingPart5Number.ToString().Substring(0, 4)); }
        }

        /// <summary>
        /// The total with every correction factor applied.
        /// </summary>
        public decimal CorrectedCost
        {
            get
            {
                var total = TotalCost ?? 0;
                foreach (var corr in _corrections)
                    total *= (decimal)(corr.Factor ?? 1);
                return total;
            }
        }

        public IEnumerable<Correction> Corrections
        {
            get { return _corrections; }
        }

        /// <summary>
        /// Replaces the correction of the same group.
        /// </summary>
        public void AddCostCorrection(Correction correction, bool isSelected)
        {
            _corrections.RemoveAll(c => c.Group == correction.Group);
            _corrections.Add(correction);
            correction.IsSelected = isSelected;
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs("CorrectedCost"));
        }
    }
}
