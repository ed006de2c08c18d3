/*
 * Code-behind for a sensitivity-analysis report page: the user picks alternatives, edits an
 * interest rate shown as a percentage, and sends the report to the printer, a preview, PDF or
 * Excel. On construction the list is bound to the shared ReportViewModel and fully selected, and
 * the text box is filled from the model's discount rate. Each routed command calls SendToPrint
 * with its Output value. SendToPrint rejects the rate text before any report is built.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Zenvoria.Report;
using Versus.Infrastructure.Models;

namespace Reports
{
  /// <summary>
  /// Interaction logic for SensitivityAnalysisPage.xaml
  /// </summary>
  public partial class SensitivityAnalysisPage : Page, Versus.Modules.ReportModule.IReportPage
  {
    private Versus.Modules.ReportModule.ReportViewModel _reportViewModel;

    public SensitivityAnalysisPage(Versus.Modules.ReportModule.ReportViewModel reportViewModel)
    {
      InitializeComponent();

      _reportViewModel             = reportViewModel;
      _alternativeList.ViewModel      = reportViewModel.AlternativeViewModels;
      _alternativeList.SelectAll();
      // The stored rate is a fraction, so it is multiplied by 100 for display; for example, 0.045
      // becomes 4.5 before formatting with two decimals.
      _interestRateTextBox.Text = Gen.Str.FormatNumber(_reportViewModel.DiscountRate.Rate * 100d, 2, true);
    }

    public Versus.Modules.ReportModule.ReportViewModel ViewModel
    {
      get
      {
        return _reportViewModel;
      }
      set
      {
        // Null unbinds the list; the rate text box is not changed here or when a new model is set.
        if (value == null)
        {
          _reportViewModel             = null;
          _alternativeList.ViewModel      = null;
          return;
        }
        _reportViewModel             = value;
        _alternativeList.ViewModel      = _reportViewModel.AlternativeViewModels;
        _alternativeList.SelectAll();
      }
    }

    private void ToPrint_CanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
      // The command is always enabled; the rate check happens only when it runs.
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
      // Text that is not numeric stops the request with a message asking for a valid present-value
      // rate first.
      if (!Gen.Str.IsNumeric(_interestRateTextBox.Text))
      {
        MessageBox.Show("Du har ikke angitt en gyldig nåverdirente. Dette må gjøres først.");
        return;
      }
      // Values above 100 are refused with the same message, while 100 itself passes.
      if (Gen.Str.ToDbl(_interestRateTextBox.Text) > 100)
      {
        MessageBox.Show("Du har ikke angitt en gyldig nåverdirente. Dette må gjøres først.");
        return;
      }

      SensitivityAnalysisReport makeReport = new SensitivityAnalysisReport();

      IEnumerable<Alternative> selectedAlternatives = _alternativeList.SelectedItems;
      double                  interestRate         = Convert.ToDouble(_interestRateTextBox.Text);

      makeReport.OutputDevice       = toOutput;
      makeReport.MakeReport(
          _reportViewModel
        , selectedAlternatives
        , interestRate
        , (bool)_is3DCheckBox.IsChecked
      );
    }

    /// <summary>
    /// Rebinds the list from the current view model and selects all; needs a non-null
    /// _reportViewModel.
    /// </summary>
    public  void SelectAll()
    {
      _alternativeList.ViewModel = _reportViewModel.AlternativeViewModels;
      _alternativeList.SelectAll();
    }
    public  void SelectNone()
    {
      _alternativeList.ViewModel = _reportViewModel.AlternativeViewModels;
      _alternativeList.SelectNone();
    }
  }
}
