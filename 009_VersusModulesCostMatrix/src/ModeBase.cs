using System.Linq;
using System.Windows.Media.Animation;
using Versus.Infrastructure;
using Versus.Infrastructure.Events.CostBreakdownStructure;
using Versus.Infrastructure.Models;
 
namespace Versus.Modules.CostMatrix
{
	/// <summary>
	/// Abstract class that forces the derived classes to implement a common interface.
	/// The classes implementing the ModeBase class will define the presentation mode of the CostMatrixView.
	/// </summary>
	public abstract class ModeBase {
		/// <summary>
		/// Shared by all modes, so switching modes keeps the same canvas and entry list.
		/// </summary>
		protected CanvasManager CanvasManager {
			get; private set;
		}

		/// <summary>
		/// Initializes a new instance of ModeBase.
		/// </summary>
		/// <param name="canvasManager"></param>
		public ModeBase(CanvasManager canvasManager) {
			this.CanvasManager = canvasManager;
		}

		#region Eventhandlers
		/// <summary>
		/// Eventhandler that is invoked when a cost is added to the costs data structure.
		/// </summary>
		/// <param name="costCategory"></param>
		/// <param name="cost"></param>
		public virtual void OnCostAdded(CostCategory costCategory, Cost cost) {
			// Only the first entry for the category is updated. When no entry shows that category,
			// the event is ignored.
			var budgetEntry = CanvasManager.BudgetEntryViews
					.Where(b => b.CostCategory == costCategory)
					.FirstOrDefault();
			if(budgetEntry != null) {
				budgetEntry.OnCostAdded();
			}
		}

		/// <summary>
		/// Eventhandler that is invoked when the net present value of a cost category is changed.
		/// </summary>
		/// <param name="costCategory"></param>
		public virtual void OnCostCategoryNetPresentValueChanged(CostCategory costCategory) {
			var budgetEntry = CanvasManager.BudgetEntryViews
					.Where(b => b.CostCategory == costCategory)
					.FirstOrDefault();
			if(budgetEntry != null) {
				budgetEntry.OnCostCategoryNetPresentValueChanged();
			}
		}

		/// <summary>
		/// Updates all budget entries if the global setting for baseline
		/// cost category is changed.
		/// </summary>
		/// <param name="newBaselineAlternative"></param>
		public virtual void OnBaselineAlternativeChanged(Alternative newBaselineAlternative) {
			// A baseline change can alter every entry's displayed value, so all entries are
			// refreshed, not just one.
			foreach(var budgetEntry in CanvasManager.BudgetEntryViews) {
				budgetEntry.OnCostCategoryNetPresentValueChanged();
			}
		}

		// Called when the animation completes. Detaches the animation handlers from the animation.
		internal void OnPennerAnimationComplete(object sender, System.EventArgs e) {
			// The cast to AnimationTimeline gives null for any other sender, and then nothing is
			// detached.
			var a = sender as AnimationTimeline;
			if(a != null) {
				a.Completed -= OnPennerAnimationComplete;
				a.CurrentTimeInvalidated -= OnPennerAnimationTimeInvalidated;
			}
		}
		#endregion

		#region Methods
		/// <summary>
		/// Handle the event that is fired when a frontier cost category is selected in the coststree.
		/// </summary>
		/// <param name="selected">The selected frontier cost category.</param>
		public abstract void OnCostCategorySelected(CostCategory selected);
		
		/// <summary>
		/// Handle the OnPennerAnimationTimeInvalidated, that is fired when a animation updates. Used togheter with the CostBreakdownStructureCache
		/// that again is used to build the budgetEntries.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		internal abstract void OnPennerAnimationTimeInvalidated(object sender, System.EventArgs e);

		/// <summary>
		/// Gives the mode a chance to initialize its visuals before activation.
		/// </summary>
		/// <remarks>Since Stacks is a virtualized panel, we cannot count on visuals or items to be
		/// available when the mode is changed. The sync info data is cached,
		/// and this method is used to pass that cached data to the mode.
		/// </remarks>
		/// <param name="syncInfo">The cached sync info.</param>
		public abstract void InitVisuals(CbsTreeViewVisualSyncInfo syncInfo);
		
		/// <summary>
		/// Clears the visuals of the mode.
		/// </summary>
		public abstract void ClearVisuals();
		/// <summary>
		/// Updates the layout of the view/mode.
		/// </summary>
		/// <param name="syncInfo">The cached syncinfo structure.</param>
		public abstract void UpdateLayout(CbsTreeViewVisualSyncInfo syncInfo);
		/// <summary>
		/// Deactiveates the current mode.
		/// </summary>
		public abstract void DeactivateMode();
		/// <summary>
		/// Activates the current mode.
		/// </summary>
		/// <param name="syncInfo"></param>
		/// <param name="selected"></param>
		public abstract void ActivateMode(CbsTreeViewVisualSyncInfo syncInfo, BudgetEntryView selected);
		#endregion
	}
}
