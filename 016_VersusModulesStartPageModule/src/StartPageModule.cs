using Unity;
using Microsoft.Practices.Composite.Modularity;
using Microsoft.Practices.Composite.Regions;
using Versus.Modules.StartPageModule.StartUpPage;
using Microsoft.Practices.Composite.Events;
using Versus.Infrastructure.Services;
using Versus.Infrastructure;

namespace Versus.Modules.StartPageModule
{
    /// <summary>
    /// Prism module that places the start page in "MainRegion" and keeps it shown only while it is
    /// the active view.
    /// </summary>
    public class StartPageModule : IModule
    {
        private IUnityContainer _container;

        private IRegionManager _regionManager;

        private IEventAggregator _eventAggregator;

        // We need the GUI service because we are going to
        // subscribe the event that notifies changes in the 
        // active view.
        private IGraphicalUserInterfaceService _guiService;

        public StartPageModule(
            IUnityContainer container, 
            IRegionManager regionManager, 
            IEventAggregator eventAggregator, 
            IGraphicalUserInterfaceService guiService)
        {
            _container = container;
            _regionManager = regionManager;
            _eventAggregator = eventAggregator;
            _guiService = guiService;
        }

        #region IModule Members

        public void Initialize()
        {
            // Register Our Views - The container will need to know
            // about the views before we can resolve the views 
            // active view presenter
            this.RegisterViewsAndServices();

            // Resolve our views, presenters and services
            IStartupPagePresenter activeViewPresenter = _container.Resolve<IStartupPagePresenter>();

            // Add and Activate the view in its region
            IRegion mainRegion = _regionManager.Regions["MainRegion"];            
            // The view must be in the region before Activate is called on it; the event handler
            // below reuses this same view instance.
            mainRegion.Add(activeViewPresenter.View);
            mainRegion.Activate(activeViewPresenter.View);

            // This handler captures mainRegion and the single presenter resolved above, so the
            // start page is never re-resolved; any other active view deactivates it.
            _guiService.ActiveViewChanged += delegate(object obj, ActiveViewChangedEventArgs args)
            {
                // When the startpage is the one that should be displayed, we show it, and when it is not, we hide it
                ActiveView activeView = args.ActiveView;
                if (activeView == ActiveView.StartPageView)
                {
                    // Activating the view sets its IsActive, and the presenter refreshes the
                    // recent list on that change.
                    mainRegion.Activate(activeViewPresenter.View);
                }
                else
                {
                    mainRegion.Deactivate(activeViewPresenter.View);
                }
            };
        }

        /// <summary>
        /// These registrations must run before the presenter is resolved, since Unity builds the
        /// presenter and injects the view into it.
        /// </summary>
        private void RegisterViewsAndServices()
        {
            _container.RegisterType<IStartupPageView, StartupPageView>();
            _container.RegisterType<IStartupPagePresenter, StartupPagePresenter>();
        }

        #endregion
    }
}
