/*
 * Holds the report view and, each time the view becomes active, gives it a newly built
 * ReportViewModel made from the repository and services. When the view is deactivated, it is reset
 * instead. As a result, report data is rebuilt every time the report page is shown.
 */
using Microsoft.Practices.Composite.Events;
using Versus.Infrastructure.Commands;
using Versus.Infrastructure.Events;
using Versus.Infrastructure.Models;
using Versus.Infrastructure.Services;
namespace Versus.Modules.ReportModule
{
    public class ReportPresenter : IReportPresenter
    {
        private IReportView _view;
        private VersusRepository _repository;
        private IEventAggregator _eventAggregator;
        public ReportPresenter(
            IReportView reportView, 
            VersusRepository versusRepository, 
            IEventAggregator eventAggregator, 
            INetPresentValueService npvService,
            IGraphicalUserInterfaceService guiService,
            ICurrencyFormatterService currencyFormatterService)
        {
            View = reportView;
            _repository = versusRepository;
            _eventAggregator = eventAggregator;
            // The handler uses the constructor parameters directly, so a view model is built even
            // though the services are not stored in fields.
            View.IsActiveChanged += (sender, args) =>
            {
                if (View.IsActive)
                {
                    ReportViewModel viewModel = new ReportViewModel(versusRepository, npvService, guiService, currencyFormatterService);
                    View.ViewModel = viewModel;
                }
                else
                {
                    View.ResetView();
                }
            };
        }
        public IReportView View
        {
            get { return _view; }
            set
            {
                // Only assigns when the reference differs and raises no notification; the handler
                // is not moved to a new view.
                if (_view != value)
                {
                    _view = value;
                }
            }
        }
    }
}
