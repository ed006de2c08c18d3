/*
 * Keeps a hierarchy of cost categories as a QuikGraph bidirectional graph whose edges point from a
 * parent category to its sub-category. Main categories are those with no incoming edge and
 * frontier categories those with no outgoing edge, both computed from vertex degrees on each
 * query. Additions and removals go through internal methods that raise CostCategoryAdded or
 * CostCategoriesRemoved. The subtree queries run a depth-first search from the given category and
 * abort it once that category finishes, so only it and what lies beneath it are collected.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuikGraph;
using QuikGraph.Algorithms.Search;

namespace Versus.Infrastructure.Models
{
    public class CostBreakdownStructure : IGuidIdentifiable
    {
        /// <summary>
        /// Both events start with an empty handler so they can be raised without a null check.
        /// </summary>
        public event System.EventHandler<CostBreakdownStructureEventArgs<CostCategory>> CostCategoryAdded = (param0, param1) => { };
        public event System.EventHandler<CostBreakdownStructureEventArgs<IEnumerable<CostCategory>>> CostCategoriesRemoved = (param0, param1) => { };

        /// <summary>
        /// This graph is the only store of categories and parent-to-child links, and every property
        /// and query reads it.
        /// </summary>
        private BidirectionalGraph<CostCategory, CostEdge> _hierarchy;

        public IEnumerable<CostCategory> CostCategories
        {
            get { return _hierarchy.Vertices; }
        }

        /// <summary>
        /// The property is lazy: it rescans all vertices on each enumeration, so it reflects the
        /// graph as it is at that time.
        /// </summary>
        public IEnumerable<CostCategory> MainCostCategories
        {
            get
            {
                foreach (var costCategory in _hierarchy.Vertices)
                {
                    if (_hierarchy.InDegree(costCategory) == 0)
                    {
                        yield return costCategory;
                    }
                }
            }
        }

        public IEnumerable<CostCategory> FrontierCostCategories
        {
            get
            {
                foreach (var costCategory in CostCategories)
                {
                    if (IsFrontierCostCategory(costCategory))
                    {
                        yield return costCategory;
                    }
                }
            }
        }

        public String Classification { get; set; }

        public CostBreakdownStructure()
            : this("No name") { }

        public CostBreakdownStructure(String classification)
            : this(classification, Guid.NewGuid()) { }

        public CostBreakdownStructure(String classification, Guid guidID)
        {
            Classification = classification;
            GuidID = guidID;
            _hierarchy = new BidirectionalGraph<CostCategory, CostEdge>();
        }

        /// <summary>
        /// Creates an unnamed category with no edges, which makes it a main category.
        /// </summary>
        internal CostCategory AddMainCostCategory()
        {
            var cc = new CostCategory { Name = "No name" };
            _hierarchy.AddVertex(cc);
            this.CostCategoryAdded(this, new CostBreakdownStructureEventArgs<CostCategory>(cc));
            return cc;
        }

        /// <summary>
        /// Returns false and raises no event when the category is already in the graph.
        /// </summary>
        internal bool AddMainCostCategory(CostCategory costCategory)
        {
            if (!_hierarchy.ContainsVertex(costCategory))
            {
                _hierarchy.AddVertex(costCategory);
                this.CostCategoryAdded(this, new CostBreakdownStructureEventArgs<CostCategory>(costCategory));
                return true;
            }
            return false;
        }

        /// <summary>
        /// Links the new category under ancestor with an edge from ancestor to it, so ancestor
        /// stops being a frontier category.
        /// </summary>
        internal CostCategory AddSubCostCategory(CostCategory ancestor)
        {
            var cc = new CostCategory { Name = "No name" };
            _hierarchy.AddVertex(cc);

            var cEdge = new CostEdge(ancestor, cc);
            _hierarchy.AddEdge(cEdge);
            this.CostCategoryAdded(this, new CostBreakdownStructureEventArgs<CostCategory>(cc));
            return cc;
        }

        internal bool AddSubCostCategory(CostCategory costCategoryToBeAdded, CostCategory parent)
        {
            // An existing category is left as it is and no edge is added, so this method cannot
            // give a category a second parent.
            if (!_hierarchy.ContainsVertex(costCategoryToBeAdded))
            {
                _hierarchy.AddVertex(costCategoryToBeAdded);

                var cEdge = new CostEdge(parent, costCategoryToBeAdded);
                _hierarchy.AddEdge(cEdge);
                this.CostCategoryAdded(this, new CostBreakdownStructureEventArgs<CostCategory>(costCategoryToBeAdded));
                return true;
            }
            return false;
        }

        internal bool RemoveCostCategory(CostCategory costCategory)
        {
            // Records whether the category was present before the search; the removal event still
            // fires either way.
            bool test = false;
            if (_hierarchy.ContainsVertex(costCategory))
            {
                test = true;
            }
            var toBeRemoved = new List<CostCategory>();
            var dfs = new DepthFirstSearchAlgorithm<CostCategory, CostEdge>(_hierarchy);
            // Vertices finish in post-order, so descendants land in the list before their
            // ancestors and the given category comes last.
            dfs.FinishVertex += vertex =>
                                                   {
                                                       toBeRemoved.Add(vertex);
                                                       if (vertex == costCategory)
                                                       {
                                                           // Aborting when the given category finishes ends the
                                                           // search there, so only that category and the
                                                           // vertices reached from it are collected.
                                                           dfs.Abort();
                                                       }
                                                   };
            dfs.Compute(costCategory);
            foreach (var cc in toBeRemoved)
            {
                // Removing a vertex also drops its edges, which detaches the removed subtree from
                // its former parent.
                _hierarchy.RemoveVertex(cc);
            }
            this.CostCategoriesRemoved(this, new CostBreakdownStructureEventArgs<IEnumerable<CostCategory>>(toBeRemoved));
            return test;
        }

        #region Queries

        /// <summary>
        /// Returns direct children only, read from the category's outgoing edges.
        /// </summary>
        public IEnumerable<CostCategory> GetAdjacentSubCategories(CostCategory costCategory)
        {
            foreach (var edge in _hierarchy.OutEdges(costCategory))
            {
                yield return edge.Target;
            }
        }

        public IEnumerable<CostCategory> GetAllSubCategories(CostCategory costCategory)
        {
            var subCostCategories = new List<CostCategory>();
            var dfs = new DepthFirstSearchAlgorithm<CostCategory, CostEdge>(_hierarchy);
            dfs.FinishVertex += vertex =>
                                                    {
                                                        // The given category itself is excluded, so the
                                                        // result is every descendant in post-order.
                                                        if (!subCostCategories.Contains(vertex) &&
                                                            vertex != costCategory)
                                                        {
                                                            subCostCategories.Add(vertex);
                                                        }

                                                        if (vertex == costCategory)
                                                        {
                                                            dfs.Abort();
                                                        }
                                                    };
            dfs.Compute(costCategory);
            return subCostCategories;
        }

        public IEnumerable<CostCategory> GetFrontier(CostCategory costCategory)
        {
            var frontier = new List<CostCategory>();
            var dfs = new DepthFirstSearchAlgorithm<CostCategory, CostEdge>(_hierarchy);
            dfs.FinishVertex += vertex =>
                                                    {
                                                        // The given category is included when it has no
                                                        // children; otherwise only the leaves beneath it are
                                                        // returned.
                                                        if (IsFrontierCostCategory(vertex) &&
                                                            !frontier.Contains(vertex))
                                                        {
                                                            frontier.Add(vertex);
                                                        }

                                                        if (vertex == costCategory)
                                                        {
                                                            dfs.Abort();
                                                        }
                                                    };
            dfs.Compute(costCategory);
            return frontier;
        }

        public bool IsMainCostCategory(CostCategory costCategory)
        {
            return _hierarchy.InDegree(costCategory) == 0;
        }

        /// <summary>
        /// A category with no sub-categories counts as frontier even when it is also a main
        /// category.
        /// </summary>
        public bool IsFrontierCostCategory(CostCategory costCategory)
        {
            return _hierarchy.OutDegree(costCategory) == 0;
        }

        /// <summary>
        /// Walks upward through the first incoming edge at each step and yields the nearest parent
        /// first; for A → B → C, asking for C yields B and then A. Only one parent is followed per
        /// level, and the walk ends at a category with no incoming edge.
        /// </summary>
        public IEnumerable<CostCategory> GetParentCostCategories(CostCategory costCategory)
        {
            var cc = costCategory;
            while (cc != null)
            {
                var parents = _hierarchy.InEdges(cc).Select(e => e.Source);
                cc = parents.FirstOrDefault();
                if (cc != null)
                    yield return cc;
            }
        }

        #endregion

        #region Implementation of IGuidIdentifiable

        public Guid GuidID { get; set; }

        #endregion
    }
}
