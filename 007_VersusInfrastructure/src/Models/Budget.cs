/*
 * Keeps a list of BudgetItems and raises events as items are added or removed. Each item links one
 * cost to an alternative and a cost category. Changes go through internal methods, so only this
 * assembly can edit a budget; the public queries filter the list by alternative, category or cost.
 * Single removals raise ItemRemoved, while bulk removals and ClearBudget raise ItemsRemoved once
 * with all removed items.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Versus.Infrastructure.Models
{
    #region BudgetEventArgs

    /// <summary>
    /// Event data carrying the affected item, or the collection of items for bulk removals.
    /// </summary>
    public class BudgetEventArgs<T> : EventArgs
    {
        public BudgetEventArgs(T item)
        {
            this.Item = item;
        }

        public T Item { get; private set; }
    }

    #endregion

    public class Budget : IGuidIdentifiable
    {

        /// <summary>
        /// Starting each event with an empty delegate lets the methods raise it without a null
        /// check.
        /// </summary>
        public event EventHandler<BudgetEventArgs<BudgetItem>> ItemAdded = delegate { };
        public event EventHandler<BudgetEventArgs<BudgetItem>> ItemRemoved = delegate { };
        public event EventHandler<BudgetEventArgs<IEnumerable<BudgetItem>>> ItemsRemoved = delegate { };

        private List<BudgetItem> _items;

        public IEnumerable<BudgetItem> BudgetItems
        {
            // Returns the list itself, so adding or removing items while a caller enumerates it
            // throws.
            get { return _items; }
        }

        public Budget()
            : this(Guid.NewGuid())
        {
        }

        public Budget(Guid guidID)
        {
            this.GuidID = guidID;
            this._items = new List<BudgetItem>();
        }

        internal bool AddBudgetItem(BudgetItem item)
        {
            // BudgetItem does not override Equals, so Contains compares references; adding the
            // same instance twice returns false and raises no event.
            if (!this._items.Contains(item))
            {
                _items.Add(item);
                this.ItemAdded(this, new BudgetEventArgs<BudgetItem>(item));
                return true;
            }
            return false;
        }

        internal bool RemoveBudgetItem(BudgetItem item)
        {
            var result = _items.Remove(item);
            if (result)
            {
                this.ItemRemoved(this, new BudgetEventArgs<BudgetItem>(item));
            }
            return result;
        }

        internal BudgetItem RemoveBudgetItem(Cost cost)
        {
            // Only the first item whose Cost matches by == is removed, and returning right after
            // Remove stops the foreach before it can advance over the changed list.
            foreach (var item in _items)
            {
                if (item.Cost == cost)
                {
                    var result = _items.Remove(item);
                    if (result)
                    {
                        this.ItemRemoved(this, new BudgetEventArgs<BudgetItem>(item));
                        return item;
                    }
                }
            }
            return null;
        }

        internal IEnumerable<BudgetItem> RemoveBudgetItems(CostCategory costCategory, Alternative alternative)
        {
            var result = new List<BudgetItem>();
            // Walking backwards keeps the indices still to visit valid after a removal. With items
            // [A, B, C] where A and C match, i=2 removes C and i=0 removes A, so the result is [C,
            // A], in reverse list order.
            for (int i = _items.Count - 1; i >= 0; i--)
            {
                var item = _items[i];
                // Equals is called on the item's Alternative, so an item with a null Alternative
                // throws here.
                if (item.Alternative.Equals(alternative) && item.CostCategory.Equals(costCategory) && _items.Remove(item))
                {
                    result.Add(item);
                }
            }
            // Raised even when nothing matched, with an empty collection.
            this.ItemsRemoved(this, new BudgetEventArgs<IEnumerable<BudgetItem>>(result));
            return result;
        }

        internal IEnumerable<BudgetItem> ClearBudget()
        {
            // The copy is taken before Clear, so the event and the caller still get the removed
            // items.
            var clone = new List<BudgetItem>(this._items);
            this._items.Clear();
            this.ItemsRemoved(this, new BudgetEventArgs<IEnumerable<BudgetItem>>(clone));
            return clone;
        }

        internal IEnumerable<BudgetItem> RemoveBudgetItems(Alternative alternative)
        {
            var result = new List<BudgetItem>();
            for (int i = _items.Count - 1; i >= 0; i--)
            {
                var item = _items[i];
                if (item.Alternative.Equals(alternative) && _items.Remove(item))
                {
                    result.Add(item);
                }
            }
            this.ItemsRemoved(this, new BudgetEventArgs<IEnumerable<BudgetItem>>(result));
            return result;
        }

        internal IEnumerable<BudgetItem> RemoveBudgetItems(CostCategory costCategory)
        {
            var result = new List<BudgetItem>();
            for (int i = _items.Count - 1; i >= 0; i--)
            {
                var item = _items[i];
                if (item.CostCategory.Equals(costCategory) && _items.Remove(item))
                {
                    result.Add(item);
                }
            }
            this.ItemsRemoved(this, new BudgetEventArgs<IEnumerable<BudgetItem>>(result));
            return result;
        }

        public BudgetItem GetBudgetItem(Cost cost)
        {
            foreach (var budgetItem in this.BudgetItems)
            {
                if (budgetItem.Cost == cost)
                {
                    return budgetItem;
                }
            }
            return null;
        }


        /// <summary>
        /// The HashSet keeps each category once, however many items share it; its order is not
        /// defined.
        /// </summary>
        public IEnumerable<CostCategory> GetCostCategories()
        {
            var result = new HashSet<CostCategory>();
            foreach (var item in _items)
            {
                result.Add(item.CostCategory);
            }
            return result;
        }

        public IEnumerable<CostCategory> GetCostCategories(Alternative alternative)
        {
            var result = new HashSet<CostCategory>();
            foreach (var item in _items)
            {
                if (item.Alternative == alternative)
                {
                    result.Add(item.CostCategory);
                }
            }
            return result;
        }

        /// <summary>
        /// A lazy iterator: nothing is filtered until enumeration, which then reads the list as it
        /// is at that time.
        /// </summary>
        public IEnumerable<Cost> GetCosts(CostCategory costCategory, Alternative alternative)
        {
            foreach (var entry in _items)
            {
                if (entry.Alternative == alternative &&
                   entry.CostCategory == costCategory)
                {
                    yield return entry.Cost;
                }
            }
        }

        public IEnumerable<Cost> GetCosts(Alternative alternative)
        {
            foreach (var entry in _items)
            {
                if (entry.Alternative == alternative)
                {
                    yield return entry.Cost;
                }
            }
        }

        public IEnumerable<BudgetItem> GetBudgetItems(CostCategory costCategory, Alternative alternative)
        {
            foreach (var entry in _items)
            {
                if (entry.Alternative == alternative &&
                   entry.CostCategory == costCategory)
                {
                    yield return entry;
                }
            }
        }


        public IEnumerable<BudgetItem> GetBudgetItems(Alternative alternative)
        {
            foreach (var entry in _items)
            {
                if (entry.Alternative == alternative)
                {
                    yield return entry;
                }
            }
        }

        public IEnumerable<BudgetItem> GetBudgetItems(CostCategory costCategory)
        {
            foreach (var entry in _items)
            {
                // Equals is called on each item's category, so an item with a null CostCategory
                // throws here.
                if (entry.CostCategory.Equals(costCategory))
                {
                    yield return entry;
                }
            }
        }

        /// <summary>
        /// True as soon as any given alternative has a cost in the category itself or in any
        /// subcategory that cbs returns for it; an empty alternatives sequence gives false.
        /// </summary>
        public bool HasCostsForAlternatives(CostCategory costCategory, IEnumerable<Alternative> alternatives, CostBreakdownStructure cbs)
        {
            var costCategories = (new List<CostCategory>(cbs.GetAllSubCategories(costCategory)));
            costCategories.Add(costCategory);

            foreach (var alternative in alternatives)
            {
                foreach (var cat in costCategories)
                {
                    if (GetCosts(cat, alternative).Count() > 0)
                    {
                        return true;
                    }
                }
            }
            return false;
        }


        #region IGuidIdentifiable Members

        public Guid GuidID { get; set;}

        #endregion
    }
}
