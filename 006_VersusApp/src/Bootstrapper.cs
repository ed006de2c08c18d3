/*
 * Sets up the application's dependency container, shell window, region adapters, modules and every
 * application command at startup. The base bootstrapper calls the overrides here;
 * ConfigureContainer registers the shared services, loads a starting project from a template and
 * then builds the commands, which resolve those services from the container each time they run.
 * CreateShell stores the shell and hands its dock panel to the GUI service, and the cost commands
 * later reach that shell through the stored field. Most commands follow one pattern: check the
 * active view, offer to save, then show a wizard in a window centred over the main window while
 * holding the GUI service's light box.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Microsoft.Practices.Composite.Regions;
using Microsoft.Practices.Composite.UnityExtensions;
using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Composite.Modularity;
using Microsoft.Practices.Composite.Wpf.Regions;
using Unity;
using Unity.Lifetime;
using Versus.Infrastructure;
using Versus.Infrastructure.Models;
using Versus.Infrastructure.Services;
using System.IO;
using Versus.Infrastructure.Commands;
using Microsoft.Win32;
using Versus.Infrastructure.Wizards.ProjectWizard;
using Versus.Infrastructure.Wizards.AlternativeWizard;
using Versus.Infrastructure.Wizards.CurrencyWizard;
using Versus.Infrastructure.Wizards.SparkLineWizard;
using Versus.Infrastructure.Wizards.ViewModeWizard;
using Microsoft.Practices.Composite.Wpf.Commands;
using System.Windows.Media.Imaging;
using Versus.Infrastructure.Events;
using WPF;
using System.Xml.Linq;



namespace VersusApp
{
	/// <summary>
	/// Startup driver built on the Unity bootstrapper; everything shared is registered as a
	/// container-controlled singleton, so every later Resolve call returns the same instance.
	/// </summary>
	public class Bootstrapper : UnityBootstrapper
	{
	        /// <summary>
	        /// Raised once, at the end of InitializeModules, after the startup page event has been
	        /// published; its arguments are null.
	        /// </summary>
	        public event EventHandler DoneInitializing;

	        /// <summary>
	        /// Registers the shared services, fills the repository and wires the commands. The
	        /// order of the steps matters, because later steps resolve what earlier steps
	        /// registered.
	        /// </summary>
	        protected override void ConfigureContainer()
	        {
	            // Runs first because the base registrations supply the IEventAggregator that
	            // several services below are built with.
	            base.ConfigureContainer();

	            // Creates and registers the most-recently-used service before anything else, so
	            // the command handlers can resolve it later.
	            InitMostRecentlyUsedFunctionality();

                  
	            // A proxy instance is registered as a singleton; InitializeCommands builds a
	            // separate proxy of its own to register the handlers on.
	            Container.RegisterInstance(new VersusCommandsProxy(), new ContainerControlledLifetimeManager());
	            Container.RegisterType<VersusRepository>(new ContainerControlledLifetimeManager());

	            Container.RegisterType<ICurrencyFormatterService, CurrencyFormatterService>(new ContainerControlledLifetimeManager());
	            // Resolved at once so the shared singleton's currency format is set to trailing
	            // before anything else reads it.
	            ICurrencyFormatterService currencyFormatterService = Container.Resolve<ICurrencyFormatterService>();
	            currencyFormatterService.CurrentCurrencyFormatInfo.CurrencyOrder = CurrencyOrder.Trailing;
	            Container.RegisterType<INetPresentValueService, NetPresentValueService>(new ContainerControlledLifetimeManager());

                  Container.RegisterType<IPluginService, PluginService>(new ContainerControlledLifetimeManager());

	            // These services are built by hand because they need the event aggregator passed
	            // to their constructors; the instances are then registered as singletons.
	            AlternativeSelectionService alternativeSelectionService = new AlternativeSelectionService(Container.Resolve<IEventAggregator>());
	            Container.RegisterInstance<ISelectionService<Alternative>>(alternativeSelectionService, new ContainerControlledLifetimeManager());

	            CostCategoryClassificationService costCategoryClassificationService = new CostCategoryClassificationService();
	            Container.RegisterInstance<ICostCategoryClassificationService>(costCategoryClassificationService, new ContainerControlledLifetimeManager());

	            Container.RegisterType<ICostCaboodleService, CostCaboodleService>(new ContainerControlledLifetimeManager());

	            ISparklineService sparklineService = new SparklineService(Container.Resolve<IEventAggregator>());
	            Container.RegisterInstance<ISparklineService>(sparklineService, new ContainerControlledLifetimeManager());

			IBaselineAlternativeService baselineAlternativeService = new BaselineAlternativeService(Container.Resolve<IEventAggregator>());
			Container.RegisterInstance<IBaselineAlternativeService>(baselineAlternativeService, new ContainerControlledLifetimeManager());

			// GUI Service
		    IGraphicalUserInterfaceService graphicalUserInterfaceService = new GraphicalUserInterfaceService(Container);
		    // Registered as a singleton so CreateShell and every command see the same active view,
		    // view mode and light box.
		    Container.RegisterInstance<IGraphicalUserInterfaceService>(graphicalUserInterfaceService, new ContainerControlledLifetimeManager());
		    // New sessions start in cost view mode; the view mode command changes it later.
		    graphicalUserInterfaceService.ViewMode = ViewMode.Cost;

			// Current Session Service
			ICurrentSessionService currentSessionService = new CurrentSessionService();
			Container.RegisterInstance<ICurrentSessionService>(currentSessionService, new ContainerControlledLifetimeManager());

	            // Runs after all registrations, since the template loader receives the container
	            // and the repository singleton must already be registered.
	            InitRepository();

				// Wiring the commands comes last; their handlers resolve services lazily, when
				// they run, not while being built.
				InitializeCommands();
	        }

	        /// <summary>
	        /// Creates the main window, shows it, and records it for the cost wizards. It resolves
	        /// the GUI service, so ConfigureContainer must already have run.
	        /// </summary>
	        protected override System.Windows.DependencyObject CreateShell()
	        {
	            VersusShell shell = new VersusShell(Container);
	            shell.Show();

				// Register the main UI Element with GraphicalUserInterfaceService
				_versusShell = shell;
				// The shell's main dock panel becomes the element the GUI service's light box
				// works on.
				Container.Resolve<IGraphicalUserInterfaceService>().SetVersusLightBoxUIElement(_versusShell._mainDockPanel);

	            return shell;
	        }

		  /// <summary>
		  /// Adds an adapter so Window objects can serve as regions, styled with the application
		  /// resource "WindowTemplate", then lets the base method finish the mappings.
		  /// </summary>
		  protected override RegionAdapterMappings ConfigureRegionAdapterMappings()
		  {
				RegionAdapterMappings mappings = UnityContainerHelper.TryResolve<RegionAdapterMappings>(Container);
				if (mappings != null)
				{
					// FindResource throws if the application has no resource with this key.
					Style windowTemplateStyle = (Style)Application.Current.FindResource("WindowTemplate");
					mappings.RegisterMapping(typeof(Window), new WindowRegionAdapter { WindowStyle = windowTemplateStyle });
				}
				return base.ConfigureRegionAdapterMappings();
		  }

	        /// <summary>
	        /// Loads the modules, then announces the startup page and signals that initialization
	        /// is done.
	        /// </summary>
	        protected override void InitializeModules()
	        {
	            base.InitializeModules();

	            IEventAggregator eventAggregator = Container.Resolve<IEventAggregator>();
	            // The payload is null; subscribers only need the signal to show the startup page.
	            eventAggregator.GetEvent<ActivateStartupPage>().Publish(null);

	            // The event is raised only if something has subscribed to it.
	            if (DoneInitializing != null)
	            {
	                DoneInitializing.Invoke(this, null);
	            }
	        }

        /// <summary>
        /// Lists the modules statically. The entries that carry "EditPageModule" declare a
        /// dependency on that module, so the module system loads them after it.
        /// </summary>
        protected override IModuleEnumerator GetModuleEnumerator()
        {
            return new StaticModuleEnumerator()
                .AddModule(typeof(Versus.Modules.StartPageModule.StartPageModule))
                .AddModule(typeof(Versus.Modules.EditPageModule.EditPageModule))
                .AddModule(typeof(Versus.Modules.SensitivityAnalysisPage.SensitivityAnalysisPageModule))
                .AddModule(typeof(Versus.Modules.ReportModule.ReportModule))
                .AddModule(typeof(Versus.Modules.CostMatrix.CostMatrixModule), "EditPageModule")
                .AddModule(typeof(Versus.Modules.CbsTreeModule.CbsTreeModule), "EditPageModule")
				.AddModule(typeof(Versus.Modules.ProjectInfo.ProjectInfoModule), "EditPageModule")
				.AddModule(typeof(Versus.Modules.ViewModeModule.ViewModeModule), "EditPageModule")
				.AddModule(typeof(Versus.Modules.PageModeModule.PageModeModule), "EditPageModule")
				.AddModule(typeof(Versus.Modules.NewProjectModule.NewProjectModule))
                ;
        }

		  /// <summary>
		  /// Thin wrapper so the load dialog opens in the application's default folder.
		  /// </summary>
		  private string GetVersusDefaultFolder()
		  {
				return FileHelper.GetVersusDefaultFolder();
		  }

	     /// <summary>
	     /// Builds one DelegateCommand per application action and registers each one on the
	     /// matching command of a VersusCommandsProxy. Each command pairs an execute lambda with a
	     /// can-execute lambda; most can-execute lambdas switch on the GUI service's ActiveView.
	     /// </summary>
	     private void InitializeCommands()
	     {
			// Every registration below goes onto this local proxy instance.
			VersusCommandsProxy versusCommandsProxy = new VersusCommandsProxy();

			// Load command: a null argument opens a file dialog, and a non-null argument is taken
			// as the path to load directly.
			DelegateCommand<string> loadCommand = new DelegateCommand<string>
			 (
				input =>
				{
					// Save it...
			          IGraphicalUserInterfaceService graphicalUserInterfaceService = Container.Resolve<IGraphicalUserInterfaceService>();
					 // No save prompt while the settings page is active; the load then goes
					 // straight on.
					 if (graphicalUserInterfaceService.ActiveView != ActiveView.SettingsPage)
					 {
						 MessageBoxResult result = MessageBox.Show("Vil du lagre det gjeldende prosjektet?", "Lagre Prosjekt", MessageBoxButton.YesNoCancel, MessageBoxImage.Question);
						 // Yes saves through SaveCommand, but only if it can execute; No continues
						 // without saving; Cancel, or any other result, abandons the load.
						 switch (result)
						 {
							 case MessageBoxResult.OK:
							 case MessageBoxResult.Yes:
								 VersusCommandsProxy versusCommandsProxy1 = new VersusCommandsProxy();
								 if (versusCommandsProxy1.SaveCommand.CanExecute(null))
								 {
									 versusCommandsProxy1.SaveCommand.Execute(null);
								 }
								 break;
							 case MessageBoxResult.None:
							 case MessageBoxResult.No:
								 break;
							 // Cancel returns before any dialog is shown or any file is read.
							 default:
								 return;
						 }
					 }

                      // The light box is disposed when the using block ends, so it stays held for
                      // the whole time the file dialog and the load are running.
                      ILightBox lightBox = graphicalUserInterfaceService.VersusLightBox;
                      using (lightBox)
				      {
                              OpenFileDialog openFileDialog;

                              // A null input means the user picks the file; a path string, for
                              // example from the recently used list, skips the dialog.
                              if (input == null)
                              {
							   // Get name of the file to load
                                   openFileDialog = new OpenFileDialog();
                                   // Reset clears any earlier dialog settings before the folder,
                                   // extension and filter are set.
                                   openFileDialog.Reset();
                                   openFileDialog.InitialDirectory = GetVersusDefaultFolder();
                                   openFileDialog.DefaultExt = ".xml";
                                   openFileDialog.Filter = "Versus xml files (.xml)|*.xml";
                                   // ShowDialog returns a nullable bool, so only an explicit true
                                   // goes on to load; closing or cancelling the dialog does
                                   // nothing.
                                   bool? result = openFileDialog.ShowDialog();
                                   if (result == true)
                                   {
                                        VersusRepository repository = Container.Resolve<VersusRepository>();

						        XmlFileSerializer v = new XmlFileSerializer();
						        try
						        {
							        LoadResult lr;
							        // The busy cursor covers only the LoadFile call and is
							        // disposed as soon as the call returns or throws.
							        using (BusyCursor busyCursor = new BusyCursor())
							        {
								        lr = v.LoadFile(openFileDialog.FileName, Container);
							        }
								        // On success the edit page is shown, the path goes to the
								        // recently used list, and the session remembers it for
								        // later saves.
								        if (lr.IsSuccessful)
								        {
									        Container.Resolve<IGraphicalUserInterfaceService>().ActiveView = ActiveView.EditPage;
		                                        // Add to Most Recently Used list
		                                        IMostRecentlyUsedService mru = UnityContainerHelper.TryResolve<IMostRecentlyUsedService>(Container);
		                                        // TryResolve can return null, so the recently used
		                                        // list is only updated when the service exists.
		                                        if (mru != null)
		                                        {
			                                        MostRecentlyUsedEntry mruEntry = new MostRecentlyUsedEntry(openFileDialog.FileName, DateTime.Now);
			                                        mru.Add(mruEntry);
		                                        }
									        // Later saves overwrite this file through SaveCommand,
									        // because the file name is no longer null.
									        ICurrentSessionService currentSessionService = Container.Resolve<ICurrentSessionService>();
									        currentSessionService.CurrentFileName = openFileDialog.FileName;
								        }
								        else
								        {
									        // A load that fails without throwing reports its own
									        // message, and the session file name is left
									        // unchanged.
									        MessageBox.Show(lr.Message, @"Feil...", MessageBoxButton.OK);
								        }
						        }
						        catch (Exception e)
						        {
							        // Any exception during the load goes to the error dialog, and
							        // the current session is left as it was.
							        ErrorDialog.ShowDialog(e, null);
						        }
                                   }
                              }
				        else
				        {
					        // Same success and failure handling as the dialog branch, but applied
					        // to the given path.
					        XmlFileSerializer v = new XmlFileSerializer();
					        try
					        {
						        LoadResult lr;
						        using (BusyCursor busyCursor = new BusyCursor())
						        {
						              lr = v.LoadFile(input, Container);
						        }
						              if (lr.IsSuccessful)
						              {
									  Container.Resolve<IGraphicalUserInterfaceService>().ActiveView = ActiveView.EditPage;
									      // Add to Most Recently Used list
		                                  IMostRecentlyUsedService mru = UnityContainerHelper.TryResolve<IMostRecentlyUsedService>(Container);
		                                  if (mru != null)
		                                  {
			                                  MostRecentlyUsedEntry mruEntry = new MostRecentlyUsedEntry(input, DateTime.Now);
			                                  mru.Add(mruEntry);
		                                  }
						              ICurrentSessionService currentSessionService = Container.Resolve<ICurrentSessionService>();
						              currentSessionService.CurrentFileName = input;
								  }
								  else
								  {
									  MessageBox.Show(lr.Message, "Feil...", MessageBoxButton.OK);
				
								  }

						 }
						 catch (Exception z)
						 {
							 ErrorDialog.ShowDialog(z, null);
						 }

				        }

				      }
				 },
				input => true
			 );
			// From here on, invoking the proxy's LoadCommand reaches this handler.
			versusCommandsProxy.LoadCommand.RegisterCommand(loadCommand);

			// Save command: saves to the session's current file, or asks for a name when there is
			// none.
			DelegateCommand<string> saveCommand = new DelegateCommand<string>
			 (
				input =>
				{
					ICurrentSessionService currentSessionService = Container.Resolve<ICurrentSessionService>();
					// A null file name means the project has never been saved or loaded, so the
					// Save As dialog from FileHelper is shown instead.
					if (currentSessionService.CurrentFileName == null)
					{
				          FileHelper fileHelper = new FileHelper(Container);
				          fileHelper.SaveFileAsGui();
					}
					else
					{
				          FileHelper fileHelper = new FileHelper(Container);
				          fileHelper.SaveFile(currentSessionService.CurrentFileName);

				     }
				 },
				input =>
				{
					// Saving is disabled while the settings page is active, and the save prompts
					// in other commands check this before calling Execute.
					IGraphicalUserInterfaceService graphicalUserInterfaceService = Container.Resolve<IGraphicalUserInterfaceService>();
					if (graphicalUserInterfaceService.ActiveView == ActiveView.SettingsPage)
					{
						return false;
					}
					else
					{
						return true;
					}
				}
			 );
			versusCommandsProxy.SaveCommand.RegisterCommand(saveCommand);

			   // Save As always asks for a file name, whatever the current session holds; like
			   // Save, it is disabled on the settings page.
			   DelegateCommand<string> saveAsCommand = new DelegateCommand<string>
			 (
				input =>
				{
				     FileHelper fileHelper = new FileHelper(Container);
				     fileHelper.SaveFileAsGui();


				 },
				input =>
				{
					IGraphicalUserInterfaceService graphicalUserInterfaceService = Container.Resolve<IGraphicalUserInterfaceService>();
					if (graphicalUserInterfaceService.ActiveView == ActiveView.SettingsPage)
					{
						return false;
					}
					else
					{
						return true;
					}
				}
			 );
		    versusCommandsProxy.SaveAsCommand.RegisterCommand(saveAsCommand);

			// Close command: offers to save, then switches to the settings page.
			DelegateCommand<string> closeCommand = new DelegateCommand<string>
			 (
				input =>
				{
					ICurrentSessionService currentSessionService = Container.Resolve<ICurrentSessionService>();
					string fileName = currentSessionService.CurrentFileName;
					// The name is cleared before the prompt, so answering Yes runs SaveCommand
					// with no file name and takes the Save As path, which asks for a name.
					currentSessionService.CurrentFileName = null;

					IGraphicalUserInterfaceService graphicalUserInterfaceService = Container.Resolve<IGraphicalUserInterfaceService>();
					if (graphicalUserInterfaceService.ActiveView != ActiveView.SettingsPage)
					{
						MessageBoxResult result = MessageBox.Show("Vil du lagre det gjeldende prosjektet?", "Lagre Prosjekt", MessageBoxButton.YesNoCancel, MessageBoxImage.Question);
						switch (result)
						{
							case MessageBoxResult.OK:
							case MessageBoxResult.Yes:
								VersusCommandsProxy versusCommandsProxy1 = new VersusCommandsProxy();
								if (versusCommandsProxy1.SaveCommand.CanExecute(null))
								{
									versusCommandsProxy1.SaveCommand.Execute(null);
								}
								break;
							case MessageBoxResult.None:
							case MessageBoxResult.No:
								break;
							// Cancel restores the saved name and returns before the view changes,
							// so the project stays open.
							default:
								// Cancel leaves the project as it was, its file included.
								currentSessionService.CurrentFileName = fileName;
								return;
						}
					}

					// Closing always ends on the settings page, which disables most other
					// commands.
					Container.Resolve<IGraphicalUserInterfaceService>().ActiveView = ActiveView.SettingsPage;
				 },
				input =>
				{
					// Close is only offered while some page other than settings is active.
					IGraphicalUserInterfaceService graphicalUserInterfaceService = Container.Resolve<IGraphicalUserInterfaceService>();
					if (graphicalUserInterfaceService.ActiveView != ActiveView.SettingsPage)
					{
						return true;
					}
					else
					{
						return false;
					}
				}
			 );
			versusCommandsProxy.CloseCommand.RegisterCommand(closeCommand);

			// New command: offers to save, then runs the project wizard in a modal window to
			// create a project.
			DelegateCommand<string> newCommand = new DelegateCommand<string>
			 (
				input =>
				{
					// Save it...
					IGraphicalUserInterfaceService graphicalUserInterfaceService = Container.Resolve<IGraphicalUserInterfaceService>();
					if (graphicalUserInterfaceService.ActiveView != ActiveView.SettingsPage)
					{
						MessageBoxResult result = MessageBox.Show("Vil du lagre det gjeldende prosjektet?", "Lagre Prosjekt", MessageBoxButton.YesNoCancel, MessageBoxImage.Question);
						switch (result)
						{
							case MessageBoxResult.OK:
							case MessageBoxResult.Yes:
								VersusCommandsProxy versusCommandsProxy1 = new VersusCommandsProxy();
								if (versusCommandsProxy1.SaveCommand.CanExecute(null))
								{
									versusCommandsProxy1.SaveCommand.Execute(null);
								}
								break;
							case MessageBoxResult.None:
							case MessageBoxResult.No:
								break;
							default:
								return;
						}
					}



				     VersusRepository repository = Container.Resolve<VersusRepository>();

			    Window popupWindow = new Window();
			    popupWindow.Title = "Versus";
			    // The true argument is passed by the new-project command; the edit-project command
			    // passes false for the same wizard.
			    ProjectWizard projectWizard = new ProjectWizard(Container, true);
			    popupWindow.Content = projectWizard;
			    popupWindow.SizeToContent = SizeToContent.WidthAndHeight;
				popupWindow.Icon = BitmapFrame.Create(new Uri("pack://application:,,,/Images/Versus3.ico", UriKind.RelativeOrAbsolute));

			    // Only OK resets the session; Cancel just closes the window and leaves the current
			    // project untouched.
			    projectWizard.OkClicked += delegate
			    {
					popupWindow.Close();
					// The new project keeps no cost groups of the one before it (its budget starts
					// empty in ProjectViewModel.Ok).
					Container.Resolve<ICostCaboodleService>().Clear();
					IEventAggregator eventAggregator = Container.Resolve<IEventAggregator>();
					// LoadedEvent is published with a null payload so listeners refresh for the
					// new project, before the view switches to the edit page.
					eventAggregator.GetEvent<LoadedEvent>().Publish(null);
			        Container.Resolve<IGraphicalUserInterfaceService>().ActiveView = ActiveView.EditPage;
				    ICurrentSessionService currentSessionService = Container.Resolve<ICurrentSessionService>();
				    // The new project has no file, so the first save asks for a name.
				    currentSessionService.CurrentFileName = null;
			    };

			    projectWizard.CancelClicked += delegate
			    {
				popupWindow.Close();
			    };

				// Measuring with unlimited space fills in DesiredSize before the window is shown,
				// and the centring below depends on it.
				projectWizard.Measure(new Size(Double.PositiveInfinity, Double.PositiveInfinity));

			    // Open this window just on top of the main window
			    Window parentWindow = Application.Current.MainWindow;
			    // Example: main window at Left 100, ActualWidth 800, so centerX is 500; a wizard
			    // 400 wide puts the popup's Left at 300.
			    double centerX = parentWindow.Left + parentWindow.ActualWidth/2.0;
			    double centerY = parentWindow.Top + parentWindow.ActualHeight/2.0;
			    popupWindow.Left = centerX - projectWizard.DesiredSize.Width/2.0;
			    popupWindow.Top = centerY - projectWizard.DesiredSize.Height/2.0;
			    // ShowDialog blocks until the wizard closes the window, and the light box is
			    // disposed after that.
			    using (ILightBox lightBox = graphicalUserInterfaceService.VersusLightBox)
			    {
				    popupWindow.ShowDialog();
			    }

				 },
				input => true
			 );
			versusCommandsProxy.NewCommand.RegisterCommand(newCommand);

		        // Edit project command: shows the project wizard for the existing project, with a
		        // window that cannot be resized.
		        DelegateCommand<Project> editProjectCommand = new DelegateCommand<Project>
		        (
		            project =>
		            {
				        Window popupWindow = new Window();
				        // The wizard is built from the container; both OK and Cancel only close
				        // the window.
				        ProjectWizard projectWizard = new ProjectWizard(Container, false);
		                projectWizard.Measure(new Size(Double.PositiveInfinity, Double.PositiveInfinity));

				        projectWizard.OkClicked += delegate(object o, EventArgs args)
				        {
					        popupWindow.Close();
				        };

				        projectWizard.CancelClicked += delegate(object o, EventArgs args)
				        {
					        popupWindow.Close();
				        };
					        

				        popupWindow.Content = projectWizard;
				        popupWindow.Title = "Versus";
				        popupWindow.SizeToContent = SizeToContent.WidthAndHeight;
			            popupWindow.ResizeMode = ResizeMode.NoResize;

				        // Open this window just on top of the main window
				        Window parentWindow = Application.Current.MainWindow;
				        double centerX = parentWindow.Left + parentWindow.ActualWidth / 2.0;
				        double centerY = parentWindow.Top + parentWindow.ActualHeight / 2.0;
				        popupWindow.Left = centerX - projectWizard.DesiredSize.Width / 2.0;
				        popupWindow.Top = centerY - projectWizard.DesiredSize.Height / 2.0;
				        IGraphicalUserInterfaceService graphicalUserInterfaceService = Container.Resolve<IGraphicalUserInterfaceService>();
				        using (graphicalUserInterfaceService.VersusLightBox)
				        {
					        popupWindow.ShowDialog();
				        }
		            },
		            project =>
		            {
										// Editing the project is only possible while the edit page
										// is active.
										IGraphicalUserInterfaceService graphicalUserInterfaceService = Container.Resolve<IGraphicalUserInterfaceService>();
										if (graphicalUserInterfaceService.ActiveView == ActiveView.EditPage)
										{
					                    return true;
										}
										else
										{
											 return false;
										}
					
		            }
		        );
		        versusCommandsProxy.EditProjectCommand.RegisterCommand(editProjectCommand);

		        // Template command: offers to save, then loads a cost breakdown structure template
		        // chosen from the Templates folder.
		        DelegateCommand<string> loadCostBreakDownStructureTemplateCommand = new DelegateCommand<string>
		        (
		            input =>
		          {
			            IGraphicalUserInterfaceService graphicalUserInterfaceService = Container.Resolve<IGraphicalUserInterfaceService>();
				       if (graphicalUserInterfaceService.ActiveView != ActiveView.SettingsPage)
				       {
					       MessageBoxResult result = MessageBox.Show("Vil du lagre det gjeldende prosjektet?", "Lagre Prosjekt", MessageBoxButton.YesNoCancel, MessageBoxImage.Question);
					       switch (result)
					       {
						       case MessageBoxResult.OK:
						       case MessageBoxResult.Yes:
							       VersusCommandsProxy versusCommandsProxy1 = new VersusCommandsProxy();
							       if (versusCommandsProxy1.SaveCommand.CanExecute(null))
							       {
								       versusCommandsProxy1.SaveCommand.Execute(null);
							       }
							       break;
						       case MessageBoxResult.None:
						       case MessageBoxResult.No:
							       break;
						       default:
							       return;
					       }
				       }

					    ILightBox lightBox = graphicalUserInterfaceService.VersusLightBox;
				     using (lightBox)
				     {
					     OpenFileDialog openFileDialog = new OpenFileDialog();
					     openFileDialog.Reset();
					     // The dialog opens in the directory that FileHelper resolves for the
					     // "Templates" folder, the same one InitRepository reads at startup.
					     openFileDialog.InitialDirectory = GetDirectoryForReal("Templates");
					     openFileDialog.DefaultExt = ".xml";
					     openFileDialog.Filter = "Versus xml files (.xml)|*.xml";
					     bool? result = openFileDialog.ShowDialog();
					     if (result == true)
					     {
						     VersusRepository repository = Container.Resolve<VersusRepository>();

						     XmlFileSerializer v = new XmlFileSerializer();
						     try
						     {
							     // LoadTemplate is given the container, and on success the edit
							     // page is shown.
							     v.LoadTemplate(openFileDialog.FileName, Container);
								Container.Resolve<IGraphicalUserInterfaceService>().ActiveView = ActiveView.EditPage;
							     // The template makes a new project, so the next save asks for a name
							     // instead of overwriting the file opened before.
							     Container.Resolve<ICurrentSessionService>().CurrentFileName = null;
						     }
						     catch
						     {
							     // Any failure while loading shows a message naming the file; the
							     // view and the session file name stay unchanged.
							     MessageBox.Show("Could not load CBS template " + openFileDialog.FileName + ".", "Load error...");
						     }
					     }
				     }
			     },
			     input => true
		     );
		     versusCommandsProxy.LoadCostBreakdownStructureTemplateCommand.RegisterCommand(loadCostBreakDownStructureTemplateCommand);

		     // Edit alternative command: opens the alternative wizard on the given alternative
		     // inside a tool window.
		     DelegateCommand<Alternative> editAlternativeCommand = new DelegateCommand<Alternative>
		     (
		         alternative =>
				     {
					     // A null alternative does nothing; can-execute also reports false for
					     // null.
					     if (alternative != null)
					     {
				     IEventAggregator eventAggregator = Container.Resolve<IEventAggregator>();
				     Window popup = new Window();
				     AlternativeWizard alternativeWizard = new AlternativeWizard(alternative, Container, eventAggregator);
				     popup.Content = alternativeWizard;
				     popup.SizeToContent = SizeToContent.WidthAndHeight;
				     popup.WindowStyle = WindowStyle.ToolWindow;
				     popup.ShowInTaskbar = false;
				     popup.Title = "Versus";
				     popup.ResizeMode = ResizeMode.NoResize;
				     alternativeWizard.Measure(new Size(Double.PositiveInfinity, Double.PositiveInfinity));

				     // Open this window just on top of the main window
				     Window parent = Application.Current.MainWindow;
				     double centerX = parent.Left + parent.ActualWidth/2.0;
				     double centerY = parent.Top + parent.ActualHeight/2.0;
				     popup.Left = centerX - alternativeWizard.DesiredSize.Width/2.0;
				     popup.Top = centerY - alternativeWizard.DesiredSize.Height/2.0;

					alternativeWizard.OkClicked += delegate(object obj, EventArgs args)
					 {
						 popup.Close();
				     };

				     alternativeWizard.CancelClicked += delegate(object obj, EventArgs args)
				     {
				         popup.Close();
					 };

				     IGraphicalUserInterfaceService graphicalUserInterfaceService = Container.Resolve<IGraphicalUserInterfaceService>();
				     using (graphicalUserInterfaceService.VersusLightBox)
				     {
				          popup.ShowDialog();
				     }

					     }

					 },
		         alternative =>
					 {
						 IGraphicalUserInterfaceService graphicalUserInterfaceService = Container.Resolve<IGraphicalUserInterfaceService>();
				     // Disabled on the settings, sensitivity analysis and report pages, and when
				     // no alternative is given.
				     if (graphicalUserInterfaceService.ActiveView == ActiveView.SettingsPage || graphicalUserInterfaceService.ActiveView == ActiveView.SensitivityAnalysisPage || graphicalUserInterfaceService.ActiveView == ActiveView.ReportPage)
				     {
					     return false;
				     } 
				     else if (alternative == null)
				     {
					     return false;
				     }
				     else 
				     {
						 return true;
						 }
					}
		     );
		     versusCommandsProxy.EditAlternativeCommand.RegisterCommand(editAlternativeCommand);

		     // Toggles the baseline: choosing the current baseline again clears it, and choosing
		     // any other alternative, null included, makes it the baseline.
		     DelegateCommand<Alternative> setBaselineAlternativeCommand = new DelegateCommand<Alternative>
		     (
		         alternative =>
				     {
					     IBaselineAlternativeService baselineAlternativeService =
						     Container.Resolve<IBaselineAlternativeService>();
					     // The comparison is by reference, as the == operator defines it for
					     // Alternative.
					     if (baselineAlternativeService.BaselineAlternative == alternative)
					     {
						     baselineAlternativeService.BaselineAlternative = null;
					     }
					     else
					     {
						     baselineAlternativeService.BaselineAlternative = alternative;
					     }

				     }
		      );
		     versusCommandsProxy.SetBaselineAlternativeCommand.RegisterCommand(setBaselineAlternativeCommand);

		     // Edit cost command: finds the cost's group through the caboodle service and hands
		     // both to CostWizardHelper.
		     DelegateCommand<Cost> editCostCommand = new DelegateCommand<Cost>
		     (
		         cost =>
		     {
				     ICostCaboodleService costCaboodleService = Container.Resolve<ICostCaboodleService>();
				     CostCaboodle caboodle = costCaboodleService.GetCaboodle(cost);
				     IGraphicalUserInterfaceService graphicalUserInterfaceService = Container.Resolve<IGraphicalUserInterfaceService>();
				     using (graphicalUserInterfaceService.VersusLightBox)
				     {
						// _versusShell is only set in CreateShell, so the cost commands depend on
						// the shell having been created first.
						CostWizardHelper costWizardHelper = new CostWizardHelper(Container, _versusShell);
						costWizardHelper.ExecuteEditCosts(cost, caboodle);
				     }
				 }
		     );
		     versusCommandsProxy.EditCostCommand.RegisterCommand(editCostCommand);

			  // Delete cost command: CostWizardHelper carries out the deletion while the light box
			  // is held.
			  DelegateCommand<Cost> deleteCostCommand = new DelegateCommand<Cost>
			 (
			     cost =>
				 {
						IGraphicalUserInterfaceService graphicalUserInterfaceService = Container.Resolve<IGraphicalUserInterfaceService>();
					    using (graphicalUserInterfaceService.VersusLightBox)
				     {
						 CostWizardHelper costWizardHelper = new CostWizardHelper(Container, _versusShell);
						 costWizardHelper.ExecuteDeleteCosts(cost);
				     }
				 }
			 );
		     versusCommandsProxy.DeleteCostCommand.RegisterCommand(deleteCostCommand);

            // New alternative command: the same wizard as the edit command, but built with a null
            // alternative.
            DelegateCommand<Alternative> newAlternativeCommand = new DelegateCommand<Alternative>
		     (
		         input =>
		     {
			        IEventAggregator eventAggregator = Container.Resolve<IEventAggregator>();
			        Window popup = new Window();
			        // Passing null is what distinguishes creating an alternative from editing one.
			        AlternativeWizard alternativeWizard = new AlternativeWizard(null, Container, eventAggregator);
			        popup.Content = alternativeWizard;
			        popup.SizeToContent = SizeToContent.WidthAndHeight;
			        popup.WindowStyle = WindowStyle.ToolWindow;
			        popup.ShowInTaskbar = false;
			        popup.Title = "Alternative wizard...";
			        popup.ResizeMode = ResizeMode.NoResize;
			        alternativeWizard.Measure(new Size(Double.PositiveInfinity, Double.PositiveInfinity));


			        // Open this window just on top of the main window
			        Window parent = Application.Current.MainWindow;
			        double centerX = parent.Left + parent.ActualWidth/2.0;
			        double centerY = parent.Top + parent.ActualHeight/2.0;
			        popup.Left = centerX - alternativeWizard.DesiredSize.Width/2.0;
			        popup.Top = centerY - alternativeWizard.DesiredSize.Height/2.0;

					alternativeWizard.OkClicked += delegate(object obj, EventArgs args)
					 {
						 popup.Close();
				     };

				     alternativeWizard.CancelClicked += delegate(object obj, EventArgs args)
				     {
				         popup.Close();
					 };

				     IGraphicalUserInterfaceService graphicalUserInterfaceService = Container.Resolve<IGraphicalUserInterfaceService>();
				     using (graphicalUserInterfaceService.VersusLightBox)
				     {
					     popup.ShowDialog();
				     }
				 },
		         input =>
		     {
		         IGraphicalUserInterfaceService graphicalUserInterfaceService = Container.Resolve<IGraphicalUserInterfaceService>();
		         if (graphicalUserInterfaceService.ActiveView == ActiveView.SettingsPage || graphicalUserInterfaceService.ActiveView == ActiveView.SensitivityAnalysisPage || graphicalUserInterfaceService.ActiveView == ActiveView.ReportPage)
		         {
		             return false;
		         }
		         else
		         {
			         return true;
		         }
		     }
		     );
		     versusCommandsProxy.NewAlternativeCommand.RegisterCommand(newAlternativeCommand);

		     // Remove alternative command: removes the alternative and then its budget items
		     // through a repository wrapper that is given the event aggregator.
		     DelegateCommand<Alternative> removeAlternativeCommand = new DelegateCommand<Alternative>
		 (
		     input =>
		     {
		         if (input != null)
		         {
		             VersusRepository repository = Container.Resolve<VersusRepository>();
		             IEventAggregator eventAggregator = Container.Resolve<IEventAggregator>();
		             // The wrapper is built around the shared repository singleton on every
		             // removal.
		             VersusRepositoryEventified repositoryEventified = new VersusRepositoryEventified(repository, eventAggregator);

		             // The alternative is removed first, then every budget item that belongs to
		             // it.
		             repositoryEventified.RemoveAlternative(input);
		             repositoryEventified.RemoveBudgetItems(input);

		         }
		     },
		     input =>
		     {
		         IGraphicalUserInterfaceService graphicalUserInterfaceService = Container.Resolve<IGraphicalUserInterfaceService>();
		         if (graphicalUserInterfaceService.ActiveView == ActiveView.SettingsPage || graphicalUserInterfaceService.ActiveView == ActiveView.SensitivityAnalysisPage || graphicalUserInterfaceService.ActiveView == ActiveView.ReportPage)
		         {
		             return false;
		         }
		         else if (input == null)
		         {
		             return false;
		         }
		         else
		         {
		             return true;
		         }
		     }
		 );
		     versusCommandsProxy.RemoveAlternativeCommand.RegisterCommand(removeAlternativeCommand);

		     // Currency format command: edits the order and the decimal digits on a copy held in a
		     // view model, and applies them only on OK.
		     DelegateCommand<CurrencyFormatInfo> changeCurrencyFormatCommand = new DelegateCommand<CurrencyFormatInfo>
		     (
			     currencyFormatInfo =>
		         {
			         IEventAggregator eventAggregator = Container.Resolve<IEventAggregator>();
			         Window popup = new Window();
			         CurrencyWizard currencyWizard = new CurrencyWizard();
					ICurrencyFormatterService currencyFormatterService = Container.Resolve<ICurrencyFormatterService>();
					CurrencyOrder currencyOrder = currencyFormatterService.CurrentCurrencyFormatInfo.CurrencyOrder;
					// The view model starts from the current shared settings, so Cancel discards
					// every change made in the wizard.
					CurrencyViewModel viewModel = new CurrencyViewModel();
					viewModel.CurrencyOrder = currencyOrder;
					viewModel.CurrencyDecimalDigits = currencyFormatterService.CurrentCurrencyFormatInfo.CurrencyDecimalDigits;
					currencyWizard.ViewModel = viewModel;

			         popup.Content = currencyWizard;
			         popup.SizeToContent = SizeToContent.WidthAndHeight;
			         popup.WindowStyle = WindowStyle.None;
			         popup.ShowInTaskbar = false;
			         popup.Title = "Currency format wizard...";
					currencyWizard.Measure(new Size(Double.PositiveInfinity, Double.PositiveInfinity));

			         // Open this window just on top of the main window
			         Window parent = Application.Current.MainWindow;
			         double centerX = parent.Left + parent.ActualWidth / 2.0;
			         double centerY = parent.Top + parent.ActualHeight / 2.0;
			         popup.Left = centerX - currencyWizard.DesiredSize.Width / 2.0;
			         popup.Top = centerY - currencyWizard.DesiredSize.Height / 2.0;

			         currencyWizard.OkClicked += delegate(object obj, EventArgs args)
			         {
						 // OK writes into the shared format info object that ConfigureContainer
						 // set to trailing at startup.
						 currencyFormatterService.CurrentCurrencyFormatInfo.CurrencyOrder = viewModel.CurrencyOrder;
						 currencyFormatterService.CurrentCurrencyFormatInfo.CurrencyDecimalDigits = viewModel.CurrencyDecimalDigits;
						 // Listeners receive the updated shared format info itself as the event
						 // payload.
						 eventAggregator.GetEvent<CurrencyFormatChangedEvent>().Publish(currencyFormatterService.CurrentCurrencyFormatInfo);

						 popup.Close();				 
					 };

			         currencyWizard.CancelClicked += delegate(object obj, EventArgs args)
			         {
				        popup.Close();
			         };

					 IGraphicalUserInterfaceService graphicalUserInterfaceService = Container.Resolve<IGraphicalUserInterfaceService>();
					 using (graphicalUserInterfaceService.VersusLightBox)
					 {
				         popup.ShowDialog();
					 }
		         },
		         currencyFormatInfo =>
		     {
		         IGraphicalUserInterfaceService graphicalUserInterfaceService = Container.Resolve<IGraphicalUserInterfaceService>();
		         if (graphicalUserInterfaceService.ActiveView == ActiveView.SettingsPage || graphicalUserInterfaceService.ActiveView == ActiveView.SensitivityAnalysisPage || graphicalUserInterfaceService.ActiveView == ActiveView.ReportPage)
		         {
		             return false;
		         }
		         else
		         {
					 return true;
		         }
		     }
		     );
		     versusCommandsProxy.ChangeCurrencyFormatCommand.RegisterCommand(changeCurrencyFormatCommand);

		     // Sparkline command: lets the user choose the sparkline type. The parameter is typed
		     // CurrencyFormatInfo and is not read.
		     DelegateCommand<CurrencyFormatInfo> changeSparkLineCommand = new DelegateCommand<CurrencyFormatInfo>
		     (
			     sparkLineType =>
		         {
			         Window popup = new Window();
			         SparkLineWizard sparkLineWizard = new SparkLineWizard();
				      SparkLineViewModel viewModel = new SparkLineViewModel();
					sparkLineWizard.ViewModel = viewModel;
				      ISparklineService sparklineService = Container.Resolve<ISparklineService>();
			         // If the resolved service is null, the wizard starts from the Cost type.
			         if (sparklineService == null)
			         {
					     viewModel.SparkLineType = SparklineType.Cost;
				     }
				     else
				      {
					     viewModel.SparkLineType = sparklineService.CurrentSparklineType;
				     } 

			         popup.Content = sparkLineWizard;
			         popup.SizeToContent = SizeToContent.WidthAndHeight;
			         popup.WindowStyle = WindowStyle.None;
			         popup.ShowInTaskbar = false;
			         popup.Title = "Sparkline wizard...";
					sparkLineWizard.Measure(new Size(Double.PositiveInfinity, Double.PositiveInfinity));

			         // Open this window just on top of the main window
			         Window parent = Application.Current.MainWindow;
			         double centerX = parent.Left + parent.ActualWidth / 2.0;
			         double centerY = parent.Top + parent.ActualHeight / 2.0;
			         popup.Left = centerX - sparkLineWizard.DesiredSize.Width / 2.0;
			         popup.Top = centerY - sparkLineWizard.DesiredSize.Height / 2.0;

			         sparkLineWizard.OkClicked += delegate(object obj, EventArgs args)
			         {
				         // OK stores the chosen type on the shared sparkline service.
				         sparklineService.CurrentSparklineType = viewModel.SparkLineType;
				         popup.Close();
			         };

			         sparkLineWizard.CancelClicked += delegate(object obj, EventArgs args)
			         {
				         popup.Close();
			         };

					 IGraphicalUserInterfaceService graphicalUserInterfaceService1 = Container.Resolve<IGraphicalUserInterfaceService>();
					 using (graphicalUserInterfaceService1.VersusLightBox)
					 {
				         popup.ShowDialog();
					 }
		         },
		         currencyFormatInfo =>
		     {
		         IGraphicalUserInterfaceService graphicalUserInterfaceService = Container.Resolve<IGraphicalUserInterfaceService>();
		         if (graphicalUserInterfaceService.ActiveView == ActiveView.SettingsPage || graphicalUserInterfaceService.ActiveView == ActiveView.SensitivityAnalysisPage || graphicalUserInterfaceService.ActiveView == ActiveView.ReportPage)
		         {
		             return false;
		         }
		         else
		         {
			         return true;
		         }
		     }
		     );
		     versusCommandsProxy.ChangeSparkLineCommand.RegisterCommand(changeSparkLineCommand);

		     // Clears the recently used list after a Yes/No confirmation shown while the light box
		     // is held.
		     DelegateCommand<string> clearMostRecentlyUsedCommand = new DelegateCommand<string>
		     (
		         nothing =>
		     {
				     IMostRecentlyUsedService mostRecentlyUsedService = Container.Resolve<IMostRecentlyUsedService>();
					 IGraphicalUserInterfaceService graphicalUserInterfaceService = Container.Resolve<IGraphicalUserInterfaceService>();
				     ILightBox lightBox = graphicalUserInterfaceService.VersusLightBox;
				     using (lightBox)
				     {
				          MessageBoxResult result = MessageBox.Show("Tømme Recently Used list?", "Siste advarsel...", MessageBoxButton.YesNo, MessageBoxImage.Question);
				          if (result == MessageBoxResult.Yes)
				          {
				              // The entries are cleared in place on the service's own list.
				              mostRecentlyUsedService.Entries.Clear();
				              // The start page's list is bound to this plain list: its view is told to read it again.
				              System.Windows.Data.CollectionViewSource.GetDefaultView(mostRecentlyUsedService.Entries).Refresh();
				          }
				     }
				 },
		         nothing =>
				     {
					     // Disabled when the service cannot be resolved, or when the list is
					     // already empty.
					     IMostRecentlyUsedService svc = Container.Resolve<IMostRecentlyUsedService>();
					     if (svc == null)
					     {
						     return false;
					     }
				     if (svc.Entries.Count > 0)
				     {
					     return true;
				     }
					 else
					 {
						 return false;
						 }
					 }
		     );
		     versusCommandsProxy.ClearMostRecentlyUsedCommand.RegisterCommand(clearMostRecentlyUsedCommand);

		     // View mode command: the wizard starts from the current view mode, and OK writes the
		     // chosen mode back.
		     DelegateCommand<string> viewModeCommand = new DelegateCommand<string>
		    (
		        something =>
				    {
						Window popup = new Window();
					    ViewModeWizard viewModeWizard = null;

					    IGraphicalUserInterfaceService guiService = Container.Resolve<IGraphicalUserInterfaceService>();
					    // Falls back to cost view mode if the service resolves to null.
					    if (guiService == null)
					    {
						    viewModeWizard = new ViewModeWizard(ViewMode.Cost);
					    }
					    else
					    {
						    viewModeWizard = new ViewModeWizard(guiService.ViewMode);
					    }

						popup.Content = viewModeWizard;
						popup.SizeToContent = SizeToContent.WidthAndHeight;
						popup.WindowStyle = WindowStyle.None;
						popup.ShowInTaskbar = false;
						popup.Title = "View Mode wizard...";
						viewModeWizard.Measure(new Size(Double.PositiveInfinity, Double.PositiveInfinity));

						// Open this window just on top of the main window
						Window parent = Application.Current.MainWindow;
						double centerX = parent.Left + parent.ActualWidth/2.0;
						double centerY = parent.Top + parent.ActualHeight/2.0;
						popup.Left = centerX - viewModeWizard.DesiredSize.Width/2.0;
						popup.Top = centerY - viewModeWizard.DesiredSize.Height/2.0;

						viewModeWizard.OkClicked += delegate(object obj, EventArgs args)
						{
							// The choice is applied only on OK; the wizard closes in both cases.
							guiService.ViewMode = viewModeWizard.ViewMode;
							popup.Close();
						};

						viewModeWizard.CancelClicked += delegate(object obj, EventArgs args)
						{
							popup.Close();
						};

						using (guiService.VersusLightBox)
						{
							popup.ShowDialog();
						}
				    },
                  currencyFormatInfo =>
				    {
					    IGraphicalUserInterfaceService graphicalUserInterfaceService = Container.Resolve<IGraphicalUserInterfaceService>();
					    if (graphicalUserInterfaceService.ActiveView == ActiveView.SettingsPage || graphicalUserInterfaceService.ActiveView == ActiveView.SensitivityAnalysisPage || graphicalUserInterfaceService.ActiveView == ActiveView.ReportPage)
					    {
						    return false;
					    }
					    else
					    {
						    return true;
					    }
				    }
					);
		     versusCommandsProxy.ViewModeCommand.RegisterCommand(viewModeCommand);


		     // The start page command activates the SettingsPage view and is always available.
		     DelegateCommand<string> activateStartPageCommand = new DelegateCommand<string>
		     (
			 nothing => { Container.Resolve<IGraphicalUserInterfaceService>().ActiveView = ActiveView.SettingsPage; },
			 nothing => true
		     );
		     versusCommandsProxy.ActivateStartPageCommand.RegisterCommand(activateStartPageCommand);

		     // The edit, sensitivity analysis and report page commands switch ActiveView, and each
		     // is disabled while the settings page is active.
		     DelegateCommand<string> activateEditPageCommand = new DelegateCommand<string>
		     (
			 nothing => { Container.Resolve<IGraphicalUserInterfaceService>().ActiveView = ActiveView.EditPage; },
			 nothing =>
			 {
			     IGraphicalUserInterfaceService graphicalUserInterfaceService = Container.Resolve<IGraphicalUserInterfaceService>();
			     if (graphicalUserInterfaceService.ActiveView == ActiveView.SettingsPage)
			     {
				     return false;
			     }
			     else
			     {
				     return true;
			     }
			 }
		     );
		     versusCommandsProxy.ActivateEditPageCommand.RegisterCommand(activateEditPageCommand);

                  DelegateCommand<string> activateSensitivityAnalysisPageCommand = new DelegateCommand<string>
		     (
			    nothing => { Container.Resolve<IGraphicalUserInterfaceService>().ActiveView = ActiveView.SensitivityAnalysisPage; },
			    nothing =>
			    {
			        IGraphicalUserInterfaceService graphicalUserInterfaceService = Container.Resolve<IGraphicalUserInterfaceService>();
			        if (graphicalUserInterfaceService.ActiveView == ActiveView.SettingsPage)
			        {
			            return false;
			        }
			        else
			        {
			            return true;
			        }
			    }
		     );
		     versusCommandsProxy.ActivateSensitivityAnalysisPageCommand.RegisterCommand(activateSensitivityAnalysisPageCommand);


                  DelegateCommand<string> activateReportPageCommand = new DelegateCommand<string>
		     (
                   nothing => { Container.Resolve<IGraphicalUserInterfaceService>().ActiveView = ActiveView.ReportPage; },
                   nothing =>
                   {
                       IGraphicalUserInterfaceService graphicalUserInterfaceService = Container.Resolve<IGraphicalUserInterfaceService>();
                       if (graphicalUserInterfaceService.ActiveView == ActiveView.SettingsPage)
                       {
                           return false;
                       }
                       else
                       {
                           return true;
                       }
                   }
		     );
		     versusCommandsProxy.ActivateReportPageCommand.RegisterCommand(activateReportPageCommand);
		}

		/// <summary>
		/// Delegates to FileHelper for the folder path of the given name; callers here pass
		/// "Templates".
		/// </summary>
		private string GetDirectoryForReal(string folder)
		{
			return FileHelper.GetDirectoryForReal(folder);
		}

		/// <summary>
		/// Registers the recently used service, fills it from the saved application settings, and
		/// saves it back when the application exits.
		/// </summary>
		private void InitMostRecentlyUsedFunctionality()
		{
			IMostRecentlyUsedService mruService = new MostRecentlyUsedService();
			Container.RegisterInstance<IMostRecentlyUsedService>(mruService, new ContainerControlledLifetimeManager());

			// Both the import and the exit hook only run when the current application is this
			// program's App class.
			if (Application.Current is App)
			{
				App app = Application.Current as App;
				XElement xmlMru = app.Settings.XmlMRU;
				if (xmlMru != null)
				{
					// Settings with no stored list leave the new service empty.
					mruService.ImportFromXML(xmlMru);
				}
			}

			if (Application.Current is App)
			{
				App app = Application.Current as App;
				XElement xmlMru = app.Settings.XmlMRU;

				// At exit the service is resolved again from the container, exported to XML,
				// stored in the settings and saved.
				Application.Current.Exit += delegate
				{
					IMostRecentlyUsedService mru = Container.Resolve<IMostRecentlyUsedService>();
					XElement xmlElement = mru.ExportToXML();
					app.Settings.XmlMRU = xmlElement;
					app.Settings.Save();
				};
			}

			// Registers the same instance again, so it stays the resolved singleton.
			Container.RegisterInstance<IMostRecentlyUsedService>(mruService, new ContainerControlledLifetimeManager());

		}

		/// <summary>
		/// Fills the repository at startup with a template's cost breakdown structure, a default
		/// name and description, a discount rate, a 30-year study period and one alternative.
		/// </summary>
		private void InitRepository()
		{
			VersusRepository repository = Container.Resolve<VersusRepository>();
			
			string templateDir = GetDirectoryForReal("Templates");
			// Only files in the Templates folder whose names start with "NS3454template_2013" are
			// considered.
			string[] templateFiles = Directory.GetFiles(templateDir, "NS3454template_2013*");
				
			// First throws if no file matches, which stops ConfigureContainer.
			string templateFile = templateFiles.First();
			XmlFileSerializer v = new XmlFileSerializer();
			// The template is loaded before the project's properties are set, because they are set
			// on repository.Project afterwards.
			v.LoadTemplate(templateFile, Container);
			{
				Project project = repository.Project;
				project.Name = @"Navneløs prosjektet";
				project.Description = @"Ny og nydelig";

				// Each value object gets a new Guid before it is set on the repository.
				repository.SetDiscountRate(new DiscountRate(0.0314)
				                           	{
				                           	    GuidID = Guid.NewGuid()
				                           	});

				repository.SetStudyPeriod(new StudyPeriod(30, TimePeriod.Years)
				                          	{
				                          	    GuidID = Guid.NewGuid()
				                          	});

				Alternative alternative0 = new Alternative();
				alternative0.Name = @"XXXXXXXXXXXXXXXXXXXX";
				// Reads the project's discount rate after SetDiscountRate, so the alternative
				// shares the rate set above.
				alternative0.DiscountRate = project.DiscountRate;
				// This alternative is given a fixed Guid rather than a new one.
				alternative0.GuidID = new Guid("FFFFFFFF-FFFF-FFFF-FFFF-FFFFFFFFFFFF");
				repository.AddAlternative(alternative0);
			}

		}

		/// <summary>
		/// Like InitRepository, but it matches any "NS3454template" file, adds three alternatives
		/// and fills each with 150 randomly generated costs.
		/// </summary>
		private void InitRepositoryExtended()
		{
			VersusRepository repository = Container.Resolve<VersusRepository>();
			
			string templateDir = GetDirectoryForReal("Templates");
				string[] templateFiles = Directory.GetFiles(templateDir, "NS3454template*");
				
			string templateFile = templateFiles.First();
			XmlFileSerializer v = new XmlFileSerializer();
			v.LoadTemplate(templateFile, Container);

			{
				Project project = repository.Project;
				project.Name = @"Navneløs prosjektet";
				project.Description = @"Ny og nydelig";

				repository.SetDiscountRate(new DiscountRate(0.0314)
				                           	{
				                           	    GuidID = Guid.NewGuid()
				                           	});

				repository.SetStudyPeriod(new StudyPeriod(30, TimePeriod.Years)
				                          	{
				                          	    GuidID = Guid.NewGuid()
				                          	});

				Alternative alternative0 = new Alternative();
				alternative0.Name = @"Alternativ 1 har en stardard navn";
				alternative0.DiscountRate = project.DiscountRate;
				alternative0.GuidID = Guid.NewGuid();
				repository.AddAlternative(alternative0);

				Alternative alternative1 = new Alternative();
				alternative1.Name = @"Alternativ 2";
				alternative1.DiscountRate = project.DiscountRate;
				alternative1.GuidID = Guid.NewGuid();
				repository.AddAlternative(alternative1);

				Alternative alternative2 = new Alternative();
				alternative2.Name = @"Alternativ 3 har en enorme lang navn uten ende, bla bla blaaa blaaaaa blaa blaaaa";
				alternative2.DiscountRate = project.DiscountRate;
				alternative2.GuidID = Guid.NewGuid();
				repository.AddAlternative(alternative2);

				CostBreakdownStructure cbs = repository.CostBreakdownStructure;

				// Seeded from the current millisecond, so there are only 1000 possible seeds and
				// the data differs from run to run.
				Random random = new Random(DateTime.Now.Millisecond);
				IEnumerable<CostCategory> costCategories = cbs.CostCategories;
				// Loops over every alternative the project has, template ones included, but only
				// indices 0 to 2 get budget items in the switch below.
				for (int x = 0; x < repository.Project.Alternatives.Count(); x++)
				{
					for (int i = 0; i < 150; i++)
					{
						Cost cost = new Cost()
						{
							Name = "AutoName " + i,
							Description = "AutoDescription " + i,
							GuidID = Guid.NewGuid()
						};

						ICostStreamer costStreamer = null;
						// Next(0, 5) gives 0 to 4; both 0 and 4 fall to the once-off case, so
						// about two draws in five are once-off costs.
						int costType = random.Next(0, 5);
						switch (costType)
						{
							case 0:
							default:
							{
								// Once-off start years run from 0 up to PeriodCount inclusive;
								// values run from 10000 to 19999.
								int startYear = random.Next(0, repository.Project.StudyPeriod.PeriodCount + 1);
								decimal installmentValue = random.Next(10000, 20000);

								costStreamer = new OnceOffCostStreamer()
								{
									StartYear = startYear,
									InstallmentValue = installmentValue
								};
							}
								break;
							case 1:
							{
								// Example: with PeriodCount 30, start years run 0 to 19, so a
								// stream starting late still has room; counts run 1 to 7 and
								// intervals 1 to 4.
								int startYear = random.Next(0, repository.Project.StudyPeriod.PeriodCount - 10);
								decimal installmentValue = random.Next(500, 2500);
								int installmentCount = random.Next(1, 8);
								int interval = random.Next(1, 5);
								bool continuous = false;
								// NextDouble above 0.75 makes roughly one stream in four
								// continuous.
								if (random.NextDouble() > 0.75)  { continuous = true; }

								costStreamer = new ConstantAnnuityCostStreamer()
								{
									Continuous = continuous,
									InstallmentCount = installmentCount,
									InstallmentValue = installmentValue,
									Interval = interval,
									StartYear = startYear
								};
							}
								break;
							case 2:
							{
								int startYear = random.Next(0, repository.Project.StudyPeriod.PeriodCount - 10);
								decimal installmentValue = random.Next(500, 2500);
								int installmentCount = random.Next(1, 8);
								int interval = random.Next(1, 5);
								bool continuous = false;
								if (random.NextDouble() > 0.75)
								{
									continuous = true;
								}
								// Gives a rate of 0, 0.01, 0.02, 0.03 or 0.04.
								double rate = random.Next(0, 5) / 100.0;

								costStreamer = new LinearAnnuityCostStream()
								{
									Continuous = continuous,
									InstallmentCount = installmentCount,
									InstallmentValue = installmentValue,
									Interval = interval,
									StartYear = startYear, 
									Rate = rate
								};
							}
								break;
							case 3:
							{
								int startYear = random.Next(0, repository.Project.StudyPeriod.PeriodCount - 10);
								decimal installmentValue = random.Next(500, 2500);
								int installmentCount = random.Next(1, 8);
								int interval = random.Next(1, 5);
								bool continuous = false;
								if (random.NextDouble() > 0.75)
								{
									continuous = true;
								}
								double rate = random.Next(0, 5) / 100.0;

								// Same ranges as the linear case, but with the compounded annuity
								// stream type.
								costStreamer = new CompoundedAnnuityCostStream()
								{
									Continuous = continuous,
									InstallmentCount = installmentCount,
									InstallmentValue = installmentValue,
									Interval = interval,
									StartYear = startYear, 
									Rate = rate
								};
							}
								break;
						}

						cost.CostStreamer = costStreamer;

						CostCategory costCategory = null;
						bool yy = true;
						// Keeps drawing random categories until it gets a frontier category;
						// without one in the structure, the loop does not end.
						while (yy)
						{
							costCategory = costCategories.ElementAt(random.Next(0, costCategories.Count()));
							if (cbs.IsFrontierCostCategory(costCategory))
							{
								yy = false;
							}
						}

						// The outer index picks the alternative; an index of 3 or more matches no
						// case, and its cost is not added.
						switch (x)
						{
							case 0:
								repository.AddBudgetItem(new BudgetItem()
								{
									Cost = cost,
									CostCategory = costCategory,
									Alternative = alternative0,
									GuidID = Guid.NewGuid()
								});
								break;
							case 1:
								repository.AddBudgetItem(new BudgetItem()
								{
									Cost = cost,
									CostCategory = costCategory,
									Alternative = alternative1,
									GuidID = Guid.NewGuid()
								});
								break;
							case 2:
								repository.AddBudgetItem(new BudgetItem()
								{
									Cost = cost,
									CostCategory = costCategory,
									Alternative = alternative2,
									GuidID = Guid.NewGuid()
								});
								break;
						}


					}
				}


				// Writes the first alternative's cost count and the category count to the console.
				Console.WriteLine("budget = " + repository.Budget.GetCosts(alternative0).Count());
				Console.WriteLine("cbs = " + repository.CostBreakdownStructure.CostCategories.Count());
				Console.WriteLine("budget = " + repository.Budget.GetCosts(alternative0).Count());
				Console.WriteLine("cbs = " + repository.CostBreakdownStructure.CostCategories.Count());
			}

		}

		#region Class members...

		/// <summary>
		/// Does nothing; all setup happens in the overrides the base class calls.
		/// </summary>
		public Bootstrapper()
	        {
	        }

	        /// <summary>
	        /// The main window, set in CreateShell and passed to CostWizardHelper by the edit and
	        /// delete cost commands.
	        /// </summary>
	        private VersusShell _versusShell;

		#endregion
	}
}
