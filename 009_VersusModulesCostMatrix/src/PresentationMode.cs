using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using EvdaLor.Animation;
using License;
using Versus.Infrastructure;
using Versus.Infrastructure.Events.CostBreakdownStructure;
using Versus.Infrastructure.Models;
 
namespace Versus.Modules.CostMatrix
{
	/// <summary>
	/// This class implements the class ModeBase and presents the CostMatrixView in presentation mode.
	/// </summary>
	public class PresentationMode : ModeBase{
		/// <summary>
		/// Holds the most recent layout data so that animation ticks and completion callbacks can
		/// rebuild the layout without being passed it again.
		/// </summary>
		private CbsTreeViewVisualSyncInfo _cachedSyncInfo;

		/// <summary>
		/// Initializes a new instance of PresentationMode.
		/// </summary>
		/// <param name="canvasManager">The canvasmanager.</param>
		public PresentationMode(CanvasManager canvasManager)
			: base(canvasManager) {
		}

		/// <summary>
		/// Handle the event that is fired when a frontier cost category is selected in the coststree.
		/// </summary>
		/// <param name="selected">The selected frontier cost category.</param>
		public override void OnCostCategorySelected(CostCategory selected) {
			// Exactly one entry ends up selected when the category is on screen. When it is not,
			// all entries are cleared.
			CanvasManager.BudgetEntryViews.ForEach(bew => bew.IsCostCategorySelected = (bew.CostCategory == selected));
		}

		/// <summary>
		/// Eventhandler that is invoked when a cost is added to the costs data structure.
		/// </summary>
		/// <param name="costCategory"></param>
		/// <param name="cost"></param>
		public override void OnCostAdded(CostCategory costCategory, Cost cost) {
			base.OnCostAdded(costCategory, cost);
		}


		#region Layout
		public override void InitVisuals(CbsTreeViewVisualSyncInfo syncInfo) {
			_cachedSyncInfo = syncInfo;
		}

		public override void ClearVisuals() {
			CanvasManager.Clear();
		}

		public override void UpdateLayout(CbsTreeViewVisualSyncInfo syncInfo) {
			// A null sync info would otherwise wipe the canvas; returning early leaves the current
			// entries in place.
			if (syncInfo == null) return;

			_cachedSyncInfo = syncInfo;

			// The layout is rebuilt from scratch each time, so every call discards all entries and
			// creates new ones.
			CanvasManager.Clear();

			// Sync-info tops use another coordinate space. Subtracting p.Y maps them onto this
			// canvas, e.g. Top 300 with p.Y 120 gives 180.
			Point p = syncInfo.GetTransformPoint(CanvasManager.Canvas);
			foreach (var info in syncInfo.SyncInfos) {
				var isLeaf = CanvasManager.ViewModel.CostBreakdownStructure.IsFrontierCostCategory(info.Item);
				var bew = CanvasManager.AddBudgetEntry(info, isLeaf, info.Item == syncInfo.SelectedCostCategory);
				Canvas.SetLeft(bew, 0);
				Canvas.SetTop(bew, info.Top - p.Y);
			}
		}

		internal override void OnPennerAnimationTimeInvalidated(object sender, EventArgs e)
		{
			UpdateLayout(_cachedSyncInfo);
		}

		/// <summary>
		/// selected must not be null: it is dereferenced for every row.
		/// </summary>
		public override void ActivateMode(CbsTreeViewVisualSyncInfo syncInfo, BudgetEntryView selected) {
			_cachedSyncInfo = syncInfo;

			// Rows before the selected one slide in from above the canvas, and rows after it from
			// below. Tree tops are mapped onto this canvas as in UpdateLayout.
			bool above = true;
			Point p = syncInfo.GetTransformPoint(CanvasManager.Canvas);
			foreach (var info in syncInfo.SyncInfos) {
				var costCategory = info.Item;
				if (costCategory == selected.CostCategory) {
					above = false;
					// Animate move into place
					// This one is the centered budgetentry in edit mode, that should be animated to it's new position
					Animator.AnimatePenner(selected, Canvas.TopProperty, PennerDoubleAnimation.Equations.QuadEaseIn, info.Top - p.Y, 400, 
					(sender, e) => {
						OnPennerAnimationComplete(sender, e);
						UpdateLayout(_cachedSyncInfo);
					});
				} else {
					var isLeaf = CanvasManager.ViewModel.CostBreakdownStructure.IsFrontierCostCategory(info.Item);
					var bew = CanvasManager.AddBudgetEntry(info, isLeaf, costCategory == syncInfo.SelectedCostCategory);

					// Animate in from top/bottom?
					double from;
					// The 50-pixel margin starts the entry fully or partly out of view, e.g. from
					// -50 above or ActualHeight + 50 below.
					if (above) from = -50;
					else from = CanvasManager.Canvas.ActualHeight + 50;

					Animator.AnimatePenner(bew, Canvas.TopProperty, PennerDoubleAnimation.Equations.CircEaseIn, from, info.Top - p.Y, 400, null, OnPennerAnimationComplete);
				}
			}
		}

		public override void DeactivateMode() {
		}
		#endregion

	}
}
