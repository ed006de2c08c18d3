/*
 * Renders accumulated net present value curves for one or more alternatives into a PNG image held
 * in memory. The constructor fixes the chart's size and background. Each AddAlternative call
 * appends a numbered spline series, with its own legend titled by the alternative name, and fills
 * it with the year and value points read from the series object. GetChart then adds one chart area
 * and saves the whole chart as PNG bytes. Is3D is read by both AddAlternative and GetChart, so it
 * should be set before the first alternative is added.
 */
using System.Windows.Forms.DataVisualization.Charting;
using System.Drawing;
using System.IO;
using Versus.Modules.ReportModule;
using System.Collections.Generic;
namespace Reports
{
    public class SensitivityAnalysisChartCreate
    {
        /// <summary>
        /// Counts the alternatives added so far. After each increment its value builds the names
        /// "Serie N" and "LegendN" that tie a series to its legend, so the first alternative gets
        /// "Serie 1" and "Legend1".
        /// </summary>
        private int _series = 0;
        public int NumberOfSeries { get; internal set; }
        /// <summary>
        /// Chooses the line width and marker lines per series, and the 3D area style, at the moment
        /// each method runs. Changing it between calls gives mixed styling.
        /// </summary>
        public bool Is3D { get; internal set; }
        /// <summary>
        /// One chart instance gathers every series and legend across all AddAlternative calls until
        /// GetChart renders it.
        /// </summary>
        private System.Windows.Forms.DataVisualization.Charting.Chart _chart = new System.Windows.Forms.DataVisualization.Charting.Chart();
        public SensitivityAnalysisChartCreate()
        {
            #region Chart size
            _chart.Height = 600;
            _chart.Width = 700;
            #endregion End Chart size
            #region Chart1 appearance
            _chart.BackColor = ColorTranslator.FromHtml("#E6E8FA");
            _chart.BorderlineDashStyle = ChartDashStyle.Solid;
            _chart.BackGradientStyle = GradientStyle.TopBottom;
            _chart.BorderlineColor = Color.Gray;
            _chart.BorderlineWidth = 1;
            #endregion End Chart1 appearance
        }
        public void AddAlternative(AlternativeAccumulatedNetPresentValueSeries aseries,string alternativeName)
        {
            #region Chart series
            // The counter is incremented before the names are built, so numbering starts at 1 and
            // no two calls reuse a name.
            _series++;
            _chart.Series.Add("Serie " + _series.ToString());
            _chart.Series["Serie " + _series.ToString()].ChartType = SeriesChartType.Spline;
            _chart.Series["Serie " + _series.ToString()].IsValueShownAsLabel = false;
            _chart.Series["Serie " + _series.ToString()].MarkerStyle = MarkerStyle.None;
            //Add legend
            _chart.Legends.Add(new Legend("Legend" + _series.ToString()));
            _chart.Legends["Legend" + _series.ToString()].Docking = Docking.Bottom;
            _chart.Legends["Legend" + _series.ToString()].BackColor = Color.Transparent;
            _chart.Legends["Legend" + _series.ToString()].TitleBackColor = Color.Transparent;
            // Each alternative gets a separate legend whose title is the alternative name, rather
            // than sharing one legend for all series.
            _chart.Legends["Legend" + _series.ToString()].Title = alternativeName;
            _chart.Legends["Legend" + _series.ToString()].TitleAlignment = StringAlignment.Center;
            _chart.Legends["Legend" + _series.ToString()].IsDockedInsideChartArea = false;
            _chart.Legends["Legend" + _series.ToString()].Alignment = StringAlignment.Center;
            _chart.Legends["Legend" + _series.ToString()].IsTextAutoFit = true;
            _chart.Legends["Legend" + _series.ToString()].LegendItemOrder = LegendItemOrder.ReversedSeriesOrder;
            // Binds the series to the legend created just above through the shared number.
            _chart.Series["Serie " + _series.ToString()].Legend = "Legend" + _series.ToString();
           //Add series marker line
            if (Is3D)
            {
                // ShowMarkerLines is a custom series attribute, so it is set through the string
                // indexer and not a typed property.
                _chart.Series["Serie " + _series.ToString()]["ShowMarkerLines"] = "True";
                _chart.Series["Serie " + _series.ToString()].BorderWidth = 3;
            }
            else
            {
                _chart.Series["Serie " + _series.ToString()].BorderWidth = 2;
            }                     	           
            //Insert Chart Values
            IEnumerable<YearNetPresentValue> yearNetPresentValues = aseries.GetAccumulatedNetPresentValues();
            foreach(YearNetPresentValue yearNetPresentValue in yearNetPresentValues)
            {
                // X is the year and Y the accumulated value, added in the order the series yields
                // them, which is year 0 up to the period count.
                _chart.Series["Serie " + _series.ToString()].Points.AddXY(yearNetPresentValue.Year, yearNetPresentValue.NetPresentValue);
            }
            #endregion End Chart series
        }
        public byte[] GetChart()
        {
            //Define ChartArea
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea = _chart.ChartAreas.Add("ChartArea1");
            chartArea.AxisX.IsMarginVisible = true;
            chartArea.AxisX.Crossing = 0;
            chartArea.AxisX.IntervalOffset = 1;
            chartArea.AxisY.IsMarksNextToAxis = false;
            if (Is3D)
            {
                chartArea.Area3DStyle.Enable3D = true;
                chartArea.BackColor = ColorTranslator.FromHtml("#F0F8FF"); 
            }
            else
            {
                chartArea.Area3DStyle.Enable3D = false;
            }
            // The chart is drawn into an in-memory stream, and its bytes are returned for the
            // caller to embed or save.
            MemoryStream _memoryStream = new MemoryStream();
            _chart.SaveImage(_memoryStream, System.Windows.Forms.DataVisualization.Charting.ChartImageFormat.Png);
            return _memoryStream.ToArray();
        }
    }
}
