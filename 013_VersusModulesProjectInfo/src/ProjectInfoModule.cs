/*
 * Module startup that places the project header view in the header region and shows it only while
 * the projects view is active. Initialize registers the view and presenter types before resolving
 * the presenter, since resolution needs those mappings. The presenter's view is added to the
 * region once. It is then activated or deactivated on each change reported by the GUI service.
 */
using System.Windows;
using Microsoft.Practices.Composite.Modularity;
using Microsoft.Practices.Composite.Regions;
using Unity;
using Versus.Modules.ProjectInfo.ProjectInfo;
using Versus.Infrastructure.Services;

namespace Versus.Modules.ProjectInfo
{
    public class ProjectInfoModule : IModule
    {
        private IUnityContainer _container;
        private IRegionManager _regionManager;
        private IGraphicalUserInterfaceService _guiService;

        public ProjectInfoModule(IUnityContainer container, IRegionManager regionManager,
            IGraphicalUserInterfaceService guiService)
        {
            _container = container;
            _regionManager = regionManager;
            _guiService = guiService;
        }

        #region IModule Members

        public void Initialize()
        {
            RegisterViewsAndServices();

            // Unity builds the presenter and injects a new view, since the types are registered
            // without a lifetime manager.
            IProjectInfoPresenter presenter = _container.Resolve<IProjectInfoPresenter>();

            IRegion headerRegion = _regionManager.Regions["HeaderRergion"];
            headerRegion.Add(presenter.View);
            _guiService.ActiveViewChanged += delegate(object obj, ActiveViewChangedEventArgs args)
            {
                if (args.ActiveView == ActiveView.Projects)
                {
                    headerRegion.Activate(presenter.View);
                    return;
                }
                headerRegion.Deactivate(presenter.View);
            };
        }

        private void RegisterViewsAndServices()
            {
                _container.RegisterType<IProjectInfoView, ProjectInfoView>();
                _container.RegisterType<IProjectInfoPresenter, ProjectInfoPresenter>();
            }
        #endregion
    }
}
