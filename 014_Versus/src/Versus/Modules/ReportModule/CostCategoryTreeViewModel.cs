/*
 * Builds a checkbox tree of cost categories whose checked nodes can be read back as a flat list.
 * The constructor creates one root node per main cost category and recursively attaches the
 * adjacent subcategories below each one. SelectAll and SelectNone set the check state on the root
 * nodes. SelectedItems walks every node through the FlattenHierarchy extension to collect the
 * chosen categories.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Gui;
using System.Windows;
using Versus.Infrastructure.Models;

namespace Versus.Modules.ReportModule
{
    public class CostCategoryTreeViewModel
    {
        #region Fields

        /// <summary>
        /// Holds only the top-level nodes; descendants are reached through each node's Children.
        /// </summary>
        private List<TreeViewWithCheckBoxesViewModel<CostCategory>> _roots;

        #endregion

        #region Properties

        /// <summary>
        /// Gets the root TreeNodes.
        /// </summary>
        public IEnumerable<TreeViewWithCheckBoxesViewModel<CostCategory>> Roots { get { return _roots; } }

        #endregion

        #region Constructor

        public CostCategoryTreeViewModel(CostBreakdownStructure cbs)
        {
            _roots = new List<TreeViewWithCheckBoxesViewModel<CostCategory>>();

            BuildViewModels(cbs);
        }


        private void BuildViewModels(CostBreakdownStructure cbs)
        {
            // Roots appear in the order MainCostCategories yields them.
            foreach (CostCategory cc in cbs.MainCostCategories)
            {
                TreeViewWithCheckBoxesViewModel<CostCategory> viewModel = new TreeViewWithCheckBoxesViewModel<CostCategory>(cc);
                _roots.Add(viewModel);
                AddChildren(cbs, viewModel, cc);
            }
        }

        /// <summary>
        /// Adds the direct subcategories and recurses into each, so every category stands once,
        /// under its own parent.
        /// </summary>
        private void AddChildren(CostBreakdownStructure cbs, TreeViewWithCheckBoxesViewModel<CostCategory> parent, CostCategory cc)
        {
            foreach(CostCategory child in cbs.GetAdjacentSubCategories(cc))
            {
                TreeViewWithCheckBoxesViewModel<CostCategory> viewModel = parent.AddChild(child);
                AddChildren(cbs, viewModel, child);
            }
        }

        #endregion

        /// <summary>
        /// IsChecked is set on root nodes only, here and in SelectNone.
        /// </summary>
        public void SelectAll()
        {
            foreach (var c in _roots)
            {
                c.IsChecked = true;
            }
        }

        public void SelectNone()
        {
            foreach (var c in _roots)
            {
                c.IsChecked = false;
            }
        }

        public IEnumerable<CostCategory> SelectedItems
        {
            get
            {
                // Nodes are visited depth-first, each parent before its children, and a null check
                // state counts as selected just like true. For a root A with children B (which
                // holds D) and C, the order is A, B, D, C.
                return from cc in _roots.SelectMany(root => root.FlattenHierarchy(item => item.Children))
                       where cc.IsChecked == true || cc.IsChecked == null
                       select cc.Item;
            }
        }

    }

    public static class LinqToHierarchical
    {
        /// <summary>
        /// Yields lazily: first the node itself, then each child's whole subtree in turn. A null
        /// child sequence makes the node a leaf. The selector is invoked twice per node, so it must
        /// return the same sequence both times.
        /// </summary>
        public static IEnumerable<T> FlattenHierarchy<T>(this T node, Func<T, IEnumerable<T>> getChildEnumerator)
        {
            yield return node;

            if (getChildEnumerator(node) != null)
            {
                foreach (T child in getChildEnumerator(node))
                {
                    foreach (T childOrChildsChild in child.FlattenHierarchy(getChildEnumerator))
                    {
                        yield return childOrChildsChild;
                    }
                }
            }
        }
    }
}
