/*
 * Builds a tree of CategoryNode from the cost breakdown structure's main categories downward,
 * shows it fully expanded and preselects a category. The preselected category is the one chosen
 * earlier in the wizard or, failing that, the one selected in the program. Each selection change
 * writes the chosen category, or null, into the view model shared with the other wizard pages. It
 * then reports the new button states through NavigationalPossibilitiesChanged, so Next is enabled
 * only while a category is chosen.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Versus.Infrastructure.Models;

namespace VersusApp
{
    /// <summary>
    /// Wizard page for choosing the cost category the new costs are booked in: a category without
    /// subcategories of the cost breakdown structure. It starts on the category selected in the
    /// program.
    /// </summary>
    public partial class CostWizardCostCategoryPage : UserControl, IAutonomousCostWizardPage<CostCategory>
    {
        /// <summary>
        /// A category of the tree with its subcategories.
        /// </summary>
        public class CategoryNode
        {
            public CostCategory CostCategory { get; set; }
            public IEnumerable<CategoryNode> SubCategories { get; set; }
        }

        private readonly CostWizardViewModel _viewModel;

        public CostWizardCostCategoryPage(CostWizardViewModel viewModel)
        {
            _viewModel = viewModel;
            InitializeComponent();
            var cbs = viewModel.CostBreakdownStructure;
            // The tree is a snapshot built once here; categories added to the structure later do
            // not appear on this page.
            _costCategoryTreeView.ItemsSource = cbs.MainCostCategories.Select(c => Node(cbs, c)).ToList();
            // Runs on each Loaded, so coming back to the page selects the stored choice again.
            Loaded += (sender, e) =>
            {
                _costCategoryTreeView.ExpandAll();
                // The wizard's own choice wins over the program's, so stepping back and forth
                // keeps what the user picked.
                CostCategory start = _viewModel.CostCategorySelectedInWizard ?? _viewModel.CostCategorySelectedInUI;
                if (start != null)
                    _costCategoryTreeView.SelectItem(FindNode((IEnumerable<CategoryNode>)_costCategoryTreeView.ItemsSource, start));
            };
        }

        private static CategoryNode Node(CostBreakdownStructure cbs, CostCategory costCategory)
        {
            // Recursive, so each node gets all its descendants; ToList fixes the tree once instead
            // of re-running the queries on each enumeration.
            return new CategoryNode { CostCategory = costCategory, SubCategories = cbs.GetAdjacentSubCategories(costCategory).Select(c => Node(cbs, c)).ToList() };
        }

        /// <summary>
        /// Depth-first search in tree order, a node before its subcategories; returns null when no
        /// node holds the category.
        /// </summary>
        private static CategoryNode FindNode(IEnumerable<CategoryNode> nodes, CostCategory costCategory)
        {
            foreach (CategoryNode node in nodes)
            {
                if (node.CostCategory == costCategory)
                    return node;
                CategoryNode found = FindNode(node.SubCategories, costCategory);
                if (found != null)
                    return found;
            }
            return null;
        }

        private bool IsChosen
        {
            // True only after the selection handler has stored a category without subcategories.
            get { return _viewModel.CostCategorySelectedInWizard != null; }
        }

        private void CostCategoryTreeView_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // NewValue is null when the selection is cleared, which clears the wizard's choice;
            // selecting a parent category also stores null and disables Next.
            var node = e.NewValue as CategoryNode;
            // Only a category without subcategories takes costs.
            _viewModel.CostCategorySelectedInWizard = node != null && _viewModel.CostBreakdownStructure.IsFrontierCostCategory(node.CostCategory) ? node.CostCategory : null;
            // Pushes the recomputed states at once, so Next follows the selection.
            NavigationalPossibilitiesChanged(Activate());
        }

        public string MainInstruction
        {
            get { return "Velg hvilken kostnadskategori kostnaden skal legges i"; }
        }

        /// <summary>
        /// The empty default handlers let these events be raised without null checks.
        /// </summary>
        public event NavigationalPossibilitiesChangedEventHandler NavigationalPossibilitiesChanged = delegate { };

        public event AutonomousCostWizardPageEventHandler<CostCategory> Done = delegate { };

        public NavigationalPossibilities Activate()
        {
            return new NavigationalPossibilities { Previous = NavigationalPossibilities.State.Enabled, Next = NavigationalPossibilities.EnableIf(IsChosen) };
        }
    }
}
