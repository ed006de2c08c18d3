/*
 * Connects the sensitivity page view to an AccumulatedViewModel. Each time the view becomes
 * active, it builds a fresh view model, fills it for the current view type and subscribes to its
 * rate changes. A change of view type or of discount rate then refills the data and redraws the
 * chart. On deactivation, the rate handler is unsubscribed.
 */
using System;
using Unity;
using Microsoft.Practices.Composite.Regions;
using Versus.Infrastructure.Services;
using Microsoft.Practices.Composite.Events;
using Versus.Infrastructure.Models;

namespace Versus.Modules.SensitivityAnalysisPage.SensitivityAnalysisPage
{
    public class SensitivityPagePresenter : ISensitivityPagePresenter
    {
        private IGraphicalUserInterfaceService _guiService;
        
        public ISensitivityPageView View { get; set; }

        public SensitivityPagePresenter(ISensitivityPageView view, VersusRepository repository,
            INetPresentValueService npvService, IGraphicalUserInterfaceService guiService)
        {
            _guiService = guiService;
            View = view;
            // Does nothing until a view model exists, which happens at the first activation.
            View.SensitivityAnalysisTypeOfViewChanged += delegate(object obj, SensitivityAnalysisTypeOfViewChangedEventArgs args)
            {
                if (View.ViewModel != null)
                {
                    View.ViewModel.ProcessInformation(view.TypeOfView);
                    (View as SensitivityPageView).UpdateChart();
                }
            };
            View.IsActiveChanged += delegate
            {
                if (View.IsActive)
                {
                    // Builds a new view model at each activation, so the page picks up the current
                    // repository state, ranking and colors.
                    AccumulatedViewModel viewModel = new AccumulatedViewModel(repository, npvService, _guiService);
                    // Fills the data before assigning ViewModel, so the view never receives an
                    // empty model.
                    viewModel.ProcessInformation(view.TypeOfView);
                    View.ViewModel = viewModel;
                    View.ViewModel.DiscountRateChanged += new EventHandler<DiscountRateEventArgs>(DiscountRateChangedHandler);
                }
                else
                {
                    // Removing a new delegate works, because delegates compare equal when they
                    // have the same target and method.
                    View.ViewModel.DiscountRateChanged -= new EventHandler<DiscountRateEventArgs>(DiscountRateChangedHandler);
                }
            };
        }

        /// <summary>
        /// Runs after each discount rate change and recomputes the data at the new rate before
        /// redrawing.
        /// </summary>
        public void DiscountRateChangedHandler(object obj, DiscountRateEventArgs args)
        {
            View.ViewModel.ProcessInformation(View.TypeOfView);
            (View as SensitivityPageView).UpdateChart();
        }
    }
}
