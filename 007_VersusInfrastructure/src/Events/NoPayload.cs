using Microsoft.Practices.Composite.Wpf.Events;

namespace Versus.Infrastructure.Events
{
    /// <summary>
    /// Payload of events that carry no data.
    /// </summary>
    public struct NoPayload
    {
    }

    /// <summary>
    /// Asks for the start page to be shown. The payload is not used.
    /// </summary>
    public class ActivateStartupPage : CompositeWpfEvent<object>
    {
    }
}
