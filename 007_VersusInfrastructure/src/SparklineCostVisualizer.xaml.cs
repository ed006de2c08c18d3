/*
 * Draws a small chart of a cost stream across a study period in one of two styles. Bar mode paints
 * tick marks and one vertical line per cost entry directly in OnRender. Line mode sums costs per
 * period into the CostLine polyline and the FillPolygon area below it. Changes to CostStreamer,
 * StudyPeriod or ChartType, as well as resizing, route through UpdateChart, which either clears
 * the line shapes and requests a re-render or rebuilds the points. Nothing is drawn until both
 * CostStreamer and StudyPeriod are set.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using Versus.Infrastructure.Models;
using System;

namespace Versus.Infrastructure
{
    /// <summary>
    /// Interaction logic for SparklineCostVisualizer.xaml
    /// </summary>
    public partial class SparklineCostVisualizer : UserControl
    {
        public SparklineCostVisualizer()
        {
            InitializeComponent();
            // Resizing recomputes the line geometry, because its points are placed in pixels from
            // ActualWidth and ActualHeight.
            SizeChanged += (sender, args) =>
                               {
                                   if (this.StudyPeriod != null && this.CostStreamer != null)
                                       this.UpdateChart(this.CostStreamer);
                               };
        }

        #region Behavioral Properties
        /// <summary>
        /// AffectsRender makes a change to this property schedule OnRender, which is where the bars
        /// are painted.
        /// </summary>
        public static readonly DependencyProperty CostStreamerProperty
            = DependencyProperty.Register("CostStreamer", typeof(ICostStreamer), typeof(SparklineCostVisualizer),
                                                  new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender));

        public ICostStreamer CostStreamer
        {
            get { return (ICostStreamer)GetValue(CostStreamerProperty); }
            set { SetValue(CostStreamerProperty, value); }
        }

        public static readonly DependencyProperty StudyPeriodProperty
            = DependencyProperty.Register("StudyPeriod", typeof(StudyPeriod), typeof(SparklineCostVisualizer),
                                                  new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender));

        public StudyPeriod StudyPeriod
        {
            get { return (StudyPeriod)GetValue(StudyPeriodProperty); }
            set { SetValue(StudyPeriodProperty, value); }
        }

        public static readonly DependencyProperty ChartTypeProperty
            = DependencyProperty.Register("ChartType", typeof(SparklineType), typeof(SparklineCostVisualizer),
                                                  new FrameworkPropertyMetadata(SparklineType.Bar, FrameworkPropertyMetadataOptions.AffectsRender));

        public SparklineType ChartType
        {
            get { return (SparklineType)GetValue(ChartTypeProperty); }
            set { SetValue(ChartTypeProperty, value); }
        }
        #endregion

        #region Rendering
        protected override void OnRender(System.Windows.Media.DrawingContext drawingContext)
        {
            // MUST CALL THIS, PERSONNEL!
            base.OnRender(drawingContext);

            if (this.ChartType == SparklineType.Bar)
            {
                const int BORDER_OFFSET = 2;
                Pen penBlack = new Pen(System.Windows.Media.Brushes.Black, 1);
                Pen penBlue = new Pen(new SolidColorBrush(System.Windows.Media.Color.FromRgb(0, 119, 204)), 1);

                double width = this.ActualWidth - 2 * BORDER_OFFSET;
                double height = this.ActualHeight - 2 * BORDER_OFFSET;

                if (CostStreamer != null && StudyPeriod != null)
                {
                    // Each period gets an equal slice of the inner width, and entries sit at Year
                    // * rowwidth, so year 0 is at the left edge and year PeriodCount at the right.
                    double rowwidth = width / StudyPeriod.PeriodCount;
                    decimal maxvalue = 0;
                    if (CostStreamer.GetStream(StudyPeriod).Count() > 0)
                        maxvalue = CostStreamer.GetStream(StudyPeriod).Max(costEntry => costEntry.Value);
                    // Gives pixels per unit of cost, so that the largest entry spans the inner
                    // height; for example, a height of 20 and a maximum of 500 give 0.04, so an
                    // entry of 250 draws 10 pixels tall.
                    double days = height / (double)maxvalue;

                    // Draws PeriodCount + 1 short ticks along the bottom edge, one at each period
                    // boundary.
                    for (int i = 0; i < StudyPeriod.PeriodCount + 1; i++)
                    {
                        double x = i * rowwidth;
                        drawingContext.DrawLine(penBlack, new Point(x, this.ActualHeight - 1), new Point(x, this.ActualHeight - 2));
                    }

                    foreach (var costEntry in CostStreamer.GetStream(StudyPeriod))
                    {
                        double x = costEntry.Year * rowwidth;
                        double rowHeight = ((double)costEntry.Value) * days;
                        drawingContext.DrawLine(penBlue, new Point(x, this.ActualHeight - BORDER_OFFSET), new Point(x, this.ActualHeight - BORDER_OFFSET - rowHeight));
                    }
                }
            }
        }

        private void UpdateChart(ICostStreamer streamer)
        {
            switch (ChartType)
            {
                case SparklineType.Bar:
                    // The bars are drawn in OnRender; the line and its fill are cleared.
                    CostLine.Points = null;
                    FillPolygon.Points = null;
                    InvalidateVisual();
                    break;
                case SparklineType.Line:
                // Any chart type other than Bar, including Line, is drawn as a line.
                default:
                    this.UpdateLine(streamer);
                    break;
            }
        }

        private void UpdateLine(ICostStreamer streamer)
        {
            // Sparkline parameters
            double xoffset = 2;
            double yoffset = 2;

            // Setup entire containers
            Dictionary<int, decimal> periods = new Dictionary<int, decimal>();
            // Creates one bucket for each period index from 0 to PeriodCount. Entries whose Year
            // falls outside that range are skipped, and entries sharing a year are summed.
            for (int i = 0; i < StudyPeriod.PeriodCount + 1; i++)
                periods.Add(i, 0);

            foreach (var costEntry in streamer.GetStream(StudyPeriod))
            {
                int year = costEntry.Year;
                decimal cost = costEntry.Value;
                if (periods.Keys.Contains(year))
                    periods[year] += cost;
            }

            // Precalcs
            double drawableWidth = ActualWidth - 2 * xoffset;
            double drawableHeight = ActualHeight - 2 * yoffset;

            // Points are spaced evenly; for example, a PeriodCount of 4 gives five buckets, each a
            // quarter of the drawable width apart.
            double lineWidth = drawableWidth / (periods.Count - 1);

            double costHeight = 0;
            // If every total is zero, costHeight stays 0 and the line lies flat on the bottom
            // inset, with no division by zero.
            if (periods.Values.Max() != 0)
                costHeight = drawableHeight / (double)periods.Values.Max();

            PointCollection points = new PointCollection();
            for (int i = 0; i < periods.Count; i++)
            {
                var cost = periods.ElementAt(i).Value;
                // Y grows downward, so the largest total reaches the top inset and a zero total
                // sits on the bottom inset line.
                points.Add(new Point(i * lineWidth + xoffset, drawableHeight + yoffset - (double)cost * costHeight));
            }

            // The fill copies the line points and closes back along the bottom, first at the right
            // corner and then at the left, which shades the area under the line.
            FillPolygon.Points = new PointCollection(points);
            FillPolygon.Points.Add(new Point(drawableWidth + xoffset, drawableHeight + yoffset));
            FillPolygon.Points.Add(new Point(0 + xoffset, drawableHeight + yoffset));

            CostLine.Points = points;
        }
        #endregion

        #region Event handling
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            if (e.Property == CostStreamerProperty)
            {
                if (e.NewValue == null || StudyPeriod == null)
                    CostLine.Points = null;
                else
                {
                    var streamer = e.NewValue as ICostStreamer;
                    if (streamer != null)
                        UpdateChart(streamer);
                }
            }
            else if (e.Property == StudyPeriodProperty)
            {
                if (e.NewValue == null || CostStreamer == null)
                    CostLine.Points = null;
                else if (this.CostStreamer != null)
                    this.UpdateChart(this.CostStreamer);
            }
            else if (e.Property == ChartTypeProperty)
            {
                if (CostStreamer == null || StudyPeriod == null)
                    CostLine.Points = null;
                else
                {
                    UpdateChart(CostStreamer);
                }
            }
            // The base call applies the AffectsRender metadata, so changes to these properties
            // only trigger OnRender because of it.
            base.OnPropertyChanged(e);
        }
        #endregion
    }
}
