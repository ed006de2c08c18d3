/*
 * Main window of the application, which checks the license when it loads and forwards most menu
 * and toolbar routed commands to composite commands exposed by VersusCommandsProxy. Almost every
 * CanExecute/Executed pair builds a new proxy, reads one composite command from it and passes the
 * routed parameter through, so enabling and executing are decided by whatever handlers are
 * registered on that composite command. A few handlers add their own logic: exit asks whether to
 * save, removing or editing alternatives reads the alternative selection service, and adding a
 * cost uses the cost category last reported through the event aggregator. The container must be
 * set through the constructor that takes it, because most handlers and the Loaded handler resolve
 * services from it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Composite.Wpf.Commands;
using Microsoft.Practices.Composite.Wpf.Events;
using Unity;
using Versus.Infrastructure;
using Versus.Infrastructure.Commands;
using Versus.Infrastructure.Events;
using Versus.Infrastructure.Models;
using Versus.Infrastructure.Services;
using Versus.Modules.NewProjectModule.NewProject;
using WPF;
using License;
using License.Gui;
using ZENVORIALicense.Tools;
using License.Gui.Subscriptions;
using Microsoft.Win32;
using System.IO;
namespace VersusApp
{
    public partial class VersusShell : Window
    {
        #region Fields and Initialization

        /// <summary>
        /// Last cost category published by PostCostCategorySelectedEvent. It stays null until the
        /// first event arrives and is handed to the cost wizard whenever a cost is added.
        /// </summary>
        CostCategory _selectedCostCategory;
        /// <summary>
        /// Set only by the constructor that takes a container. The parameterless constructor leaves
        /// it null.
        /// </summary>
        IUnityContainer _container;

        public VersusShell()
        {
            InitializeComponent();

            // Called with the fixed key "VersusShell" before any command is wired up.
            this.PersistMe("VersusShell");

            VersusCommandsProxy _commands = new VersusCommandsProxy();
            // The lambda reads _container and _selectedCostCategory when it runs, not when it is
            // built. The values assigned later by the container constructor and the selection
            // event are therefore the ones used.
            DelegateCommand<string> addCost = new DelegateCommand<string>(
                input =>
                {
                    // The lightbox object is disposed when the using block ends, so its lifetime
                    // covers exactly the cost wizard run.
                    using (var presenter = _container.Resolve<IGraphicalUserInterfaceService>().VersusLightBox)
                        {
                            var helper = new CostWizardHelper(_container, this);
                            helper.ExecuteNewCost(_selectedCostCategory);
                        }
                        
                }
                , input => true);
            // Registered with an always-true CanExecute, so this child command never blocks the
            // composite AddCostCommand on its own.
            _commands.AddCostCommand.RegisterCommand(addCost);
        }

        /// <summary>
        /// Chains to the parameterless constructor first, so InitializeComponent and the add-cost
        /// registration run before _container is assigned. The container is only used later, from
        /// the Loaded, Closing and command handlers.
        /// </summary>
        public VersusShell(IUnityContainer container) : this()
        {
            _container = container;
            this.Loaded += VersusShell_Loaded;
            this.Closing += VersusShell_Closing;

        }
        /// <summary>
        /// Lets ConfirmExitVersus decide whether the window may close. Setting Cancel keeps the
        /// window open when the user cancels the save prompt.
        /// </summary>
        void VersusShell_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            bool continuePending = ConfirmExitVersus();

            if (!continuePending)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// The selection subscription is set up before the license check. If the check then shuts
        /// the application down, nothing further in this handler runs.
        /// </summary>
        void VersusShell_Loaded(object sender, RoutedEventArgs e)
        {
            SetupSelectionService();

            CheckLicense();
        }

        /// <summary>
        /// Stops the application when the license is missing, invalid or used by more sessions than
        /// allowed. A valid license or a trial license both count as valid.
        /// </summary>
        void CheckLicense()
        {
            string applicationID = "9830";
            string userName = System.Security.Principal.WindowsIdentity.GetCurrent().Name;
            bool isValid = false;

            // The same client instance is used for the check and for reading the user count
            // afterwards.
            ZenvoriaLicenseClient licenseClient = new ZenvoriaFileLicenseClient();

            // Temp solution to allow trial period for Versus 2010.
            if (userName.Contains("demo01"))
                licenseClient.InitLicenseStorage(applicationID,14);

            // Default warning text. It is replaced only when the license information cannot be
            // found at all.
            string errorMessage = "Du må ha gyldig lisens for å fortsette å bruke programmet.";

            try
            {
                // Only MissingLicenseException is caught here. Any other exception from the check
                // propagates out of the Loaded handler.
                LicenseCheckResult licenseResult = LicenseCheck.CheckLicense(licenseClient, applicationID, "Qualeria Versus", userName, ApplicationFamily.Qualeria);
                // A null result is treated as invalid.
                isValid = licenseResult != null ? licenseResult.IsValid || licenseResult.IsTrialLicense : false;
            }
            catch (MissingLicenseException)
            {
                errorMessage = "Programmet finner ikke lisensinformasjon og må avslutte.";
            }

            if (!isValid)
            {
                WPFCommonDialogs.ShowWarningDialog(errorMessage);
                // Shutdown does not stop the current method, so the return is needed to skip the
                // user-count check.
                Application.Current.Shutdown();
                return;
            }

            // Read only after a successful check, and it supplies the permitted number of users.
            LicenseStatusInfo licInfo = licenseClient.GetLicenseStatus(applicationID);

            Process[] allVersisInstances = Process.GetProcessesByName("Versus");

            // Counts distinct Windows sessions, not processes. For example, three processes named
            // "Versus", two in session 1 and one in session 2, give 2. With NumberOfUsers = 1 that
            // is too many and the application shuts down, while two instances in the same session
            // count as one user.
            var simultaniousUsages = allVersisInstances.GroupBy(p => p.SessionId).Count();

            if (simultaniousUsages > licInfo.NumberOfUsers)
            {
                WPFCommonDialogs.ShowWarningDialog(string.Format("Det er for mange samtidige brukere av programmet. Kun {0} samtidige brukere er lisensiert.", licInfo.NumberOfUsers));
                Application.Current.Shutdown();
                return;
            }
        }

        void SetupSelectionService()
        {
            IEventAggregator eventAggregator = _container.Resolve<IEventAggregator>();
            // Delivers each selection on the UI thread. The final true keeps a strong reference to
            // this subscriber, so the subscription is not dropped while the window is alive.
            eventAggregator.GetEvent<PostCostCategorySelectedEvent>().Subscribe(CostCategorySelected, ThreadOption.UIThread, true);
        }

        /// <summary>
        /// Only stores the category; nothing is refreshed until a cost is added.
        /// </summary>
        void CostCategorySelected(CostCategory selectedCostCategory)
        {
            _selectedCostCategory = selectedCostCategory;
        }

        #endregion Fields and Initialization

        #region Command Handlers



        /// <summary>
        /// Each handler builds a fresh proxy and only reads the named composite command from it.
        /// Enabled state therefore depends entirely on the CanExecute of the commands registered on
        /// that composite.
        /// </summary>
        void LoadCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            VersusCommandsProxy _commandProxy = new VersusCommandsProxy();
            CompositeCommand command = _commandProxy.LoadCommand;
            e.CanExecute = command.CanExecute(e.Parameter);
        }
        /// <summary>
        /// Passes the routed parameter unchanged to every command registered on the composite.
        /// </summary>
        void LoadCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            VersusCommandsProxy _commandProxy = new VersusCommandsProxy();
            CompositeCommand command = _commandProxy.LoadCommand;
            command.Execute(e.Parameter);
        }

        void LoadTemplateCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            VersusCommandsProxy _commandProxy = new VersusCommandsProxy();
            CompositeCommand command = _commandProxy.LoadCostBreakdownStructureTemplateCommand;
            e.CanExecute = command.CanExecute(e.Parameter);
        }
        void LoadTemplateCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            VersusCommandsProxy _commandProxy = new VersusCommandsProxy();
            CompositeCommand command = _commandProxy.LoadCostBreakdownStructureTemplateCommand;
            command.Execute(e.Parameter);
        }

        void SaveCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            VersusCommandsProxy _commandProxy = new VersusCommandsProxy();
            CompositeCommand command = _commandProxy.SaveCommand;
            e.CanExecute = command.CanExecute(e.Parameter);
        }
        void SaveCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            VersusCommandsProxy _commandProxy = new VersusCommandsProxy();
            CompositeCommand command = _commandProxy.SaveCommand;
            command.Execute(e.Parameter);
        }

        void SaveAsCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            VersusCommandsProxy _commandProxy = new VersusCommandsProxy();
            CompositeCommand command = _commandProxy.SaveAsCommand;
            e.CanExecute = command.CanExecute(e.Parameter);
        }

        void SaveAsCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            VersusCommandsProxy _commandProxy = new VersusCommandsProxy();
            CompositeCommand command = _commandProxy.SaveAsCommand;
            command.Execute(e.Parameter);
        }

        void CloseCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            VersusCommandsProxy _commandProxy = new VersusCommandsProxy();
            CompositeCommand command = _commandProxy.CloseCommand;
            e.CanExecute = command.CanExecute(e.Parameter);
        }
        void CloseCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            VersusCommandsProxy _commandProxy = new VersusCommandsProxy();
            CompositeCommand command = _commandProxy.CloseCommand;
            command.Execute(e.Parameter);
        }

        /// <summary>
        /// Exit is always enabled; whether the window actually closes is decided in the Closing
        /// handler.
        /// </summary>
        void ExitCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }
        void ExitCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // Close raises Closing, which leads to the save prompt in ConfirmExitVersus.
            this.Close();
        }

        /// <summary>
        /// Returns true when closing may go on. It returns true when SaveCommand cannot execute, or
        /// after Yes (save run) or No. It returns false only for Cancel or when the message box is
        /// dismissed, which cancels the close.
        /// </summary>
        bool ConfirmExitVersus()
        {
            VersusCommandsProxy _commandProxy = new VersusCommandsProxy();

            // When the save command is disabled, the user is not asked at all.
            if (!_commandProxy.SaveCommand.CanExecute(null))
            {
                return true;
            }

            MessageBoxResult saveBeforeExit = MessageBox.Show("Vil du lagre før du avslutter Versus?", "Qualeria Versus",
                MessageBoxButton.YesNoCancel, MessageBoxImage.Warning);
            if (saveBeforeExit == MessageBoxResult.Yes)
            {
                var sessionService = _container.Resolve<ICurrentSessionService>();

                var fileName = sessionService.CurrentFileName;

                // The save runs synchronously before true is returned, so the window closes after
                // the save call completes.
                _commandProxy.SaveCommand.Execute(null);

                return true;
            }
            else if (saveBeforeExit == MessageBoxResult.No)
            {
                return true;
            }
            return false;
        }

        void NewCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            VersusCommandsProxy _commandProxy = new VersusCommandsProxy();
            CompositeCommand command = _commandProxy.NewCommand;
            e.CanExecute = command.CanExecute(e.Parameter);
        }

        void NewCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            VersusCommandsProxy _commandProxy = new VersusCommandsProxy();
            CompositeCommand command = _commandProxy.NewCommand;
            command.Execute(e.Parameter);
        }

        void EditProjectCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            VersusCommandsProxy _commandProxy = new VersusCommandsProxy();
            CompositeCommand command = _commandProxy.EditProjectCommand;
            e.CanExecute = command.CanExecute(e.Parameter);
        }

        void EditProjectCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            VersusCommandsProxy _commandProxy = new VersusCommandsProxy();
            CompositeCommand command = _commandProxy.EditProjectCommand;
            command.Execute(e.Parameter);
        }

        void NewAlternativeCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            VersusCommandsProxy _commandProxy = new VersusCommandsProxy();
            CompositeCommand command = _commandProxy.NewAlternativeCommand;
            e.CanExecute = command.CanExecute(e.Parameter);
        }
        void NewAlternativeCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            VersusCommandsProxy _commandProxy = new VersusCommandsProxy();
            CompositeCommand command = _commandProxy.NewAlternativeCommand;
            command.Execute(e.Parameter);
        }

        /// <summary>
        /// Gives the composite the single selected alternative only when exactly one is selected.
        /// With zero or several selected it passes null, and the registered commands decide what
        /// null means.
        /// </summary>
        void RemoveAlternativeCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            VersusCommandsProxy _commandProxy = new VersusCommandsProxy();
            CompositeCommand command = _commandProxy.RemoveAlternativeCommand;

            var selectionService = _container.Resolve<ISelectionService<Alternative>>();
            var items = selectionService.SelectedItems;
            if (items.Count() == 1)
                e.CanExecute = command.CanExecute(items.First());
            else
                e.CanExecute = command.CanExecute(null);
        }

        void RemoveAlternativeCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            VersusCommandsProxy _commandProxy = new VersusCommandsProxy();
            CompositeCommand command = _commandProxy.RemoveAlternativeCommand;

            var selectionService = _container.Resolve<ISelectionService<Alternative>>();
            // Copies the selection into a list, so later changes to the selection service do not
            // affect this handler.
            var items = new List<Alternative>(selectionService.SelectedItems);


            // Only the first selected alternative is removed, and only after the user confirms
            // with Yes on a prompt that shows its name.
            Alternative alternative = items.ElementAt(0);

            var result = MessageBox.Show(string.Format("Er du sikker på at du vil slette dette alternativet?\n\n{0}", alternative.Name), "Slett Alternativ", MessageBoxButton.YesNo);
            if (result == MessageBoxResult.Yes)
            {
                command.Execute(alternative);
            }
        }

        void EditAlternativeCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            VersusCommandsProxy _commandProxy = new VersusCommandsProxy();
            CompositeCommand command = _commandProxy.EditAlternativeCommand;

            var selectionService = _container.Resolve<ISelectionService<Alternative>>();
            var items = selectionService.SelectedItems;
            if (items.Count() == 1)
                e.CanExecute = command.CanExecute(items.First());
            else
                e.CanExecute = command.CanExecute(null);
        }

        void EditAlternativeCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            VersusCommandsProxy _commandProxy = new VersusCommandsProxy();
            CompositeCommand command = _commandProxy.EditAlternativeCommand;

            var selectionService = _container.Resolve<ISelectionService<Alternative>>();
            // Uses a snapshot of the selection, so edits that change the selection cannot disturb
            // the loop.
            var items = new List<Alternative>(selectionService.SelectedItems);

            // Executes the edit command once for each selected alternative, one after another.
            foreach (Alternative alternative in items)
            {
                command.Execute(alternative);
            }
        }

        void StartPageCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            VersusCommandsProxy _commandProxy = new VersusCommandsProxy();
            e.CanExecute = _commandProxy.ActivateStartPageCommand.CanExecute(e.Parameter);
        }
        void StartPageCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            VersusCommandsProxy _commandProxy = new VersusCommandsProxy();
            _commandProxy.ActivateStartPageCommand.Execute(e.Parameter);
        }

        void ClearMostRecentlyUsedCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            VersusCommandsProxy _commandProxy = new VersusCommandsProxy();
            // Both CanExecute and Execute here pass null and ignore the routed parameter.
            e.CanExecute = _commandProxy.ClearMostRecentlyUsedCommand.CanExecute(null);
        }

        void ClearMostRecentlyUsedCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            VersusCommandsProxy _commandProxy = new VersusCommandsProxy();
            _commandProxy.ClearMostRecentlyUsedCommand.Execute(null);
        }

        void ChangeCurrencyFormatCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            VersusCommandsProxy _commandProxy = new VersusCommandsProxy();
            e.CanExecute = _commandProxy.ChangeCurrencyFormatCommand.CanExecute(e.Parameter);

        }

        void ChangeCurrencyFormatCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            VersusCommandsProxy _commandProxy = new VersusCommandsProxy();
            // The routed parameter is dropped; the composite always receives null.
            _commandProxy.ChangeCurrencyFormatCommand.Execute(null);

        }

        void ChangeSparkLineCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            VersusCommandsProxy _commandProxy = new VersusCommandsProxy();
            e.CanExecute = _commandProxy.ChangeCurrencyFormatCommand.CanExecute(e.Parameter);

        }

        void ChangeSparkLineCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            VersusCommandsProxy _commandProxy = new VersusCommandsProxy();
            // Executes with null regardless of the routed parameter.
            _commandProxy.ChangeSparkLineCommand.Execute(null);

        }



        void ViewModeCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            VersusCommandsProxy _commandProxy = new VersusCommandsProxy();
            e.CanExecute = _commandProxy.ViewModeCommand.CanExecute(e.Parameter);

        }

        void ViewModeCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            VersusCommandsProxy _commandProxy = new VersusCommandsProxy();
            // The view mode command receives null, not the routed parameter.
            _commandProxy.ViewModeCommand.Execute(null);

        }




        void TestCostVisualizerCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// Shows a fixed annuity cost stream in a small visualizer window, then lets the user load
        /// an XML file from the ExampleFiles folder as a template.
        /// </summary>
        void TestCostVisualizerCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // Fixed sample stream of 15 yearly installments of 1234, at rate 0.05 and not
            // continuous, starting in year 1.
            CompoundedAnnuityCostStream anuity = new CompoundedAnnuityCostStream();
            anuity.Continuous = false;
            anuity.InstallmentCount = 15;
            anuity.InstallmentValue = 1234;
            anuity.Interval = 1;
            anuity.Rate = 0.05;
            anuity.StartYear = 1;

            var repo = _container.Resolve<VersusRepository>();
            // Study period and discount rate come from the project currently held in the
            // repository.
            StudyPeriod studyPeriod = repo.Project.StudyPeriod;
            DiscountRate discountRate = repo.Project.DiscountRate;
            var netPresentValueService = _container.Resolve<INetPresentValueService>();

            Window wnd = new Window()
            {
                Content = new Versus.Infrastructure.CostVisualizer(
             new Versus.Infrastructure.CostVisualizerViewModel(anuity, studyPeriod, discountRate))
                {

                },
                Width = 300,
                Height = 300
            };
            // Show is non-modal, so the visualizer stays open while the file dialog below is
            // displayed.
            wnd.Show();

            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Reset();
            // Resolved next to the running assembly, not the working directory.
            dlg.InitialDirectory = GetDirectoryForReal("ExampleFiles");
            dlg.DefaultExt = ".xml";
            dlg.Filter = "Versus xml files (.xml)|*.xml";

            var dialogResult = dlg.ShowDialog();

            // ShowDialog returns a nullable bool; only an explicit true (file chosen and
            // confirmed) loads the file.
            if (dialogResult.HasValue && dialogResult.Value)
            {
                XmlFileSerializer csx = new XmlFileSerializer();
                // Loads the chosen file through the serializer's LoadTemplate with the container.
                csx.LoadTemplate(dlg.FileName, _container);
            }
        }

        /// <summary>
        /// Joins the folder of the executing assembly with the given name. For example, an assembly
        /// in folder X with "ExampleFiles" gives X\ExampleFiles.
        /// </summary>
        String GetDirectoryForReal(string folder)
        {
            string location = System.Reflection.Assembly.GetExecutingAssembly().Location;
            return Path.Combine(Path.GetDirectoryName(location), folder);
        }

        void SensitivityAnalysisCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            VersusCommandsProxy _commandProxy = new VersusCommandsProxy();
            e.CanExecute = _commandProxy.ActivateSensitivityAnalysisPageCommand.CanExecute(e.Parameter);
        }
        void SensitivityAnalysisCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            VersusCommandsProxy _commandProxy = new VersusCommandsProxy();
            _commandProxy.ActivateSensitivityAnalysisPageCommand.Execute(e.Parameter);
        }

        void EditPageCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            VersusCommandsProxy _commandProxy = new VersusCommandsProxy();
            e.CanExecute = _commandProxy.ActivateEditPageCommand.CanExecute(e.Parameter);
        }
        void EditPageCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            VersusCommandsProxy _commandProxy = new VersusCommandsProxy();
            _commandProxy.ActivateEditPageCommand.Execute(e.Parameter);
        }


        void TestCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }


        void TestCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            MessageBox.Show("This button doesn't do anything at the moment.", "Test");
        }

        /// <summary>
        /// Resolves the new-project presenter from the container and asks it to add its view.
        /// </summary>
        void Button_Click(object sender, RoutedEventArgs e)
        {
            var newProjectPresenter = _container.Resolve<INewProjectPresenter>();
            newProjectPresenter.AddView();

        }

        void PluginCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }
        /// <summary>
        /// Opens the plugin test bench for the selected alternatives, and does nothing except show
        /// a hint when none are selected.
        /// </summary>
        void PluginCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            IPluginService pluginService = _container.Resolve<IPluginService>();
            INetPresentValueService netPresentValueService = _container.Resolve<INetPresentValueService>();

            ISelectionService<Alternative> selectionService = _container.Resolve<ISelectionService<Alternative>>();

            if (selectionService.SelectedItems.Count() == 0)
            {
                MessageBox.Show("Select one or more alternatives first.");
                return;
            }

            // The window receives the live SelectedItems sequence, not a copy.
            PluginTestBenchWindow win = new PluginTestBenchWindow(pluginService, selectionService.SelectedItems, netPresentValueService);
            // Owner is set so the modal window stays above the shell.
            win.Owner = this;
            IGraphicalUserInterfaceService guiService = _container.Resolve<IGraphicalUserInterfaceService>();
            // The lightbox is disposed when ShowDialog returns.
            using (guiService.VersusLightBox)
            {
                win.ShowDialog();
            }             


        }

        /// <summary>
        /// Adding a cost is enabled only while the active view is a page, and disabled for every
        /// other ActiveView value.
        /// </summary>
        void AddCostCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            IGraphicalUserInterfaceService graphicalUserinterfaceService = _container.Resolve<IGraphicalUserInterfaceService>();

            if (graphicalUserinterfaceService.ActiveView == ActiveView.Page)
            {
                e.CanExecute = true;
                return;
            }
            else
            {
                e.CanExecute = false;
                return;
            }
        }

        /// <summary>
        /// Runs the same wizard as the delegate command registered in the constructor, using the
        /// last selected cost category, which may still be null.
        /// </summary>
        void AddCostCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            VersusRepository repo = _container.Resolve<VersusRepository>();

            var helper = new CostWizardHelper(_container, this);
                IGraphicalUserInterfaceService GUI = _container.Resolve<IGraphicalUserInterfaceService>();
                using (GUI.VersusLightBox)
                {
                    helper.ExecuteNewCost(_selectedCostCategory);
                }
            
            
        }

        void AboutCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// The about box is owned by the shell and shown modally while the lightbox is held.
        /// </summary>
        void AboutCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            AboutBox win = new AboutBox();
            win.Owner = this;

            IGraphicalUserInterfaceService guiService = _container.Resolve<IGraphicalUserInterfaceService>();
            using (guiService.VersusLightBox)
            {
                win.ShowDialog();
            }
        }

        void LicenseCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// Opens the license window and re-checks the license whenever it does not return true.
        /// </summary>
        void LicenseCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            ZenvoriaFileLicenseClient licenseClient = new ZenvoriaFileLicenseClient();

            // Uses the same application ID and current Windows user name as CheckLicense, so both
            // checks look at the same license.
            bool? showLicenseWindow = LicenseWindow.ShowDialog(
                this,
                Application.Current,
                ReturnMode.Boolean,
                licenseClient,
                "9830",
                "Qualeria Versus",
                System.Security.Principal.WindowsIdentity.GetCurrent().Name,
                ApplicationFamily.Qualeria);


            // A false or null result triggers the status check; only an explicit true skips it.
            if (!(showLicenseWindow ?? false))
            {
                LicenseStatusInfo status = licenseClient.GetLicenseStatus("9830");
                // The && binds before ||, so this means status is null, or the license is neither
                // OK nor a trial. A trial version with LicenseOk false keeps running.
                if (status == null || !status.LicenseOk && !status.IsTrialVersion)
                {
                    WPFCommonDialogs.ShowWarningDialog("Lisensen er ikke lenger gyldig. Programmet vil nå lukkes.");
                    // The application shuts down only in the failing case; otherwise the window
                    // simply closes and work continues.
                    Application.Current.Shutdown();
                }
            }
        }

        void ReportCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            var commands = new VersusCommandsProxy();
            e.CanExecute = commands.ActivateReportPageCommand.CanExecute(e.Parameter);
        }

        void ReportCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            var commands = new VersusCommandsProxy();
            commands.ActivateReportPageCommand.Execute(e.Parameter);
        }
        #endregion Command Handlers

        private void HelpCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// Opens the Norwegian CHM help file from the Help folder found by FileHelper, or warns and
        /// returns when that file does not exist.
        /// </summary>
        private void HelpCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            string helpFolder = FileHelper.GetDirectoryForReal("Help");
            string helpFilePath = Path.Combine(helpFolder, "VersusHelp_NO.chm");

            // The existence check comes before ShowHelp so a missing file produces this
            // application's own message.
            bool helpExists = File.Exists(helpFilePath);

            if(!helpExists)
            {
                MessageBox.Show("Finner ikke Versus hjelpefil (VersusHelp_NO.chm).", "Hjelp!", MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }

            // Uses the Windows Forms help viewer with no parent control.
            System.Windows.Forms.Help.ShowHelp(null, helpFilePath);

        }

        

    }
}
