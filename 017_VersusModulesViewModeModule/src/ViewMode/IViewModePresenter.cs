/*
 * Gives callers the view a presenter drives, so it can be placed in a region.
 */
namespace Versus.Modules.ViewModeModule.ViewMode
{
    public interface IViewModePresenter
    {
        IViewModeView View { get; set; }
    }
}
