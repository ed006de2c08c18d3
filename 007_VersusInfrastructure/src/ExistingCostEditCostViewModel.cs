/*
 * Holds the editing state for a cost that already exists, keeping a reference to that Cost so an
 * update can either overwrite it in place or find its caboodle entry.
 */
namespace Versus.Infrastructure
{
    using Infrastructure.Models;
    using Infrastructure.Services;
    using Microsoft.Practices.Composite.Wpf.Events;
    using Unity;

    public class ExistingCostEditCostViewModel : IEditCostViewModel
    {
        public Alternative Alternative { get; private set; }
        public CostCategory CostCategory { get; private set; }
        public EditCostViewModelDual EditCostViewModelDual { get; private set; } 

        //the existing cost being edited.
        public Cost OriginalCost { get; private set; }

        public ExistingCostEditCostViewModel(StudyPeriod studyPeriod, DiscountRate discountRate, Alternative alternative, CostCategory costCategory, Cost originalCost)
        {
            this.Alternative = alternative;
            this.CostCategory = costCategory;
            this.OriginalCost = originalCost;
            var current = new EditCostViewModel(originalCost, studyPeriod, discountRate);
            // No original is supplied to the dual because the current view model is itself seeded
            // from the existing cost.
            EditCostViewModelDual = new EditCostViewModelDual(current, null);
        }
    }
}
