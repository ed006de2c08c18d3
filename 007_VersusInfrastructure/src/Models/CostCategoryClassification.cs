/*
 * A classification record holding a Source and a Description. Its only constructor requires the
 * Guid, so no identity is generated here.
 */
#region Using Statements

using System;

#endregion

namespace Versus.Infrastructure.Models
{
    public class CostCategoryClassification
    {
        #region Constructors

        public CostCategoryClassification(Guid classificationID)
        {
            this.ClassificationID = classificationID;
        }

        #endregion

        public Guid ClassificationID { get; set; }

        public String Source { get; set; }

        public String Description { get; set; }
    }
}
