/*
 * Contract for a presenter that exposes the start page view.
 */
namespace Versus.Modules.StartPageModule.StartUpPage
{
    public interface IStartupPagePresenter
    {
        IStartupPageView View { get; set; }
    }
}
