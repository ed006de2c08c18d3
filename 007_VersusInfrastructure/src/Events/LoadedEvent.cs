/*
 * Event type with a string payload, whose meaning is set by publishers.
 */
using Microsoft.Practices.Composite.Wpf.Events;

namespace Versus.Infrastructure.Events
{
  public class LoadedEvent : CompositeWpfEvent<string>
  {
  }
}
