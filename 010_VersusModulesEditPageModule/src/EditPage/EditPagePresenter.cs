/*
 * Builds the edit page's view model and binds its add-cost command to the shared AddCostCommand on
 * VersusCommandsProxy, so the page only forwards execution and enablement. The container creates
 * the presenter and supplies the view, and the view then carries the view model as its data
 * context.
 */
using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Composite.Regions;
using Unity;
using Versus.Infrastructure.Services;
using Versus.Infrastructure.Commands;
using Microsoft.Practices.Composite.Wpf.Commands;
using System.Windows.Controls;

namespace Versus.Modules.EditPageModule.EditPage
{
    public interface IEditPagePresenter
    {
        IEditPageView View { get; set; }
    }

    public class EditPagePresenter : IEditPagePresenter
    {
        public EditPagePresenter(IRegionManager regionManager, IEditPageView view)
        {
            View = view;
            EditPageViewModel viewModel = new EditPageViewModel();
            // Both delegates ignore the string parameter. Each call creates a fresh proxy and
            // passes null to the shared command.
            viewModel.AddCostCommand = new DelegateCommand<string>(AddCostCommandExecute, AddCostCommandCanExecute);
            View.ViewModel = viewModel;
            View.IsActiveChanged += (obj, args) =>
            {
            };
        }

        #region IEditPagePresenter Members
        public IEditPageView View
        {
            get;
            set;
        }
        #endregion

        private void AddCostCommandExecute(string input)
        {
            VersusCommandsProxy proxy = new VersusCommandsProxy();
            proxy.AddCostCommand.Execute(null);
        }

        private bool AddCostCommandCanExecute(string input)
        {
            VersusCommandsProxy proxy = new VersusCommandsProxy();
            return proxy.AddCostCommand.CanExecute(null);
        }
    }
}
