/*
 * Builds the start page view model and wires its commands to a shared command proxy. Each time the
 * view becomes active, it refreshes the recently used list and rebinds the model.
 */
using System;
using Microsoft.Practices.Composite.Events;
using System.Resources;
using Versus.Infrastructure;
using Versus.Infrastructure.Services;
using Microsoft.Practices.Composite.Wpf.Commands;
using Versus.Infrastructure.Commands;
using Microsoft.Practices.Composite.Wpf.Events;
using Unity;

namespace Versus.Modules.StartPageModule.StartUpPage
{
    public class StartupPagePresenter : IStartupPagePresenter
    {
        public IStartupPageView View { get; set; }

        private IEventAggregator _eventAggregator;

        private IUnityContainer _container;

        private IMostRecentlyUsedService _mruService;

        public StartupPagePresenter(IStartupPageView view, IEventAggregator eventAggregator, IUnityContainer container, IMostRecentlyUsedService mruService)
        {
            View = view;
            _eventAggregator = eventAggregator;
            _container = container;
            _mruService = mruService;
            // Each delegate reads the proxy's command when it runs, so every execute and
            // can-execute call goes to that command at call time.
            VersusCommandsProxy commandProxy = new VersusCommandsProxy();
            StartupPageViewModel viewModel = new StartupPageViewModel();
            // Assigned directly because NewProject is a plain ICommand, while the other three wrap
            // proxy commands in string-typed DelegateCommands.
            viewModel.NewProject = commandProxy.NewCommand;
            viewModel.OpenProject = new DelegateCommand<string>(delegate(string input)
            {
                commandProxy.LoadCommand.Execute(input);
            }, delegate(string input)
            {
                return commandProxy.LoadCommand.CanExecute(input);
            });
            // Forwards to the same LoadCommand as OpenProject and passes its string unchanged.
            viewModel.OpenRecentlyUsedProject = new DelegateCommand<string>(delegate(string recentlyUsedFile)
            {
                commandProxy.LoadCommand.Execute(recentlyUsedFile);
            }, delegate(string recentlyUsedFile)
            {
                return commandProxy.LoadCommand.CanExecute(recentlyUsedFile);
            });
            viewModel.ClearMruCommand = new DelegateCommand<string>(delegate(string nothing)
            {
                commandProxy.ClearMostRecentlyUsedCommand.Execute(nothing);
            }, delegate(string nothing)
            {
                return commandProxy.ClearMostRecentlyUsedCommand.CanExecute(nothing);
            });
            // Only activation does work, and deactivation leaves the bound model in place.
            View.IsActiveChanged += delegate(object obj, EventArgs args)
            {
                if (View.IsActive)
                {
                    // The entries are read again from the service on each activation.
                    viewModel.MostRecentlyUsed = mruService.Entries;
                    // Setting DataContext to the same object raises no change, so it is cleared
                    // first to force WPF to rebind and show the new list.
                    if (View.ViewModel == viewModel)
                    {
                        View.ViewModel = null;
                    }
                    View.ViewModel = viewModel;
                }
            };
        }
    }
}
