using Microsoft.Practices.Composite.Wpf.Events;
using Versus.Infrastructure.Models;

namespace Versus.Infrastructure.Events
{
    /// <summary>
    /// Published when rank has been changed
    /// </summary>
    /// <remarks>The event gets published on the UI thread. No subscription thread option is provided</remarks>
    public class AlternativeRankChanged : CompositeWpfEvent<NoPayload> { }
}
