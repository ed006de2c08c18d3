using Microsoft.Practices.Composite.Wpf.Events;
using Versus.Infrastructure.Models;

namespace Versus.Infrastructure.Events.Project
{
    /// <summary>
    /// Published after the discount rate of the project changes.
    /// </summary>
    /// <remarks>The event gets published on the UI thread. No subscription thread option is provided</remarks>
    public class PostProjectDiscountRateChangedEvent : CompositeWpfEvent<DiscountRate> { }
}
