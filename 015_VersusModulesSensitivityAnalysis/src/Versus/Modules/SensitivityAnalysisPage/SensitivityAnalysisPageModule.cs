/*
 * Registers the sensitivity page's view and presenter with the Unity container. It resolves the
 * presenter, which gets a view from the same registrations, and places that view in the region
 * named "MainRegion". It then activates the view when the GUI service reports the sensitivity
 * analysis page as the active view, and deactivates it for any other view.
 */
using Microsoft.Practices.Composite.Modularity;
using Unity;
using Microsoft.Practices.Composite.Regions;
using Versus.Infrastructure.Services;
using Microsoft.Practices.Composite.Events;
using Versus.Modules.SensitivityAnalysisPage.SensitivityAnalysisPage;
using Versus.Infrastructure.Models;

namespace Versus.Modules.SensitivityAnalysisPage
{
    public class SensitivityAnalysisPageModule : IModule
    {
        private IUnityContainer _container;
        private IRegionManager _regionManager;
        private IEventAggregator _eventAggregator;
        private IGraphicalUserInterfaceService _guiService;

        public SensitivityAnalysisPageModule(IUnityContainer container, IRegionManager regionManager, IEventAggregator eventAggregator, IGraphicalUserInterfaceService guiService)
        {
            _container = container;
            _regionManager = regionManager;
            _eventAggregator = eventAggregator;
            _guiService = guiService;
        }

        public void Initialize()
        {
            // Must come before Resolve, because the presenter and its view interface are mapped
            // only by these registrations.
            RegisterViewsAndServices();

            var presenter = _container.Resolve<ISensitivityPagePresenter>();
            IRegion mainRegion = _regionManager.Regions["MainRegion"];
            // Adds the view to the region once; after that, the view is only activated and
            // deactivated, never added again.
            mainRegion.Add(presenter.View);
            _guiService.ActiveViewChanged += delegate(object obj, ActiveViewChangedEventArgs args)
            {
                if (args.ActiveView == ActiveView.SensitivityAnalysisPage)
                {
                    // Activates this single presenter's view each time the page is selected.
                    mainRegion.Activate(presenter.View);
                }
                else
                {
                    // Deactivates the view for every other active view, including views that were
                    // never active before.
                    mainRegion.Deactivate(presenter.View);
                }
            };

        }

        private void RegisterViewsAndServices()
        {
            // Uses the default registration with no lifetime given, so each resolve gets a new
            // view.
            _container.RegisterType<ISensitivityPageView, SensitivityPageView>();
            _container.RegisterType<ISensitivityPagePresenter, SensitivityPagePresenter>();
        }
    }
}
