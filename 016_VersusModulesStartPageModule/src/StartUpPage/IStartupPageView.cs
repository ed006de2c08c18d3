/*
 * Start page view contract that carries a view model and activation state.
 */
using Microsoft.Practices.Composite;

namespace Versus.Modules.StartPageModule.StartUpPage
{
    public interface IStartupPageView : IActiveAware
    {
        StartupPageViewModel ViewModel { get; set; }
    }
}
