/*
 * Yields the Binding behind each data-bound property set locally on an element, walking the
 * element's local values lazily as the caller iterates. A property bound from a style or template
 * is not a local value, so it is not reported.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Data;

namespace Versus.Infrastructure
{
    public static class DependencyPropertyHelper
    {
        public static IEnumerable<Binding> EnumerateBindings(DependencyObject element)
        {
            if (element == null)
                throw new ArgumentNullException("element");

            LocalValueEnumerator lve = element.GetLocalValueEnumerator();

            while (lve.MoveNext())
            {
                LocalValueEntry entry = lve.Current;
                // IsDataBound filters out plain local values. Only entries whose property
                // currently holds a binding reach the cast below.
                if (BindingOperations.IsDataBound(element, entry.Property))
                {
                    // A multi-binding or priority binding is not a BindingExpression, so this cast
                    // yields null and the entry is skipped.
                    BindingExpression expression = entry.Value as BindingExpression;
                    if (expression != null)
                    {
                        Binding binding = expression.ParentBinding;
                        yield return binding;
                    }
                }
            }
        }
    }
}
