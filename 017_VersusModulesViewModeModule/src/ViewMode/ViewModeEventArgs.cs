/*
 * Carries the view mode a user picked through ViewModeChanged; the value is fixed once
 * constructed.
 */
using System;

namespace Versus.Modules.ViewModeModule.ViewMode
{
    using Versus.Infrastructure;

    public class ViewModeEventArgs : EventArgs
    {
        public ViewMode ViewMode { get; private set; }

        public ViewModeEventArgs(ViewMode viewMode)
        {
            ViewMode = viewMode;
        }
    }
}
