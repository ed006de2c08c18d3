namespace Versus.Modules.ReportModule
{
  /// <summary>
  /// Presenter for <see cref="ReportModule"/>.
  /// </summary>
  public interface IReportPresenter 
  {
    /// <summary>
    /// <see cref="ReportView"/> for <see cref="ReportModule"/>.
    /// </summary>
    IReportView View { get; set; }
  }
}
