/*
 * Declares what a view-mode view must offer: showing a mode, reporting the user's pick, enabling
 * its two buttons and, through IActiveAware, an active state.
 */
using System;
using Microsoft.Practices.Composite;

namespace Versus.Modules.ViewModeModule.ViewMode
{
    using Versus.Infrastructure;

    public interface IViewModeView : IActiveAware
    {
        void SetViewMode(ViewMode viewMode);
        event EventHandler<ViewModeEventArgs> ViewModeChanged;
        void IsEditButtonEnabled(bool enabled);
        void IsPresentationButtonEnabled(bool enabled);
    }
}
