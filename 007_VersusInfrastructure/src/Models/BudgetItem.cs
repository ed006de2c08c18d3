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
        /// This constructor does not set GuidID, so the item keeps Guid.Empty, unlike the other
        /// constructors, which call Guid.NewGuid or take an identifier.
        /// </summary>
        public BudgetItem(Alternative alternative, CostCategory costCategory, Cost cost)
        {
            this.Alternative = alternative;
            this.CostCategory = costCategory;
            this.Cost = cost;
        }

        #region IGuidIdentifiable Members

        public Guid GuidID { get; set; }

        #endregion
    }
}
