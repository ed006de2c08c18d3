using Microsoft.Practices.Composite.Wpf.Events;
using Versus.Infrastructure.Models;

namespace Versus.Infrastructure.Events
{
    /// <summary>
    /// Published after the cost budget tree expanded or collapsed. The data of this event
    /// is the cost category that is the root of the item with changed expanded.
    /// </summary>
    /// <remarks>The event gets published on the UI thread. No subscription thread option is provided</remarks>
    public class PostCostCategoryExpandedCollapsedEvent : CompositeWpfEvent<CostCategory> { }
}
