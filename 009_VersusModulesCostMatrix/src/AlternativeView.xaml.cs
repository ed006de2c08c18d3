using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Composite.Wpf.Commands;
using Versus.Infrastructure;
using Versus.Infrastructure.Commands;
using Versus.Infrastructure.Events.CostBreakdownStructure;
using Versus.Infrastructure.Models;
using Versus.Infrastructure.Services;

namespace Versus.Modules.CostMatrix
{
	/// <summary>
	/// One column of the cost matrix: the alternative's header and, on a canvas, its cells. In
	/// presentation mode there is a cell for each row of the cost breakdown tree; in edit mode the
	/// selected category's cell with its costs under it.
	/// </summary>
	public partial class AlternativeView : UserControl {
		private readonly ICurrencyFormatterService _currencyFormatter;
		private readonly IGraphicalUserInterfaceService _guiService;
		private readonly List<BudgetEntryView> _budgetEntryViews = new List<BudgetEntryView>();
		private CanvasManager _canvasManager;
		private EditMode _editMode;
		private PresentationMode _presentationMode;
		private ModeBase _mode;
		private CbsTreeViewVisualSyncInfo _cachedSyncInfo;

		public event EventHandler<DataEventArgs<CostCategory>> CostCategorySelected = delegate { };
		public event EventHandler<DataEventArgs<CostCategory>> CostCategoryToggleExpandCollapse = delegate { };
		public event EventHandler<DataEventArgs<ViewMode>> ViewModeChanged = delegate { };

		public AlternativeView(ICurrencyFormatterService currencyFormatter, IGraphicalUserInterfaceService guiService) {
			_currencyFormatter = currencyFormatter;
			_guiService = guiService;
			InitializeComponent();
		}

		/// <summary>
		/// Setting the model builds the cells' manager and the two modes; the column starts in the
		/// program's current view mode.
		/// </summary>
		public AlternativeModel ViewModel {
			get { return DataContext as AlternativeModel; }
			set {
				DataContext = value;
				_canvasManager = new CanvasManager(value, _canvas, _budgetEntryViews, BudgetEntryView_MouseButtonDown,
					new DelegateCommand<BudgetEntryView>(AddCost),
					new DelegateCommand<CostCategory>(costCategory => CostCategoryToggleExpandCollapse(this, new DataEventArgs<CostCategory>(costCategory))),
					new DelegateCommand<BudgetEntryView>(ChangeViewMode));
				_editMode = new EditMode(_canvasManager, new CostsViewModel(value.NetPresentValueService, _currencyFormatter, value.Budget, value.Alternative,
					null, value.EditCostCommand, value.DeleteCostCommand, value.StudyPeriod, value.SparklineType));
				_presentationMode = new PresentationMode(_canvasManager);
				_mode = ModeOf(_guiService.ViewMode);
			}
		}

		private ModeBase ModeOf(ViewMode viewMode) {
			return viewMode == ViewMode.Edit ? (ModeBase)_editMode : _presentationMode;
		}

		private void BudgetEntryView_MouseButtonDown(object sender, MouseButtonEventArgs e) {
			CostCategorySelected(this, new DataEventArgs<CostCategory>(((BudgetEntryView)sender).CostCategory));
		}

		/// <summary>
		/// Selects the cell's category, then asks the program to add a cost to it.
		/// </summary>
		private void AddCost(BudgetEntryView budgetEntryView) {
			CostCategorySelected(this, new DataEventArgs<CostCategory>(budgetEntryView.CostCategory));
			new VersusCommandsProxy().AddCostCommand.Execute(null);
		}

		/// <summary>
		/// Selects the cell's category and asks for the other mode: its details from the
		/// presentation, the overview from the editing.
		/// </summary>
		private void ChangeViewMode(BudgetEntryView budgetEntryView) {
			CostCategorySelected(this, new DataEventArgs<CostCategory>(budgetEntryView.CostCategory));
			ViewModeChanged(this, new DataEventArgs<ViewMode>(_mode == _editMode ? ViewMode.Presentation : ViewMode.Edit));
		}

		/// <summary>
		/// Moves the cells into the new mode: animated from the selected cell when there is one,
		/// else drawn anew.
		/// </summary>
		public void OnModeChange(ViewMode viewMode) {
			ModeBase newMode = ModeOf(viewMode);
			if (newMode == _mode)
				return;
			ModeBase oldMode = _mode;
			_mode = newMode;
			oldMode.DeactivateMode();
			if (_cachedSyncInfo == null)
				return;

			BudgetEntryView selected = _budgetEntryViews.FirstOrDefault(b => b.IsCostCategorySelected);
			if (selected != null) {
				_mode.ActivateMode(_cachedSyncInfo, selected);
			} else {
				oldMode.ClearVisuals();
				InitVisuals();
			}
		}

		private void InitVisuals() {
			if (_mode == _editMode && !_cachedSyncInfo.SyncInfos.Any(s => s.Item == _cachedSyncInfo.SelectedCostCategory))
				return;
			_mode.InitVisuals(_cachedSyncInfo);
			_mode.UpdateLayout(_cachedSyncInfo);
		}

		public void UpdateCostLayout(CbsTreeViewVisualSyncInfo syncInfo) {
			_cachedSyncInfo = syncInfo;
			if (_mode == _editMode && !_budgetEntryViews.Any())
				InitVisuals();
			else
				_mode.UpdateLayout(syncInfo);
		}

		public void OnCostCategorySelected(CostCategory costCategory) {
			if (costCategory != null && _budgetEntryViews.Any())
				_mode.OnCostCategorySelected(costCategory);
		}

		public void AddBudgetItem(BudgetItem budgetItem) {
			_mode.OnCostAdded(budgetItem.CostCategory, budgetItem.Cost);
		}

		public void OnCostCategoryNetPresentValueChanged(CostCategory costCategory) {
			_mode.OnCostCategoryNetPresentValueChanged(costCategory);
		}

		public void OnBaselineAlternativeChanged(Alternative newBaselineAlternative) {
			_mode.OnBaselineAlternativeChanged(newBaselineAlternative);
		}
	}
}
