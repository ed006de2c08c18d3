/*
 * Declares Composite WPF event types for the lifecycle of an alternative. Adding, removing and
 * editing each have a Pre and a Post type. Edits to the name, description and discount rate, and
 * net-present-value changes, have Post types only. All of these carry the Alternative itself.
 */
using Microsoft.Practices.Composite.Wpf.Events;
using Versus.Infrastructure.Models;

namespace Versus.Infrastructure.Events
{
  public class PreAlternativeAddedEvent : CompositeWpfEvent<Alternative>
  {
  }

  public class PostAlternativeAddedEvent : CompositeWpfEvent<Alternative>
  {
  }

  public class PreAlternativeRemovedEvent : CompositeWpfEvent<Alternative>
  {
  }

  public class PostAlternativeRemovedEvent : CompositeWpfEvent<Alternative>
  {
  }

  public class PreAlternativeEditedEvent : CompositeWpfEvent<Alternative>
  {
  }
  public class PostAlternativeEditedEvent : CompositeWpfEvent<Alternative>
  {
  }
  public class PostAlternativeNameEditedEvent : CompositeWpfEvent<Alternative>
  {
  }
  public class PostAlternativeDescriptionEditedEvent : CompositeWpfEvent<Alternative>
  {
  }
  public class PostAlternativeDiscountRateEditedEvent : CompositeWpfEvent<Alternative>
  {
  }


  public class PostAlternativeNetPresentValueChanged : CompositeWpfEvent<Alternative>
  {
  }

  /// <summary>
  /// Unlike the others in this file, this type's payload is an AlternativeColor rather than an
  /// Alternative.
  /// </summary>
  public class PostAlternativeColorChanged : CompositeWpfEvent<AlternativeColor>
  {
  }
}
