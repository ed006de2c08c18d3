/*
 * A named, described cost category with a Guid identity through IGuidIdentifiable.
 */
using System;

namespace Versus.Infrastructure.Models
{
    public class CostCategory : IGuidIdentifiable
    {
        #region Constructor

        /// <summary>
        /// Generates a fresh Guid for a new category.
        /// </summary>
        public CostCategory()
            : this(Guid.NewGuid())
        {
        }

        /// <summary>
        /// Keeps the caller's Guid unchanged, so an existing identity can be reused.
        /// </summary>
        public CostCategory(Guid guidID)
        {
            this.GuidID = guidID;
        }

        #endregion

        #region Properties

        public string Name { get; set; }

        public Guid GuidID { get; set; }

        public string Description { get; set; }

        #endregion
    }
}
