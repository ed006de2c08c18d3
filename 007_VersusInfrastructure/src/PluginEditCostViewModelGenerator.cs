/*
 * Turns every cost in each alternative's plugin model into a PluginEditCostViewModel that shares
 * the study period given at construction. Each public method walks the envelope's Cores, which are
 * keyed by alternative, and passes that alternative's discount rate along. The category comes
 * either from one fixed category or from a classification service that maps each cost's
 * classification. The overloads that take a source caboodle and budget items go through
 * MakeEditViewModel, which also attaches the original cost and category matched by plugin moniker.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Versus.Extensibility;
using Versus.Infrastructure.Models;
using Versus.Infrastructure.Services;

namespace Versus.Infrastructure
{
    public class PluginEditCostViewModelGenerator
    {
        private PluginEnvelope _envelope;
        private StudyPeriod _studyPeriod;

        public PluginEditCostViewModelGenerator(PluginEnvelope envelope, StudyPeriod studyPeriod)
        {
            _envelope = envelope;
            _studyPeriod = studyPeriod;
        }

        /// <summary>
        /// Lazily yields one view model per plugin cost, all in the given category. The envelope is
        /// read only as the caller enumerates, so enumerating twice builds new view models each
        /// time.
        /// </summary>
        public IEnumerable<IEditCostViewModel> GetEditViewModels(CostCategory costCategory)
        {
            foreach(var core in _envelope.Cores)
            {
                var alt = core.Key;
                var model = core.Value.Model;
                foreach (var pluginCost in model.Costs)
                {
                    yield return new PluginEditCostViewModel(_studyPeriod, alt.DiscountRate, alt, costCategory, pluginCost.Cost, pluginCost.Moniker);
                }
            }
        }

        /// <summary>
        /// Builds the list eagerly. The service is asked once per cost, and it finishes every call
        /// before this method returns.
        /// </summary>
        public IEnumerable<IEditCostViewModel> GetEditViewModels(ICostCategoryClassificationService classificationService)
        {
            var list = new List<IEditCostViewModel>();
            foreach(var core in _envelope.Cores)
            {
                var alt = core.Key;
                var model = core.Value.Model;
                foreach (var pluginCost in model.Costs)
                {
                    var costCategory = classificationService.GetMappedCostCategory(pluginCost.Classification);
                    list.Add(new PluginEditCostViewModel(_studyPeriod, alt.DiscountRate, alt, costCategory, pluginCost.Cost, pluginCost.Moniker));
                }
            }
            return list;
        }

        public IEnumerable<IEditCostViewModel> GetEditViewModels(CostCaboodle sourceCaboodle, IEnumerable<BudgetItem> budgetItems, CostCategory costCategory)
        {
            var list = new List<IEditCostViewModel>();
            foreach(var core in _envelope.Cores)
            {
                var alt = core.Key;
                var model = core.Value.Model;
                foreach (var pluginCost in model.Costs)
                {
                   var editViewModel = MakeEditViewModel(sourceCaboodle, budgetItems, alt, costCategory, pluginCost);
                    list.Add(editViewModel);
                }
            }
            return list;
        }

        /// <summary>
        /// Looks for the original cost behind this plugin cost. Caboodle entries with the same
        /// moniker are paired with budget items of the same alternative that hold the same cost.
        /// Only exactly one match fills originalCost and orginalCostCategory; a null moniker, no
        /// match or several matches leave both null. For example, if two budget items of this
        /// alternative share the entry's cost, the count is 2 and no original is passed.
        /// </summary>
        private IEditCostViewModel MakeEditViewModel(CostCaboodle sourceCaboodle, IEnumerable<BudgetItem> budgetItems, Alternative alternative, CostCategory costCategory, PluginCost pluginCost)
        {
            // get original cost and cost category as well
            Cost originalCost = null;
            CostCategory orginalCostCategory = null;
            if (pluginCost.Moniker != null)
            {
                var query = sourceCaboodle.CostCaboodleEntries.Where((entry) => entry.PluginMoniker == pluginCost.Moniker)
                    .SelectMany((entry) => budgetItems, (entry, b) => new { entry, b }).Where(
                    a => a.b.Cost == a.entry.Cost && a.b.Alternative == alternative).Select(a => 
                        new { OriginalCostCategory = a.b.CostCategory, Entry=a.entry});
                if (query != null && query.Count() == 1)
                {
                    var result = query.First();
                    originalCost = result.Entry.Cost;
                    orginalCostCategory = result.OriginalCostCategory;
                }
            }
            return new PluginEditCostViewModel(_studyPeriod, alternative.DiscountRate, alternative, costCategory, pluginCost.Cost, pluginCost.Moniker, originalCost, orginalCostCategory);
        }

        /// <summary>
        /// Combines both approaches: each cost gets its category from the service, and its original
        /// cost and category from the caboodle match.
        /// </summary>
        public IEnumerable<IEditCostViewModel> GetEditViewModels(CostCaboodle sourceCaboodle, IEnumerable<BudgetItem> budgetItems, ICostCategoryClassificationService classificationService)
        {
            var list = new List<IEditCostViewModel>();
            foreach(var core in _envelope.Cores)
            {
                var alt = core.Key;
                var model = core.Value.Model;
                foreach (var pluginCost in model.Costs)
                {
                    var costCategory = classificationService.GetMappedCostCategory(pluginCost.Classification);
                    var editModel = MakeEditViewModel(sourceCaboodle, budgetItems, alt, costCategory, pluginCost);
                    list.Add(editModel);
                }
            }
            return list;
        }

    }
}
