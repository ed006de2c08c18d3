/*
 * Event type carrying a SparklineType value as its payload.
 */
using Microsoft.Practices.Composite.Wpf.Events;

namespace Versus.Infrastructure.Events
{
  public class SparklineChangedEvent : CompositeWpfEvent<SparklineType>
  {
  }
}
