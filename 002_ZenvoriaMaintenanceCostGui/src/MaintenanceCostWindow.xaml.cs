/*
 * Shows one maintenance cost in a modal window for editing, with the cost itself as the data
 * context. The only way to open it is the static EditMaintenanceCostWindow method, because the
 * constructor is private. That method sets the parent window as owner and shows the dialog. If the
 * user confirms with the button, it returns the MaintenanceCost property; otherwise it returns
 * null.
 */
using System.Windows;
using System.Windows.Controls;
using WPF;

namespace Zenvoria.MaintenanceCost.Gui
{
	/// <summary>
	/// Interaction logic for MaintenanceCostWindow.xaml
	/// </summary>
	public partial class MaintenanceCostWindow : Window
	{
		public static readonly DependencyProperty LookupProperty = DependencyProperty.Register("Lookup", typeof(CostLookup), typeof(MaintenanceCostWindow), new UIPropertyMetadata(null));
		public CostLookup Lookup
		{
			get { return (CostLookup)GetValue(LookupProperty); }
			set { SetValue(LookupProperty, value); }
		}

		public static readonly DependencyProperty MaintenanceCostProperty = DependencyProperty.Register("MaintenanceCost", typeof(MroCost), typeof(MaintenanceCostWindow), new UIPropertyMetadata(null));
		public MroCost MaintenanceCost
		{
			get { return (MroCost)GetValue(MaintenanceCostProperty); }
			set { SetValue(MaintenanceCostProperty, value); }
		}
	
		private MaintenanceCostWindow(CostLookup lookup, MroCost maintenanceCost, bool useNewNS3454)
		{
			InitializeComponent();
			// The corrections offered follow the NS 3454 edition of the cost key.
			_detailControl.UseNewNS3454 = useNewNS3454;

			Lookup = lookup;
			MaintenanceCost = maintenanceCost;

			// Bindings in the window resolve against the cost object itself.
			DataContext = maintenanceCost;

			this.Loaded += new RoutedEventHandler(MaintenanceCostWindow_Loaded);
		}

		private void MaintenanceCostWindow_Loaded(object sender, RoutedEventArgs e)
		{
			try
			{
				UIHelper.SetStandardIcon(this);
			}
			catch
			{
			}
		}

		public static MroCost EditMaintenanceCostWindow(Window parentWindow, CostLookup lookup, MroCost maintenanceCost, bool useNewNS3454)
		{
			MaintenanceCostWindow window = null;
			window = new MaintenanceCostWindow(lookup, maintenanceCost, useNewNS3454);
			window.Owner = parentWindow;

			// ShowDialog returns true only after Button_Click sets DialogResult. Closing the
			// window any other way leads to a null return.
			if (window.ShowDialog() == true)
			{
				return window.MaintenanceCost;
			}

			return null;
		}

		private void Button_Click(object sender, RoutedEventArgs e)
		{
			this.DialogResult = true;
			this.Close();
		}
	}
}
