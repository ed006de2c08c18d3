using Microsoft.Practices.Composite.Modularity;
using Microsoft.Practices.Composite.Regions;
using Unity;
using Versus.Modules.NewProjectModule.NewProject;

namespace Versus.Modules.NewProjectModule
{
    /// <summary>
    /// Prism module that only registers the new-project view and presenter; it adds nothing to a
    /// region itself, so the view appears only when something resolves the presenter and calls
    /// AddView.
    /// </summary>
    public class NewProjectModule : IModule
    {
        /// <summary>
        /// A private reference to the UnityContiner or the common dependency injection container for the Versus application.
        /// This reference will be used to resolve dependencies that this module depends on and to register its own views 
        /// and services to the container.
        /// </summary>
        private readonly IUnityContainer _container;

        /// <summary>
        /// A private reference to the Regionmanager which is responsible for the 
        /// layout of the Versus application.
        /// </summary>
        private readonly IRegionManager _regionManager;

        /// <summary>
        /// This constructor is called by the container and is used to resolve it's dependencies.
        /// </summary>
        /// <param name="container">Versus application DI container</param>
        /// <param name="regionManager">the layout manager of this application</param>
        public NewProjectModule(IUnityContainer container, IRegionManager regionManager)
        {
            // Inject the DI container to this instance
            _container = container;
            // Inject the region manager to this instance
            _regionManager = regionManager;
        }

        /// <summary>
        /// This function is called when this module has been loaded.
        /// After calling this function all services and views of this module are expected to 
        /// be registered into the Unity container
        /// </summary>
        public void Initialize()
        {
            // Nothing else happens here, so no region must exist yet when the module loads.
            RegisterViewsAndServices();
        }

        /// <summary>
        /// This functions registers its views and services to the Unity Container for dependency
        /// injection.
        /// </summary>
        private void RegisterViewsAndServices()
        {
            // Registered without a lifetime manager, so every resolve yields a new view instance
            // rather than a shared one.
            _container.RegisterType<INewProjectView, NewProjectView>();
            // Each resolve also builds a new presenter, which in turn gets its own fresh view and
            // view model.
            _container.RegisterType<INewProjectPresenter, NewProjectPresenter>();
        }
    }
}
