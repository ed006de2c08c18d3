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
    }
}
