/*
 * Connects the cost breakdown tree view to the application's event aggregator. A selection made in
 * the tree is stored and published as PostCostCategorySelectedEvent. The presenter also subscribes
 * to that event and to the expand/collapse event, so a selection or toggle published from anywhere
 * selects or toggles the matching node. A TreeViewVisualSynchronizer watches the WPF tree, and
 * each time it reports sync info the presenter republishes it together with the current selection;
 * project, alternative and formatting events force it to refresh. On LoadedEvent the view model
 * and synchronizer are rebuilt from the repository's current structure.
 */
namespace Versus.Modules.CbsTreeModule.Tree
{
    using Microsoft.Practices.Composite.Events;
    using Microsoft.Practices.Composite.Wpf.Events;
    using Versus.Infrastructure;
    using Versus.Infrastructure.Events;
    using Versus.Infrastructure.Models;
    using Versus.Infrastructure.Events.Project;
    using Versus.Infrastructure.Events.CostBreakdownStructure;

    public class TreePresenter : ITreePresenter
    {
        /// <summary>
        /// Set only from this view's own selection events, and passed along in every sync
        /// publication.
        /// </summary>
        private CostCategory _selectedCostCategory;
        private TreeViewVisualSynchronizer<CostCategoryViewModel, CostCategory> _syncer;
        private ITreeView _view;
        private VersusRepository _repository;
        private IEventAggregator _eventAggregator;
        
        public TreePresenter(ITreeView view, VersusRepository repository, IEventAggregator eventAggregator)
        {
            // Assigned through the property so the selection handler is attached; it comes first
            // because the next steps read View.ViewModel and View.TreeView.
            View = view;
            _repository = repository;
            _eventAggregator = eventAggregator;

            View.ViewModel = new CostCategoryHierarchyViewModel(_repository.CostBreakdownStructure);

            _syncer = new TreeViewVisualSynchronizer<CostCategoryViewModel, CostCategory>(
                View.TreeView,
                eventAggregator,
                vis => vis.CostCategory);

            _syncer.SyncInfoAvailable += Syncer_SyncInfoAvailable;

            // The final true keeps a strong reference to the handler, and UIThread delivers it on
            // the dispatcher thread because the handler touches WPF items.
            _eventAggregator.GetEvent<PostCostCategorySelectedEvent>().Subscribe(CostCategorySelectedAction, ThreadOption.UIThread, true);
            _eventAggregator.GetEvent<PostCostCategoryExpandedCollapsedEvent>().Subscribe(CostCategoryExpandCollapseAction, ThreadOption.UIThread, true);

            // Each of these handlers reads _syncer when its event fires, so after a reload the
            // rebuilt synchronizer is the one refreshed.
            _eventAggregator.GetEvent<LoadedEvent>().Subscribe((whatever) => RefreshTreeViewVisualSync(), ThreadOption.UIThread, true);
            _eventAggregator.GetEvent<AlternativeRankChanged>().Subscribe((whatever) => RefreshTreeViewVisualSync(), ThreadOption.UIThread, true);
            _eventAggregator.GetEvent<PostAlternativeAddedEvent>().Subscribe((whatever) => RefreshTreeViewVisualSync(), ThreadOption.UIThread, true);
            _eventAggregator.GetEvent<PostAlternativeRemovedEvent>().Subscribe((whatever) => RefreshTreeViewVisualSync(), ThreadOption.UIThread, true);
            _eventAggregator.GetEvent<PostAlternativeEditedEvent>().Subscribe((whatever) => RefreshTreeViewVisualSync(), ThreadOption.UIThread, true);
            _eventAggregator.GetEvent<SparklineChangedEvent>().Subscribe((whatever) => RefreshTreeViewVisualSync(), ThreadOption.UIThread, true);
            _eventAggregator.GetEvent<CurrencyFormatChangedEvent>().Subscribe((whatever) => RefreshTreeViewVisualSync(), ThreadOption.UIThread, true);

            _eventAggregator.GetEvent<PostProjectDiscountRateChangedEvent>().Subscribe((whatever) => RefreshTreeViewVisualSync(), ThreadOption.UIThread, true);
            _eventAggregator.GetEvent<PostProjectStudyPeriodChangedEvent>().Subscribe((whatever) => RefreshTreeViewVisualSync(), ThreadOption.UIThread, true);
            _eventAggregator.GetEvent<PostProjectEditedEvent>().Subscribe((whatever) => RefreshTreeViewVisualSync(), ThreadOption.UIThread, true);

            _eventAggregator.GetEvent<LoadedEvent>().Subscribe(obj =>
                {
                    if (View != null && View.ViewModel != null && _syncer != null)
                    {
                        // Detaches the old synchronizer so it stops publishing sync events through
                        // this presenter.
                        _syncer.SyncInfoAvailable -= Syncer_SyncInfoAvailable;
                    }
                    // Clears the DataContext before assigning the rebuilt model, which is built
                    // from the repository's current structure.
                    View.ViewModel = null;
                    View.ViewModel = new CostCategoryHierarchyViewModel(_repository.CostBreakdownStructure);
                    _syncer = new TreeViewVisualSynchronizer<CostCategoryViewModel, CostCategory>(
                    View.TreeView,
                    eventAggregator,
                    vis => vis.CostCategory);

                    _syncer.SyncInfoAvailable += Syncer_SyncInfoAvailable;
                }, true);
        }

        private void RefreshTreeViewVisualSync()
        {
            _syncer.ForceRefresh();
        }
        
        private void Syncer_SyncInfoAvailable(object sender, TreeVisualSyncEventArgs<CostCategory> e)
        {
            // e.Items comes from the synchronizer; the selection is whatever the user last picked
            // in this tree, or null before any pick.
            CbsTreeViewVisualSyncInfo info = new CbsTreeViewVisualSyncInfo(View.TreeView, _selectedCostCategory, e.Items);
            _eventAggregator.GetEvent<CostBreakdownStructureTreeViewSyncEvent>().Publish(info);
        }

        public void CostCategorySelectedAction(CostCategory selectedCostCategory)
        {
            View.OnCostCategorySelected(selectedCostCategory);
        }

        public void CostCategoryExpandCollapseAction(CostCategory costCategory)
        {
            View.OnCostCategoryToggleExpandCollapse(costCategory);
        }

        public ITreeView View
        {
            get
            {
                return _view;
            }
            set
            {
                // Ignoring the same instance avoids subscribing twice, and the previous view is
                // unhooked so that only the current one reports selections.
                if (_view != value)
                {
                    if (_view != null)
                    {
                        _view.CostCategorySelected -= View_CostCategorySelected;
                    }
                    _view = value;
                    _view.CostCategorySelected += View_CostCategorySelected;
                }
            }
        }

        private void View_CostCategorySelected(object sender, DataEventArgs<CostCategory> e)
        {
            _selectedCostCategory = e.Value;
            // This presenter is itself a subscriber, so the publish loops back to
            // CostCategorySelectedAction and the view marks the node as selected.
            _eventAggregator.GetEvent<PostCostCategorySelectedEvent>().Publish(_selectedCostCategory);
        }
    }
}
