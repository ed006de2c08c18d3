/*
 * Defines the sensitivity page view: its view model, which of two chart layouts it shows, and an
 * event that reports layout switches; IActiveAware adds active-state tracking.
 */
namespace Versus.Modules.SensitivityAnalysisPage.SensitivityAnalysisPage
{
    using Microsoft.Practices.Composite;

    public enum SensitivityAnalysisTypeOfView
    {
        AccumulatedLinesView,
        ComparisonBlockView,
    }

    public interface ISensitivityPageView : IActiveAware
    {
        AccumulatedViewModel ViewModel { get; set; }

        SensitivityAnalysisTypeOfView TypeOfView { get; set; }

        event SensitivityAnalysisTypeOfViewChangedHandler SensitivityAnalysisTypeOfViewChanged;
    }
}
