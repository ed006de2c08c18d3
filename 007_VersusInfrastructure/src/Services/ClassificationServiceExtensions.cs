/*
 * Extension methods that map classification GUIDs onto cost categories through the service's
 * CostCategoryClassifications list, resolving each matching entry with GetCostCategory. A null
 * GUID collection yields an empty list instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Versus.Infrastructure.Models;

namespace Versus.Infrastructure.Services
{
    public static class ClassificationServiceExtensions
    {
        /// <summary>
        /// Get mapped cost categories.
        /// </summary>
        public static IEnumerable<CostCategory> GetMappedCostCategories(this ICostCategoryClassificationService service, IEnumerable<Guid> classificationGuids)
        {
            if (classificationGuids != null)
            {
                // Pairs every classification with every requested GUID and keeps the pairs whose
                // IDs match, so results follow the classification order and a GUID listed twice
                // yields its category twice. The query is deferred: it runs, and calls
                // GetCostCategory, each time the result is enumerated.
                var result = service.CostCategoryClassifications
                                .SelectMany(x => classificationGuids, (x, g) => new { x, g })
                                .Where(a => (a.g == a.x.ClassificationID))
                                .Select(a => service.GetCostCategory(a.x));

                return result;
            }
            else
            {
                return new List<CostCategory>();
            }
        }

        public static CostCategory GetMappedCostCategory(this ICostCategoryClassificationService service, Guid classificationGuid)
        {
            // Only the first matching classification is resolved, since FirstOrDefault stops the
            // deferred query there; with no match the default value is returned.
            var guids2 = service.CostCategoryClassifications
                                .Where(x => classificationGuid == x.ClassificationID)
                                .Select(x => service.GetCostCategory(x));

            return guids2.FirstOrDefault();
        }

        public static IEnumerable<Guid> GetUnmappedCostCategories(this ICostCategoryClassificationService service, IEnumerable<Guid> classificationGuids)
        {
            if (classificationGuids != null)
            { 
                var result = classificationGuids.Intersect(service.CostCategoryClassifications.Select(ccc => ccc.ClassificationID));

                // Except returns each unmatched GUID once even if it appears several times. The
                // result stays deferred, so it reflects the classifications at the time it is
                // enumerated.
                var unMappedGuids = classificationGuids.Except(result);

                return unMappedGuids;
            }
            else
            {
                return new List<Guid>();
            }
        }
    }
}
