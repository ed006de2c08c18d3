using System.Windows.Input;

namespace VersusApp
{
	/// <summary>
	/// Bundle of commands used in the main menu
	/// </summary>
	public class VersusMenuCommands
	{
		/// <summary>
		/// Static ctor
		/// </summary>
		static VersusMenuCommands()
		{
			// The first argument is the menu text, with the underscore marking the access key. The
			// second is the command name and the third the owner type. The gesture string is the
			// shortcut text the menu shows. The static constructor runs before any property is
			// first read, so every command exists by then.
			New = new RoutedUICommand( "_Ny...", "New",
			                           typeof (VersusMenuCommands),
			                           new InputGestureCollection { new KeyGesture( Key.N, ModifierKeys.Control, "Ctrl+N" ) } );
			Open = new RoutedUICommand( "Å_pne...", "Open",
			                            typeof (VersusMenuCommands),
			                            new InputGestureCollection { new KeyGesture( Key.O, ModifierKeys.Control, "Ctrl+O" ) } );
			Save = new RoutedUICommand( "La_gre", "Save",
			                            typeof (VersusMenuCommands),
			                            new InputGestureCollection { new KeyGesture( Key.S, ModifierKeys.Control, "Ctrl+S" ) } );
			// Save As, Close and Exit have no shortcut and are reached only through the menu and
			// its access keys.
			SaveAs = new RoutedUICommand( "Lagre _Som...", "Save As",
			                              typeof (VersusMenuCommands) );
			Close = new RoutedUICommand( "_Lukk", "Close",
			                             typeof (VersusMenuCommands) );
			Exit = new RoutedUICommand( "_Avslutt", "Exit",
			                            typeof (VersusMenuCommands) );
			// Add Cost uses Ctrl+K. The text has no underscore, so it gets no access key.
			AddCost = new RoutedUICommand( "Ny Kostnad...", "Add Cost",
			                               typeof (VersusMenuCommands),
			                               new InputGestureCollection { new KeyGesture( Key.K, ModifierKeys.Control, "Ctrl+K" ) } );
			AddAlternative = new RoutedUICommand( "Nytt Alternativ...", "Add Alternative",
			                                      typeof (VersusMenuCommands) );
			EditAlternative = new RoutedUICommand( "Rediger Alternativ...", "Edit Alternative",
			                                       typeof (VersusMenuCommands) );
			DeleteAlternative = new RoutedUICommand( "Slett Alternativ...", "Delete Alternative",
			                                         typeof (VersusMenuCommands) );
			EditProject = new RoutedUICommand( "Rediger Prosjektinformasjon...", "Edit Project",
			                                   typeof (VersusMenuCommands) );
			// These command names differ from their property names: "CostMatrix",
			// "SensitivityAnalysis" and "Reports". Anything matching on Name must use these
			// strings.
			ViewCostMatrix = new RoutedUICommand( "Vis Redigering", "CostMatrix",
			                                      typeof (VersusMenuCommands) );
			ViewSensitivityAnalysis = new RoutedUICommand( "Vis Sensitivitetsanalyse", "SensitivityAnalysis",
			                                               typeof (VersusMenuCommands) );
			ViewReports = new RoutedUICommand( "Vis Rapporter", "Reports",
			                                   typeof (VersusMenuCommands) );
			CurrencyFormat = new RoutedUICommand( "Tallformat...", "CurrencyFormat",
			                                      typeof (VersusMenuCommands) );
			SparkLineFormat = new RoutedUICommand( "'Sparkline'-format...", "SparkLineFormat",
			                                       typeof (VersusMenuCommands) );
			// F1 is bound with no modifier.
			Help = new RoutedUICommand( "_Hjelp", "Help",
			                            typeof (VersusMenuCommands),
			                            new InputGestureCollection { new KeyGesture( Key.F1, ModifierKeys.None, "F1" ) } );
			About = new RoutedUICommand( "_Om Versus", "About",
			                             typeof (VersusMenuCommands) );
			License = new RoutedUICommand( "Lisens...", "License",
			                               typeof (VersusMenuCommands) );
		}


		/// <summary>
		/// Creates a new project
		/// </summary>
		public static RoutedUICommand New { get; private set; }

		/// <summary>
		/// Shows a dialog for selecting a project to open
		/// </summary>
		public static RoutedUICommand Open { get; private set; }

		/// <summary>
		/// Saves the current project
		/// </summary>
		public static RoutedUICommand Save { get; private set; }

		/// <summary>
		/// Saves the current project under a new name
		/// </summary>
		public static RoutedUICommand SaveAs { get; private set; }

		/// <summary>
		/// Closes the current project
		/// </summary>
		public static RoutedUICommand Close { get; private set; }

		/// <summary>
		/// Exits the application
		/// </summary>
		public static RoutedUICommand Exit { get; private set; }

		/// <summary>
		/// Adds a cost
		/// </summary>
		public static RoutedUICommand AddCost { get; private set; }

		/// <summary>
		/// Adds an alternative
		/// </summary>
		public static RoutedUICommand AddAlternative { get; private set; }

		/// <summary>
		/// Edits an alternative
		/// </summary>
		public static RoutedUICommand EditAlternative { get; private set; }

		/// <summary>
		/// Deletes an alternative
		/// </summary>
		public static RoutedUICommand DeleteAlternative { get; private set; }

		/// <summary>
		/// Edits the current project
		/// </summary>
		public static RoutedUICommand EditProject { get; private set; }

		/// <summary>
		/// Views the cost matrix UI
		/// </summary>
		public static RoutedUICommand ViewCostMatrix { get; private set; }

		/// <summary>
		/// Views the sensitivity analysis UI
		/// </summary>
		public static RoutedUICommand ViewSensitivityAnalysis { get; private set; }

		/// <summary>
		/// Views the reports tab
		/// </summary>
		public static RoutedUICommand ViewReports { get; private set; }

		/// <summary>
		/// Edits the default currency format options
		/// </summary>
		public static RoutedUICommand CurrencyFormat { get; private set; }

		/// <summary>
		/// Edits the default sparkline format options
		/// </summary>
		public static RoutedUICommand SparkLineFormat { get; private set; }

		/// <summary>
		/// Requests the help window
		/// </summary>
		public static RoutedUICommand Help { get; private set; }

		/// <summary>
		/// Shows the about dialog
		/// </summary>
		public static RoutedUICommand About { get; private set; }

		/// <summary>
		/// Shows the license dialog
		/// </summary>
		public static RoutedUICommand License { get; private set; }
	}
}
