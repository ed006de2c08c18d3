/*
 * Draws one black polyline per project alternative into ChartGrid. Each polyline uses the point
 * list that an AlternativeChartViewModel computes from that alternative's cumulative discounted
 * costs.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using Versus.Infrastructure.Models;
using System.Collections.ObjectModel;

namespace Versus.Modules.SensitivityAnalysisPage.SensitivityAnalysisPage
{
    public partial class AccumulatedNetPresentValueChart : UserControl
    {
        /// <summary>
        /// Holds a collection of alternative chart view models; the constructor below draws the
        /// lines without adding to it.
        /// </summary>
        public static readonly DependencyProperty AlternativesProperty =
            DependencyProperty.Register("Alternatives", typeof(ObservableCollection<AlternativeChartViewModel>), typeof(AccumulatedNetPresentValueChart), new UIPropertyMetadata(new ObservableCollection<AlternativeChartViewModel>()));

        public ObservableCollection<AlternativeChartViewModel> Alternatives
        {
            get { return (ObservableCollection<AlternativeChartViewModel>)GetValue(AlternativesProperty); }
            set { SetValue(AlternativesProperty, value); }
        }
        public AccumulatedNetPresentValueChart(VersusRepository repository)
        {
            // Must run before the loop because it creates ChartGrid, which the polylines are added
            // to.
            InitializeComponent();
            AlternativeChartViewModel alternativeChartViewModel;
            Polyline polyline;
            foreach (Alternative alternative in repository.Project.Alternatives)
            {
                alternativeChartViewModel = new AlternativeChartViewModel(alternative, repository);
                polyline = new Polyline();
                polyline.Stroke = Brushes.Black;
                polyline.StrokeThickness = 1;
                // Passes the view model's point list itself, not a copy, so the line shows the
                // points exactly as the view model built them.
                polyline.Points = alternativeChartViewModel._pointCollection;
                ChartGrid.Children.Add(polyline);
            }
        }
    }
}
