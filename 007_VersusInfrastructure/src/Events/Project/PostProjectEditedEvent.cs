using Microsoft.Practices.Composite.Wpf.Events;
using Versus.Infrastructure.Models;

namespace Versus.Infrastructure.Events.Project
{
    /// <summary>
    /// Published after a project has been edited. The data of this event is the
    /// edited project.
    /// </summary>
    /// <remarks>The event gets published on the UI thread. No subscription thread option is provided</remarks>
    public class PostProjectEditedEvent : CompositeWpfEvent<Versus.Infrastructure.Models.Project> { }
}
