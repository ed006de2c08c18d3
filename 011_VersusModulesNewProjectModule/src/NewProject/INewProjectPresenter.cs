namespace Versus.Modules.NewProjectModule.NewProject
{
    /// <summary>
    /// The presenter that shows and removes the view for creating a new project
    /// </summary>
    public interface INewProjectPresenter
    {
        INewProjectView View { get; set; }

        /// <summary>
        /// Adds the view to its region and activates it.
        /// </summary>
        void AddView();
        void RemoveView();
    }
}
