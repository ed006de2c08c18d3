/*
 * Builds the chart data for the sensitivity page from the repository's cost streams, discounted at
 * the view model's own DiscountRate. ProcessInformation always refills MeterDataSeries with one
 * NPV column per ranked alternative. It then fills one more chart, chosen by the view type: a
 * cumulative present-value line per project alternative, or a per-year present-value block series
 * per ranked alternative. A change to DiscountRate, whether by binding or in code, raises
 * DiscountRateChanged so that a listener can call ProcessInformation again. Each call clears the
 * collections before filling them, so a call replaces the data rather than adding to it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using System.Windows;
using Visifire.Charts;
using Versus.Infrastructure.Models;
using Versus.Infrastructure.Services;
using System.Windows.Media;

namespace Versus.Modules.SensitivityAnalysisPage.SensitivityAnalysisPage
{
    /// <summary>
    /// Carries the new discount rate to DiscountRateChanged handlers; the rate is set once in the
    /// constructor and can't be changed afterwards.
    /// </summary>
    public class DiscountRateEventArgs : EventArgs
    {
        public double DiscountRate { get; private set; }
        public DiscountRateEventArgs(double rate)
        {
            DiscountRate = rate;
        }
    }
    
    public class AccumulatedViewModel : DependencyObject
    {
        /// <summary>
        /// Holds one line series per alternative for the accumulated lines view; ProcessInformation
        /// clears it and fills it again.
        /// </summary>
        public static readonly DependencyProperty SeriesCollectionProperty = DependencyProperty.Register("SeriesCollection", typeof(ObservableCollection<DataSeries>),
            typeof(AccumulatedViewModel), new UIPropertyMetadata(new ObservableCollection<DataSeries>()));

        public ObservableCollection<DataSeries> LineChartDataSeriesCollection
        {
            get { return (ObservableCollection<DataSeries>)GetValue(SeriesCollectionProperty); }
            set { SetValue(SeriesCollectionProperty, value); }
        }

        /// <summary>
        /// Holds one column per ranked alternative, with that alternative's net present value at
        /// the current DiscountRate.
        /// </summary>
        public static readonly DependencyProperty MeterDataSeriesCollectionProperty = DependencyProperty.Register(
            "MeterDataSeriesCollection",
            typeof(DataSeries),
            typeof(AccumulatedViewModel),
            new UIPropertyMetadata(null));

        public DataSeries MeterDataSeries
        {
            get { return (DataSeries)GetValue(MeterDataSeriesCollectionProperty); }
            set { SetValue(MeterDataSeriesCollectionProperty, value); }
        }

        public static readonly DependencyProperty BlockChartDataSeriesProperty = DependencyProperty.Register(
            "BlockChartDataSeries",
            typeof(DataSeries),
            typeof(AccumulatedViewModel),
            new UIPropertyMetadata(null));

        public DataSeries BlockChartDataSeries
        {
            get { return (DataSeries)GetValue(BlockChartDataSeriesProperty); }
            set { SetValue(BlockChartDataSeriesProperty, value); }
        }

        public static readonly DependencyProperty CcBlockChartDataSeriesProperty = DependencyProperty.Register(
            "CcBlockChartDataSeries",
            typeof(DataSeries),
            typeof(AccumulatedViewModel),
            new UIPropertyMetadata(null));

        public DataSeries CcBlockChartDataSeries
        {
            get { return (DataSeries)GetValue(CcBlockChartDataSeriesProperty); }
            set { SetValue(CcBlockChartDataSeriesProperty, value); }
        }

        /// <summary>
        /// Holds one stacked-column series per ranked alternative for the comparison block view,
        /// with one point per study year.
        /// </summary>
        public static readonly DependencyProperty CcBlockDataSeriesCollectionProperty = DependencyProperty.Register("CcBlockDataSeriesCollection", typeof(ObservableCollection<DataSeries>),
            typeof(AccumulatedViewModel), new UIPropertyMetadata(new ObservableCollection<DataSeries>()));

        public ObservableCollection<DataSeries> CcBlockDataSeriesCollection
        {
            get { return (ObservableCollection<DataSeries>)GetValue(CcBlockDataSeriesCollectionProperty); }
            set { SetValue(CcBlockDataSeriesCollectionProperty, value); }
        }

        /// <summary>
        /// Holds the legend rows shown beside the charts, filled once in the constructor in ranked
        /// order.
        /// </summary>
        public static readonly DependencyProperty AlternativeLegendEntriesProperty =
            DependencyProperty.Register("AlternativeLegendEntries",
            typeof(ObservableCollection<AlternativeLegendEntry>),
            typeof(AccumulatedViewModel),
            new UIPropertyMetadata(null));

        public ObservableCollection<AlternativeLegendEntry> AlternativeLegendEntries
        {
            get { return (ObservableCollection<AlternativeLegendEntry>)GetValue(AlternativeLegendEntriesProperty); }
            set { SetValue(AlternativeLegendEntriesProperty, value); }
        }

        /// <summary>
        /// Holds the rate as a fraction, because the discounting below divides by (1 + rate) raised
        /// to the year; 0.05 means five percent.
        /// </summary>
        public static readonly DependencyProperty DiscountRateProperty = DependencyProperty.Register("DiscountRate", typeof(double),
            typeof(AccumulatedViewModel), new UIPropertyMetadata(0d));

        public double DiscountRate
        {
            get { return (double)GetValue(DiscountRateProperty); }
            set { SetValue(DiscountRateProperty, value); }
        }

        /// <summary>
        /// Starts with an empty handler so that the Invoke in OnPropertyChanged works even when
        /// nothing has subscribed.
        /// </summary>
        public event EventHandler<DiscountRateEventArgs> DiscountRateChanged = new EventHandler<DiscountRateEventArgs>(delegate { return; });

        private VersusRepository _repository;
        private INetPresentValueService _npvService;
        private IGraphicalUserInterfaceService _guiService;

        /// <summary>
        /// Holds the last year on the x axis, so each chart has one point for every year from 0
        /// through this value.
        /// </summary>
        private int _maximum_X_tick;
        private List<Brush> _brushes;

        /// <summary>
        /// Reads the period count and the starting rate once; a later change to the repository's
        /// study period is not picked up by this instance.
        /// </summary>
        public AccumulatedViewModel(VersusRepository repository, INetPresentValueService npvService, IGraphicalUserInterfaceService guiService)
        {
            _repository = repository;
            _npvService = npvService;
            _guiService = guiService;

            _maximum_X_tick = repository.Project.StudyPeriod.PeriodCount;

            _brushes = new List<Brush> { Brushes.Red, Brushes.Green, Brushes.LightBlue, Brushes.Brown, Brushes.Pink, Brushes.Gray };

            // Setting the rate here raises DiscountRateChanged, but only the empty handler exists
            // at this point, so nothing else runs.
            DiscountRate = repository.Project.DiscountRate.Rate;

            LineChartDataSeriesCollection = new ObservableCollection<DataSeries>();
            MeterDataSeries = new DataSeries { RenderAs = RenderAs.Column };
            BlockChartDataSeries = new DataSeries { RenderAs = RenderAs.StackedColumn };
            CcBlockChartDataSeries = new DataSeries { RenderAs = RenderAs.StackedColumn };
            AlternativeLegendEntries = new ObservableCollection<AlternativeLegendEntry>();
            // Adds entries in ranked order, each paired with the color the GUI service assigns to
            // that alternative.
            foreach (Alternative alternative in guiService.RankedAlternatives)
            {
                AlternativeLegendEntries.Add(new AlternativeLegendEntry(alternative, guiService.GetAlternativeColor(alternative)));
            }
        }

        /// <summary>
        /// Forwards each DiscountRate change as DiscountRateChanged, with the new value taken from
        /// the event args.
        /// </summary>
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            if (e.Property == DiscountRateProperty)
            {
                DiscountRateChanged.Invoke(this, new DiscountRateEventArgs((double)e.NewValue));
            }
            base.OnPropertyChanged(e);
        }

        /// <summary>
        /// Recomputes the chart data for the given view; view types other than the two handled
        /// below update only the meter series.
        /// </summary>
        public void ProcessInformation(SensitivityAnalysisTypeOfView typeOfView)
        {
            IEnumerable<CostEntry> entries;
            int key;
            decimal value;
            decimal presvalue;

            // Wraps the current double rate in the DiscountRate object that the NPV service takes.
            DiscountRate discountRate = new DiscountRate(DiscountRate);
            // Clears the old points first so that repeated calls, for example one per rate change,
            // don't pile up columns.
            MeterDataSeries.DataPoints.Clear();
            MeterDataSeries.ShowInLegend = false;
            int colorIndex = 0;
            foreach (Alternative tempAlternative in _guiService.RankedAlternatives)
            {   
                DataPoint dataPoint = new DataPoint();
                dataPoint.Color = new SolidColorBrush(_guiService.GetAlternativeColor(tempAlternative));
                // Converts the service's decimal NPV to double because chart points use double
                // values.
                dataPoint.YValue = (double)_npvService.GetNPV(tempAlternative, discountRate);
                dataPoint.ToolTipText = tempAlternative.Name;
                MeterDataSeries.DataPoints.Add(dataPoint);
                colorIndex++;
            }
            colorIndex = 0;

            switch (typeOfView)
            {
                case SensitivityAnalysisTypeOfView.AccumulatedLinesView:
                    colorIndex = 0;
                    // Builds its series from all project alternatives, unlike the meter and block
                    // views, which use the ranked list.
                    LineChartDataSeriesCollection.Clear();
                    foreach (Alternative tempAlternative in _repository.Project.Alternatives)
                    {
                        DataSeries alternativeDataSeries = new DataSeries();
                        alternativeDataSeries.LegendText = tempAlternative.Name;
                        alternativeDataSeries.ShowInLegend = false;
                        alternativeDataSeries.RenderAs = RenderAs.Line;
                        alternativeDataSeries.LineThickness = 2;
                        alternativeDataSeries.LabelFontSize = 20;
                        alternativeDataSeries.Color = new SolidColorBrush(_guiService.GetAlternativeColor(tempAlternative));
                        alternativeDataSeries.MarkerEnabled = false;

                        // Sets every year to zero first, so that a year with no cost still gets a
                        // point and the indexer below finds each year up to the maximum.
                        Dictionary<int, decimal> accumulatedData = new Dictionary<int, decimal>();
                        for (int j = 0; j < _maximum_X_tick + 1; j++)
                        {
                            accumulatedData[j] = new decimal(0);
                        }
                        decimal totalValue = new decimal(0);
                        foreach (Cost tempCost in _repository.Budget.GetCosts(tempAlternative))
                        {
                            entries = tempCost.CostStreamer.GetStream(_repository.Project.StudyPeriod);
                            foreach (CostEntry entry in entries)
                            {
                                key = entry.Year;
                                // Discounts to year 0; at a rate of 0.1, an entry of 121 in year 2
                                // becomes 121 / 1.21 = 100.
                                presvalue = entry.Value / (decimal)Math.Pow(
                                    (1.0 + DiscountRate), key);
                                totalValue += presvalue;
                                // Adds the present value to its own year and every later year,
                                // which makes the line a running total; the 100 from year 2 raises
                                // years 2 through the maximum.
                                for (int j = key; j < _maximum_X_tick + 1; j++)
                                {
                                    accumulatedData[j] += presvalue;
                                }
                            }
                        }

                        // Turns each year's running total into one point, so there are PeriodCount
                        // + 1 points per alternative.
                        foreach (KeyValuePair<int, decimal> keyValuePair in accumulatedData)
                        {
                            DataPoint dataPoint = new DataPoint();
                            dataPoint.XValue = keyValuePair.Key;
                            dataPoint.YValue = (double)keyValuePair.Value;
                            dataPoint.ToolTipText = tempAlternative.Name;
                            alternativeDataSeries.DataPoints.Add(dataPoint);
                        }
                        alternativeDataSeries.ToolTipText = tempAlternative.Name;
                        LineChartDataSeriesCollection.Add(alternativeDataSeries);
                        colorIndex++;
                        if (colorIndex >= _brushes.Count)
                        {
                            colorIndex = 0;
                        }
                    }
                    break;
                case SensitivityAnalysisTypeOfView.ComparisonBlockView:
                    colorIndex = 0;
                    // Replaces the previous block series with a new set for the current rate.
                    CcBlockDataSeriesCollection.Clear();
                    foreach (Alternative tempAlternative in _guiService.RankedAlternatives)
                    {
                        DataSeries dataSeries = new DataSeries();
                        // Sets every study year to zero first, so that each year from 0 through
                        // PeriodCount has an entry to add to and a point to plot.
                        Dictionary<int, decimal> accValues = new Dictionary<int, decimal>();
                        for (int j = 0; j < _repository.Project.StudyPeriod.PeriodCount + 1; j++)
                        {
                            accValues.Add(j, new decimal(0));
                        }
                        // Goes through costs by category, so a cost is counted once for each
                        // category under which GetCosts returns it.
                        foreach (CostCategory tempCostCategory in _repository.Budget.GetCostCategories(tempAlternative))
                        {
                            IEnumerable<Cost> costs = _repository.Budget.GetCosts(tempCostCategory, tempAlternative);
                            foreach (Cost tempCost in costs)
                            {
                                entries = tempCost.CostStreamer.GetStream(_repository.Project.StudyPeriod);
                                foreach (CostEntry tempEntry in entries)
                                {
                                    key = tempEntry.Year;
                                    // Discounts the same way as the lines view, but each value
                                    // stays in its own year rather than being added to later
                                    // years.
                                    value = tempEntry.Value / (decimal)Math.Pow(
                                        (1.0 + DiscountRate), tempEntry.Year);
                                    // Has keys only from 0 through PeriodCount, so an entry with
                                    // any other year throws KeyNotFoundException.
                                    accValues[key] += value;
                                }
                            }
                        }
                        foreach (KeyValuePair<int, decimal> keyValuePair in accValues)
                        {
                            DataPoint dataPoint = new DataPoint();
                            dataPoint.XValue = keyValuePair.Key;
                            dataPoint.YValue = (double)keyValuePair.Value;
                            // Colors each point, not the series, with the alternative's assigned
                            // color.
                            dataPoint.Color = new SolidColorBrush(_guiService.GetAlternativeColor(tempAlternative));
                            dataSeries.DataPoints.Add(dataPoint);
                        }
                        CcBlockDataSeriesCollection.Add(dataSeries);
                        colorIndex++;
                        if (colorIndex >= _brushes.Count)
                        {
                            colorIndex = 0;
                        }
                    }
                    break;
                default:
                    break;
            }
        }
    }
}
