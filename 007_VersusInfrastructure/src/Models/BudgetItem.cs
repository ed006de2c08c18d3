/*
 * An entry tying one cost to an alternative and a cost category; Budget matches, groups and
 * removes items by these three properties. Each constructor leaves a GuidID set, generated unless
 * passed in.
 */
using System;

namespace Versus.Infrastructure.Models
{
    public class BudgetItem : IGuidIdentifiable
    {
        public Cost Cost { get; set; }
        public Alternative Alternative { get; set; }
        public CostCategory CostCategory { get; set; }

        public BudgetItem()
            : this(Guid.NewGuid())
        {
        }

        public BudgetItem(Guid guidID)
        {
            this.GuidID = guidID;
        }

        /// <summary>
        /// This constructor sets GuidID through the parameterless constructor, which calls
        /// Guid.NewGuid, like the other constructors.
        /// </summary>
        public BudgetItem(Alternative alternative, CostCategory costCategory, Cost cost)
            : this()
        {
            // None of the three values is checked, so any may be null.
            this.Alternative = alternative;
            this.CostCategory = costCategory;
            this.Cost = cost;
        }

        #region IGuidIdentifiable Members

        public Guid GuidID { get; set; }

        #endregion
    }
}
