/*
 * A WPF user control implementing IPluginShell, whose ViewModel property reads and writes the
 * control's DataContext so that the markup's bindings see the assigned model.
 */
using System.Windows;
using System.Windows.Controls;
using Versus.Infrastructure.Models;
using Versus.Infrastructure.Services;

namespace VersusApp.Plugin
{
	/// <summary>
	/// Interaction logic for AdvancedPluginShell.xaml
	/// </summary>
	public partial class AdvancedPluginShell : UserControl, IPluginShell
	{
		public AdvancedPluginShell()
		{
			InitializeComponent();
		}

		public PluginShellViewModel ViewModel
		{
			// The as cast yields null when DataContext is unset or holds another type.
			get { return this.DataContext as PluginShellViewModel; }
			set { this.DataContext = value; }
		}
	}
}
