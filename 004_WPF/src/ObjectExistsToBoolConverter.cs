/*
 * Multi-binding converter that yields true when values[0] is found in the collection bound as
 * values[1], and false when fewer than two values arrive, either is null, or values[1] is not one
 * of the handled collection types.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace WPF
{
    public class ObjectExistsToBoolConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (values != null)
            {
                if (values.Length >= 2 && values[0] != null && values[1] != null)
                {
                    if (values[1] is HashSet<object>)
                    {
                        var hashSet = values[1] as HashSet<object>;
                        // An optional third value supplies the comparer, and only a
                        // HashSet<object> uses it; for example, a case-insensitive string comparer
                        // would let "A" match a set holding "a".
                        var comparer = (values.Length > 2) ? values[2] as IEqualityComparer<object> : null;
                        if (comparer == null)
                        {
                            return hashSet.Contains(values[0]);
                        }
                        else
                        {
                            // With a comparer, LINQ's Enumerable.Contains scans the set item by
                            // item instead of using the set's own hashing.
                            return hashSet.Contains(values[0], comparer);
                        }
                    }
                    else if (values[1] is List<object>)
                    {
                        return (values[1] as List<object>).Contains(values[0]);
                    }
                    else if (values[1] is IList<object>)
                    {
                        return (values[1] as IList<object>).Contains(values[0]);
                    }
                    else if (values[1] is IList)
                    {
                        return (values[1] as IList).Contains(values[0]);
                    }
                }

            }

            return false;
        }

        /// <summary>
        /// Backward conversion is not supported and returns null.
        /// </summary>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
