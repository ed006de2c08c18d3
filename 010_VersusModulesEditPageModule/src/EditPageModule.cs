/*
 * Module startup for the edit page. It registers the view and presenter with the container,
 * resolves one presenter and places its view in the main region. It then activates or deactivates
 * that view whenever the GUI service reports a new active view. Registration must come before
 * resolving, because the container is asked for interface types.
 */
using Unity;
using Microsoft.Practices.Composite.Modularity;
using Microsoft.Practices.Composite.Regions;
using Microsoft.Practices.Composite.Events;
using Versus.Modules.EditPageModule.EditPage;
using System.Windows;
using Versus.Infrastructure.Services;
using Versus.Infrastructure.Commands;

namespace Versus.Modules.EditPageModule
{
    public class EditPageModule : IModule
    {
        private IUnityContainer _container;
        private IRegionManager _regionManager;
        private IEventAggregator _eventAggregator;
        private IGraphicalUserInterfaceService _guiService;
        
        public EditPageModule(IUnityContainer container, IRegionManager regionManager, IEventAggregator eventAggregator, IGraphicalUserInterfaceService guiService)
        {
            _container = container;
            _regionManager = regionManager;
            _eventAggregator = eventAggregator;
            _guiService = guiService;
        }

        #region IModule Members
        public void Initialize()
        {
            RegisterViewsAndServices();
            IEditPagePresenter presenter = _container.Resolve<IEditPagePresenter>();
            // A region named MainRegion must already exist in the region manager when Initialize
            // runs.
            IRegion mainRegion = _regionManager.Regions["MainRegion"];
            mainRegion.Add(presenter.View);
            _guiService.ActiveViewChanged += (obj, args) =>
            {
                // Only the EDIT view activates this page; any other value deactivates it.
                if (args.ActiveView == ActiveView.EDIT)
                    mainRegion.Activate(presenter.View);
                else
                    mainRegion.Deactivate(presenter.View);
            };
        }
        #endregion

        private void RegisterViewsAndServices()
        {
            // These are registered without a lifetime manager, so each resolve builds new
            // instances.
            _container.RegisterType<IEditPageView, EditPageView>();
            _container.RegisterType<IEditPagePresenter, EditPagePresenter>();
        }
    }
}
