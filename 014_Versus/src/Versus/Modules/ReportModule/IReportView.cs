using Microsoft.Practices.Composite;

namespace Versus.Modules.ReportModule
{
  /// <summary>
  /// View for <see cref="IReportPresenter"/> used to manage <see cref="ReportModule"/>.
  /// </summary>
  public interface IReportView : IActiveAware
  {
    /// <summary>
    /// Get or set the <see cref="ReportViewModel"/> of the <see cref="IReportView"/>.
    /// </summary>
    ReportViewModel ViewModel { get; set; }


    /// <summary>
    /// Returns the view to its starting state.
    /// </summary>
    void ResetView();
  }
}
