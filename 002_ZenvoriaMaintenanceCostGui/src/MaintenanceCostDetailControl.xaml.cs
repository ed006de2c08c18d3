using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using WPF;

namespace Zenvoria.MaintenanceCost.Gui
{
	/// <summary>
	/// Shows one maintenance item (its DataContext) and lets the user choose its corrections.
	/// </summary>
	public partial class MaintenanceCostDetailControl : UserControl, INotifyPropertyChanged
	{
		public static readonly DependencyProperty LookupProperty = DependencyProperty.Register("Lookup", typeof(CostLookup), typeof(MaintenanceCostDetailControl), new UIPropertyMetadata(null));
		public CostLookup Lookup
		{
			get { return (CostLookup)GetValue(LookupProperty); }
			set { SetValue(LookupProperty, value); }
		}

		public bool UseNewNS3454 { get; set; }

		public event PropertyChangedEventHandler PropertyChanged;

		public MaintenanceCostDetailControl()
		{
			InitializeComponent();
		}

		/// <summary>
		/// The chosen corrections change the item's corrected cost, so the totals are raised after
		/// the window closes.
		/// </summary>
		private void _correctionsButton_Click(object sender, RoutedEventArgs e)
		{
			var cost = DataContext as MroCost;
			if (cost == null)
				return;

			var correctionWindow = new CorrectionWindow(Lookup, cost, UseNewNS3454);
			correctionWindow.Owner = UIHelper.TryFindParent<Window>(this);
			if (correctionWindow.ShowDialog() == true && PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs("SelectedTotalCost"));
				PropertyChanged(this, new PropertyChangedEventArgs("SelectedTotalCorrectedCost"));
			}
		}
	}
}
