namespace Versus.Modules.CbsTreeModule.Tree
{
    using System.Collections.Generic;
    using System.ComponentModel;
    using Versus.Infrastructure.Models;

    /// <summary>
    /// A node of the cost breakdown tree: its category, its parent and its subcategories in the
    /// order they were added. Selection and expansion are bound both ways to the tree's row.
    /// </summary>
    public class CostCategoryViewModel : INotifyPropertyChanged
    {
        private readonly List<CostCategoryViewModel> _successors = new List<CostCategoryViewModel>();
        private bool _isSelected;
        private bool _isExpanded;

        public CostCategoryViewModel(CostCategory costCategory, CostCategoryViewModel parent)
        {
            CostCategory = costCategory;
            Parent = parent;
        }

        public event PropertyChangedEventHandler PropertyChanged = delegate { };

        public CostCategory CostCategory { get; private set; }

        /// <summary>
        /// Null for a main category.
        /// </summary>
        public CostCategoryViewModel Parent { get; private set; }

        public bool IsMainCostCategory { get; set; }

        public bool IsLeaf { get; set; }

        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                _isSelected = value;
                PropertyChanged(this, new PropertyChangedEventArgs("IsSelected"));
            }
        }

        public bool IsExpanded
        {
            get { return _isExpanded; }
            set
            {
                _isExpanded = value;
                PropertyChanged(this, new PropertyChangedEventArgs("IsExpanded"));
            }
        }

        public IEnumerable<CostCategoryViewModel> SuccessorCostCategories
        {
            get { return _successors; }
        }

        public void AddSuccessor(CostCategoryViewModel successor)
        {
            _successors.Add(successor);
        }
    }
}
