/*
 * Plugs the cost matrix into the composite shell. On initialisation it registers the matrix view
 * and presenter with the Unity container and resolves one presenter. It then places that
 * presenter's view in the region named RightRegion. From then on the view is active only while the
 * GUI service reports the cost matrix as the active view.
 */
using System;
using Microsoft.Practices.Composite.Modularity;
using Microsoft.Practices.Composite.Regions;
using Unity;
using Versus.Infrastructure;
using Versus.Infrastructure.Services;
using Versus.Modules.CostMatrix.Matrix;

namespace Versus.Modules.CostMatrix
{
    public class CostMatrixModule : IModule
    {
        private IUnityContainer _container;
        private IRegionManager _regionManager;
        private IGraphicalUserInterfaceService _guiService;

        public CostMatrixModule(IUnityContainer container,
                        IRegionManager regionManager, IGraphicalUserInterfaceService guiService)
        {
            _container = container;
            _regionManager = regionManager;
            _guiService = guiService;
        }

        public void Initialize()
        {
            // Registration has to come first: the presenter is resolved by interface, and its
            // constructor in turn needs IMatrixView.
            RegisterViewsAndServices();
            IMatrixPresenter presenter = _container.Resolve<IMatrixPresenter>();
            var rightRegion = _regionManager.Regions["RightRegion"];
            rightRegion.Add(presenter.View);
            // The handler captures this region and this single presenter, so every later switch
            // toggles the same view instance instead of resolving a new one.
            _guiService.ActiveViewChanged += (EventHandler<ActiveViewChangedEventArgs>)((obj, args) =>
                {
                    if (args.ActiveView == ActiveView.COST_MATRIX)
                    {
                        rightRegion.Activate(presenter.View);
                    }
                    else
                    {
                        rightRegion.Deactivate(presenter.View);
                    }
                });
        }

        private void RegisterViewsAndServices()
        {
            _container.RegisterType<IMatrixView, MatrixView>();
            _container.RegisterType<IMatrixPresenter, MatrixPresenter>();
        }
    }
}
