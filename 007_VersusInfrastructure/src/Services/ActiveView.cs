namespace Versus.Infrastructure.Services
{
    /// <summary>
    /// Views the main window can show; see IGraphicalUserInterfaceService.ActiveView.
    /// </summary>
    public enum ActiveView
    {
        StartupView,
        EditView,
        SensitivityView,
        ReportView,

        // The names the program and its modules use for the same pages: the start page (with the
        // settings and recent files), the edit page and the parts it shows, the sensitivity
        // analysis page and the report page.
        StartPage = StartupView,
        StartPageView = StartupView,
        SettingsPage = StartupView,
        EditPage = EditView,
        EDIT = EditView,
        Page = EditView,
        COST_MATRIX = EditView,
        CostBreakdownStructure = EditView,
        Budget = EditView,
        Projects = EditView,
        SensitivityAnalysisPage = SensitivityView,
        ReportPage = ReportView,
    }
}
