/*
 * Code-behind for the WPF tree that shows a cost breakdown structure. It turns the tree's
 * selection changes into CostCategorySelected events carrying the underlying CostCategory. It also
 * lets a presenter select or expand a node by finding, in the bound view model's flat list, the
 * CostCategoryViewModel that wraps a given category.
 */
namespace Versus.Modules.CbsTreeModule.Tree
{
    using System;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using Microsoft.Practices.Composite.Events;
    using Versus.Infrastructure.Models;

    /// <summary>
    /// Interaction logic for TreeView.xaml
    /// </summary>
    public partial class CbsTreeView : UserControl, ITreeView
    {
        public CbsTreeView()
        {
            InitializeComponent();
            _treeView.SelectedItemChanged += new RoutedPropertyChangedEventHandler<object>(TreeView_SelectedItemChanged);
        }

        public event EventHandler<DataEventArgs<CostCategory>> CostCategorySelected = delegate { };

        public CostCategoryHierarchyViewModel ViewModel
        {
            get
            {
                // Null when the DataContext is unset or holds another type.
                return DataContext as CostCategoryHierarchyViewModel;
            }
            set
            {
                DataContext = value;
            }
        }

        TreeView ITreeView.TreeView
        {
            get
            {
                return _treeView;
            }
        }

        private void TreeView_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // NewValue is null when nothing is selected any more, and no event is raised for that.
            if (e.NewValue != null)
            {
                CostCategorySelected(sender, new DataEventArgs<CostCategory>((e.NewValue as CostCategoryViewModel).CostCategory));
            }
        }

        public void OnCostCategorySelected(CostCategory costCategory)
        {
            // Searches the flattened list, so nodes at any depth can match; no match is ignored,
            // and more than one match makes SingleOrDefault throw.
            var toSelect = ViewModel.CostCategoryViewModels.Where(ccvm => ccvm.CostCategory == costCategory).SingleOrDefault();

            if (toSelect != null)
            {
                toSelect.IsSelected = true;
            }
        }

        public void OnCostCategoryToggleExpandCollapse(CostCategory costCategory)
        {
            var toExpand = ViewModel.CostCategoryViewModels.Where(vm => vm.CostCategory == costCategory).SingleOrDefault();
            if (toExpand != null)
            {
                // Flips the current state, so two calls for the same category restore it.
                toExpand.IsExpanded = !toExpand.IsExpanded;
            }
        }
    }
}
