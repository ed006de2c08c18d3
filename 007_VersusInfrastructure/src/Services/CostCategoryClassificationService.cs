using System.Collections.Generic;
using System.Linq;
using Versus.Infrastructure.Models;

namespace Versus.Infrastructure.Services
{
    /// <summary>
    /// Maps classifications (such as the NS 3454 codes that plugins deliver costs for) to the cost
    /// categories of the project's cost breakdown structure, one category per classification.
    /// </summary>
    public class CostCategoryClassificationService : ICostCategoryClassificationService
    {
        private readonly Dictionary<CostCategoryClassification, CostCategory> _mapping = new Dictionary<CostCategoryClassification, CostCategory>();

        public IEnumerable<CostCategoryClassification> CostCategoryClassifications
        {
            get { return _mapping.Keys; }
        }

        /// <summary>
        /// Null when the category has no classification.
        /// </summary>
        public CostCategoryClassification GetCostCategoryClassification(CostCategory costCategory)
        {
            return _mapping.Where(m => m.Value == costCategory).Select(m => m.Key).FirstOrDefault();
        }

        /// <summary>
        /// Null when the classification is not mapped to a category.
        /// </summary>
        public CostCategory GetCostCategory(CostCategoryClassification classification)
        {
            CostCategory costCategory;
            return _mapping.TryGetValue(classification, out costCategory) ? costCategory : null;
        }

        /// <summary>
        /// A classification mapped again is moved to the new category.
        /// </summary>
        public void MapCostCategoryToCostCategoryClassification(CostCategory costCategory, CostCategoryClassification classification)
        {
            _mapping[classification] = costCategory;
        }

        public void Clear()
        {
            _mapping.Clear();
        }
    }
}
