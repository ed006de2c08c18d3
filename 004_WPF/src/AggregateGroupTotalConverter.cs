/*
 * Converts an AggregationCollectionGroup into one of its aggregate totals. The binding parameter
 * holds the index into AggregateResults, and a missing parameter picks the first total.
 * ConvertBack is not supported.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace WPF
{
    public class AggregateGroupTotalConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var group = value as AggregationCollectionGroup;
            if (group != null && group.AggregateResults != null && group.AggregateResults.Count > 0)
            {
                if (parameter == null)
                    return group.AggregateResults[0];

                int index;
                var paramStr = parameter.ToString();
                // With parameter "1" and three results, this returns AggregateResults[1]. A
                // non-numeric parameter, or an index at or beyond Count, falls through to null.
                if (int.TryParse(paramStr, out index) && index < group.AggregateResults.Count)
                    return group.AggregateResults[index];
            }

            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
