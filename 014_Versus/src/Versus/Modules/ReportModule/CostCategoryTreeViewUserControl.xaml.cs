/*
 * Code-behind for a cost category tree whose data context is a CostCategoryTreeViewModel.
 * Selection state, the selected-items query and the select-all and select-none actions all live in
 * that view model, and this control forwards to it.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Versus.Infrastructure.Models;

namespace Versus.Modules.ReportModule
{
    public partial class CostCategoryTreeViewUserControl : UserControl
    {
        public CostCategoryTreeViewUserControl()
        {
            InitializeComponent();
        }

        public CostCategoryTreeViewModel ViewModel
        {
            get { return this.DataContext as CostCategoryTreeViewModel; }
            set { this.DataContext = value; }
        }

        public IEnumerable<CostCategory> SelectedItems
        {
            get
            {
                // ViewModel must be set before this is read, because it is dereferenced without a
                // check.
                return ViewModel.SelectedItems;
            }
        }

        private void SelectAllHyperlink_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.SelectAll();
        }

        private void SelectNoneHyperlink_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.SelectNone();
        }
    }
}
