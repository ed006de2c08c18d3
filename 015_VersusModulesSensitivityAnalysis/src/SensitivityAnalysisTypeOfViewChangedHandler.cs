namespace Versus.Modules.SensitivityAnalysisPage.SensitivityAnalysisPage
{
    /// <summary>
    /// Eventhandler for SensitivityAnalysisTypeOfViewChanged
    /// </summary>
    public delegate void SensitivityAnalysisTypeOfViewChangedHandler(object sender, SensitivityAnalysisTypeOfViewChangedEventArgs args);
}
