/*
 * Code-behind for a cost-category report page that sends the report to the printer, a preview, PDF
 * or Excel. The cost-category tree and the alternative list take their view models from the shared
 * ReportViewModel and are fully selected when the page is built or a new model is set. The four
 * routed commands differ only in the Output value they give SendToPrint. SendToPrint collects the
 * selections and five option flags and hands them to a new report object.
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
  /// Interaction logic for CostCategoryPage.xaml
  /// </summary>
  public partial class CostCategoryPage : Page, Versus.Modules.ReportModule.IReportPage
  {
    /// <summary>
    /// Holds the shared view model that the child controls and the report both draw from.
    /// </summary>
    private Versus.Modules.ReportModule.ReportViewModel _reportViewModel;

    public CostCategoryPage(Versus.Modules.ReportModule.ReportViewModel reportViewModel)
    {
      InitializeComponent();

      _reportViewModel             = reportViewModel;
      _costCategoryTreeView.ViewModel = reportViewModel.CostCategoryTreeViewModel;
      // Depends on the assignment above: SelectAll acts on the tree's newly bound view model.
      _costCategoryTreeView.ViewModel.SelectAll();
      _alternativeList.ViewModel      = reportViewModel.AlternativeViewModels;
      _alternativeList.SelectAll();
    }


    private void ToPrint_CanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
      // Always enabled, so an empty selection can still be sent to the report.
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


    private void SendToPrint(Output toOutput)
    {
      // One report object per request; nothing is kept between outputs.
      CostCategoryReport makeReport = new CostCategoryReport();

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

    public Versus.Modules.ReportModule.ReportViewModel ViewModel
    {
      get
      {
        return _reportViewModel;
      }
      set
      {
        // Null unbinds both controls and leaves no model for SendToPrint or the selection methods
        // to use.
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

    /// <summary>
    /// Reloads both collections from the current view model, then selects all entries; needs a
    /// non-null _reportViewModel.
    /// </summary>
    public  void SelectAll()
    {
      _costCategoryTreeView.ViewModel = _reportViewModel.CostCategoryTreeViewModel;
      _costCategoryTreeView.ViewModel.SelectAll();
      _alternativeList.ViewModel = _reportViewModel.AlternativeViewModels;
      _alternativeList.SelectAll();
    }
    /// <summary>
    /// Reloads the collections as SelectAll does, then clears every selection.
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
