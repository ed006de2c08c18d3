/*
 * A window for trying out cost plugins against the selected alternatives. Show UI builds fresh
 * test bench state, which is a descriptor, a new computer and an envelope holding one model and UI
 * per alternative, plus a common model for advanced computers. Save captures the envelope in a
 * PluginSnapshot. Load and Show, and Params, restore from that snapshot and replace the current
 * state. Get Cost and slider moves sum discounted costs per alternative into the costs list.
 */
using System.Collections.Generic;
using System.Linq;
using Unity;
using Versus.Infrastructure.Services;
using Versus.Infrastructure.Models;
using Versus.Infrastructure;
using Versus.Extensibility;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Win32;

namespace VersusApp
{
	/// <summary>
	/// Window for testing plugins
	/// </summary>
	public partial class PluginTestBenchWindow : Window
	{
		IPluginService _pluginService;
		/// <summary>
		/// Enumerated again on every Show UI, so each alternative present at that moment gets its
		/// own core model.
		/// </summary>
		IEnumerable<Alternative> _alternatives;
		INetPresentValueService _npvService;

		/// <summary>
		/// The plugin currently under test. It is null until Show UI or a snapshot load, and Remove
		/// UI sets it back to null; Save and Get Cost refuse to run while it is null.
		/// </summary>
		TestBenchData _testbenchData = null;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="pluginService"></param>
		/// <param name="selectedAlternatives"></param>
		/// <param name="npvService"></param>
		public PluginTestBenchWindow(
			IPluginService pluginService,
			IEnumerable<Alternative> selectedAlternatives,
			INetPresentValueService npvService )
			: base()
		{
			_pluginService = pluginService;
			_alternatives = selectedAlternatives;
			_npvService = npvService;

			this.InitializeComponent();

			this.Loaded += new RoutedEventHandler( PluginTestBenchWindow_Loaded );
		}

		void PluginTestBenchWindow_Loaded( object sender, RoutedEventArgs e )
		{
			// The list is bound straight to the service's plugin collection, and
			// GetSelectedPluginDescriptor later casts its items to IVersusCostPluginDescriptor.
			_pluginListBox.ItemsSource = _pluginService.Plugins;
		}

		/// <summary>
		/// Selects the plugin currently selected in the _pluginListBox
		/// </summary>
		/// <returns>A plugin descriptor for the selected plugin.</returns>
		private IVersusCostPluginDescriptor GetSelectedPluginDescriptor()
		{
			// A descriptor comes back only for exactly one selected item. No selection, or an item
			// of another type (the as cast), gives null, which ShowPluginUI reports as no plugin
			// selected.
			if ( _pluginListBox.SelectedItems != null && _pluginListBox.SelectedItems.Count == 1 )
			{
				return _pluginListBox.SelectedItems[0] as IVersusCostPluginDescriptor;
			}

			return null;
		}

		/// <summary>
		/// Tries to front the plugin UI
		/// </summary>
		/// <param name="pluginDescriptor">A plugin descriptor.</param>
		private void ShowPluginUI( IVersusCostPluginDescriptor pluginDescriptor )
		{
			if ( pluginDescriptor == null )
			{
				MessageBox.Show( "No plugin selected!" );
				return;
			}

			// Create testbench data

			_testbenchData = new TestBenchData();
			// Each call discards any earlier state, starting with a new computer and an empty
			// envelope from the chosen descriptor.
			_testbenchData.Descriptor = pluginDescriptor;
			_testbenchData.Computer = pluginDescriptor.CreateComputer();
			_testbenchData.Envelope = new PluginEnvelope( pluginDescriptor );

			// Get new envelope from testbench

			PluginEnvelope envelope = _testbenchData.Envelope;

			IVersusCostPluginComputer computer = _testbenchData.Computer;
			// The kind of computer picks the layout. A standard computer gets only per-alternative
			// core models, while an advanced one also gets a single common model. A computer of
			// neither kind leaves the envelope empty and opens no host.
			if ( computer is IVersusStandardCostPluginComputer )
			{
				IVersusStandardCostPluginComputer standardComputer = computer as IVersusStandardCostPluginComputer;
				foreach ( Alternative a in _alternatives )
				{
					IVersusCostPluginCoreModel coreModel = standardComputer.CreateModel();
					VersusCostPluginUI ui = pluginDescriptor.CreateUI( coreModel );

					// Each alternative is paired with its own model and a UI built for that model
					// by the descriptor.
					envelope.Cores.Add( a, new PluginLump<IVersusCostPluginCoreModel>( coreModel, ui ) );
				}

				ShowStandardPluginHost( envelope );
			}
			else if ( computer is IVersusAdvancedCostPluginComputer )
			{
				IVersusAdvancedCostPluginComputer advancedComputer = computer as IVersusAdvancedCostPluginComputer;

				IVersusCostPluginCommonModel commonModel = advancedComputer.CreateCommonModel();
				IVersusCostPluginCoreModel dummyModel = advancedComputer.CreateAlternativeSpecificModel();
				VersusCostPluginUI commonUI = pluginDescriptor.CreateUI( commonModel );

				// The common model and its UI are kept apart from Cores, which holds only
				// per-alternative lumps.
				envelope.Common = new PluginLump<IVersusCostPluginCommonModel>( commonModel, commonUI );

				foreach ( Alternative a in _alternatives )
				{
					IVersusCostPluginCoreModel coreModel = advancedComputer.CreateAlternativeSpecificModel();
					VersusCostPluginUI ui = pluginDescriptor.CreateUI( coreModel );

					envelope.Cores.Add( a, new PluginLump<IVersusCostPluginCoreModel>( coreModel, ui ) );
				}

				ShowAdvancedPluginHost( envelope );
			}
		}

		/// <summary>
		/// Fronts the testbench standard plugin host for the plugin UI.
		/// </summary>
		private void ShowStandardPluginHost( PluginEnvelope envelope )
		{
			MessageBox.Show( "ShowStandardPluginHost: obsolete" );
		}

		/// <summary>
		/// Fronts the testbench advanced plugin host for the plugin UI.
		/// </summary>
		private void ShowAdvancedPluginHost( PluginEnvelope envelope )
		{
			MessageBox.Show( "ShowAdvancedPluginHost: obsolete" );
		}

		private void PluginListBox_SelectionChanged( object sender, SelectionChangedEventArgs e )
		{
		}

		private void ShowUIButton_Click( object sender, RoutedEventArgs e )
		{
			ShowPluginUI( GetSelectedPluginDescriptor() );
		}

		private void RemoveUIButton_Click( object sender, RoutedEventArgs e )
		{
			// The saved snapshot is kept, so Load and Show and Params still work after removal.
			_testbenchData = null;
			_pluginHost.Child = null;
			_pluginListBox.UnselectAll();
		}

		PluginSnapshot _pluginSnapshot = null;

		private void SaveButton_Click( object sender, RoutedEventArgs e )
		{
			if ( _testbenchData == null )
			{
				MessageBox.Show( "No current plugin!" );
				return;
			}

			// Only the envelope is captured; a later Load returns a new envelope and computer that
			// replace _testbenchData.
			_pluginSnapshot = new PluginSnapshot( _testbenchData.Envelope );
		}

		private void LoadAndShowButton_Click( object sender, RoutedEventArgs e )
		{
			if ( _pluginSnapshot == null )
			{
				MessageBox.Show( "Trouble loading - PluginSnapshot == null" );
				return;
			}

			// Load must run first because it replaces _testbenchData. CreateUI then builds UIs for
			// the restored models, and the host choice reads the restored computer.
			Load();

			CreateUI();

			if ( _testbenchData.Computer is IVersusStandardCostPluginComputer )
			{
				ShowStandardPluginHost( _testbenchData.Envelope );
			}
			else if ( _testbenchData.Computer is IVersusAdvancedCostPluginComputer )
			{
				ShowAdvancedPluginHost( _testbenchData.Envelope );
			}
		}

		private void GetCostButton_Click( object sender, RoutedEventArgs e )
		{
			if ( _testbenchData == null )
			{
				MessageBox.Show( "No current plugin!" );
				return;
			}

			ShowCosts( _testbenchData.Envelope );
		}

		private void ParamsButton_Click( object sender, RoutedEventArgs e )
		{
			if ( _pluginSnapshot == null )
			{
				MessageBox.Show( "No save state." );
				return;
			}

			// Replaces the current state with the snapshot, so the parameter rows bind to the
			// restored computer.
			Load();

			IVersusCostPluginDescriptor desc = _testbenchData.Descriptor;
			IVersusCostPluginComputer computer = _testbenchData.Computer;

			// The query is deferred, so each enumeration by the list box creates new binders and
			// reads GetParameter again.
			var binders =
				from param in desc.AutomatableParameters
				select new ParamBinder() { Computer = computer, Param = param, Value = computer.GetParameter( param ) };

			_paramsListBox.ItemsSource = binders;
		}

		void Load()
		{
			PluginEnvelope envelope;
			IVersusCostPluginComputer computer;
			// Descriptor is taken from the loaded envelope, so all three fields come from the same
			// snapshot.
			_pluginSnapshot.Load( PluginSnapshot.LoadOptions.Deserialized, out envelope, out computer );

			_testbenchData = new TestBenchData();
			_testbenchData.Envelope = envelope;
			_testbenchData.Descriptor = envelope.PluginDescriptor;
			_testbenchData.Computer = computer;
		}

		void CreateUI()
		{
			PluginEnvelope envelope = _testbenchData.Envelope;

			// Common is set only for advanced computers, so it is null for standard plugins.
			if ( envelope.Common != null )
			{
				envelope.Common.UI = _testbenchData.Descriptor.CreateUI( envelope.Common.Model );
			}

			foreach ( KeyValuePair<Alternative, PluginLump<IVersusCostPluginCoreModel>> a2p in envelope.Cores )
			{
				a2p.Value.UI = _testbenchData.Descriptor.CreateUI( a2p.Value.Model );
			}
		}

		void ShowCosts( PluginEnvelope env )
		{
			List<string> sums = new List<string>();

			DiscountRate discountRate = new DiscountRate( 0.06 );
			foreach ( var x in env.Cores )
			{
				Alternative a = x.Key;
				IVersusCostPluginCoreModel coreModel = x.Value.Model;
				var costs = coreModel.Costs;

				// SUM
				decimal sum = new decimal( 0 );
				foreach ( PluginCost c in costs )
				{
					// Each cost is discounted at its alternative's own rate and the results are
					// added. For example, NPVs of 100 and 250.4 give 350.4.
					sum = sum + _npvService.GetNPV( c.Cost, a.DiscountRate );
				}

				// The "C0" format rounds to whole units and uses the current culture's currency
				// symbol, so 350.4 appears as 350.
				sums.Add( a.Name + ": " + sum.ToString( "C0" ) );
			}

			// One line per alternative, in the order Cores enumerates; an empty envelope gives an
			// empty list.
			_costsListBox.ItemsSource = sums;
		}

		private void ParamSlider_ValueChanged( object sender, RoutedPropertyChangedEventArgs<double> e )
		{
			Slider s = sender as Slider;
			// The slider's DataContext is the ParamBinder row it belongs to, created by the Params
			// query.
			ParamBinder p = s.DataContext as ParamBinder;

			// The parameter is written to the binder's computer, and costs are then recomputed so
			// the list tracks the slider.
			p.Computer.SetParameter( p.Param, e.NewValue );
			if ( _testbenchData != null )
			{
				ShowCosts( _testbenchData.Envelope );
			}
		}

		/// <summary>
		/// Holds the three pieces of one test session so they are always replaced together.
		/// </summary>
		private class TestBenchData
		{
			public IVersusCostPluginDescriptor Descriptor { get; set; }
			public IVersusCostPluginComputer Computer { get; set; }
			public PluginEnvelope Envelope { get; set; }
		}
	}

	/// <summary>
	/// A row for the parameter list. Value holds the parameter as read from the computer when the
	/// row was built.
	/// </summary>
	public class ParamBinder
	{
		public IVersusCostPluginComputer Computer { get; set; }
		public AutomatableParameter Param { get; set; }
		public double Value { get; set; }
	}
}
