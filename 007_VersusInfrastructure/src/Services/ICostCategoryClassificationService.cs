/*
 * Maps cost categories to classifications and back: MapCostCategoryToCostCategoryClassification
 * records a pair, the two Get methods look it up in either direction, and Clear resets the
 * service.
 */
using Versus.Infrastructure.Models;
using System.Collections.Generic;

namespace Versus.Infrastructure.Services
{
    public interface ICostCategoryClassificationService
    {
        IEnumerable<CostCategoryClassification> CostCategoryClassifications { get; }
        
        CostCategoryClassification GetCostCategoryClassification(CostCategory costCategory);

        CostCategory GetCostCategory(CostCategoryClassification classification);

        void MapCostCategoryToCostCategoryClassification(CostCategory costCategory, CostCategoryClassification classification);

        void Clear();
    }
}
