/*
 * Payload for keeping visuals in step with a cost-breakdown tree view. It bundles the TreeView,
 * the selected CostCategory and the per-item sync entries. GetTransformPoint gives subscribers
 * positions in the tree view's own coordinates, so they can align their visuals with its rows.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Microsoft.Practices.Composite.Wpf.Events;
using Versus.Infrastructure.Models;

namespace Versus.Infrastructure.Events.CostBreakdownStructure
{
  public class CbsTreeViewVisualSyncInfo
  {
    private TreeView _treeView;
    private IEnumerable<TreeViewVisualSyncInfo<CostCategory>> _syncInfos;
    public CbsTreeViewVisualSyncInfo(TreeView treeView, CostCategory selectedCostCategory, IEnumerable<TreeViewVisualSyncInfo<CostCategory>> syncInfos)
    {
      _treeView = treeView;
      SelectedCostCategory = selectedCostCategory;
      _syncInfos = syncInfos;
    }
    public IEnumerable<TreeViewVisualSyncInfo<CostCategory>> SyncInfos { get { return _syncInfos; } }
    /// <summary>
    /// Returns where the visual's top-left corner falls in tree-view coordinates. WPF's
    /// TransformToVisual throws if the two visuals share no common ancestor.
    /// </summary>
    public Point GetTransformPoint(Visual visual)
    {
      GeneralTransform transform = visual.TransformToVisual(_treeView);
      return transform.Transform(new Point(0, 0));
    }

    /// <summary>
    /// The internal setter lets only this assembly change the selection after construction.
    /// </summary>
    public CostCategory SelectedCostCategory { get; internal set; }
  }

  public class CostBreakdownStructureTreeViewSyncEvent : CompositeWpfEvent<CbsTreeViewVisualSyncInfo>
  {
  }
}
