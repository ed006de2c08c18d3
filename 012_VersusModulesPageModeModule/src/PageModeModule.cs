/*
 * Module entry point that registers the page-mode view and presenter, places the view in the
 * page-mode region, and keeps it active there only while a page other than the start page is
 * shown. Initialize drives this in order: types are registered, the presenter is resolved together
 * with its view, the view is added to the region, and a handler on the GUI service then activates
 * or deactivates it on each page change.
 */
using System.Windows;
using Versus.Infrastructure.Services;
using Microsoft.Practices.Composite.Modularity;
using Microsoft.Practices.Composite.Regions;
using Unity;
using Versus.Modules.PageModeModule.PageMode;

namespace Versus.Modules.PageModeModule
{
    public class PageModeModule : IModule
    {
        IUnityContainer _container;
        IRegionManager _regionManager;
        IGraphicalUserInterfaceService _guiService;

        public PageModeModule(IUnityContainer container, IRegionManager regionManager, IGraphicalUserInterfaceService guiService)
        {
            _container = container;
            _regionManager = regionManager;
            _guiService = guiService;
        }

        public void Initialize()
        {
            // Registration has to run before Resolve, or the container cannot map the interfaces
            // to concrete types.
            this.RegisterViewsAndServices();
            IPageModePresenter presenter = _container.Resolve<IPageModePresenter>();

            IRegion pageModeRegion = _regionManager.Regions["PageModeRegion"];

            pageModeRegion.Add(presenter.View);

            _guiService.ActiveViewChanged += (obj, args) =>
                                 {
                                     if (args.ActiveView == ActiveView.StartPage)
                                     {
                                         pageModeRegion.Deactivate(presenter.View);
                                     }
                                     else
                                     {
                                         pageModeRegion.Activate(presenter.View);
                                     }
                                 };
        }

        private void RegisterViewsAndServices()
        {
            _container.RegisterType<IPageModeView, PageModeView>();
            _container.RegisterType<IPageModePresenter, PageModePresenter>();
        }
    }
}
