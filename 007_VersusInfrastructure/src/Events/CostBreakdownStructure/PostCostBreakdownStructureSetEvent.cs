using Microsoft.Practices.Composite.Wpf.Events;
using Versus.Infrastructure.Models;

namespace Versus.Infrastructure.Events.CostBreakdownStructure
{
    /// <summary>
    /// Published after the cost breakdown structure the view is displaying is updated. The data of this event
    /// is the new cost breakdown structure.
    /// </summary>
    /// <remarks>The event gets published on the UI thread. No subscription thread option is provided</remarks>
    public class PostCostBreakdownStructureSetEvent : CompositeWpfEvent<Versus.Infrastructure.Models.CostBreakdownStructure> { }
}
