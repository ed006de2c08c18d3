/*
 * Contract for an activity-aware page-mode view that holds a view model, shows the current page
 * and reports page picks.
 */
using System;
using Microsoft.Practices.Composite;
using Versus.Infrastructure.Services;

namespace Versus.Modules.PageModeModule.PageMode
{
    public interface IPageModeView : IActiveAware
    {
        PageModeViewModel ViewModel { get; set; }
        void SetPageMode(ActiveView pageMode);

        event EventHandler<ActiveViewChangedEventArgs> ActiveViewChanged;
    }
}
