/*
 * Report page contract: a settable shared view model plus bulk select and deselect.
 */
using System.Windows.Controls;

namespace Versus.Modules.ReportModule
{
  public interface IReportPage 
  {
    ReportViewModel ViewModel { get; set; }

    void SelectAll();
    void SelectNone();
  }
}
