using Microsoft.Practices.Composite.Wpf.Events;
using Versus.Infrastructure.Models;

namespace Versus.Infrastructure.Events.Project
{
    /// <summary>
    /// Published before the project the view is displaying gets updated. The data of this event
    /// is the new project.
    /// </summary>
    /// <remarks>The event gets published on the UI thread. No subscription thread option is provided</remarks>
    public class PreProjectSetEvent : CompositeWpfEvent<Versus.Infrastructure.Models.Project> { }
}
