/*
 * A module that registers the report view and presenter in the Unity container, resolves the
 * presenter, and places its view in MainRegion. From then on it activates or deactivates that view
 * whenever the GUI service reports a change of active page. Registration must come before Resolve,
 * or the interfaces could not be resolved.
 */
using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Composite.Modularity;
using Microsoft.Practices.Composite.Regions;
using Unity;
using Versus.Infrastructure.Services;
namespace Versus.Modules.ReportModule
{
    public class ReportModule : IModule
    {
        private IUnityContainer _container;
        private IRegionManager _regionManager;
        private IEventAggregator _eventAggregator;
        private IGraphicalUserInterfaceService _guiService;
        public ReportModule(
            IUnityContainer container,
            IRegionManager regionManager,
            IEventAggregator eventAggregator,
            IGraphicalUserInterfaceService guiService
            )
        {
            _container = container;
            _regionManager = regionManager;
            _eventAggregator = eventAggregator;
            _guiService = guiService;
        }
        public void Initialize()
        {
            RegisterViewsAndServices();
            IReportPresenter presenter = _container.Resolve<IReportPresenter>();
            IRegion mainRegion = _regionManager.Regions["MainRegion"];
            mainRegion.Add(presenter.View);
            // The handler captures the resolved presenter and the region. Activating or
            // deactivating the view here is what the presenter watches through the view's
            // IsActiveChanged.
            _guiService.ActiveViewChanged += (sender, args) =>
            {
                if (args.ActiveView == ActiveView.ReportPage)
                {
                    mainRegion.Activate(presenter.View);
                }
                else
                {
                    mainRegion.Deactivate(presenter.View);
                }
            };
        }
        private void RegisterViewsAndServices()
        {
            _container.RegisterType<IReportView, ReportView>();
            _container.RegisterType<IReportPresenter, ReportPresenter>();
        }
    }
}
