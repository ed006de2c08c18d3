using Microsoft.Practices.Composite.Wpf.Events;
using Versus.Infrastructure.Models;

namespace Versus.Infrastructure.Events
{
    /// <summary>
    /// Published before a cost category gets added to the project. The data of this event
    /// is the cost category that gets added.
    /// </summary>
    /// <remarks>The event gets published on the UI thread. No subscription thread option is provided</remarks>
    public class PreCostCategoryAddedEvent : CompositeWpfEvent<CostCategory> { }
}
