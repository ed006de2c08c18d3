/*
 * A named option with a description and a discount rate, identified by a Guid that is freshly
 * generated unless the caller passes one in.
 */
using System;

namespace Versus.Infrastructure.Models
{
    public class Alternative : IGuidIdentifiable
    {
        public string Name { get; set; }
        public string Description { get; set; }
        public DiscountRate DiscountRate { get; set; }

        public Alternative()
            : this(Guid.NewGuid())
        {
        }

        public Alternative(Guid guidID)
        {
            this.GuidID = guidID;
        }

        #region IGuidIdentifiable Members

        public Guid GuidID { get; set;}

        #endregion
    }
}
