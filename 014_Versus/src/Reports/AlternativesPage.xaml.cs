/*
 * Code-behind for a report page where the user picks alternatives and cost categories, then sends
 * an alternatives report to the printer, a preview, PDF or Excel. The constructor and the
 * ViewModel setter bind the cost-category tree and the alternative list to the shared
 * ReportViewModel and select every entry, so the page starts with everything included. All four
 * routed commands lead to SendToPrint and differ only in the Output value they pass. SendToPrint
 * reads the selections and the five option checkboxes at the moment it is called.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Zenvoria.Report;
using Versus.Infrastructure.Models;

namespace Reports
{
  /// <summary>
  /// Interaction logic for AlternativesPage.xaml
  /// </summary>
  public partial class AlternativesPage : Page, Versus.Modules.ReportModule.IReportPage
  {
    /// <summary>
    /// Shared report view model: both child controls take their view models from it, and
    /// SendToPrint passes it to the report.
    /// </summary>
    private Versus.Modules.ReportModule.ReportViewModel _reportViewModel;

    public AlternativesPage(Versus.Modules.ReportModule.ReportViewModel reportViewModel)
    {
      InitializeComponent();

      _reportViewModel             = reportViewModel;
      _costCategoryTreeView.ViewModel = reportViewModel.CostCategoryTreeViewModel;
      // Must come after the assignment above, because SelectAll is called on the view model that
      // was just bound to the tree.
      _costCategoryTreeView.ViewModel.SelectAll();
      _alternativeList.ViewModel      = reportViewModel.AlternativeViewModels;
      _alternativeList.SelectAll();
    }

    public Versus.Modules.ReportModule.ReportViewModel ViewModel
    {
      get
      {
        return _reportViewModel;
      }
      set
      {
        // A null value unbinds both controls and selects nothing. SendToPrint, SelectAll and
        // SelectNone then have no view model to use until a new one is set.
        if (value == null)
        {
          _reportViewModel             = null;
          _costCategoryTreeView.ViewModel = null;
          _alternativeList.ViewModel      = null;
          return;
        }
        _reportViewModel             = value;
        _costCategoryTreeView.ViewModel = _reportViewModel.CostCategoryTreeViewModel;
        _costCategoryTreeView.ViewModel.SelectAll();
        _alternativeList.ViewModel      = _reportViewModel.AlternativeViewModels;
        _alternativeList.SelectAll();
      }
    }

    private void ToPrint_CanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
      // The command is always enabled, even with nothing selected, so empty selections still reach
      // the report.
      e.CanExecute = true;
    }
    private void ToPrint_Executed(object sender, ExecutedRoutedEventArgs e)
    {
      SendToPrint(Output.Device);
    }

    private void ToPreview_CanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
      e.CanExecute = true;
    }
    private void ToPreview_Executed(object sender, ExecutedRoutedEventArgs e)
    {
      SendToPrint(Output.Preview);
    }
    
    private void ToPdf_CanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
      e.CanExecute = true;
    }
    private void ToPdf_Executed(object sender, ExecutedRoutedEventArgs e)
    {
      SendToPrint(Output.Pdf);
    }

    private void ToExcel_CanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
      e.CanExecute = true;
    }
    private void ToExcel_Executed(object sender, ExecutedRoutedEventArgs e)
    {
      SendToPrint(Output.Excel);
    }


    /// <summary>
    /// A new report object is made on every call, so no report state carries over from one output
    /// to the next.
    /// </summary>
    private void SendToPrint(Output toOutput)
    {
      AlternativesReport makeReport = new AlternativesReport();

      IEnumerable<Alternative>    selectedAlternatives    = _alternativeList.SelectedItems;
      IEnumerable<CostCategory> selectedCostCategories = _costCategoryTreeView.SelectedItems;

      makeReport.OutputDevice       = toOutput;
      makeReport.MakeReport(
          _reportViewModel
        , selectedAlternatives
        , selectedCostCategories
        , (bool)_withSubAccountsCheckBox.IsChecked
        , (bool)_withEmptyAccountsCheckBox.IsChecked
        , (bool)_withAlternativeDescrCheckBox.IsChecked
        , (bool)_withDetailsCheckBox.IsChecked
        , (bool)_withDetailsDescrCheckBox.IsChecked
      );
    }

    /// <summary>
    /// Reads both collections from the current view model again before selecting. It needs
    /// _reportViewModel to be non-null.
    /// </summary>
    public  void SelectAll()
    {
      _costCategoryTreeView.ViewModel = _reportViewModel.CostCategoryTreeViewModel;
      _costCategoryTreeView.ViewModel.SelectAll();
      _alternativeList.ViewModel = _reportViewModel.AlternativeViewModels;
      _alternativeList.SelectAll();
    }
    /// <summary>
    /// Rebinds in the same way as SelectAll, then clears the selection in both the tree and the
    /// list.
    /// </summary>
    public  void SelectNone()
    {
      _costCategoryTreeView.ViewModel = _reportViewModel.CostCategoryTreeViewModel;
      _costCategoryTreeView.ViewModel.SelectNone();
      _alternativeList.ViewModel = _reportViewModel.AlternativeViewModels;
      _alternativeList.SelectNone();
    }
  }
}
