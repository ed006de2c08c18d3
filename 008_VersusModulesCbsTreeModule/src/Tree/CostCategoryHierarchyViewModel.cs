/*
 * Builds a tree of CostCategoryViewModel objects that mirrors a CostBreakdownStructure, starting
 * from its main cost categories, and keeps a second, flat list holding every node of those trees.
 * The constructor does all the work once: CreateHierarchy recurses down the adjacent
 * subcategories, then CollectCostCategoryViewModels flattens each resulting tree in order.
 */
namespace Versus.Modules.CbsTreeModule.Tree
{
    using System.Collections.Generic;
    using Versus.Infrastructure.Models;

    public class CostCategoryHierarchyViewModel
    {
        private CostBreakdownStructure _cbs;
        private List<CostCategoryViewModel> _mainCostCategories;
        /// <summary>
        /// Pre-order list of all nodes, used for lookups by CostCategory regardless of depth.
        /// </summary>
        private List<CostCategoryViewModel> _costCategoryViewModels;

        public IEnumerable<CostCategoryViewModel> MainCostCategories
        {
            get
            {
                return _mainCostCategories;
            }
        }

        public IEnumerable<CostCategoryViewModel> CostCategoryViewModels
        {
            get
            {
                return _costCategoryViewModels;
            }
        }

        public string Classification
        {
            get
            {
                return _cbs.Classification;
            }
        }

        public CostCategoryHierarchyViewModel(CostBreakdownStructure cbs)
        {
            _cbs = cbs;


            _mainCostCategories = new List<CostCategoryViewModel>();
            foreach (CostCategory costCategory in _cbs.MainCostCategories)
            {
                _mainCostCategories.Add(CreateHierarchy(costCategory, null));
            }

            // Built only after the trees are complete, so it covers every node created above; if
            // A's SuccessorCostCategories are B then C, and B's is D, the list is A, B, D, C.
            _costCategoryViewModels = new List<CostCategoryViewModel>();
            foreach (CostCategoryViewModel ccvm in _mainCostCategories)
                CollectCostCategoryViewModels(ccvm, _costCategoryViewModels);
        }

        private CostCategoryViewModel CreateHierarchy(CostCategory costCategory, CostCategoryViewModel parent)
        {
            // A new view model is created on every visit, so a category reached through two
            // parents gets two separate view models.
            CostCategoryViewModel newCCVM = new CostCategoryViewModel(costCategory, parent);

            if (_cbs.IsMainCostCategory(costCategory))
            {
                newCCVM.IsMainCostCategory = true;
            }
            else
            {
                newCCVM.IsMainCostCategory = false;
            }

            // IsLeaf comes from the structure's frontier test, not from counting the children
            // added below.
            newCCVM.IsLeaf = _cbs.IsFrontierCostCategory(costCategory);


            foreach (CostCategory cp in _cbs.GetAdjacentSubCategories(costCategory))
            {
                newCCVM.AddSuccessor(CreateHierarchy(cp, newCCVM));
            }
            return newCCVM;
        }
        
        private void CollectCostCategoryViewModels(CostCategoryViewModel ccVM, List<CostCategoryViewModel> collection)
        {
            collection.Add(ccVM);
            foreach (CostCategoryViewModel childCCVM in ccVM.SuccessorCostCategories)
            {
                CollectCostCategoryViewModels(childCCVM, collection);
            }
        }
    }
}
