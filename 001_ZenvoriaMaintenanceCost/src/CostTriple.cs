using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Zenvoria.MaintenanceCost
{
    /// <summary>
    /// A node of the building-cost tree with low, normal and high values. A node's values are
    /// the sums of its checked children; Cost overrides them with its own rates.
    /// </summary>
    public abstract class CostTriple : INotifyPropertyChanged
    {
        private bool _isChecked;
        private int _selectedIndex;

        protected CostTriple()
        {
            Children = new List<CostTriple>();
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public BuildingCost BuildingCost { get; set; }
        public int Number { get; set; }
        public int BaseNumber { get; set; }
        public string DisplayName { get; set; }
        public bool IsExpanded { get; set; }
        public List<CostTriple> Children { get; protected set; }
        public CostTriple Parent { get; private set; }

        /// <summary>
        /// 0 low, 1 normal, 2 high standard.
        /// </summary>
        public int SelectedIndex
        {
            get { return _selectedIndex; }
            set
            {
                _selectedIndex = value;
                SendPropertyChanged("SelectedIndex");
            }
        }

        /// <summary>
        /// Checking a node checks or clears its whole subtree, and checks its parents.
        /// </summary>
        public bool IsChecked
        {
            get { return _isChecked; }
            set
            {
                foreach (var child in Children)
                    child.IsChecked = value;
                SetChecked(value);
            }
        }

        public IEnumerable<CostTriple> CheckedChildren
        {
            get { return Children.Where(c => c.IsChecked); }
        }

        public virtual decimal TotalCost
        {
            get { return CheckedChildren.Sum(c => c.TotalCost); }
        }

        public virtual decimal Low
        {
            get { return CheckedChildren.Sum(c => c.Low); }
        }

        public virtual decimal Normal
        {
            get { return CheckedChildren.Sum(c => c.Normal); }
        }

        public virtual decimal High
        {
            get { return CheckedChildren.Sum(c => c.High); }
        }

        /// <summary>
        /// Sets this node's own mark without touching its children; a checked node also checks
        /// its parents.
        /// </summary>
        public void SetChecked(bool isChecked)
        {
            _isChecked = isChecked;
            if (isChecked && Parent != null && !Parent.IsChecked)
                Parent.SetChecked(true);
            SendPropertyChanged("IsChecked");
        }

        public void AddChild(CostTriple child)
        {
            child.Parent = this;
            Children.Add(child);
        }

        /// <summary>
        /// A change of a value, standard or check mark changes TotalCost, which is passed up to
        /// the parents and the building cost.
        /// </summary>
        protected void SendPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));

            switch (propertyName)
            {
                case "TotalCost":
                    if (Parent != null)
                        Parent.SendPropertyChanged("TotalCost");
                    else if (BuildingCost != null)
                        BuildingCost.SendPropertyChanged("TotalCost");
                    break;
                case "Low":
                case "Normal":
                case "High":
                case "SelectedIndex":
                case "IsChecked":
                    SendPropertyChanged("TotalCost");
                    break;
            }
        }

        internal void SendTotalCostChanged()
        {
            SendPropertyChanged("TotalCost");
        }
    }

    /// <summary>
    /// A main account (BaseNumber only) or an account number under it.
    /// </summary>
    public class Account : CostTriple
    {
        public Account(int baseNumber) : this(baseNumber, baseNumber)
        {
        }

        public Account(int baseNumber, int number)
        {
            BaseNumber = baseNumber;
            Number = number;
        }
    }
}
