/*
 * Wraps a VersusRepository so that each change made through it is bracketed by a Pre event before
 * and a Post event after, published on the injected IEventAggregator. Reads simply return the
 * repository's values. Each method looks up its event type, publishes, delegates to the repository
 * or its Budget, publishes again and hands back the repository's result. Payloads differ per pair:
 * some Pre events carry the value being replaced and others the incoming one, and several Post
 * events carry the repository's return value rather than the argument.
 */
namespace Versus.Infrastructure.Models
{
    using System.Collections.Generic;
    using Microsoft.Practices.Composite.Events;
    using Versus.Infrastructure.Events;
    using Versus.Infrastructure.Events.Project;

    /// <summary>
    /// Composition of a VersusRepository that fires off events when 
    /// methods are called so that it may be used by plugins with parallel computing.
    /// <see cref="VersusRepository"/>
    /// </summary>
    public class VersusRepositoryEventified
    {
        /// <summary>
        /// Both dependencies are stored as given, and every method dereferences them, so neither
        /// may be null.
        /// </summary>
        private VersusRepository _repository;
        private IEventAggregator _eventAggregator;

        public VersusRepositoryEventified(VersusRepository repository, IEventAggregator eventAggregator)
        {
            _repository = repository;
            _eventAggregator = eventAggregator;
        }

        #region Project Methods & Properties

        public Project Project
        {
            get { return this._repository.Project; }
            // The private setter goes through SetProject, so even internal assignments publish the
            // project events.
            private set { this.SetProject(value); }
        }

        public void SetProject(Project project)
        {
            // Pre carries the project being replaced. Post re-reads the repository, so it carries
            // whatever project is current after the call.
            this._eventAggregator.GetEvent<PreProjectSetEvent>().Publish(this.Project);
            this._repository.SetProject(project);
            this._eventAggregator.GetEvent<PostProjectSetEvent>().Publish(this.Project);
        }

        #endregion

        #region Budget Methods & Properties

        public Budget Budget
        { 
            get { return this._repository.Budget; }
            // Unlike the Project setter, this calls the repository directly and publishes nothing.
            // SetBudget adds the events around it.
            private set
            {
                this._repository.SetBudget(value);
            }
        }

        public void SetBudget(Budget budget)
        {
            // As with the project, Pre publishes the current budget and Post publishes the one
            // read back after the change.
            this._eventAggregator.GetEvent<PreBudgetSetEvent>().Publish(this.Budget);
            this.Budget = budget;
            this._eventAggregator.GetEvent<PostBudgetSetEvent>().Publish(this.Budget);
        }

        #endregion

        #region CBS Methods & Properties

        public CostBreakdownStructure CostBreakdownStructure
        {
            get { return this._repository.CostBreakdownStructure; }
            private set
            {
                this._repository.SetCostBreakdownStructure(value);
            }
        }

        public void SetCostBreakdownStructure(CostBreakdownStructure cbs)
        {
            // Follows the same pattern for the cost breakdown structure, whose event types come
            // from a separate namespace.
            this._eventAggregator.GetEvent<Events.CostBreakdownStructure.PreCostBreakdownStructureSetEvent>().Publish(this.CostBreakdownStructure);
            this.CostBreakdownStructure = cbs;
            this._eventAggregator.GetEvent<Events.CostBreakdownStructure.PostCostBreakdownStructureSetEvent>().Publish(this.CostBreakdownStructure);
        }

        #endregion

        #region Project Interests Methods & Properties

        public void SetDiscountRate(DiscountRate discountRate)
        {
            // Pre publishes the project's current rate, which requires a project to be set. Post
            // publishes the argument rather than reading the rate back.
            this._eventAggregator.GetEvent<PreProjectDiscountRateChangedEvent>().Publish(this._repository.Project.DiscountRate);
            this._repository.SetDiscountRate(discountRate);
            this._eventAggregator.GetEvent<PostProjectDiscountRateChangedEvent>().Publish(discountRate);
        }

        public void SetDiscountRateAndTransalteAlternativeDiscountRates(DiscountRate discountRate)
        {
            // Publishes the same events as SetDiscountRate, so subscribers cannot tell the two
            // calls apart by event type.
            this._eventAggregator.GetEvent<PreProjectDiscountRateChangedEvent>().Publish(this._repository.Project.DiscountRate);
            this._repository.SetDiscountRateAndTransalteAlternativeDiscountRates(discountRate);
            this._eventAggregator.GetEvent<PostProjectDiscountRateChangedEvent>().Publish(discountRate);
        }

        public void SetDiscountRateOnAlternative(DiscountRate discountRate, Alternative alternative)
        {
            // Only a Post event exists here, and it carries the alternative rather than the rate.
            this._repository.SetDiscountRateOnAlternative(discountRate, alternative);
            this._eventAggregator.GetEvent<PostAlternativeDiscountRateEditedEvent>().Publish(alternative);
        }
        #endregion

        #region Alternative Methods & Properties

        public bool AddAlternative(Alternative alternative)
        {
            // Pre fires even when the repository then rejects the alternative.
            this._eventAggregator.GetEvent<PreAlternativeAddedEvent>().Publish(alternative);
            var result = this._repository.AddAlternative(alternative);

            // Post is published only when the repository reports that the alternative was added.
            if (result)
            {
                this._eventAggregator.GetEvent<PostAlternativeAddedEvent>().Publish(alternative);
            }

            return result;
        }

        public bool RemoveAlternative(Alternative alternative)
        {
            this._eventAggregator.GetEvent<PreAlternativeRemovedEvent>().Publish(alternative);
            var result = this._repository.RemoveAlternative(alternative);
            // Unlike AddAlternative, Post is published whatever the repository returns.
            this._eventAggregator.GetEvent<PostAlternativeRemovedEvent>().Publish(alternative);

            return result;
        }

        #endregion

        #region Cost Category Methods & Properties

        public bool AddMainCostCategory(CostCategory costCategory)
        {
            this._eventAggregator.GetEvent<PreCostCategoryAddedEvent>().Publish(costCategory);
            var result = this._repository.AddMainCostCategory(costCategory);
            // Main and sub category additions share one event pair. The parent is not part of the
            // payload, and Post fires whatever the result.
            this._eventAggregator.GetEvent<PostCostCategoryAddedEvent>().Publish(costCategory);

            return result;
        }

        public bool AddSubCostCategory(CostCategory costCategory, CostCategory parent)
        {
            this._eventAggregator.GetEvent<PreCostCategoryAddedEvent>().Publish(costCategory);
            var result = this._repository.AddSubCostCategory(costCategory, parent);
            this._eventAggregator.GetEvent<PostCostCategoryAddedEvent>().Publish(costCategory);

            return result;
        }
    
        public IEnumerable<CostCategory> RemoveCostCategory(CostCategory costCategory)
        {
            // Subcategories are gathered before the removal, while the structure still links them
            // to the category. The list holds them followed by the category itself, and the same
            // list is published in both events and returned.
            var toBeRemoved = new List<CostCategory>(this.CostBreakdownStructure.GetAllSubCategories(costCategory));
            toBeRemoved.Add(costCategory);
            
            this._eventAggregator.GetEvent<PreCostCategoriesRemovedEvent>().Publish(toBeRemoved);
            this._repository.RemoveCostCategory(costCategory);
            this._eventAggregator.GetEvent<PostCostCategoriesRemovedEvent>().Publish(toBeRemoved);

            return toBeRemoved;
        }

        #endregion

        #region Budget Methods

        public bool AddBudgetItem(BudgetItem item)
        {
            this._eventAggregator.GetEvent<PreBudgetItemAddedEvent>().Publish(item);
            // Adding or removing a single item publishes the argument in both events and returns
            // the repository's result unchanged.
            var result = this._repository.AddBudgetItem(item);
            this._eventAggregator.GetEvent<PostBudgetItemAddedEvent>().Publish(item);

            return result;
        }

        public bool RemoveBudgetItem(BudgetItem item)
        {
            this._eventAggregator.GetEvent<PreBudgetItemRemovedEvent>().Publish(item);
            var result = this._repository.RemoveBudgetItem(item);
            this._eventAggregator.GetEvent<PostBudgetItemRemovedEvent>().Publish(item);

            return result;
        }

        public BudgetItem RemoveBudgetItem(Cost cost)
        {
            // The item is looked up before removal for the Pre event. Post carries the item the
            // repository returns instead.
            var budgetItem = this._repository.Budget.GetBudgetItem(cost);

            this._eventAggregator.GetEvent<PreBudgetItemRemovedEvent>().Publish(budgetItem);
            var result = this._repository.RemoveBudgetItem(cost);
            this._eventAggregator.GetEvent<PostBudgetItemRemovedEvent>().Publish(result);

            return result;
        }

        public IEnumerable<BudgetItem> RemoveBudgetItems(Alternative alternative)
        {
            var budgetItems = this._repository.Budget.GetBudgetItems(alternative);

            // These overloads call the Budget's own removal methods rather than a repository
            // method. Pre carries the items found beforehand, and Post carries the removed items
            // that Budget returns.
            this._eventAggregator.GetEvent<PreBudgetItemsRemovedEvent>().Publish(budgetItems);
            var result = this._repository.Budget.RemoveBudgetItems(alternative);
            this._eventAggregator.GetEvent<PostBudgetItemsRemovedEvent>().Publish(result);

            return result;
        }

        public IEnumerable<BudgetItem> RemoveBudgetItems(CostCategory costCategory)
        {
            var budgetItems = this._repository.Budget.GetBudgetItems(costCategory);

            this._eventAggregator.GetEvent<PreBudgetItemsRemovedEvent>().Publish(budgetItems);
            var result = this._repository.Budget.RemoveBudgetItems(costCategory);
            this._eventAggregator.GetEvent<PostBudgetItemsRemovedEvent>().Publish(result);

            return result;
        }

        public IEnumerable<BudgetItem> RemoveBudgetItems(CostCategory costCategory, Alternative alternative)
        {
            var budgetItems = this._repository.Budget.GetBudgetItems(costCategory, alternative);

            this._eventAggregator.GetEvent<PreBudgetItemsRemovedEvent>().Publish(budgetItems);
            var result = this._repository.Budget.RemoveBudgetItems(costCategory, alternative);
            this._eventAggregator.GetEvent<PostBudgetItemsRemovedEvent>().Publish(result);

            return result;
        }

        public IEnumerable<BudgetItem> ClearBudget()
        {
            // Pre reports the budget's item collection as read before the clear. Post reports the
            // collection that ClearBudget returns.
            var budgetItems = this._repository.Budget.BudgetItems;

            this._eventAggregator.GetEvent<PreBudgetItemsRemovedEvent>().Publish(budgetItems);
            var result = _repository.Budget.ClearBudget();
            this._eventAggregator.GetEvent<PostBudgetItemsRemovedEvent>().Publish(result);

            return result;
        }

        #endregion

        #region Study Period Methods

        public void SetStudyPeriod(StudyPeriod studyPeriod)
        {
            // Here Pre carries the incoming study period, not the one being replaced, unlike the
            // project and discount-rate events.
            this._eventAggregator.GetEvent<PreProjectStudyPeriodChangedEvent>().Publish(studyPeriod);
            this._repository.SetStudyPeriod(studyPeriod);
            this._eventAggregator.GetEvent<PostProjectStudyPeriodChangedEvent>().Publish(studyPeriod);
        }
        #endregion
    }
}
