using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using EvdaLor.Animation;
using Versus.Infrastructure;
using Versus.Infrastructure.Events.CostBreakdownStructure;
using Versus.Infrastructure.Models;
 
namespace Versus.Modules.CostMatrix
{
	/// <summary>
	/// This class implements the class ModeBase and presents the CostMatrixView in edit mode.
	/// </summary>
	public class EditMode : ModeBase{
		/// <summary>
		/// Holds the costs view model that is placed on the canvas under the single entry.
		/// </summary>
		private CostsViewModel _costsViewModel;

		/// <summary>
		/// Initializes a new instance of EditMode.
		/// </summary>
		/// <param name="canvasManager">The canvasManager.</param>
		/// <param name="costsViewModel">The viewModel cor the costsView</param>
		public EditMode(CanvasManager canvasManager, CostsViewModel costsViewModel)
			: base(canvasManager) {
			_costsViewModel = costsViewModel;
		}

		/// <summary>
		/// Handle the event that is fired when a frontier cost category is selected in the coststree.
		/// </summary>
		/// <param name="selected">The selected frontier cost category.</param>
		public override void OnCostCategorySelected(CostCategory selected) {
			// Assume one and only one bew is visible in EditMode.
			var bew = CanvasManager.BudgetEntryViews.First();
			// Edit mode keeps one entry and retargets it, rather than creating a new entry for
			// each selection.
			bew.CostCategory = selected;
			_costsViewModel.CostCategory = selected;
		}

		/// <summary>
		/// Eventhandler that is invoked when a cost is added to the costs data structure.
		/// </summary>
		/// <param name="costCategory"></param>
		/// <param name="cost"></param>
		public override void OnCostAdded(CostCategory costCategory, Cost cost) {
			base.OnCostAdded(costCategory, cost);
			// Only the costs list showing the affected category is told about the new cost.
			if(_costsViewModel.CostCategory == costCategory) {
				 _costsViewModel.OnCostAdded();
			}
		}

		/// <summary>
		/// Eventhandler that is invoked when the net present value of a cost category is changed.
		/// </summary>
		/// <param name="costCategory"></param>
		public override void OnCostCategoryNetPresentValueChanged(CostCategory costCategory) {
			var budgetEntry = CanvasManager.BudgetEntryViews
					.Where(b => b.CostCategory == costCategory)
					.FirstOrDefault();
			if (budgetEntry != null) {
				budgetEntry.OnCostCategoryNetPresentValueChanged();
				// The costs list is refreshed only when the changed category has an entry on the
				// canvas.
				_costsViewModel.OnCostChanged();
			}
		}

		#region Layout
		/// <summary>
		/// Initializes the visuals for the mode.
		/// </summary>
		/// <param name="syncInfo">The syncInfo.</param>
		public override void InitVisuals(CbsTreeViewVisualSyncInfo syncInfo) {
			// assume we have only one and only one!
			var info = syncInfo.SyncInfos.Where(s => s.Item == syncInfo.SelectedCostCategory).First();
			var isLeaf = CanvasManager.ViewModel.CostBreakdownStructure.IsFrontierCostCategory(info.Item);

			// The single entry is always marked selected in this mode.
			var bew = CanvasManager.AddBudgetEntry(info, isLeaf, true);
			_costsViewModel.CostCategory = bew.CostCategory;
			// The costs view model is added as a canvas child beside the entry. Clear later
			// removes it with all other children.
			CanvasManager.Canvas.Children.Add(_costsViewModel);
				_costsViewModel.ApplyTemplate();
		}

		/// <summary>
		/// Clears the visuals.
		/// </summary>
		public override void ClearVisuals() {
			CanvasManager.Clear();
		}

		/// <summary>
		/// 20 below the entry's top of 20, matching top + 20 used elsewhere.
		/// </summary>
		public static double CostsViewModelTop { get { return 40; } }
		/// <summary>
		/// Updates the layout.
		/// </summary>
		/// <param name="syncInfo">The syncInfo.</param>
		public override void UpdateLayout(CbsTreeViewVisualSyncInfo syncInfo) {
			if(CanvasManager == null) return;
			if (CanvasManager.BudgetEntryViews == null) return;
			// The layout assumes exactly one entry. While the activation animation still has the
			// other entries on the canvas, this returns without changing anything.
			if(CanvasManager.BudgetEntryViews.Count() != 1) return;

			// in EditMode there should be only one BudgetEntryView
			var bew = CanvasManager.BudgetEntryViews.First();
			Canvas.SetTop(bew, 20);
			_costsViewModel.CostCategory = bew.CostCategory;
			Canvas.SetLeft(_costsViewModel, 0);
			Canvas.SetTop(_costsViewModel, CostsViewModelTop);
		}

		internal override void OnPennerAnimationTimeInvalidated(object sender, EventArgs e)
		{
			// in EditMode there should be only one BudgetEntryView
			var bew = CanvasManager.BudgetEntryViews.First();
			var top = 20.0;
			Canvas.SetTop(bew, top);
			Canvas.SetLeft(_costsViewModel, 0);
			Canvas.SetTop(_costsViewModel, top + 20);
		}

		/// <summary>
		/// Activates the mode.
		/// </summary>
		/// <param name="syncInfo">The cached syncInfo.</param>
		/// <param name="selected">The selected cost category.</param>
		public override void ActivateMode(CbsTreeViewVisualSyncInfo syncInfo, BudgetEntryView selected) {
			var addFirst = false;
			var duration1 = 300;
			var duration2 = 400;

			var top = Canvas.GetTop(selected);
			// The distance used to push the entries below the selected one downward and out of
			// view.
			var delta = CanvasManager.Canvas.ActualHeight - Canvas.GetTop(selected) + selected.ActualHeight;

			var budgetEntries = CanvasManager.BudgetEntryViews;
			// Every non-selected entry runs a completion callback. The entries are pruned after
			// the last one.
			var toRemove = budgetEntries.Count() - 1;
			var counter = 0;

			foreach (var bew in budgetEntries) {
				if (bew == selected) {
					// This one is the centered budgetentry in edit mode, that should be animated from it's old position up to top:20
					addFirst = true;
					var to = 20.0;
					
					Animator.AnimatePenner(bew, Canvas.TopProperty, PennerDoubleAnimation.Equations.QuadEaseIn, to, duration2, null, 
					(sender, e) => {
						OnPennerAnimationComplete(sender, e);
						_costsViewModel.CostCategory = selected.CostCategory;
						// The costs view is added only after the selected entry reaches its place
						// at top 20, so it appears directly under the entry.
						CanvasManager.Canvas.Children.Add(_costsViewModel);
						_costsViewModel.ApplyTemplate();
						Canvas.SetLeft(_costsViewModel, 0);
						Canvas.SetTop(_costsViewModel, to + 20);
					});
				} else {
					double dy;
					DependencyProperty prop;
					if (addFirst) {
						dy = delta;
						prop = Canvas.TopProperty;
					} else {
						dy = -top;
						prop = Canvas.TopProperty;
					}

					
					Animator.AnimatePenner(bew, prop, PennerDoubleAnimation.Equations.QuadEaseIn, Canvas.GetTop(bew) + dy, duration1, null, 
					(sender, e) => {
						counter++;
						OnPennerAnimationComplete(sender, e);
						// Removal runs once. The callback that brings counter up to toRemove
						// removes every entry except the selected one.
						if (counter == toRemove) {
							var removes = new List<BudgetEntryView>(CanvasManager
								.BudgetEntryViews.Where(x => x != selected));
							foreach (var s in removes) {
								CanvasManager.RemoveBudgetEntry(s);
							}
						}
					});
				}
			}

		}

		/// <summary>
		/// Deactivates the mode.
		/// </summary>
		public override void DeactivateMode() {
			// Only the costs view is removed; the entries are left for the caller to clear.
			CanvasManager.Canvas.Children.Remove(_costsViewModel);
		}

		#endregion
	}
}
