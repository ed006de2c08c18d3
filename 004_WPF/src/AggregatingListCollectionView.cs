using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Data;
using System.Collections.ObjectModel;

namespace WPF
{
    /// <summary>
    /// Wraps every group of the base view in an AggregationCollectionGroup, so group templates can
    /// bind to per-group totals.
    /// </summary>
    public class AggregatingListCollectionView : ListCollectionView
    {
        public AggregatingListCollectionView(IList list, IEnumerable<Func<object, decimal?>> aggregateFunctions)
            : base(list)
        {
            AggregateFunctions = aggregateFunctions;
        }

        /// <summary>
        /// Builds new wrapper groups on every read, so totals reflect the items at that moment and
        /// group instances are not kept between reads. With no grouping set, base Groups is null
        /// and the result is empty.
        /// </summary>
        public override ReadOnlyObservableCollection<object> Groups
        {
            get
            {
                var ba = new ObservableCollection<object>();
                var result = new ReadOnlyObservableCollection<object>(ba);

                if (base.Groups != null)
                    foreach (CollectionViewGroup cg in base.Groups)
                        ba.Add(new AggregationCollectionGroup(cg, AggregateFunctions));

                return result;
            }
        }

        public IEnumerable<Func<object, decimal?>> AggregateFunctions { get; private set; }
    }

    public class AggregationCollectionGroup : CollectionViewGroup
    {
        public AggregationCollectionGroup(CollectionViewGroup group, IEnumerable<Func<object, decimal?>> aggregateFunctions)
            : base(group.Name)
        {
            // The group keeps its own copy of the source group's items.
            ProtectedItems.Clear();

            //add all items from the source group.
            foreach (var cItem in group.Items)
                ProtectedItems.Add(cItem);

            //Very important line. Base class won't report this as we're adding to ProtectedItems, so we need to do sync
            //otherwise group.ItemCount (used by the view) will be 0.
            ProtectedItemCount = ProtectedItems.Count;

            //loop through the aggregate functions and execute them against each item and summarise them into collection (one for each function)
            AggregateResults = new List<decimal?>();
            var functions = aggregateFunctions as Func<object, decimal?>[] ?? (aggregateFunctions != null ? aggregateFunctions.ToArray() : null);
            if (aggregateFunctions != null && functions.Any())
            {
                foreach (var function in functions)
                    AggregateResults.Add(GetDecimalSum(function));
            }
        }

        public List<decimal?> AggregateResults { get; private set; }

        /// <summary>
        /// The items are data items, not subgroups.
        /// </summary>
        public override bool IsBottomLevel
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// A null function yields a null slot, so AggregateResults stays index-aligned with the
        /// functions. Sum over decimal? skips nulls and gives 0 for an empty group.
        /// </summary>
        private decimal? GetDecimalSum(Func<object, decimal?> function)
        {
            if (function == null)
                return null;
            
            return Items.Sum(s => function(s));
        }
    }
}
