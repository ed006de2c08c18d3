/*
 * Reports a change in a multi-selection of alternatives as two sequences, added and removed. The
 * args store both in readonly fields once, and an empty or null sequence is kept exactly as
 * passed.
 */
using System.Collections.Generic;
using Microsoft.Practices.Composite.Wpf.Events;
using Versus.Infrastructure.Models;

namespace Versus.Infrastructure.Events
{
  public class MultiSelectionChangedEventArgs<T>
  {
    public readonly IEnumerable<T> ItemsAdded;
    public readonly IEnumerable<T> ItemsRemoved;
    public MultiSelectionChangedEventArgs(IEnumerable<T> itemsAdded, IEnumerable<T> itemsRemoved)
    {
      ItemsAdded = itemsAdded;
      ItemsRemoved = itemsRemoved;
    }
  }

  public class PostAlternativesSelectionChangedEvent : CompositeWpfEvent<MultiSelectionChangedEventArgs<Alternative>>
  {
  }
}
