/*
 * View model that exposes the four page-activation commands, taken from the shared command proxy,
 * so the page-mode buttons can bind to them.
 */
using System.Windows.Input;
using Versus.Infrastructure.Commands;

namespace Versus.Modules.PageModeModule.PageMode
{
    public class PageModeViewModel
    {
        public PageModeViewModel()
        {
            // The properties are filled once from this proxy, so later changes to what the proxy
            // returns are not picked up.
            var commandProxy = new VersusCommandsProxy();

            this.ActivateStartPageCommand = commandProxy.ActivateStartPageCommand;
            this.ActivateEditPageCommand = commandProxy.ActivateEditPageCommand;
            this.ActivateSensitivityAnalysisPageCommand = commandProxy.ActivateSensitivityAnalysisPageCommand;
            this.ActivateReportPageCommand = commandProxy.ActivateReportPageCommand;
        }

        public ICommand ActivateStartPageCommand { get; set; }
        public ICommand ActivateEditPageCommand { get; set; }
        public ICommand ActivateSensitivityAnalysisPageCommand { get; set; }
        public ICommand ActivateReportPageCommand { get; set; }
    }
}
