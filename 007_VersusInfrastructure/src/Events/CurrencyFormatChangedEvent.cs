/*
 * Event type carrying a CurrencyFormatInfo as its payload.
 */
using Microsoft.Practices.Composite.Wpf.Events;

namespace Versus.Infrastructure.Events
{
  public class CurrencyFormatChangedEvent : CompositeWpfEvent<CurrencyFormatInfo>
  {
  }
}
