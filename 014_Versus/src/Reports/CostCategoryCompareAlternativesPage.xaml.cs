/*
 * Code-behind for a report page that compares cost categories across alternatives and sends the
 * result to the printer, a preview, PDF or Excel. The tree and list are bound to the shared
 * ReportViewModel and fully selected on construction and whenever a new view model is set. Each
 * routed command calls SendToPrint with its own Output value. SendToPrint warns when more than
 * four alternatives are selected, then builds the report from the current selections and two
 * option checkboxes.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Zenvoria.Report;
using Versus.Infrastructure.Models;

namespace Reports
{
  /// <summary>
  /// Interaction logic for CostCategoryCompareAlternativesPage.xaml
  /// </summary>
  public partial class CostCategoryCompareAlternativesPage : Page, Versus.Modules.ReportModule.IReportPage
  {
    /// <summary>
    /// Source of the tree and list view models, and the model handed to the report.
    /// </summary>
    private Versus.Modules.ReportModule.ReportViewModel _reportViewModel;

    public CostCategoryCompareAlternativesPage(Versus.Modules.ReportModule.ReportViewModel reportViewModel)
    {
      InitializeComponent();

      _reportViewModel             = reportViewModel;
      _costCategoryTreeView.ViewModel = reportViewModel.CostCategoryTreeViewModel;
      // Selecting runs on the view model bound just above, so the order of these two lines
      // matters.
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
        // Null clears the field and unbinds both controls. Later calls to SelectAll or SelectNone
        // need a non-null model again.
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
      // The command is never disabled, whatever is selected.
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
      // A fresh report instance is made per output request.
      CostCategoryCompareAlternativesReport makeReport = new CostCategoryCompareAlternativesReport();

      IEnumerable<Alternative>    selectedAlternatives    = _alternativeList.SelectedItems;
      IEnumerable<CostCategory> selectedCostCategories = _costCategoryTreeView.SelectedItems;

      // Count() enumerates the selection. With five or more alternatives the user sees a notice
      // that only four will appear on the report. The method does not return or trim the list, so
      // the full selection is still passed on.
      if(selectedAlternatives.Count() > 4)
      {
        MessageBox.Show("Kun 4 alternativer vil vises på rapporten");
      }

      makeReport.OutputDevice       = toOutput;
      makeReport.MakeReport(
          _reportViewModel
        , selectedAlternatives
        , selectedCostCategories
        , (bool)_withSubAccountsCheckBox.IsChecked
        , (bool)_withEmptyAccountsCheckBox.IsChecked
      );
    }

    /// <summary>
    /// Rebinds from the current view model before selecting everything; throws if _reportViewModel
    /// is null.
    /// </summary>
    public  void SelectAll()
    {
      _costCategoryTreeView.ViewModel = _reportViewModel.CostCategoryTreeViewModel;
      _costCategoryTreeView.ViewModel.SelectAll();
      _alternativeList.ViewModel = _reportViewModel.AlternativeViewModels;
      _alternativeList.SelectAll();
    }
    /// <summary>
    /// Same rebinding as SelectAll, followed by clearing both selections.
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
