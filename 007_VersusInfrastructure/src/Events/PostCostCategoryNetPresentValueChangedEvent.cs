using Microsoft.Practices.Composite.Wpf.Events;
using Versus.Infrastructure.Models;

namespace Versus.Infrastructure.Events
{
    /// <summary>
    /// Published after the net present value changed for a cost category. The data of this event
    /// is the alternative and the cost category whose net present value changed.
    /// </summary>
    /// <remarks>The event gets published on the UI thread. No subscription thread option is provided</remarks>
    public class PostCostCategoryNetPresentValueChangedEvent : CompositeWpfEvent<CostCategoryNetPresentValueChangedEventArgs> { }
}
