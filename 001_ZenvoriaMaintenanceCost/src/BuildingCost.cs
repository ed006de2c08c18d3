using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Zenvoria.MaintenanceCost
{
    /// <summary>
    /// The FDV cost key of one building type: its accounts as a tree over its costs, the area and
    /// energy price they are computed for, and the corrections they can take.
    /// </summary>
    public class BuildingCost : INotifyPropertyChanged
    {
        private readonly List<Account> _accounts = new List<Account>();
        private int _area;
        private decimal _energyPrice;

        public BuildingCost()
        {
            Costs = new List<Cost>();
            CostCorrectionsStore = new List<Correction>();
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public string DisplayName { get; set; }
        public int BuildingType { get; set; }
        public int OrgArea { get; set; }
        public decimal OrgEnergyPrice { get; set; }
        public List<Cost> Costs { get; private set; }
        public List<Correction> CostCorrectionsStore { get; private set; }

        public IEnumerable<Correction> CostCorrections
        {
            get { return CostCorrectionsStore; }
        }

        public IEnumerable<Account> Accounts
        {
            get { return _accounts; }
        }

        public int Area
        {
            get { return _area; }
            set
            {
                _area = value;
                SendPropertyChanged("Area");
                foreach (var cost in Costs)
                    cost.SendTotalCostChanged();
            }
        }

        /// <summary>
        /// Each cost scales its energy rates by its own copy of the price, so it is handed on.
        /// </summary>
        public decimal EnergyPrice
        {
            get { return _energyPrice; }
            set
            {
                _energyPrice = value;
                foreach (var cost in Costs)
                    cost.EnergyPrice = value;
                SendPropertyChanged("EnergyPrice");
            }
        }

        public decimal TotalCost
        {
            get { return _accounts.Where(a => a.IsChecked).Sum(a => a.TotalCost); }
        }

        /// <summary>
        /// Every checked node of the tree, accounts and costs alike.
        /// </summary>
        public IEnumerable<CostTriple> CheckedCosts
        {
            get { return Flatten(_accounts).Where(c => c.IsChecked); }
        }

        public void AddAccount(Account account)
        {
            _accounts.Add(account);
        }

        internal void SendPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            if (propertyName == "Area" || propertyName == "EnergyPrice")
                SendPropertyChanged("TotalCost");
        }

        private static IEnumerable<CostTriple> Flatten(IEnumerable<CostTriple> nodes)
        {
            return nodes.SelectMany(n => new[] { n }.Concat(Flatten(n.Children)));
        }
    }
}
