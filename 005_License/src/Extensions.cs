/*
 * Adds a ForEach extension that runs an action on every element of any sequence, in enumeration
 * order.
 */
using System;
using System.Collections.Generic;
namespace License
{
    public static class Extensions
    {
        public static void ForEach<T>(this IEnumerable<T> collection, Action<T> action)
        {
            foreach (var t in collection)
            {
                action(t);
            }
        }
    }
}
