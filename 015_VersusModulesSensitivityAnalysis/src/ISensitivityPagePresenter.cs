/*
 * Contract for a presenter that holds the sensitivity page view.
 */
namespace Versus.Modules.SensitivityAnalysisPage.SensitivityAnalysisPage
{
    public interface ISensitivityPagePresenter
    {
        ISensitivityPageView View { get; set; }
    }
}
