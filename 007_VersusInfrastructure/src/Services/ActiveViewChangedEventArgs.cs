/*
 * Carries one ActiveView value as event data; the constructor sets it, and handlers may reassign
 * it.
 */
using System;

namespace Versus.Infrastructure.Services
{
    public class ActiveViewChangedEventArgs : EventArgs
    {
        public ActiveView ActiveView { get; set; }

        public ActiveViewChangedEventArgs(ActiveView activeView)
        {
            ActiveView = activeView;
        }
    }
}
