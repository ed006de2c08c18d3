namespace Versus.Infrastructure.Models
{
    using System.Linq;

    /// <summary>
    /// Holds the current project, its cost breakdown structure and its budget. Every change goes
    /// through here; VersusRepositoryEventified wraps it to publish events around the changes.
    /// </summary>
    public class VersusRepository
    {
        #region Properties

        /// <summary>
        /// Null until the first SetProject.
        /// </summary>
        public Project Project { get; private set; }

        public Budget Budget { get; private set; }

        /// <summary>
        /// Null until the first SetCostBreakdownStructure.
        /// </summary>
        public CostBreakdownStructure CostBreakdownStructure { get; private set; }

        #endregion

        #region Project

        public void SetProject(Project project)
        {
            Project = project;
        }

        public void SetStudyPeriod(StudyPeriod studyPeriod)
        {
            Project.StudyPeriod = studyPeriod;
        }

        public void SetDiscountRate(DiscountRate discountRate)
        {
            Project.DiscountRate = discountRate;
        }

        /// <summary>
        /// Sets the project's rate and moves each alternative's rate by the same amount, so an
        /// alternative on the project's rate follows it and one off it keeps its distance.
        /// </summary>
        public void SetDiscountRateAndTransalteAlternativeDiscountRates(DiscountRate discountRate)
        {
            double change = discountRate.Rate - (Project.DiscountRate != null ? Project.DiscountRate.Rate : 0);
            foreach (Alternative alternative in Project.Alternatives.Where(a => a.DiscountRate != null))
            {
                alternative.DiscountRate = new DiscountRate(alternative.DiscountRate.Rate + change);
            }
            SetDiscountRate(discountRate);
        }

        public void SetDiscountRateOnAlternative(DiscountRate discountRate, Alternative alternative)
        {
            alternative.DiscountRate = discountRate;
        }

        public bool AddAlternative(Alternative alternative)
        {
            return Project.AddAlternative(alternative);
        }

        public bool RemoveAlternative(Alternative alternative)
        {
            return Project.RemoveAlternative(alternative);
        }

        #endregion

        #region Cost Breakdown Structure

        public void SetCostBreakdownStructure(CostBreakdownStructure costBreakdownStructure)
        {
            CostBreakdownStructure = costBreakdownStructure;
        }

        public bool AddMainCostCategory(CostCategory costCategory)
        {
            return CostBreakdownStructure.AddMainCostCategory(costCategory);
        }

        public bool AddSubCostCategory(CostCategory costCategory, CostCategory parent)
        {
            return CostBreakdownStructure.AddSubCostCategory(costCategory, parent);
        }

        /// <summary>
        /// Removes the category with all its subcategories.
        /// </summary>
        public bool RemoveCostCategory(CostCategory costCategory)
        {
            return CostBreakdownStructure.RemoveCostCategory(costCategory);
        }

        #endregion

        #region Budget

        public void SetBudget(Budget budget)
        {
            Budget = budget;
        }

        public bool AddBudgetItem(BudgetItem item)
        {
            return Budget.AddBudgetItem(item);
        }

        public bool RemoveBudgetItem(BudgetItem item)
        {
            return Budget.RemoveBudgetItem(item);
        }

        public BudgetItem RemoveBudgetItem(Cost cost)
        {
            return Budget.RemoveBudgetItem(cost);
        }

        #endregion
    }
}
