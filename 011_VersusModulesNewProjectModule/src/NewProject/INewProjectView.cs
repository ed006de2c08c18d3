using Versus.Infrastructure;

namespace Versus.Modules.NewProjectModule.NewProject
{
    /// <summary>
    /// The view for NewProjectModule
    /// </summary>
    public interface INewProjectView
    {
        /// <summary>
        /// Read by the presenter to decide whether OK may execute.
        /// </summary>
        ValidationManager ValidationManager { get; }

        NewProjectViewModel ViewModel { get; set; }
    }
}
