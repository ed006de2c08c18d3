// Stand-in for the Visifire chart control, written from the calls of the sensitivity analysis page
// (015). A plain renderer: it draws each series as a line or as columns, scaled to its area, with
// no axes, labels or legend.
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Visifire.Charts
{
    public enum RenderAs
    {
        Column,
        StackedColumn,
        Line
    }

    public class DataPoint
    {
        public double XValue { get; set; }
        public double YValue { get; set; }
        public Brush Color { get; set; }
        public string ToolTipText { get; set; }
    }

    public class DataSeries
    {
        public DataSeries()
        {
            DataPoints = new ObservableCollection<DataPoint>();
            LineThickness = 1;
        }

        public ObservableCollection<DataPoint> DataPoints { get; private set; }
        public RenderAs RenderAs { get; set; }
        public string LegendText { get; set; }
        public bool ShowInLegend { get; set; }
        public double LineThickness { get; set; }
        public double LabelFontSize { get; set; }
        public Brush Color { get; set; }
        public bool MarkerEnabled { get; set; }
        public string ToolTipText { get; set; }
    }

    public class Chart : Control
    {
        public Chart()
        {
            Series = new ObservableCollection<DataSeries>();
            Series.CollectionChanged += (sender, e) => InvalidateVisual();
        }

        public ObservableCollection<DataSeries> Series { get; private set; }

        public double MinimumGap { get; set; }

        /// <summary>
        /// Watermark has no effect here; in Visifire it decides whether the chart shows its
        /// watermark.
        /// </summary>
        public bool Watermark { get; set; }

        protected override void OnRender(DrawingContext drawingContext)
        {
            var points = Series.SelectMany(s => s.DataPoints).ToList();
            if (points.Count == 0 || ActualWidth <= 0 || ActualHeight <= 0)
                return;
            double maxY = points.Max(p => p.YValue), minY = System.Math.Min(0, points.Min(p => p.YValue));
            double range = maxY - minY == 0 ? 1 : maxY - minY;
            foreach (DataSeries series in Series)
            {
                int count = series.DataPoints.Count;
                double step = ActualWidth / System.Math.Max(1, count);
                Point? previous = null;
                for (int i = 0; i < count; i++)
                {
                    DataPoint point = series.DataPoints[i];
                    Brush brush = point.Color ?? series.Color ?? Brushes.SteelBlue;
                    double y = ActualHeight - (point.YValue - minY) / range * ActualHeight;
                    // Points are placed by index, not by XValue, and every series uses the same
                    // slots. Columns of several series therefore overlap, and StackedColumn draws
                    // like Column. Visifire places points by XValue, puts columns side by side and
                    // stacks StackedColumn.
                    if (series.RenderAs == RenderAs.Line)
                    {
                        var current = new Point(i * step + step / 2, y);
                        if (previous.HasValue)
                            drawingContext.DrawLine(new Pen(brush, series.LineThickness), previous.Value, current);
                        previous = current;
                    }
                    else
                    {
                        double zero = ActualHeight - (0 - minY) / range * ActualHeight;
                        drawingContext.DrawRectangle(brush, null, new Rect(i * step + MinimumGap / 2, System.Math.Min(y, zero),
                            System.Math.Max(1, step - MinimumGap), System.Math.Abs(zero - y)));
                    }
                }
            }
        }
    }
}
