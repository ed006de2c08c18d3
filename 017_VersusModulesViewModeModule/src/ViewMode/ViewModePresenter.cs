/*
 * Keeps the view-mode buttons in step with the GUI service. A mode published through
 * PostViewModeChangedEvent is shown on the view, while a button click only writes the requested
 * mode into the service. Each time the view's active state changes, and each time the service
 * reports a new selected cost category, the presenter re-checks whether Edit may be offered, and
 * may force Presentation.
 */
using System;
using Microsoft.Practices.Composite.Events;
using Versus.Infrastructure.Events;
using Versus.Infrastructure.Models;
using Versus.Infrastructure.Services;

namespace Versus.Modules.ViewModeModule.ViewMode
{
    using Versus.Infrastructure;

    public class ViewModePresenter : IViewModePresenter
    {
        private readonly IEventAggregator _eventAggregator;
        private readonly IGraphicalUserInterfaceService _guiService;
        private readonly VersusRepository _repository;

        public ViewModePresenter(IViewModeView view, IEventAggregator eventAggregator, IGraphicalUserInterfaceService guiService, VersusRepository repository)
        {
            View = view;
            _eventAggregator = eventAggregator;
            _guiService = guiService;
            _repository = repository;

            _eventAggregator.GetEvent<PostViewModeChangedEvent>().Subscribe(viewMode => view.SetViewMode(viewMode));
            // The service holds the current mode; the view only reports requests to it.
            view.ViewModeChanged += (obj, args) => guiService.ViewMode = args.ViewMode;
            view.IsActiveChanged += (obj, args) =>
            {
                if (guiService == null)
                    throw new ArgumentNullException();

                view.SetViewMode(guiService.ViewMode);
                CheckButtonEnabledness();
            };
            // Shows the service's mode immediately, before any activation or event arrives.
            view.SetViewMode(guiService.ViewMode);
            
            _guiService.PropertyChanged += (obj, args) =>
            {
                // The property name is compared as a literal string, so renaming
                // SelectedCostCategory in the service would silently stop these re-checks.
                if (args.PropertyName == "SelectedCostCategory")
                {
                    CheckButtonEnabledness();
                }
            };
        }

        /// <summary>
        /// Edit stays enabled only when a selected category is a frontier category in the
        /// repository's cost breakdown structure. With no selection, the mode is switched only if
        /// it is Edit. For a non-frontier category, Presentation is assigned whatever the current
        /// mode. Either way Edit is disabled; the Presentation button is never touched here.
        /// </summary>
        private void CheckButtonEnabledness()
        {
            if (_guiService.SelectedCostCategory == null)
            {
                if (_guiService.ViewMode == ViewMode.Edit)
                {
                    _guiService.ViewMode = ViewMode.Presentation;
                }
                View.IsEditButtonEnabled(false);
                return;
            }

            if (_repository.CostBreakdownStructure.IsFrontierCostCategory(_guiService.SelectedCostCategory))
            {
                View.IsEditButtonEnabled(true);
            }
            else
            {
                _guiService.ViewMode = ViewMode.Presentation;
                View.IsEditButtonEnabled(false);
            }
        }

        public IViewModeView View { get; set; }
    }
}
