using Microsoft.Practices.Composite.Wpf.Events;
using Versus.Infrastructure.Models;

namespace Versus.Infrastructure.Events
{
    /// <summary>
    /// Published before a cost category is selected. The data of this event
    /// is the cost category that is about to be selected.
    /// </summary>
    /// <remarks>The event gets published on the UI thread. No subscription thread option is provided</remarks>
    public class PreCostCategorySelectedEvent : CompositeWpfEvent<CostCategory> { }
}
