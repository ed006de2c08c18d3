/*
 * Wires the page-mode view to the GUI service. Page changes reported by the service move the
 * view's selection, and each activation of the view gives it a fresh view model.
 */
using Microsoft.Practices.Composite.Events;
using Versus.Infrastructure.Services;

namespace Versus.Modules.PageModeModule.PageMode
{
    public class PageModePresenter : IPageModePresenter
    {
        IEventAggregator _eventAggregator;

        public PageModePresenter(IPageModeView view, IEventAggregator eventAggregator, IGraphicalUserInterfaceService guiService)
        {
            View = view;
            _eventAggregator = eventAggregator;

            // Keeps the view's selected button in step with whichever page the GUI service reports
            // as active.
            guiService.ActiveViewChanged += (obj, args) => View.SetPageMode(args.ActiveView);

            View.IsActiveChanged += (obj, args) =>
                                        {
                                            if (View.IsActive == false)
                                                return;

                                            PageModeViewModel viewModel = new PageModeViewModel();

                                            View.ViewModel = viewModel;
                                        };
        }

        public IPageModeView View { get; set; }
    }
}
