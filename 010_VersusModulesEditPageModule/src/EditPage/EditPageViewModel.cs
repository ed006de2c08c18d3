/*
 * Holds the command the edit page binds to; the presenter assigns it after construction.
 */
using Microsoft.Practices.Composite.Wpf.Commands;
using Versus.Infrastructure.Commands;
using Microsoft.Practices.Composite.Wpf.Events;

namespace Versus.Modules.EditPageModule.EditPage
{
    public class EditPageViewModel
    {
        public DelegateCommand<string> AddCostCommand { get; set; }
    }
}
