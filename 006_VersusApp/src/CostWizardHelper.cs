/*
 * Runs the new-cost wizard, the edit-cost wizard and the delete dialogs as modal windows, then
 * applies the user's result through a CostUpdateManager built on a VersusRepositoryEventified
 * wrapper. Each public method resolves its services from the Unity container at call time, builds
 * a view model, shows a window owned by _owner, and writes nothing unless ShowDialog returns true.
 * The branch for wizard results is chosen by the runtime type of the first edit view model.
 * Afterwards one of the FireEvents overloads groups the changes by alternative, adds each changed
 * category's parents from the cost breakdown structure, publishes a category event for each, and
 * then one alternative event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Unity;
using System.Windows;
using Versus.Infrastructure.Models;
using Versus.Infrastructure.Services;
using Versus.Infrastructure.Events;
using WPF;
using Versus.Infrastructure;
using Microsoft.Practices.Composite.Events;

namespace VersusApp
{
    /// <summary>
    /// Keeps no state besides the container and owner window, so every call resolves fresh services
    /// and repositories.
    /// </summary>
    public class CostWizardHelper
    {
        /// <summary>
        /// Pairs an alternative with a cost category so the delete paths can record what a budget
        /// item touched before it is removed, and pass those pairs to the second FireEvents
        /// overload.
        /// </summary>
        private class AlternativeCostCategory
        {
            public Alternative Alternative { get; private set; }
            public CostCategory CostCategory { get; private set; }

            public AlternativeCostCategory(Alternative alternative, CostCategory costCategory)
            {
                this.Alternative = alternative;
                this.CostCategory = costCategory;
            }
        }

        private IUnityContainer _container;
        /// <summary>
        /// Assigned as Owner of every dialog opened here.
        /// </summary>
        private System.Windows.Window _owner;

        public CostWizardHelper(IUnityContainer container, System.Windows.Window owner)
        {
            _container = container;
            _owner = owner;
        }

        /// <summary>
        /// Passes selectedCostCategory to the view model as the starting category, where
        /// ExecuteEditCosts passes null. A cancelled dialog or an empty result writes nothing and
        /// fires no events.
        /// </summary>
        public void ExecuteNewCost(CostCategory selectedCostCategory)
        {
            // The busy cursor covers only service resolution and window construction. It is
            // disposed before ShowDialog, so the user has a normal cursor while the modal window
            // is open.
            var busyCursor = new BusyCursor();
            var repos = _container.Resolve<VersusRepository>();
            var alternativeSelectionService = _container.Resolve<ISelectionService<Alternative>>();
            var pluginService = _container.Resolve<IPluginService>();
            var costCategoryClassificationService = _container.Resolve<ICostCategoryClassificationService>();
            var npvService = _container.Resolve<INetPresentValueService>();
            var currencyFormatterService = _container.Resolve<ICurrencyFormatterService>();
            var dialogService = _container.Resolve<IGraphicalUserInterfaceService>();

            var viewModel = new CostWizardViewModel(repos.Project.StudyPeriod, 
                pluginService, costCategoryClassificationService, npvService, currencyFormatterService, 
                dialogService, repos.CostBreakdownStructure, dialogService.RankedAlternatives, selectedCostCategory, alternativeSelectionService.SelectedItems);

            var dialog = new CostWizardWindow(viewModel);
            dialog.Owner = this._owner;
            busyCursor.Dispose();

            // ShowDialog returns a nullable bool, and .Value reads it after the window closes.
            // True means the user finished the wizard.
            if (dialog.ShowDialog().Value)
            {
                var eventAggregator = _container.Resolve<IEventAggregator>();
                // Changes are applied through this wrapper around repos and the event aggregator
                // rather than through repos directly.
                var repository2 = new VersusRepositoryEventified(repos, eventAggregator);
                var costCaboodleService = _container.Resolve<ICostCaboodleService>();

                // The whole sequence is cast to the type of its first element, so every element
                // must share that type or Cast throws when enumerated.
                var editCostViewModels = dialog.Result.EditCostViewModels;
                if (editCostViewModels.Count() > 0)
                {
                    var costUpdateManager = new CostUpdateManager(repository2, costCaboodleService);
                    // Cost-type edits are added on their own, while plugin edits also carry the
                    // plugin snapshot the view model holds.
                    if (editCostViewModels.ElementAt(0) is CostTypeEditCostViewModel)
                    {
                        costUpdateManager.Add(editCostViewModels.Cast<CostTypeEditCostViewModel>());
                    }
                    else if (editCostViewModels.ElementAt(0) is PluginEditCostViewModel)
                    {
                        var plugin = viewModel.PluginSnapshot;
                        costUpdateManager.Add(plugin, editCostViewModels.Cast<PluginEditCostViewModel>());
                    }
                    else
                    {
                        // Any other view model type is rejected before anything is added to the
                        // update manager.
                        throw new VersusException(String.Format("Unknown IEditCostViewModel type '{0}' in ExecuteNewCost.  Expected CostTypeEditCostViewModel or PluginEditCostViewModel.", editCostViewModels.ElementAt(0).GetType().ToString()));
                    }

                    // fire events for each alternative changed
                    this.FireEvents(editCostViewModels, eventAggregator);
                }
            }
        }

        /// <summary>
        /// Groups the edited view models by Alternative, then within each group by CostCategory, so
        /// each alternative appears once with its distinct edited categories. Example: edits
        /// (A,c1), (A,c1), (B,c2) give A with {c1} and B with {c2}.
        /// </summary>
        private void FireEvents(IEnumerable<IEditCostViewModel> editCostViewModels, IEventAggregator eventAggregator)
        {
            var alternativeCostCategories = from ecvm in editCostViewModels
                                  group ecvm by ecvm.Alternative into alternativeGroup
                                  select new { Alternative = alternativeGroup.Key,
                                      CostCategories = from alternative in alternativeGroup
                                                   group alternative by alternative.CostCategory into costCategoryGroup
                                                    select costCategoryGroup.Key};

            // The cost breakdown structure supplies the parent chain of each category.
            var repository = _container.Resolve<VersusRepository>();
            var cbs = repository.CostBreakdownStructure;

            foreach (var alternative in alternativeCostCategories)
            {
                var categories = alternative.CostCategories;
                // Adds every ancestor of each edited category, so parents get a change event too.
                // If c1's parents are p1 and root, A gets events for c1, p1 and root.
                var distinctCostCategories = categories.SelectMany(cbs.GetParentCostCategories);
                var allcostCategories = alternative.CostCategories.Union(distinctCostCategories).Distinct();

                foreach (var costCategory in allcostCategories)
                {
                    // All category events for an alternative are published before that
                    // alternative's own event.
                    eventAggregator.GetEvent<PostCostCategoryNetPresentValueChangedEvent>().Publish(new CostCategoryNetPresentValueChangedEventArgs(alternative.Alternative, costCategory));
                }


                // One alternative event is published per alternative, however many categories
                // changed.
                eventAggregator.GetEvent<PostAlternativeNetPresentValueChanged>().Publish(alternative.Alternative);
            }
        }

        /// <summary>
        /// Publishes the same event sequence as the overload above, but from
        /// AlternativeCostCategory pairs that the delete paths capture before deleting. It resolves
        /// its own event aggregator from the container.
        /// </summary>
        private void FireEvents(IEnumerable<AlternativeCostCategory> items)
        {
            var repository = _container.Resolve<VersusRepository>();
            var cbs = repository.CostBreakdownStructure;

            var eventAggregator = _container.Resolve<IEventAggregator>();

            // Duplicate pairs collapse here and in the category Distinct below, so each
            // alternative and category still gets a single event.
            var distinctAlternatives = items.Select(item => item.Alternative).Distinct();
            foreach (var alternative in distinctAlternatives)
            {
                var costCategories = items.Where(item => item.Alternative == alternative).Select(item => item.CostCategory).Distinct();
                var distinctCostCategories = costCategories.SelectMany(cc => cbs.GetParentCostCategories(cc));
                var allDistinctCostCategories = costCategories.Union(distinctCostCategories).Distinct();

                foreach (var distinctCostCategory in allDistinctCostCategories)
                {
                    eventAggregator.GetEvent<PostCostCategoryNetPresentValueChangedEvent>().Publish(new CostCategoryNetPresentValueChangedEventArgs(alternative, distinctCostCategory));
                }

                eventAggregator.GetEvent<PostAlternativeNetPresentValueChanged>().Publish(alternative);

            }
        }

        /// <summary>
        /// Opens the wizard on an existing cost and its caboodle with no starting category, and
        /// gives the view model the budget items. No busy cursor is used on this path.
        /// </summary>
        public void ExecuteEditCosts(Cost cost, CostCaboodle caboodle)
        {
            var repos = _container.Resolve<VersusRepository>();
            var alternativeSelectionService = _container.Resolve<ISelectionService<Alternative>>();
            var pluginService = _container.Resolve<IPluginService>();
            var costCategoryClassificationService = _container.Resolve<ICostCategoryClassificationService>();
            var costCaboodleService = _container.Resolve<ICostCaboodleService>();
            var npvService = _container.Resolve<INetPresentValueService>();
            var currencyFormatterService = _container.Resolve<ICurrencyFormatterService>();
            var dialogService = _container.Resolve<IGraphicalUserInterfaceService>();

            var viewModel = new CostWizardViewModel(repos.Project.StudyPeriod,
                pluginService, costCategoryClassificationService, npvService, currencyFormatterService, 
                dialogService, repos.CostBreakdownStructure, dialogService.RankedAlternatives, null, alternativeSelectionService.SelectedItems);
            // BudgetItems is set before the window is built from the view model.
            viewModel.BudgetItems = repos.Budget.BudgetItems;

            var dialog = new CostWizardWindow(viewModel, cost, caboodle);
            dialog.Owner = this._owner;
            bool? res = dialog.ShowDialog();

            if (res.Value)
            {
                var eventAggregator = _container.Resolve<IEventAggregator>();
                var repository2 = new VersusRepositoryEventified(repos, eventAggregator);
                var costUpdateManager = new CostUpdateManager(repository2, costCaboodleService);

                var editCostViewModels = dialog.Result.EditCostViewModels;
                if (editCostViewModels.Count() > 0)
                {

                    var fistEditCostViewModel = editCostViewModels.ElementAt(0);
                    // Existing-cost edits and plugin edits both update the caboodle passed in; the
                    // plugin branch also passes the view model's plugin snapshot.
                    if (fistEditCostViewModel is ExistingCostEditCostViewModel)
                    {
                        costUpdateManager.Update(caboodle, editCostViewModels.Cast<ExistingCostEditCostViewModel>());
                    }
                    else if ((fistEditCostViewModel) is PluginEditCostViewModel)
                    {
                        var plugin = viewModel.PluginSnapshot;
                        costUpdateManager.Update(caboodle, plugin, editCostViewModels.Cast<PluginEditCostViewModel>());
                    }
                    else
                    {
                        // Any other type is rejected before the caboodle is updated.
                        throw new VersusException(String.Format("Unknown IEditCostViewModel type '{0}' in ExecuteEditCost.  Expected ExistingCostEditCostViewModel or PluginEditCostViewModel.", fistEditCostViewModel.GetType().ToString()));
                    }

                    // fire events for each alternative changed
                    this.FireEvents(editCostViewModels, eventAggregator);
                }
            }
        }

        /// <summary>
        /// Shows a plain Yes/No confirmation when the cost has no caboodle or its caboodle has
        /// exactly one entry; otherwise DeleteCostWindow lets the user choose what to delete.
        /// </summary>
        public void ExecuteDeleteCosts(Cost cost)
        {
            var repos = _container.Resolve<VersusRepository>();
            var costCaboodleService = _container.Resolve<ICostCaboodleService>();
            var caboodle = costCaboodleService.GetCaboodle(cost);
            // Example: a caboodle with three entries goes to the else branch, where the user picks
            // between this cost alone and the whole caboodle.
            if (caboodle == null || caboodle.CostCaboodleEntries.Count() == 1)
            {
                var msg = "Er du sikker på at du vil slette kostnaden?";
                var result = MessageBox.Show(msg, "Slette Kostnad", MessageBoxButton.YesNo);
                if (result == MessageBoxResult.Yes)
                {
                    var eventAggregator = _container.Resolve<IEventAggregator>();
                    var repository2 = new VersusRepositoryEventified(repos, eventAggregator);
                    var costUpdateManager = new CostUpdateManager(repository2, costCaboodleService);

                    // The alternative and category are read from the budget item before Delete,
                    // and the pair is kept for the events afterwards.
                    var budgetItem = repos.Budget.GetBudgetItem(cost);
                    var alternativeCostCategory = new AlternativeCostCategory(budgetItem.Alternative, budgetItem.CostCategory);

                    costUpdateManager.Delete(budgetItem);

                    // fire events
                    this.FireEvents(new List<AlternativeCostCategory> { alternativeCostCategory } );
                }
            }
            else
            {
                var npvService = _container.Resolve<INetPresentValueService>();
                // The view model gets the cost, its caboodle, the budget and the NPV service to
                // present the delete choice.
                var viewModel = new DeleteCostViewModel(cost, caboodle, repos.Budget, npvService);

                var dialog = new DeleteCostWindow(viewModel);
                dialog.Owner = this._owner;
                var res = dialog.ShowDialog();

                // A false result, or a result that matches neither delete action, leaves the data
                // unchanged.
                if (res.Value)
                {
                    var eventAggregator = _container.Resolve<IEventAggregator>();
                    var repository2 = new VersusRepositoryEventified(repos, eventAggregator);
                    var costUpdateManager = new CostUpdateManager(repository2, costCaboodleService);

                    // DeleteSingle removes only this cost's budget item, while DeleteCaboodle removes
                    // every entry in the group.
                    if (dialog.Result == DeleteCostWindow.DeleteAction.DeleteSingle)
                    {
                        var budgetItem = repos.Budget.GetBudgetItem(cost);
                        var alternativeCostCategory = new AlternativeCostCategory(budgetItem.Alternative, budgetItem.CostCategory);

                        costUpdateManager.Delete(budgetItem);

                        // fire events
                        this.FireEvents(new List<AlternativeCostCategory> { alternativeCostCategory });
                    }
                    else if(dialog.Result == DeleteCostWindow.DeleteAction.DeleteCaboodle)
                    {
                        // capture list of models that need events fired
                        foreach (var caboodleEntry in caboodle.CostCaboodleEntries)
                        {
                            var budgetItem = repos.Budget.GetBudgetItem(caboodleEntry.Cost);
                        }

                        // Maps every caboodle entry to its budget item's alternative and category.
                        // ToList runs the query now, before Delete(caboodle); left lazy,
                        // GetBudgetItem would only be called after the deletion.
                        var alternativeCostCategories = caboodle.CostCaboodleEntries.Select(entry => new { entry = entry, budgetItem = repos.Budget.GetBudgetItem(entry.Cost) }).Select(a => new AlternativeCostCategory(a.budgetItem.Alternative, a.budgetItem.CostCategory)).ToList();

                        // Deletes the whole caboodle in one call, and the pairs captured above
                        // then drive one event pass per affected alternative.
                        costUpdateManager.Delete(caboodle);

                        // fire events
                        this.FireEvents(alternativeCostCategories);
                    }
                }
            }
        }
    }
}
