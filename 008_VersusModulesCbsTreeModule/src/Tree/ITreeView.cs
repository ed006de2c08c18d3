/*
 * Contract between the tree presenter and its view: selection notifications go out, select and
 * expand-toggle requests come in, plus the bound hierarchy model and the underlying WPF TreeView.
 */
namespace Versus.Modules.CbsTreeModule.Tree
{
    using Microsoft.Practices.Composite.Events;
    using Versus.Infrastructure.Models;
    using System.Windows.Controls;
    using System;

    public interface ITreeView
    {
        event EventHandler<DataEventArgs<CostCategory>> CostCategorySelected;
        
        CostCategoryHierarchyViewModel ViewModel { get; set; }
        
        void OnCostCategorySelected(CostCategory selectedCostCategory);

        void OnCostCategoryToggleExpandCollapse(CostCategory costCategory);

        TreeView TreeView { get; }
    }
}
