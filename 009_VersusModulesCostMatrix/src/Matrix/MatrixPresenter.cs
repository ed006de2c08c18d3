/*
 * Drives the cost matrix view. Whenever data that affects every column changes, it rebuilds a
 * whole CostMatrixModel with one AlternativeView per ranked alternative. Finer-grained changes go
 * straight to the existing view or model. Incoming changes arrive through event-aggregator
 * subscriptions made in the constructor. User actions from each alternative column are republished
 * on the aggregator or written to the GUI service. A selection made in a column is published as
 * PostCostCategorySelectedEvent and comes back through that same subscription into
 * View.SelectedCostCategory.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Composite.Wpf.Events;
using Unity;
using Versus.Infrastructure;
using Versus.Infrastructure.Commands;
using Versus.Infrastructure.Events;
using Versus.Infrastructure.Events.CostBreakdownStructure;
using Versus.Infrastructure.Models;
using Versus.Infrastructure.Services;

namespace Versus.Modules.CostMatrix.Matrix
{
    public class MatrixPresenter : IMatrixPresenter
    {
        public IMatrixView View { get; set; }

        // -- DI: -- 
        private IUnityContainer _container;
        private IEventAggregator _eventAggregator;
        private ICurrencyFormatterService _currencyFormatter;
        private VersusRepository _repository;
        private INetPresentValueService _netPresentValueService;
        private List<Color> _alternativeColors;
        private IGraphicalUserInterfaceService _guiService;
        /// <summary>
        /// Read by every rebuild. It holds the enum's default value until the first
        /// SparklineChangedEvent arrives.
        /// </summary>
        private SparklineType _sparklineType;
        private IBaselineAlternativeService _baselineAlternativeService;
        public MatrixPresenter(IUnityContainer container, IMatrixView view, VersusRepository versusRepository, INetPresentValueService netPresentValueService,
            ICurrencyFormatterService currencyFormatter, IBaselineAlternativeService baselineAlternativeService, IEventAggregator eventAggregator, VersusCommandsProxy proxy)
        {
            _container = container;
            _eventAggregator = eventAggregator;
            _currencyFormatter = currencyFormatter;
            _repository = versusRepository;
            _netPresentValueService = netPresentValueService;
            _baselineAlternativeService = baselineAlternativeService;
            // The GUI service comes from the container rather than from the constructor's
            // parameters. It is kept in the field for the column event handlers and passed to
            // every rebuild.
            IGraphicalUserInterfaceService guiService = _container.Resolve<IGraphicalUserInterfaceService>();
            _guiService = guiService;

            View = view;
            // Rebuilds the model each time the view becomes active, so changes made elsewhere are
            // shown when the view comes back.
            View.IsActiveChanged += (EventHandler)((obj, e) =>
            {
                if (View.IsActive)
                {
                    InitCostMatrixModel(versusRepository, eventAggregator, netPresentValueService, currencyFormatter, baselineAlternativeService, _alternativeColors, guiService);
                }
            });


            // Republishes the view's selection changes, carrying the added and removed
            // alternatives, so other subscribers can follow them.
            View.AlternativesSelectionChanged += (AlternativesSelectionChangedEventHandler)((added, removed) =>
            {
                eventAggregator.GetEvent<PostAlternativesSelectionChangedEvent>().Publish(
                    new MultiSelectionChangedEventArgs<Alternative>(added, removed));
            });

            _alternativeColors = new List<System.Windows.Media.Color>();

            _alternativeColors.Add(
              new System.Windows.Media.Color()
              {
                  A = 20,
                  R = 0,
                  G = 0,
                  B = 0xFF
              });
            _alternativeColors.Add(
              new System.Windows.Media.Color()
              {
                  A = 20,
                  R = 0,
                  G = 0xFF,
                  B = 0
              });
            _alternativeColors.Add(
              new System.Windows.Media.Color()
              {
                  A = 20,
                  R = 0xFF,
                  G = 0,
                  B = 0
              });




            // Builds the first model right away, so the view has content before any event arrives.
            InitCostMatrixModel(versusRepository, eventAggregator, netPresentValueService, currencyFormatter, baselineAlternativeService, _alternativeColors, guiService);

            // The trailing true makes the aggregator keep a strong reference to each subscriber.
            // This matters for these lambdas: their closure objects have no other owner, so a weak
            // reference would let them be collected and they would silently stop receiving events.
            eventAggregator.GetEvent<PostViewModeChangedEvent>().Subscribe((viewMode) =>
            {
                View.ViewMode = viewMode;
            }, true);

            // These handlers touch WPF objects, so ThreadOption.UIThread has the aggregator run
            // them on the UI thread whatever thread publishes. This presenter also publishes this
            // event itself, from AlternativeView_CostCategorySelected, so a click in any column
            // returns here and becomes the view's selection.
            eventAggregator.GetEvent<PostCostCategorySelectedEvent>().Subscribe((Action<CostCategory>)CostCategorySelectedAction, ThreadOption.UIThread, true);
            eventAggregator.GetEvent<CostBreakdownStructureTreeViewSyncEvent>().Subscribe((Action<CbsTreeViewVisualSyncInfo>)CostBreakdownStructureTreeViewSync, ThreadOption.UIThread, true);


            // Budget, net present value and baseline changes update the current model and view in
            // place instead of rebuilding them.
            eventAggregator.GetEvent<PostBudgetItemAddedEvent>().Subscribe((Action<BudgetItem>)OnBudgetItemAdded, ThreadOption.UIThread, true);
            eventAggregator.GetEvent<PostAlternativeNetPresentValueChanged>().Subscribe((Action<Alternative>)OnAlternativeNetPresentValueChanged, ThreadOption.UIThread, true);
            eventAggregator.GetEvent<PostCostCategoryNetPresentValueChangedEvent>().Subscribe((Action<CostCategoryNetPresentValueChangedEventArgs>)OnCostCategoryNetPresentValueChanged, ThreadOption.UIThread, true);
            eventAggregator.GetEvent<BaselineAlternativeChangedEvent>().Subscribe((Action<Alternative>)OnBaselineAlternativeChanged, ThreadOption.UIThread, true);

            // Each event from here on changes what every column shows or their order, so the whole
            // model is rebuilt. These subscriptions give no thread option, so the handlers run on
            // the publisher's thread.
            eventAggregator.GetEvent<LoadedEvent>().Subscribe((msg) =>
            {
                InitCostMatrixModel(versusRepository, eventAggregator, netPresentValueService, currencyFormatter, baselineAlternativeService, _alternativeColors, guiService);
            }, true);

            eventAggregator.GetEvent<PostAlternativeAddedEvent>().Subscribe((alternative) =>
            {
                InitCostMatrixModel(versusRepository, eventAggregator, netPresentValueService, currencyFormatter, baselineAlternativeService, _alternativeColors, guiService);
            }, true);
            eventAggregator.GetEvent<PostAlternativeEditedEvent>().Subscribe((alternative) =>
            {
                InitCostMatrixModel(versusRepository, eventAggregator, netPresentValueService, currencyFormatter, baselineAlternativeService, _alternativeColors, guiService);
            }, true);
            eventAggregator.GetEvent<PostAlternativeRemovedEvent>().Subscribe((alternative) =>
            {
                InitCostMatrixModel(versusRepository, eventAggregator, netPresentValueService, currencyFormatter, baselineAlternativeService, _alternativeColors, guiService);
            }, true);
            eventAggregator.GetEvent<Versus.Infrastructure.Events.Project.PostProjectStudyPeriodChangedEvent>().Subscribe((alternative) =>
            {
                InitCostMatrixModel(versusRepository, eventAggregator, netPresentValueService, currencyFormatter, baselineAlternativeService, _alternativeColors, guiService);
            }, true);
            eventAggregator.GetEvent<Versus.Infrastructure.Events.Project.PostProjectDiscountRateChangedEvent>().Subscribe((discountRate) =>
            {
                InitCostMatrixModel(versusRepository, eventAggregator, netPresentValueService, currencyFormatter, baselineAlternativeService, _alternativeColors, guiService);
            }, true);
            eventAggregator.GetEvent<CurrencyFormatChangedEvent>().Subscribe((currencyFormat) =>
            {
                InitCostMatrixModel(versusRepository, eventAggregator, netPresentValueService, currencyFormatter, baselineAlternativeService, _alternativeColors, guiService);
            }, true);
            // The type is stored before the rebuild because InitCostMatrixModel reads
            // _sparklineType rather than taking it as an argument.
            eventAggregator.GetEvent<SparklineChangedEvent>().Subscribe((sparklineType) =>
            {
                _sparklineType = sparklineType;
                InitCostMatrixModel(versusRepository, eventAggregator, netPresentValueService, currencyFormatter, baselineAlternativeService, _alternativeColors, guiService);
            }, true);
            eventAggregator.GetEvent<AlternativeRankChanged>().Subscribe((noPayLoad) =>
            {
                InitCostMatrixModel(versusRepository, eventAggregator, netPresentValueService, currencyFormatter, baselineAlternativeService, _alternativeColors, guiService);
            }, true);
        }
        /// <summary>
        /// Creates a fresh model and walks the GUI service's ranked alternatives in order. For each
        /// one it builds an AlternativeView with its own AlternativeModel, the GUI service's colour
        /// for that alternative and the project's study period, wires the view's three events to
        /// this presenter and appends it. Assigning View.ViewModel at the end swaps in the whole
        /// set at once. With no ranked alternatives, the view gets an empty model.
        /// </summary>
        private void InitCostMatrixModel(VersusRepository repository, IEventAggregator eventAggregator, INetPresentValueService netPresentValueService,
                                    ICurrencyFormatterService currencyFormatter, IBaselineAlternativeService baselineAlternativeService, List<Color> alternativeColors, IGraphicalUserInterfaceService guiService)
        {
            // One new proxy per rebuild, shared by every column of this model.
            VersusCommandsProxy dummyProxy = new VersusCommandsProxy();
            CostMatrixModel model = new CostMatrixModel();
            int counter = 0;

            foreach (Alternative a in guiService.RankedAlternatives)
            {
                Color alternativeColor = guiService.GetAlternativeColor(a);
                AlternativeView alternativeView = new AlternativeView(_currencyFormatter, guiService);
                alternativeView.ViewModel = new AlternativeModel(a, repository.CostBreakdownStructure, repository.Budget, netPresentValueService, currencyFormatter, baselineAlternativeService, guiService, eventAggregator, alternativeColor, repository.Project.StudyPeriod, _sparklineType, dummyProxy);
                alternativeView.CostCategorySelected += (EventHandler<DataEventArgs<CostCategory>>)((sender, e) => AlternativeView_CostCategorySelected(sender, e));
                alternativeView.CostCategoryToggleExpandCollapse += (EventHandler<DataEventArgs<CostCategory>>)((sender, e) => AlternativeView_CostCategoryToggleExpandCollapse(sender, e));
                alternativeView.ViewModeChanged += (EventHandler<DataEventArgs<ViewMode>>)((sender, e) => AlternativeView_ViewModeChanged(sender, e));
                model.AlternativeViews.Add(alternativeView);
                ++counter;
            }
            View.ViewModel = model;
        }

        /// <summary>
        /// Only the GUI service is written here. The view's own mode is set solely by the
        /// PostViewModeChangedEvent subscription.
        /// </summary>
        private void AlternativeView_ViewModeChanged(object sender, DataEventArgs<ViewMode> e)
        {
            _guiService.ViewMode = e.Value;
        }

        /// <summary>
        /// Expanding or collapsing is not applied to the view here; it is only published.
        /// </summary>
        private void AlternativeView_CostCategoryToggleExpandCollapse(object sender, DataEventArgs<CostCategory> e)
        {
            _eventAggregator.GetEvent<PostCostCategoryExpandedCollapsedEvent>().Publish(e.Value);
        }

        private void AlternativeView_CostCategorySelected(object sender, DataEventArgs<CostCategory> e)
        {
            _eventAggregator.GetEvent<PostCostCategorySelectedEvent>().Publish(e.Value);
        }
        /// <summary>
        /// Hands the new item to the current view without rebuilding the model.
        /// </summary>
        private void OnBudgetItemAdded(BudgetItem budgetItem)
        {
            View.AddBudgetItem(budgetItem);
        }

        /// <summary>
        /// When the changed alternative is the baseline, the same alternative is passed on to
        /// OnBaselineAlternativeChanged, so both the model and the view handle it as a baseline
        /// change.
        /// </summary>
        private void OnAlternativeNetPresentValueChanged(Alternative alternative)
        {
            View.ViewModel.OnAlternativeNetPresentValueChanged(alternative);
            // The other columns show their differences from the baseline, so they follow it.
            if (alternative == _baselineAlternativeService.BaselineAlternative)
                OnBaselineAlternativeChanged(alternative);
        }
        /// <summary>
        /// Only the one cell for this alternative and category needs refreshing, so the view is
        /// told directly.
        /// </summary>
        private void OnCostCategoryNetPresentValueChanged(CostCategoryNetPresentValueChangedEventArgs args)
        {
            View.OnCostCategoryNetPresentValueChanged(args.Alternative, args.CostCategory);
        }
        
        public void CostCategorySelectedAction(CostCategory selectedCostCategory)
        {
            View.SelectedCostCategory = selectedCostCategory;

        }
        
        /// <summary>
        /// Passes the tree's layout information to the view unchanged.
        /// </summary>
        void CostBreakdownStructureTreeViewSync(CbsTreeViewVisualSyncInfo syncInfo)
        {
            View.UpdateCostLayout(syncInfo);
        }
        
        /// <summary>
        /// Updates the model first and then the view.
        /// </summary>
        void OnBaselineAlternativeChanged(Alternative newBaselineAlternative)
        {
            View.ViewModel.OnBaselineAlternativeChanged(newBaselineAlternative);
            View.OnBaselineAlternativeChanged(newBaselineAlternative);
        }
    }
}
