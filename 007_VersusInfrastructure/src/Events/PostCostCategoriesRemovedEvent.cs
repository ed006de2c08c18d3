using System.Collections.Generic;
using System.Linq;
using Microsoft.Practices.Composite.Wpf.Events;
using Versus.Infrastructure.Models;

namespace Versus.Infrastructure.Events
{
    /// <summary>
    /// Published after cost categories get removed from the project. The data of this event
    /// is the cost categories that were removed.
    /// </summary>
    /// <remarks>The event gets published on the UI thread. No subscription thread option is provided</remarks>
    public class PostCostCategoriesRemovedEvent : CompositeWpfEvent<IEnumerable<CostCategory>> { }
}
