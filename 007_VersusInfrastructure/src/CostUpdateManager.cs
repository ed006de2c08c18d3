/*
 * Applies edited costs to both the repository's budget and the caboodle service so the two stay in
 * step. Each edit view model turns its current editor state into a Cost through MakeCost. Add
 * wraps new costs in budget items and groups them into one new CostCaboodle. Update either edits
 * matching caboodle entries or swaps in new budget items. Delete removes costs from the budget
 * before dropping them from the caboodle service. The plugin paths also record whether the user
 * changed what the plugin produced.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Versus.Infrastructure.Models;
using Versus.Infrastructure.Services;

namespace Versus.Infrastructure
{
    public class CostUpdateManager
    {
        private VersusRepositoryEventified _repository;
        private ICostCaboodleService _caboodleService;

        public CostUpdateManager(VersusRepositoryEventified repository, ICostCaboodleService caboodleService)
        {
            _repository = repository;
            _caboodleService = caboodleService;
        }

        #region Add

        /// <summary>
        /// Every cost from this call goes into a single caboodle with no plugin snapshot and no
        /// plugin moniker, so an empty input still adds an empty caboodle.
        /// </summary>
        public void Add(IEnumerable<CostTypeEditCostViewModel> editCostViewModels)
        {
            var entries = new List<CostCaboodleEntry>();
            foreach (var editCostVM in editCostViewModels)
            {
                var cost = editCostVM.EditCostViewModelDual.Current.MakeCost();
                _repository.AddBudgetItem(new BudgetItem(editCostVM.Alternative, editCostVM.CostCategory, cost));
                const bool costUpdatedByUser = false; // cost is new and not made by plugin => so is not updated.
                var entry = new CostCaboodleEntry(cost, null, costUpdatedByUser);
                entries.Add(entry);
            }
            var caboodle = new CostCaboodle(null, entries);
            _caboodleService.Add(caboodle);
        }

        /// <summary>
        /// Follows the same flow as the user-made overload, but the caboodle carries the plugin
        /// snapshot and each entry keeps its plugin moniker.
        /// </summary>
        public void Add(PluginSnapshot pluginSnapshot, IEnumerable<PluginEditCostViewModel> editCostViewModels)
        {
            var entries = new List<CostCaboodleEntry>();
            foreach (var editCostVM in editCostViewModels)
            {
                var cost = editCostVM.EditCostViewModelDual.Current.MakeCost();
                _repository.AddBudgetItem(new BudgetItem(editCostVM.Alternative, editCostVM.CostCategory, cost));
                // The comparison is by value against the untouched plugin copy, so an entry is
                // flagged as updated only if the user changed what the plugin produced.
                bool costUpdated = !editCostVM.PluginMadeCost.EqualsByValue(cost);
                var entry = new CostCaboodleEntry(cost, editCostVM.PluginMoniker, costUpdated);
                entries.Add(entry);
            }
            var caboodle = new CostCaboodle(pluginSnapshot, entries);
            _caboodleService.Add(caboodle);

        }

        #endregion

        #region Update

        public void Update(CostCaboodle sourceCaboodle, IEnumerable<ExistingCostEditCostViewModel> editCostViewModels)
        {
            foreach (var ecvm in editCostViewModels)
            {
                // Without a caboodle, the existing Cost object is overwritten in place, so no
                // budget item is added or removed.
                if (sourceCaboodle == null)
                {
                    var cost = ecvm.EditCostViewModelDual.Current.MakeCost();
                    ecvm.OriginalCost.DeepCopyFrom(cost);
                }
                else
                {
                    // Single throws unless exactly one entry's cost matches the original cost with
                    // ==.
                    var entry = sourceCaboodle.CostCaboodleEntries.Where(e => e.Cost == ecvm.OriginalCost).Single();
                    var cost = ecvm.EditCostViewModelDual.Current.MakeCost();
                    entry.Update(cost);
                }
            }
        }

        /// <summary>
        /// sourceCaboodle is dereferenced at once, so it must not be null.
        /// </summary>
        public void Update(CostCaboodle sourceCaboodle, PluginSnapshot pluginSnapshot, IEnumerable<PluginEditCostViewModel> editCostViewModels)
        {
            //remove the budget items of the entries that did not come from the plugin.
            foreach (var entry in sourceCaboodle.CostCaboodleEntries)
            {
                // Entries without a moniker did not come from the plugin, so their budget items
                // are removed before the new plugin results are applied.
                if (entry.PluginMoniker == null)
                {
                    _repository.RemoveBudgetItem(entry.Cost);
                }
            }

            //go through the view models, and either replace the entry, or update it.
            foreach (var vm in editCostViewModels)
            {
                var cost = vm.EditCostViewModelDual.Current.MakeCost();
                bool costUpdated = !vm.PluginMadeCost.EqualsByValue(cost);
                // An entry is edited in place only when an original cost exists and its category
                // is unchanged. For example, moving a cost from one category to another takes the
                // else branch, which removes the old cost and adds a new budget item under the new
                // category.
                if (vm.OriginalCost != null && vm.CostCategory == vm.OriginalCostCategory) // we have an existing entry we are updating.
                {
                    var entry = sourceCaboodle.CostCaboodleEntries.Where(e => e.Cost == vm.OriginalCost).Single();
                    entry.Update(cost, costUpdated);
                }
                else
                {
                    if (vm.OriginalCost != null) // we originally had a cost that should be removed.
                    {
                        _repository.RemoveBudgetItem(vm.OriginalCost);
                        _caboodleService.Remove(vm.OriginalCost);
                    }
                    _repository.AddBudgetItem(new BudgetItem(vm.Alternative, vm.CostCategory, cost));
                    sourceCaboodle.Add(new CostCaboodleEntry(cost, vm.PluginMoniker, costUpdated));
                }
            }
            //the caboodle needs to know that it was updated in response to a plugin, but isn't new. 
            sourceCaboodle.Update(pluginSnapshot);
        }

        #endregion

        #region Delete

        public void Delete(Cost cost)
        {
            _repository.Budget.RemoveBudgetItem(cost);
            _caboodleService.Remove(cost);
        }

        public void Delete(BudgetItem budgetItem)
        {
            _repository.RemoveBudgetItem(budgetItem);
            _caboodleService.Remove(budgetItem.Cost);
        }

        public void Delete(CostCaboodle caboodle) 
        {
            // Select is lazy, so the costs are read from the caboodle's entries during the loop,
            // before the caboodle itself is removed.
            var costs = caboodle.CostCaboodleEntries.Select(entry => entry.Cost);
            foreach (var cost in costs)
            {
                _repository.Budget.RemoveBudgetItem(cost);
            }
            _caboodleService.Remove(caboodle);
        }
        #endregion
    }
}
