using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;
using System.Windows.Threading;
using Microsoft.Practices.Composite;
using License;
using Versus.Infrastructure;
using Versus.Infrastructure.Events.CostBreakdownStructure;
using Versus.Infrastructure.Models;
using Line = System.Windows.Shapes.Line;

namespace Versus.Modules.CostMatrix.Matrix
{
    /// <summary>
    /// UI to visualize a CostMatrix and the projections of it.
    /// The user interacts with this view to analyze/visualize the 
    /// financial data exposed by the CostMatrix model/vm.
    /// </summary>
    public partial class MatrixView : UserControl, IMatrixView, IActiveAware
    {
        #region Private fields
        private CbsTreeViewVisualSyncInfo _cachedSyncInfo;
        private bool _isActive;
        #endregion

        #region Dependency properties
        /// <summary>
        /// The default is Relative, so views receive no mode change until a different value is set.
        /// </summary>
        public static readonly DependencyProperty ViewModeProperty =
            DependencyProperty.Register("ViewMode", typeof(ViewMode), typeof(MatrixView),
                                        new UIPropertyMetadata(ViewMode.Relative));

        public static readonly DependencyProperty SelectedCostCategoryProperty =
            DependencyProperty.Register("SelectedCostCategory", typeof(CostCategory), typeof(MatrixView),
                                        new UIPropertyMetadata(null));
        #endregion

        #region Constructor
        public MatrixView()
        {
            InitializeComponent();
            // Once shown and laid out, the columns line up with the tree's last layout.
            IsVisibleChanged += (sender, e) => Dispatcher.BeginInvoke(DispatcherPriority.Loaded, new Action(() =>
            {
                if (IsVisible && _cachedSyncInfo != null)
                    UpdateCostLayout(_cachedSyncInfo);
            }));
        }
        #endregion

        #region Public properties
        public CostMatrixModel ViewModel
        {
            get { return DataContext as CostMatrixModel; }
            set { DataContext = value; }
        }

        public ViewMode ViewMode
        {
            get { return (ViewMode)GetValue(ViewModeProperty); }
            set { SetValue(ViewModeProperty, value); }
        }

        public CostCategory SelectedCostCategory
        {
            get { return (CostCategory)GetValue(SelectedCostCategoryProperty);}
            set { SetValue(SelectedCostCategoryProperty, value);}
        }

        /// <summary>
        /// The empty handler means the event can be raised without a null check.
        /// </summary>
        public event AlternativesSelectionChangedEventHandler AlternativesSelectionChanged =
            (alternativesAdded, alternativesRemoved) => { };
        #endregion

        #region IActiveAware
        public bool IsActive
        {
            get { return _isActive; }
            set
            {
                _isActive = value;
                // This is raised on every assignment, even when the value is unchanged.
                IsActiveChanged(this, new EventArgs());
            }
        }

        /// <summary>
        /// The empty handler means the event can be raised without a null check.
        /// </summary>
        public event EventHandler IsActiveChanged = (sender, e) => { };
        #endregion

        #region Public methods
        /// <summary>
        /// Assumes an alternative view exists for the budget item's alternative; FirstOrDefault
        /// yields null otherwise.
        /// </summary>
        public void AddBudgetItem(BudgetItem budgetItem)
        {
            // Search for the alternative that matches the given bi's alt
            AlternativeView view = 
                ViewModel.AlternativeViews.Where(alt => alt.ViewModel.Alternative == budgetItem.Alternative).FirstOrDefault();

            // Add the budget item to that alternativeView
            view.AddBudgetItem(budgetItem);
        }

        /// <summary>
        /// Assumes an alternative view exists for the given alternative.
        /// </summary>
        public void OnCostCategoryNetPresentValueChanged(Alternative alternative, CostCategory costCategory)
        {
            // Search for the alternative that matches the given alternative
            AlternativeView view =
                ViewModel.AlternativeViews.Where(alt => alt.ViewModel.Alternative == alternative).FirstOrDefault();

            // Notify that alternativeView of the changed cost category
            view.OnCostCategoryNetPresentValueChanged(costCategory);
            
        }
        
        public void OnBaselineAlternativeChanged(Alternative newBaselineAlternative)
        {
            ViewModel.AlternativeViews
                .ForEach(view => view.OnBaselineAlternativeChanged(newBaselineAlternative));
        }

        public void UpdateCostLayout(CbsTreeViewVisualSyncInfo syncInfo)
        {
            _cachedSyncInfo = syncInfo;
            // A matrix that is not in the window (another page shown) cannot line up with the tree;
            // it keeps the layout for when it is shown.
            if (!IsVisible)
                return;
            ViewModel.AlternativeViews.ForEach(view => view.UpdateCostLayout(syncInfo));
            UpdateSelector();
        }

        private void UpdateSelector()
        {
        }
        #endregion //Public Methods

        #region Overriden Methods
        /// <summary>
        /// ViewModel must already be set whenever ViewMode or SelectedCostCategory changes, because
        /// both branches enumerate its views.
        /// </summary>
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            // There could be better ways of having a common base in WPF.
            // Unfortunately this is the simplest way to go.
            if (e.Property == ViewModeProperty)
            {
                // The property type check still admits an undefined value cast to ViewMode, so
                // only named values are passed on to the alternative views.
                if (Enum.IsDefined(typeof(ViewMode), e.NewValue))
                {
                    ViewModel.AlternativeViews.ForEach(view => view.OnModeChange((ViewMode) e.NewValue));
                    UpdateSelector();
                }
            }
            else if (e.Property == SelectedCostCategoryProperty)
            {
                // A cleared selection reaches the views as null, because the cast uses 'as'.
                ViewModel.AlternativeViews.ForEach(
                    view => view.OnCostCategorySelected(e.NewValue as CostCategory));
            }
            base.OnPropertyChanged(e);
        }
        #endregion

        #region UI Events

        #region Private helper methods

        private void AlternativesListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // These queries are deferred. Count() runs them here, and handlers run them again each
            // time they enumerate the event arguments.
            var addedAlternatives = e.AddedItems.OfType<AlternativeView>().Select(av => av.ViewModel.Alternative);
            var removedAlternatives = e.RemovedItems.OfType<AlternativeView>().Select(av => av.ViewModel.Alternative);

            // Only throw event if there's something to inform
            if (addedAlternatives.Count() > 0 || removedAlternatives.Count() > 0)
            {
                this.AlternativesSelectionChanged(addedAlternatives, removedAlternatives);
            }

        } 

        #endregion //Private helper methods

        #endregion
    }
}
