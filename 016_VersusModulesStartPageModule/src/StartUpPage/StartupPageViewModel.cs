/*
 * A plain holder for the start page commands and recently used entries. It raises no change
 * notifications, so the presenter refreshes bindings by reassigning the whole model.
 */
using System.Windows.Input;
using Versus.Infrastructure.Services;
using Microsoft.Practices.Composite.Wpf.Commands;
using System.Collections.Generic;

namespace Versus.Modules.StartPageModule.StartUpPage
{
    public class StartupPageViewModel
    {
        public ICommand NewProject { get; set; }

        public DelegateCommand<string> OpenProject { get; set; }

        public DelegateCommand<string> OpenRecentlyUsedProject { get; set; }

        public DelegateCommand<string> ClearMruCommand { get; set; }

        public IEnumerable<MostRecentlyUsedEntry> MostRecentlyUsed { get; set; }
    }
}
