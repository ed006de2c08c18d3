/*
 * Prism module that maps the view and presenter interfaces in Unity, resolves one presenter with
 * its view, and puts that view into "ViewModeButtonsRegion". The view is then activated only while
 * the GUI service's active view is Budget and deactivated otherwise. Registration has to happen
 * before resolving, since the interfaces are mapped only there.
 */
using Microsoft.Practices.Composite.Modularity;
using Microsoft.Practices.Composite.Regions;
using Unity;
using Versus.Infrastructure.Services;
using Versus.Modules.ViewModeModule.ViewMode;

namespace Versus.Modules.ViewModeModule
{
    public class ViewModeModule : IModule
    {
        private readonly IUnityContainer _container;
        private readonly IRegionManager _regionManager;
        private readonly IGraphicalUserInterfaceService _guiService;

        public ViewModeModule(IUnityContainer container, IRegionManager regionManager, IGraphicalUserInterfaceService guiService)
        {
            _container = container;
            _regionManager = regionManager;
            _guiService = guiService;
        }

        public void Initialize()
        {
            RegisterViewsAndServices();

            // Unity builds the presenter and injects a new ViewModeView, whose constructor wiring
            // runs now.
            var presenter = _container.Resolve<IViewModePresenter>();
            var viewModeButtonsRegion = _regionManager.Regions["ViewModeButtonsRegion"];
            viewModeButtonsRegion.Add(presenter.View);

            _guiService.ActiveViewChanged += (obj, args) =>
            {
                if (args.ActiveView == ActiveView.Budget)
                {
                    // Prism activation sets IsActive on IActiveAware views, which prompts the
                    // presenter's re-check.
                    viewModeButtonsRegion.Activate(presenter.View);
                }
                else
                {
                    viewModeButtonsRegion.Deactivate(presenter.View);
                }
            };
        }

        private void RegisterViewsAndServices()
        {
            _container.RegisterType<IViewModeView, ViewModeView>();
            _container.RegisterType<IViewModePresenter, ViewModePresenter>();
        }
    }
}
