/*
 * Draws a cost chart straight onto the control in OnRender, from the CostStreamer, StudyPeriod and
 * DiscountRate of its view model. Each cost entry becomes a wide salmon bar for its present value
 * with a red mark at its top, overlaid by a narrow light-blue bar for its undiscounted value with
 * a blue mark at its top. Both bars sit at the entry's year on a time axis. The axis has one tick
 * per period and labels only at 0 and PeriodCount. The view model lives in DataContext, and
 * setting it asks WPF to redraw.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Versus.Infrastructure.Models;
using System.Windows.Media;

namespace Versus.Infrastructure
{
  /// <summary>
  /// Interaction logic for CostVisualizer.xaml
  /// </summary>
  public partial class CostVisualizer : UserControl
  {
    public CostVisualizerViewModel ViewModel
    {
      get { return (CostVisualizerViewModel)DataContext; }
      set
      {
        DataContext = value;
        // InvalidateVisual makes WPF run OnRender again, so a newly assigned model is drawn.
        InvalidateVisual();
      }
    }

    /// <summary>
    /// A control built this way draws only base content until ViewModel is set.
    /// </summary>
    public CostVisualizer() : this(null) { }
    public CostVisualizer(CostVisualizerViewModel viewModel)
    {
      InitializeComponent();
      ViewModel = viewModel;
    }

    protected override void OnRender(System.Windows.Media.DrawingContext drawingContext)
    {
      base.OnRender(drawingContext);
      // All four inputs must be present, or nothing beyond the base rendering is drawn.
      if (ViewModel == null || ViewModel.CostStreamer == null || ViewModel.DiscountRate == null || ViewModel.StudyPeriod == null) return;

      DiscountRate discount = ViewModel.DiscountRate;
      StudyPeriod studyPeriod = ViewModel.StudyPeriod;

      var costStream = ViewModel.CostStreamer.GetStream(ViewModel.StudyPeriod);

      double tickSize = 3;
      double graphWidth = ActualWidth;
      double graphHeight = ActualHeight;

      // Each margin is a share of the control size, with a floor. For a 1000 by 400 control this
      // gives a horizontal margin of 20 and a vertical margin of 15 (the floor beats 12), which
      // leaves a plot area of 960 by 370.
      double horizontalMargin = Math.Max(10, 0.02 * graphWidth);
      double verticalMargin = Math.Max(15, 0.03 * graphHeight);

      double effectiveWidth = graphWidth - 2 * horizontalMargin;
      double effectiveHeight = graphHeight - 2 * verticalMargin;

      double effectiveLeft = horizontalMargin;
      double effectiveRight = graphWidth - horizontalMargin;
      double effectiveBottom = graphHeight - verticalMargin;


      var presentValuePen = new Pen(
        Brushes.Salmon,
        0.02 * effectiveWidth
      );

      var presentValueDiscountPen = new Pen(
        Brushes.Red,
        3
      );

      var futureValuePen = new Pen(
        Brushes.LightBlue,
        0.0075 * effectiveWidth
      )
      {
         EndLineCap = PenLineCap.Round
      };

      var futureValueDiscountPen = new Pen(
        Brushes.Blue,
        3
      );

      var timeAxisPen = new Pen(Brushes.Black, Math.Max(1, 0.005 * effectiveHeight))
      {
        StartLineCap = PenLineCap.Round,
        EndLineCap = PenLineCap.Round
      };

      var timeAxisTickPen = new Pen(Brushes.Black, timeAxisPen.Thickness)
      {
        StartLineCap = PenLineCap.Round,
        EndLineCap = PenLineCap.Flat
      };

      tickSize = Math.Max(tickSize, timeAxisTickPen.Thickness);

      // The tallest entry sets the vertical scale. An empty stream gives 0 here, but the loop
      // below then draws no bars.
      decimal maxValue = costStream.Count() > 0 ? costStream.Max(costEntry => costEntry.Value) : 0;

      // This is the pixel width of one period, and an entry for year n is drawn at effectiveLeft +
      // n * xOffset. With a width of 960 and 10 periods, each period is 96 pixels.
      double xOffset = effectiveWidth / studyPeriod.PeriodCount;
      // This scale maps maxValue to the full plot height, so the tallest undiscounted bar reaches
      // the top margin.
      double valueToPixelRatio = effectiveHeight / (double) maxValue;


      // The bar widths are capped so neighbouring years don't overlap: the present-value bar takes
      // at most 3/4 of (xOffset - 1) and the future-value bar at most 1/4. With xOffset at 96, the
      // caps are 71.25 and 23.75, so widths of 19.2 and 7.2 stay as they are.
      presentValuePen.Thickness = presentValuePen.Thickness > (xOffset - 1) / 1.3333333333333333 ? (xOffset - 1) / 1.3333333333333333 : presentValuePen.Thickness;
      futureValuePen.Thickness = futureValuePen.Thickness > (xOffset - 1) / 4 ? (xOffset - 1) / 4 : futureValuePen.Thickness;
      

      foreach (CostEntry costEntry in costStream)
      {
        var year = costEntry.Year;
        var value = costEntry.Value;
        // Discounting is value / (1 + Rate)^year. For example, 100 in year 2 at a rate of 0.05
        // gives about 90.70.
        var presentValue = value/(decimal) Math.Pow(1 + discount.Rate, year);
        
        // Each bar is a vertical line rising from the axis, and the pen thickness gives its width.
        // The present-value bar is drawn first so the thinner future-value bar is painted over it.
        drawingContext.DrawLine(presentValuePen, 
          new Point(effectiveLeft + year*xOffset, effectiveBottom), 
          new Point(effectiveLeft + year*xOffset, effectiveBottom - (double) presentValue*valueToPixelRatio));

        // The red mark spans the salmon bar's width at the present-value height.
        drawingContext.DrawLine(presentValueDiscountPen,
          new Point(effectiveLeft + year*xOffset - presentValuePen.Thickness / 2, 
            effectiveBottom - (double)presentValue * valueToPixelRatio),
          new Point(effectiveLeft + year*xOffset + presentValuePen.Thickness / 2,
            effectiveBottom - (double)presentValue * valueToPixelRatio));


        drawingContext.DrawLine(futureValuePen, 
          new Point(effectiveLeft + year*xOffset, effectiveBottom), 
          new Point(effectiveLeft + year*xOffset, effectiveBottom - (double) value*valueToPixelRatio));

        // The blue mark also uses the present-value bar's width, so both marks line up at the same
        // width.
        drawingContext.DrawLine(futureValueDiscountPen,
          new Point(effectiveLeft + year * xOffset - presentValuePen.Thickness / 2,
            effectiveBottom - (double) value * valueToPixelRatio),
          new Point(effectiveLeft + year * xOffset + presentValuePen.Thickness / 2,
            effectiveBottom - (double) value * valueToPixelRatio));
      }

      drawingContext.DrawLine(timeAxisPen, new Point(horizontalMargin, graphHeight - verticalMargin), new Point(graphWidth - horizontalMargin, graphHeight - verticalMargin));

      // There are PeriodCount + 1 ticks, from 0 through PeriodCount inclusive.
      for (int i = 0; i < studyPeriod.PeriodCount + 1; i++)
      {
        drawingContext.DrawLine(timeAxisTickPen, new Point(effectiveLeft + i * xOffset, effectiveBottom), new Point(effectiveLeft + i * xOffset, effectiveBottom + tickSize));
      }

      // The font is at least 8 but is then capped to fit under the ticks in the bottom margin.
      // With a margin of 15 and a tick size of 3, the cap is 10.
      double fontSize = Math.Max(8, 0.02 * effectiveHeight);
      fontSize = Math.Min(fontSize, verticalMargin - tickSize - 2);

      FormattedText text = new FormattedText("0", System.Globalization.CultureInfo.CurrentCulture, System.Windows.FlowDirection.LeftToRight, new Typeface("Segoe UI"), fontSize, Brushes.Black);
      // Both labels are centred under the first and last ticks.
      drawingContext.DrawText(text, new Point(effectiveLeft - text.Width / 2, effectiveBottom + tickSize));

      text = new FormattedText(studyPeriod.PeriodCount.ToString(), System.Globalization.CultureInfo.CurrentCulture, System.Windows.FlowDirection.LeftToRight, new Typeface("Segoe UI"), fontSize, Brushes.Black);
      drawingContext.DrawText(text, new Point(effectiveRight - text.Width / 2, effectiveBottom + tickSize));
    }

  }
}
