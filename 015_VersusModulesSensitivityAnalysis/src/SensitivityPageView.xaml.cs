/*
 * Shows sensitivity results as charts. Assigning a view model sets the DataContext, clears the
 * block grid and redraws. Redrawing always refreshes the meter chart, then fills either the single
 * line chart or one chart per grid row, depending on TypeOfView. Focus handlers switch TypeOfView
 * and raise SensitivityAnalysisTypeOfViewChanged, but they do not redraw anything themselves.
 */
namespace Versus.Modules.SensitivityAnalysisPage.SensitivityAnalysisPage
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media.Animation;
    using System.Windows.Threading;
    using Unity;
    using Versus.Infrastructure;
    using Visifire.Charts;
    using Infrastructure;

    /// <summary>
    /// Interaction logic for SensitivityPageView.xaml
    /// </summary>
    public partial class SensitivityPageView : UserControl, ISensitivityPageView
    {
        private bool _isActive;
        /// <summary>
        /// Starting with an empty handler lets the event be invoked without a null check.
        /// </summary>
        public event EventHandler IsActiveChanged = (sender, args) => { };

        public SensitivityPageView()
        {
            // New views start in the accumulated lines layout.
            TypeOfView = SensitivityAnalysisTypeOfView.AccumulatedLinesView;
            InitializeComponent();
        }

        public bool IsActive
        {
            get { return _isActive; }
            set
            {
                // Listeners are notified only when the value actually changes.
                if (_isActive != value)
                {
                    _isActive = value;
                    this.IsActiveChanged(this, new EventArgs());
                }
            }
        }

        public AccumulatedViewModel ViewModel
        {
            get
            {
                // Returns null when the DataContext is not an AccumulatedViewModel.
                return DataContext as AccumulatedViewModel;
            }

            set
            {
                DataContext = value;
                // The grid is emptied first so that the comparison block charts are rebuilt for
                // the new model instead of reused.
                ClearCharts();
                UpdateChart();
            }
        }

        /// <summary>
        /// The empty default delegate means the focus handlers can invoke it even when nothing has
        /// subscribed.
        /// </summary>
        private SensitivityAnalysisTypeOfViewChangedHandler _typeOfViewChanged = (sender, args) => { };
        public SensitivityAnalysisTypeOfView TypeOfView
        {
            get;
            set;
        }

        public event SensitivityAnalysisTypeOfViewChangedHandler SensitivityAnalysisTypeOfViewChanged
        {
            add { this._typeOfViewChanged = (SensitivityAnalysisTypeOfViewChangedHandler)Delegate.Combine(this._typeOfViewChanged, value); }
            remove { this._typeOfViewChanged = (SensitivityAnalysisTypeOfViewChangedHandler)Delegate.Remove(this._typeOfViewChanged, value); }
        }

        private void ClearCharts()
        {
            Grid.Children.Clear();
            Grid.RowDefinitions.Clear();
        }

        public void UpdateChart()
        {
            // The meter chart is refreshed in both layouts.
            this.MeterChart.Series.Clear();
            this.MeterChart.Series.Add(this.ViewModel.MeterDataSeries);

            switch (this.TypeOfView)
            {
                case SensitivityAnalysisTypeOfView.AccumulatedLinesView:
                {
                    // The old series are removed so that repeated updates do not stack duplicates.
                    this.LineChart.Series.Clear();
                    foreach (DataSeries dataSeries in this.ViewModel.LineChartDataSeriesCollection)
                    {
                        this.LineChart.Series.Add(dataSeries);
                    }

                    break;
                }

                case SensitivityAnalysisTypeOfView.ComparisonBlockView:
                {
                    var i = 0;
                    // Charts are created only when the grid is empty and there are block series.
                    // For example, three series give three rows, with charts at rows 0, 1 and 2.
                    if (this.Grid.Children.Count == 0 && this.ViewModel.CcBlockDataSeriesCollection.Count > 0)
                    {
                        foreach (DataSeries dataSeries in this.ViewModel.CcBlockDataSeriesCollection)
                        {
                            this.Grid.RowDefinitions.Add(new RowDefinition());
                            Chart chart = new Chart();
                            chart.Series.Add(dataSeries);
                            chart.MinHeight = 100;
                            chart.MinWidth = 100;
                            chart.MinimumGap = 10;
                            chart.Watermark = false;

                            chart.SetValue(Grid.RowProperty, i);
                            this.Grid.Children.Add(chart);
                            i++;
                        }
                    }

                    // The second pass puts each series into the existing chart at the same index,
                    // so later updates reuse the charts without rebuilding them.
                    i = 0;
                    foreach (DataSeries dataSeries in this.ViewModel.CcBlockDataSeriesCollection)
                    {
                        // When the collection has more series than the grid has charts, the extra
                        // series are skipped. For example, with two charts and three series, the
                        // third series is never shown.
                        if (i > this.Grid.Children.Count - 1)
                        {
                            break;
                        }

                        Chart chart = this.Grid.Children[i] as Chart;

                        chart.Series.Clear();
                        chart.Series.Add(dataSeries);
                        i++;
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// Switches the layout and notifies subscribers; redrawing is left to whoever handles the
        /// event.
        /// </summary>
        private void AccumulatedLinesViewGetFocus(object sender, RoutedEventArgs e)
        {
            this.TypeOfView = SensitivityAnalysisTypeOfView.AccumulatedLinesView;
            this._typeOfViewChanged(this, new SensitivityAnalysisTypeOfViewChangedEventArgs(SensitivityAnalysisTypeOfView.AccumulatedLinesView));
        }

        private void ComparisonBlockViewGetFocus(object sender, RoutedEventArgs e)
        {
            this.TypeOfView = SensitivityAnalysisTypeOfView.ComparisonBlockView;
            this._typeOfViewChanged(this, new SensitivityAnalysisTypeOfViewChangedEventArgs(SensitivityAnalysisTypeOfView.ComparisonBlockView));
        }
    }
}
