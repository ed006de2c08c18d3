/*
 * Contract for a presenter that owns the page-mode view it drives.
 */
namespace Versus.Modules.PageModeModule.PageMode
{
    public interface IPageModePresenter
    {
        IPageModeView View { get; set; }
    }
}
