/*
 * Wraps a new cost being built from a chosen cost type for one alternative and cost category,
 * giving it an editable EditCostViewModel with no original alongside.
 */
namespace Versus.Infrastructure
{
    using Infrastructure.Models;
    using Microsoft.Practices.Composite.Wpf.Events;
    using Unity;

    public class CostTypeEditCostViewModel : IEditCostViewModel
    {
        public Alternative Alternative { get; private set; }
        public CostCategory CostCategory { get; private set; }
        public EditCostViewModelDual EditCostViewModelDual { get; private set; }

        public CostTypeEditCostViewModel(StudyPeriod studyPeriod, DiscountRate discountRate, Alternative alternative, CostCategory costCategory, CostType costType)
        {
            this.Alternative = alternative;
            this.CostCategory = costCategory;
            var current = new EditCostViewModel(costType, studyPeriod, discountRate);
            // The second slot is null because no earlier cost exists to compare against.
            EditCostViewModelDual = new EditCostViewModelDual(current, null);
        }
    }
}
