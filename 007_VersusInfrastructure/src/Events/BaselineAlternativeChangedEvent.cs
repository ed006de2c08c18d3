/*
 * Composite WPF event type whose payload is an Alternative, published through the event
 * aggregator.
 */
using Microsoft.Practices.Composite.Wpf.Events;
using Versus.Infrastructure.Models;

namespace Versus.Infrastructure.Events
{
  public class BaselineAlternativeChangedEvent : CompositeWpfEvent<Alternative>
  {
  }
}
