using Microsoft.Practices.Composite.Wpf.Events;

namespace Versus.Infrastructure.Events
{
    /// <summary>
    /// This event is published before the view mode of an alternative changes between the CBS view and the detail view. The data of this
    /// event is the new view mode.
    /// </summary>
    public class PreViewModeChangedEvent : CompositeWpfEvent<ViewMode> { }
}
