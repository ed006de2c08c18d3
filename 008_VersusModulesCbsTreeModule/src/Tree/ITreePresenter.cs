/*
 * Exposes the tree view that a presenter drives, for placement in a region.
 */
namespace Versus.Modules.CbsTreeModule.Tree
{
    public interface ITreePresenter
    {
        ITreeView View { get; set; }
    }
}
