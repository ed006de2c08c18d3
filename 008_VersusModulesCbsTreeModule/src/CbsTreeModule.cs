/*
 * Plugs the cost breakdown structure tree into the shell: it registers the tree presenter and view
 * with Unity, resolves one presenter, places its view in the "LeftRegion" region, and activates
 * that view only while the GUI service reports the cost breakdown structure as the active view.
 */
namespace Versus.Modules.CbsTreeModule
{
    using Microsoft.Practices.Composite.Events;
    using Microsoft.Practices.Composite.Modularity;
    using Microsoft.Practices.Composite.Regions;
    using Unity;
    using System.Windows;
    using Versus.Infrastructure.Events;
    using Versus.Modules.CbsTreeModule.Tree;
    using Versus.Infrastructure.Events.CostBreakdownStructure;
    using Versus.Infrastructure.Services;

    public class CbsTreeModule : IModule
    {
        private IUnityContainer _container;
        private IRegionManager _regionManager;
        private IGraphicalUserInterfaceService _guiService;

        public CbsTreeModule(IUnityContainer container, IRegionManager regionManager, IGraphicalUserInterfaceService guiService)
        {
            _container = container;
            _regionManager = regionManager;
            _guiService = guiService;
        }

        public void Initialize()
        {
            // Must run before the Resolve below, since ITreePresenter and ITreeView have no
            // mapping until then.
            RegisterViewsAndServices();

            var presenter = _container.Resolve<ITreePresenter>();
            var leftRegion = _regionManager.Regions["LeftRegion"];
            leftRegion.Add(presenter.View);

            _guiService.ActiveViewChanged += (obj, args) =>
                {
                    if (args.ActiveView == ActiveView.CostBreakdownStructure)
                    {
                        leftRegion.Activate(presenter.View);
                    }
                    else
                    {
                        // Any other active view only deactivates the tree view; it is never
                        // removed from the region here.
                        leftRegion.Deactivate(presenter.View);
                    }
                };
        }

        private void RegisterViewsAndServices()
        {
            // Registered without a lifetime manager, so Unity builds a new instance on each
            // resolve.
            _container.RegisterType<ITreePresenter, TreePresenter>();
            _container.RegisterType<ITreeView, CbsTreeView>();
        }
    }
}
