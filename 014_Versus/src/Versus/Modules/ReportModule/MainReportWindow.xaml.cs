/*
 * Hosts the report area: a tree of report entries whose Tag names a page, a frame that shows the
 * chosen page, and print, preview, PDF and Excel buttons. Selecting an entry creates one cached
 * page per report type on first use and hands it the shared ReportViewModel. The page is then
 * swapped into the frame and the buttons are retargeted to it. Before the swap, the outgoing
 * page's view model is cleared through IReportPage. ResetView brings back the informational text
 * and deselects nested tree items.
 */
using System;
using Unity;
using System.Windows;
using System.Windows.Controls;
using WPF;

namespace Versus.Modules.ReportModule
{
    public partial class MainReportWindow : UserControl
    {
        /// <summary>
        /// Each page is built on its first selection and reused afterwards; later selections only
        /// refresh its ViewModel.
        /// </summary>
        private Reports.CostCategoryPage _costCategoryPage;
        private Reports.AlternativesPage _alternativesPage;
        private Reports.CostCategoryCompareAlternativesPage _costCategoryCompareAlternativesPage;
        private Reports.SensitivityAnalysisPage _sensitivityAnalysisPage;

        public ReportViewModel ViewModel
        {
            get { return this.DataContext as ReportViewModel; }
            set { this.DataContext = value; }
        }

        public MainReportWindow()
        {
            InitializeComponent();
        }
        
        /// <summary>
        /// Acts only when e.OriginalSource is a TreeViewItem, and that item's Tag string chooses
        /// which page to show.
        /// </summary>
        private void Report_Selected(object sender, RoutedEventArgs e)
        {
            try
            {
                // The BusyCursor lives for the using block and is disposed when handling ends,
                // including when an exception leaves the block.
                using (var bc = new BusyCursor())
                {
                    // Both panels are hidden first, and a case below makes one visible again. A
                    // Tag that matches no case leaves both hidden and the buttons' visibility
                    // unchanged.
                    _frame.Visibility = Visibility.Hidden;
                    _textInfo.Visibility = Visibility.Hidden;

                    TreeViewItem item = e.OriginalSource as TreeViewItem;
                    if (item != null)
                    {
                        // A null Tag throws here, and the catch below rewraps that exception.
                        String reportPageName = item.Tag.ToString();
                        Page reportPage = null;
                        
                        // The case strings must match the tree items' Tag values character for
                        // character.
                        switch (reportPageName)
                        {
                            case "CostCategoryPage.xaml":
                                // On the first selection the page is constructed with the view
                                // model; on later selections the cached instance only gets
                                // ViewModel reassigned.
                                if (_costCategoryPage == null)
                                {
                                    _costCategoryPage = new Reports.CostCategoryPage(this.ViewModel);
                                }
                                else
                                {
                                    _costCategoryPage.ViewModel = this.ViewModel;
                                }

                                reportPage = _costCategoryPage;

                                break;

                            case "AlternativesPage.xaml":
                                if (_alternativesPage == null)
                                {
                                    _alternativesPage = new Reports.AlternativesPage(this.ViewModel);
                                }
                                else
                                {
                                    _alternativesPage.ViewModel = this.ViewModel;
                                }

                                reportPage = _alternativesPage;

                                break;

                            case "CostCategoryCompareAlternativesPage.xaml":
                                if (_costCategoryCompareAlternativesPage == null)
                                {
                                    _costCategoryCompareAlternativesPage = new Reports.CostCategoryCompareAlternativesPage(this.ViewModel);
                                }
                                else
                                {
                                    _costCategoryCompareAlternativesPage.ViewModel = this.ViewModel;
                                }

                                reportPage = _costCategoryCompareAlternativesPage;

                                break;

                            case "SensitivtyAnalysisPage.xaml":
                                if (_sensitivityAnalysisPage == null)
                                {
                                    _sensitivityAnalysisPage = new Reports.SensitivityAnalysisPage(this.ViewModel);
                                }
                                else
                                {
                                    _sensitivityAnalysisPage.ViewModel = this.ViewModel;
                                }

                                reportPage = _sensitivityAnalysisPage;
                                break;

                            // Shows the info text and hides the frame and buttons; reportPage
                            // stays null, so the loading block below is skipped.
                            case "NoSelection":
                                _textInfo.Visibility = Visibility.Visible;
                                _frame.Visibility = Visibility.Hidden;
                                _buttonsDropShadowChrome.Visibility = Visibility.Hidden;
                                break;
                        }

                        if (reportPage != null)
                        {
                            // The outgoing page's ViewModel is cleared before the frame content
                            // changes. Content that does not implement IReportPage is left alone.
                            if (_frame.Content != null)
                            {
                                var unloadReportPage = _frame.Content as IReportPage;
                                if (unloadReportPage != null)
                                {
                                    // Make sure page is unloaded correctly according to IReportPage interface
                                    unloadReportPage.ViewModel = null;
                                }
                            }

                            // ViewModel is assigned again even though the switch already set it.
                            // If the same page is selected while it is displayed, the unload step
                            // above has just set its ViewModel to null.
                            IReportPage loadReportPage = reportPage as IReportPage;
                            loadReportPage.ViewModel = this.ViewModel;

                            _frame.Content = reportPage;

                            // Retargeting makes the four buttons' commands execute against the
                            // page now in the frame.
                            _printButton.CommandTarget = reportPage;
                            _previewButton.CommandTarget = reportPage;
                            _pdfButton.CommandTarget = reportPage;
                            _excelButton.CommandTarget = reportPage;

                            _frame.Visibility = Visibility.Visible;
                            _buttonsDropShadowChrome.Visibility = Visibility.Visible;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure is rethrown as an ArgumentException whose message is a fixed prefix
                // followed by the original message.
                throw new ArgumentException("En feil oppstod ved rapportvelging. " + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Shows the info text, hides the frame and buttons, and clears selection in the tree. The
        /// cached pages and the frame content are kept.
        /// </summary>
        public void ResetView()
        {
            _textInfo.Visibility = Visibility.Visible;
            _frame.Visibility = Visibility.Hidden;
            _buttonsDropShadowChrome.Visibility = Visibility.Hidden;

            // Only top-level entries that are TreeViewItem containers are visited;
            // DeselectTreeRecursively clears their descendants.
            foreach (var item in _reportTreeView.Items)
            {
                if (item is TreeViewItem)
                {
                    DeselectTreeRecursively(item as TreeViewItem);
                }
            }
        }

        /// <summary>
        /// Works depth-first: each child's subtree is cleared before the child itself is
        /// deselected. The item passed in keeps its own IsSelected value.
        /// </summary>
        private void DeselectTreeRecursively(TreeViewItem item)
        {
            foreach (var node in item.Items)
            {
                if (node is TreeViewItem)
                {
                    DeselectTreeRecursively(node as TreeViewItem);
                    (node as TreeViewItem).IsSelected = false;
                }
            }
        }

        private void _reportTreeView_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {

        }

        private void _pdfButton_Click(object sender, RoutedEventArgs e)
        {

        }
    }
}
