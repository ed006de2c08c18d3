/*
 * Adds TreeView extension methods that expand every branch, or find and select one item, by
 * walking the WPF item containers depth first. Containers exist only for items whose parent's
 * generator has produced them. Each walk therefore expands a branch and, if its children are not
 * yet generated, defers the recursion to a StatusChanged handler that removes itself. As a result
 * SelectItem may finish later, and HasPendingGeneration reports that searches below a branch are
 * still outstanding, so that branch is not collapsed while one of them could still select the
 * item.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace VersusApp
{
    public static class TalravioTreeViewHelper
    {
        public static void ExpandAll(this TreeView treeView)
        {
            ExpandSubContainers(treeView);
        }

        /// <summary>
        /// Items without a TreeViewItem container, or with no children, are skipped, because the as
        /// cast yields null when no TreeViewItem container is available.
        /// </summary>
        private static void ExpandSubContainers(ItemsControl parentContainer)
        {
            foreach (object item in parentContainer.Items)
            {
                TreeViewItem currentContainer = parentContainer.ItemContainerGenerator.ContainerFromItem(item) as TreeViewItem;

                if (currentContainer != null && currentContainer.Items.Count > 0)
                {
                    currentContainer.IsExpanded = true;

                    if (currentContainer.ItemContainerGenerator.Status != System.Windows.Controls.Primitives.GeneratorStatus.ContainersGenerated)
                    {
                        // eh starts as null so the anonymous method can refer to itself and
                        // unsubscribe once the children are generated; intermediate status changes
                        // leave it attached.
                        EventHandler eh = null;
                        eh =
                                     delegate
                                     {
                                         if (currentContainer.ItemContainerGenerator.Status == System.Windows.Controls.Primitives.GeneratorStatus.ContainersGenerated)
                                         {
                                             ExpandSubContainers(currentContainer);
                                             currentContainer.ItemContainerGenerator.StatusChanged -= eh;
                                         }
                                     };

                        currentContainer.ItemContainerGenerator.StatusChanged += eh;
                    }
                    else
                    {
                        ExpandSubContainers(currentContainer);
                    }
                }
            }
        }

        public static void SelectItem(this TreeView treeView, object item)
        {
            ExpandAndSelectItem(treeView, item);
        }

        /// <summary>
        /// Checks the direct children first, matching by reference because both operands are typed
        /// object, and selects, scrolls to and focuses a hit. Only then does it descend into each
        /// branch in turn. Returns true only when the item was selected synchronously; a match
        /// found later by a deferred handler is not reported to the caller.
        /// </summary>
        private static bool ExpandAndSelectItem(ItemsControl parentContainer, object itemToSelect)
        {
            foreach (object item in parentContainer.Items)
            {
                TreeViewItem tvi = parentContainer.ItemContainerGenerator.ContainerFromItem(item) as TreeViewItem;

                if (item == itemToSelect && tvi != null)
                {
                    tvi.IsSelected = true;
                    tvi.BringIntoView();
                    tvi.Focus();
                    
                    return true;
                }
            }

            foreach (object item in parentContainer.Items)
            {
                TreeViewItem currentContainer = parentContainer.ItemContainerGenerator.ContainerFromItem(item) as TreeViewItem;

                if (currentContainer != null && currentContainer.Items.Count > 0)
                {
                    // The earlier expansion state is kept so that a branch opened only for the
                    // search can be restored when the item is not under it.
                    bool wasExpanded = currentContainer.IsExpanded;
                    currentContainer.IsExpanded = true;

                    if (currentContainer.ItemContainerGenerator.Status != System.Windows.Controls.Primitives.GeneratorStatus.ContainersGenerated)
                    {
                        EventHandler eh = null;
                        eh =
                                     delegate
                                     {
                                         if (currentContainer.ItemContainerGenerator.Status == System.Windows.Controls.Primitives.GeneratorStatus.ContainersGenerated)
                                         {
                                             // In the deferred case a fruitless branch is
                                             // collapsed outright rather than restored, and only
                                             // when no deeper generation is pending, since a
                                             // pending handler below might still select the item.
                                             if (!ExpandAndSelectItem(currentContainer, itemToSelect) && !HasPendingGeneration(currentContainer))
                                             {
                                                 currentContainer.IsExpanded = false;
                                             }
                                             currentContainer.ItemContainerGenerator.StatusChanged -= eh;
                                         }
                                     };

                        currentContainer.ItemContainerGenerator.StatusChanged += eh;
                    }
                    else if (!ExpandAndSelectItem(currentContainer, itemToSelect))
                    {
                        if (!HasPendingGeneration(currentContainer))
                        {
                            currentContainer.IsExpanded = wasExpanded;
                        }
                    }
                    else
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// True when any generated descendant with children is still waiting on its generator. For
        /// example, a child whose status is not ContainersGenerated returns true at once, while a
        /// fully generated subtree returns false only after every branch has been visited.
        /// </summary>
        private static bool HasPendingGeneration(ItemsControl container)
        {
            foreach (object item in container.Items)
            {
                TreeViewItem child = container.ItemContainerGenerator.ContainerFromItem(item) as TreeViewItem;

                if (child != null && child.Items.Count > 0 &&
                    (child.ItemContainerGenerator.Status != System.Windows.Controls.Primitives.GeneratorStatus.ContainersGenerated || HasPendingGeneration(child)))
                {
                    return true;
                }
            }

            return false;
        }
    }
}
