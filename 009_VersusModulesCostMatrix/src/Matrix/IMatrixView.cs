using System.Collections.Generic;
using Microsoft.Practices.Composite;
using Versus.Infrastructure;
using Versus.Infrastructure.Events.CostBreakdownStructure;
using Versus.Infrastructure.Models;

namespace Versus.Modules.CostMatrix.Matrix
{
    /// <summary>
    /// Raised with the alternatives whose columns were selected and deselected.
    /// </summary>
    public delegate void AlternativesSelectionChangedEventHandler(IEnumerable<Alternative> alternativesAdded, IEnumerable<Alternative> alternativesRemoved);

    /// <summary>
    /// The cost matrix: one column of cells per alternative, lined up with the rows of the cost
    /// breakdown tree.
    /// </summary>
    public interface IMatrixView : IActiveAware
    {
        CostMatrixModel ViewModel { get; set; }

        ViewMode ViewMode { get; set; }

        CostCategory SelectedCostCategory { get; set; }

        event AlternativesSelectionChangedEventHandler AlternativesSelectionChanged;

        void AddBudgetItem(BudgetItem budgetItem);

        void OnCostCategoryNetPresentValueChanged(Alternative alternative, CostCategory costCategory);

        void OnBaselineAlternativeChanged(Alternative newBaselineAlternative);

        void UpdateCostLayout(CbsTreeViewVisualSyncInfo syncInfo);
    }

    public interface IMatrixPresenter
    {
        IMatrixView View { get; set; }
    }
}
