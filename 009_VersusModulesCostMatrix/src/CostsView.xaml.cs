using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using EvdaLor.Animation;
using Versus.Infrastructure;
using Versus.Infrastructure.Models;
using Versus.Infrastructure.Services;
using Versus.Infrastructure.Events.CostBreakdownStructure;
 

namespace Versus.Modules.CostMatrix
{
	/// <summary>
	/// Event arguments that carry the alternative to edit.
	/// </summary>
	public class EditAlternativeEventArgs : EventArgs {
		/// <summary>
		/// Set once in the constructor; handlers receive the alternative that was passed when the
		/// event was raised.
		/// </summary>
		public Alternative Alternative {
			get; private set;
		}

		public EditAlternativeEventArgs(Alternative alternative) {
			Alternative = alternative;
		}
	}

	/// <summary>
	/// Helper-class that keeps track of all BudgetEntryViews on the canvas.
	/// </summary>
	public class CanvasManager {
		private Canvas _canvas;
		/// <summary>
		/// The caller owns this list and passes it in, so this class and the caller see the same
		/// entries.
		/// </summary>
		private List<BudgetEntryView> _budgetEntryViews;
		private System.Windows.Input.MouseButtonEventHandler _budgetEntryViewMouseLeftButtonDownEventHandler;

		/// <summary>
		/// The three commands are handed to every BudgetEntryView this class creates, so all
		/// entries share the same command instances.
		/// </summary>
		private Microsoft.Practices.Composite.Wpf.Commands.DelegateCommand<BudgetEntryView> AddCostCommand;
		private Microsoft.Practices.Composite.Wpf.Commands.DelegateCommand<CostCategory> ExpandCollapseCostCategoryCommand;
		private Microsoft.Practices.Composite.Wpf.Commands.DelegateCommand<BudgetEntryView> ChangeViewModeCommand;

		/// <summary>
		/// Initializes a new instance of CanvasManager.
		/// </summary>
		/// <param name="viewModel">The viewmodel.</param>
		/// <param name="canvas">The canvas to manager.</param>
		/// <param name="budgetEntryViews">Reference to the list to store created budgetEntryViews in.</param>
		/// <param name="budgetEntryViewMouseLeftButtonDownEventHandler">The MouseLeftButtonDown eventhandler to attach to chached budget entries.</param>
		/// <param name="addCostCommand">Add cost command.</param>
		/// <param name="expandCollapseCostCategoryCommand">Command to expand collaps item</param>
		/// <param name="changeViewModeCommand">Command to change viewmode.</param>
		public CanvasManager(AlternativeModel viewModel, Canvas canvas, List<BudgetEntryView> budgetEntryViews, 
			MouseButtonEventHandler budgetEntryViewMouseLeftButtonDownEventHandler,
			Microsoft.Practices.Composite.Wpf.Commands.DelegateCommand<BudgetEntryView> addCostCommand,
			Microsoft.Practices.Composite.Wpf.Commands.DelegateCommand<CostCategory> expandCollapseCostCategoryCommand,
			Microsoft.Practices.Composite.Wpf.Commands.DelegateCommand<BudgetEntryView> changeViewModeCommand) {
			ViewModel = viewModel;
			_canvas = canvas;
			_budgetEntryViews = budgetEntryViews;
			_budgetEntryViewMouseLeftButtonDownEventHandler = budgetEntryViewMouseLeftButtonDownEventHandler;
			AddCostCommand = addCostCommand;
			ExpandCollapseCostCategoryCommand = expandCollapseCostCategoryCommand;
			ChangeViewModeCommand = changeViewModeCommand;
		}

		/// <summary>
		/// Gets the associated viewmodel.
		/// </summary>
		public AlternativeModel ViewModel {
			get; private set;
		}
		

		/// <summary>
		/// List with currently opened budget entries.
		/// </summary>
		public IEnumerable<BudgetEntryView> BudgetEntryViews { 
			get { 
				return _budgetEntryViews; 
			} 
		}

		/// <summary>
		/// Gets a reference to the canvas.
		/// </summary>
		public Canvas Canvas {
			get { return _canvas; }
		}

		/// <summary>
		/// Builds and initializes a new BudgetEntryView.
		/// </summary>
		/// <param name="info">The TreeViewVisualSyncInfo.</param>
		/// <param name="isLeaf">Defines whether the added budget entry is a leaf.</param>
		/// <param name="isSelected">Defines whether the new cost category is the selected cost category.</param>
		/// <returns>A new budget entry view.</returns>
		public BudgetEntryView AddBudgetEntry(TreeViewVisualSyncInfo<CostCategory> info,
			bool isLeaf, bool isSelected) {
			CostCategory costCategory = info.Item;
			
			// Every entry shares the view model's services, so NPV, currency and baseline settings
			// come from one place.
			BudgetEntryView bew = new BudgetEntryView(ViewModel.Alternative, costCategory, isLeaf, ViewModel.NetPresentValueService, 
				ViewModel.CurrencyFormatter, ViewModel.BaselineAlternativeService, ViewModel.GuiService,
				AddCostCommand, ExpandCollapseCostCategoryCommand, ChangeViewModeCommand);
			bew.MouseLeftButtonDown += _budgetEntryViewMouseLeftButtonDownEventHandler;
			// The same handler serves both mouse buttons. RemoveBudgetEntry detaches both, so the
			// two must stay paired.
			bew.MouseRightButtonDown += _budgetEntryViewMouseLeftButtonDownEventHandler;
			// Set before the entry is added to the canvas, so it enters the visual tree already
			// showing its selection state.
			bew.IsCostCategorySelected = isSelected;
			
			_budgetEntryViews.Add(bew);
			_canvas.Children.Add(bew);

			// Height comes from the sync info so the entry lines up with its row. Top and left are
			// left for the mode to set.
			bew.Height = info.Height;
			return bew;
		}

		/// <summary>
		/// Removes a budget entry from the canvas and the cache.
		/// </summary>
		/// <param name="budgetEntryView">The budget entry to remove.</param>
		public void RemoveBudgetEntry(BudgetEntryView budgetEntryView) {
			// Detaching here releases the entry's hold on the shared handler before it leaves the
			// canvas.
			budgetEntryView.MouseLeftButtonDown -= _budgetEntryViewMouseLeftButtonDownEventHandler;
			budgetEntryView.MouseRightButtonDown -= _budgetEntryViewMouseLeftButtonDownEventHandler;

			_budgetEntryViews.Remove(budgetEntryView);	
			_canvas.Children.Remove(budgetEntryView);
		}

		/// <summary>
		/// Clears all BudgetEntryView from canvas and cache.
		/// </summary>
		public void Clear() {
			// A copy is needed because RemoveBudgetEntry takes items out of _budgetEntryViews
			// while the loop runs.
			var deletes = new List<BudgetEntryView>(_budgetEntryViews);
			deletes.ForEach(item => RemoveBudgetEntry(item));
			// Also removes canvas children that are not budget entries, such as the costs view
			// EditMode adds.
			_canvas.Children.Clear();
		}
	}
}
