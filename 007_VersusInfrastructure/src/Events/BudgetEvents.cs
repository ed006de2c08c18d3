/*
 * Declares paired Pre and Post event types around budget changes. Single adds and removes carry
 * one BudgetItem, bulk removal carries a sequence of items, and replacing the whole budget carries
 * the Budget. Only the payload types are fixed here; which event a publisher raises, and in what
 * order, is up to the publisher.
 */
using System.Collections.Generic;
using Microsoft.Practices.Composite.Wpf.Events;
using Versus.Infrastructure.Models;

namespace Versus.Infrastructure.Events
{
  public class PreBudgetItemAddedEvent : CompositeWpfEvent<BudgetItem>
  {
  }
  public class PostBudgetItemAddedEvent : CompositeWpfEvent<BudgetItem>
  {
  }

  public class PreBudgetItemRemovedEvent : CompositeWpfEvent<BudgetItem>
  {
  }
  public class PostBudgetItemRemovedEvent : CompositeWpfEvent<BudgetItem>
  {
  }


  public class PreBudgetItemsRemovedEvent : CompositeWpfEvent<IEnumerable<BudgetItem>> { }
  public class PostBudgetItemsRemovedEvent : CompositeWpfEvent<IEnumerable<BudgetItem>> { }

  public class PreBudgetSetEvent : CompositeWpfEvent<Budget> { }
  public class PostBudgetSetEvent : CompositeWpfEvent<Budget> { }
}
