/*
 * Declares the contract for a presenter that exposes its settable view.
 */
namespace Versus.Modules.ProjectInfo.ProjectInfo
{
    public interface IProjectInfoPresenter
    {
        IProjectInfoView View { get; set; }
    }
}
