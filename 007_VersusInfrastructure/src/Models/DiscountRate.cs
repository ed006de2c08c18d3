#region Using Statements

using System;

#endregion

namespace Versus.Infrastructure.Models
{
    /// <summary>
    /// A representation of the amount of discount being allowed per year.
    /// </summary>
    public class DiscountRate : IGuidIdentifiable
    {
        #region Constructors

        /// <summary>
        /// Defaults to a rate of 0 with a new GUID.
        /// </summary>
        public DiscountRate()
            : this(0, Guid.NewGuid())
        {
        }

        public DiscountRate(double rate, Guid guidID)
        {
            this.Rate = rate;
            this.GuidID = guidID;
        }

        /// <summary>
        /// Rate is already set by the chained constructor; assigning it again has no further
        /// effect.
        /// </summary>
        public DiscountRate(double rate)
            : this(rate, Guid.NewGuid())
        {
            this.Rate = rate;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets and sets the discount rate.
        /// </summary>
        public double Rate { get; set; }

        public Guid GuidID { get; set; }
        
        #endregion
    }
}
