using Microsoft.Practices.Composite.Wpf.Events;
using Versus.Infrastructure.Models;

namespace Versus.Infrastructure.Events
{
    /// <summary>
    /// The fields are readonly, so a subscriber cannot swap which alternative or category a
    /// notification refers to. The Pre and Post events both carry this type.
    /// </summary>
    public class CostCategoryNetPresentValueChangedEventArgs
    {
        public readonly Alternative Alternative;

        public readonly CostCategory CostCategory;

        public CostCategoryNetPresentValueChangedEventArgs(Alternative alternative, CostCategory costCategory)
        {
            this.Alternative = alternative;
            this.CostCategory = costCategory;
        }
    }

    /// <summary>
    /// Published before the net present value of a cost category changes. The data of this event
    /// is the alternative and the cost category whose net present value changes.
    /// </summary>
    /// <remarks>The event gets published on the UI thread. No subscription thread option is provided</remarks>
    public class PreCostCategoryNetPresentValueChangedEvent : CompositeWpfEvent<CostCategoryNetPresentValueChangedEventArgs> { }
}
