/*
 * A WPF user control implementing IPluginShell, whose ViewModel property is the control's
 * DataContext cast to PluginShellViewModel, or null otherwise.
 */
using System.Windows;
using System.Windows.Controls;

namespace VersusApp.Plugin
{
	/// <summary>
	/// Interaction logic for AlternativesPluginShell.xaml
	/// </summary>
	public partial class AlternativesPluginShell : UserControl, IPluginShell
	{
		public AlternativesPluginShell()
		{
			InitializeComponent();
		}

		public PluginShellViewModel ViewModel
		{
			get { return this.DataContext as PluginShellViewModel; }
			set { this.DataContext = value; }
		}
	}
}
