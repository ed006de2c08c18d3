/*
 * Hosts a cost plugin's own editing UI as one cost wizard page and tracks whether each
 * alternative's plugin model can produce costs. Activate builds or restores a PluginEnvelope, puts
 * a shell control around its cores, and then wraps the envelope in a PluginValidationWrapper.
 * Whenever a core model reports a change in cost availability, the wrapper computes a formatted
 * net present value (NPV) preview for that alternative and passes the whole status to this page.
 * The page copies the previews into the shell's view model and re-raises the navigation state.
 * GetEditCostViewModels and PluginSnapshot read the envelope afterwards, so they depend on
 * Activate having run first.
 */
using System.Linq;
using WPF;
using Versus.Extensibility;
using Versus.Infrastructure;
using Versus.Infrastructure.Models;

namespace VersusApp {
    /// <summary>
    /// Interaction logic for CostWizardPluginUIPage.xaml
    /// </summary>
    public partial class CostWizardPluginUIPage : ICostWizardPage {
        private PluginEnvelope _pluginEnvelope;
        private PluginValidationWrapper _pluginValidationWrapper;
        private VersusApp.Plugin.PluginShellViewModel _pluginShellViewModel;
        private CostWizardViewModel CostWizardViewModel { get; set; }
        /// <summary>
        /// Starts as an empty delegate so that it can be invoked without a null check, even when
        /// nobody has subscribed.
        /// </summary>
        private NavigationalPossibilitiesChangedEventHandler NavigationalPossibilitiesChangedInternal = (param0) => { };

        public CostWizardPluginUIPage(CostWizardViewModel viewModel) {
            CostWizardViewModel = viewModel;
            InitializeComponent();
        }

        public string MainInstruction {
            get { return "Fyll inn informasjon i Plugin"; }
        }

        public event NavigationalPossibilitiesChangedEventHandler NavigationalPossibilitiesChanged {
            add { NavigationalPossibilitiesChangedInternal += value; }
            remove { NavigationalPossibilitiesChangedInternal -= value; }
        }

        public NavigationalPossibilities Activate() {
            using (new BusyCursor()) {
                if (CostWizardViewModel.PluginSnapshot != null) {
                    // A stored snapshot is reloaded with the plugin's default load options;
                    // without one, a new envelope is built for the chosen plugin and alternatives,
                    // and the plugin is asked for initial values.
                    _pluginEnvelope = CostWizardViewModel.PluginSnapshot.Load(PluginSnapshot.LoadOptions.UsePluginDefaults);
                }
                else {
                    _pluginEnvelope = PluginHelper.Create(
                        CostWizardViewModel.PluginSelectedInWizard, 
                        CostWizardViewModel.AlternativesSelectedInWizard,
                        PluginHelper.CreateOptions.RequestInitialValuesFromPlugin
                    );

                }
                // CreateShell must run before the wrapper exists, because it sets
                // _pluginShellViewModel, which the availability handler reads.
                _pluginHost.Child = CreateShell();

                _pluginValidationWrapper = new PluginValidationWrapper(_pluginEnvelope, CostWizardViewModel.NetPresentValueService, CostWizardViewModel.CurrencyFormatterService);
                // The subscription has to come before Refresh, since Refresh does nothing while
                // PluginCostAvailabilityChanged has no handler.
                _pluginValidationWrapper.PluginCostAvailabilityChanged += PluginValidationWrapper_PluginCostAvailabilityChanged;
                _pluginValidationWrapper.Refresh();
            }
                        
            // Next is enabled unless some core model currently reports Error.
            return new NavigationalPossibilities {
                Previous = NavigationalPossibilities.State.Enabled,
                Next = NavigationalPossibilities.EnableIf(_pluginValidationWrapper.AreAllModelsValid)
            };
        }
        
        /// <summary>
        /// Runs synchronously from Refresh and from later model events, pushing every alternative's
        /// preview into the matching shell core and then recomputing Next.
        /// </summary>
        private void PluginValidationWrapper_PluginCostAvailabilityChanged(PluginValidationStatus status) {
            var shellVm = _pluginShellViewModel;

            foreach(var item in status.Items) {
                // Single throws unless exactly one shell core belongs to the status item's
                // alternative.
                var core = shellVm.Cores.Where(x => x.Alternative==item.Alternative).Single();
                core.NetPresentValuePreview = item.NetPresentValuePreview;
            }

            NavigationalPossibilitiesChangedInternal(new NavigationalPossibilities() {
                Previous = NavigationalPossibilities.State.Enabled,
                Next = NavigationalPossibilities.EnableIf(_pluginValidationWrapper.AreAllModelsValid)
            });
        }

        /// <summary>
        /// Chooses the shell by the runtime type of a computer created from the plugin descriptor:
        /// standard computers get the alternatives shell, advanced ones get the advanced shell. Any
        /// other computer type leaves shell as null, and null is returned. Both shells share the
        /// one view model that is stored in _pluginShellViewModel.
        /// </summary>
        private System.Windows.Controls.Control CreateShell() {
            var computer = _pluginEnvelope.PluginDescriptor.CreateComputer();

            var viewModel = new VersusApp.Plugin.PluginShellViewModel(_pluginEnvelope, CostWizardViewModel.GuiService);
            _pluginShellViewModel = viewModel;

            System.Windows.Controls.Control shell = null;
            if (computer is IVersusStandardCostPluginComputer) {
                shell = new VersusApp.Plugin.AlternativesPluginShell {
                    ViewModel = viewModel
                };
            }
            else if (computer is IVersusAdvancedCostPluginComputer) {
                shell = new VersusApp.Plugin.AdvancedPluginShell {
                    ViewModel = viewModel
                };
            }

            return shell;
        }

        /// <summary>
        /// Picks one of four generator overloads: whether an existing cost caboodle is being
        /// edited, crossed with whether the plugin declares any supported classifications.
        /// </summary>
        public System.Collections.Generic.IEnumerable<IEditCostViewModel> GetEditCostViewModels() {
            StudyPeriod studyPeriod = CostWizardViewModel.StudyPeriod;
            var generator = new PluginEditCostViewModelGenerator(_pluginEnvelope, studyPeriod);

            // A null or empty SupportedClassifications list both count as no classification
            // support.
            bool pluginHasClassificationSupport = _pluginEnvelope.PluginDescriptor.SupportedClassifications != null 
                && _pluginEnvelope.PluginDescriptor.SupportedClassifications.Count() > 0;

            if (CostWizardViewModel.CostCaboodleToBeEdited != null) {
                var costCaboodle = CostWizardViewModel.CostCaboodleToBeEdited;

                var budgetItems = CostWizardViewModel.BudgetItems;

                if (pluginHasClassificationSupport) {
                    return generator.GetEditViewModels(costCaboodle, budgetItems, CostWizardViewModel.ClassificationService);
                }

                // Pairs every caboodle entry with every budget item and keeps the pairs whose Cost
                // matches. For example, two entries matching budget items that are both in
                // category A yield [A, A]; Distinct reduces this to [A], and Single returns A.
                // Matches in two different categories, or no matches at all, make Single throw.
                var categories =
                    costCaboodle.CostCaboodleEntries.SelectMany(entry => budgetItems, (entry, b) => new { entry, b })
                        .Where(a => a.b.Cost == a.entry.Cost).Select(a => a.b.CostCategory);

                var category = categories.Distinct().Single();

                return generator.GetEditViewModels(costCaboodle, budgetItems, category);
            }
            else {
                if (pluginHasClassificationSupport) {
                    return generator.GetEditViewModels(CostWizardViewModel.ClassificationService);
                }
                return generator.GetEditViewModels(CostWizardViewModel.CostCategorySelectedInWizard);
            }
        }

        /// <summary>
        /// Each read builds a new snapshot from the current envelope. The page reloads such a
        /// snapshot in Activate.
        /// </summary>
        public PluginSnapshot PluginSnapshot {
            get {
                return new PluginSnapshot(_pluginEnvelope);
            }
        }
    }

    /// <summary>
    /// Holds one item per alternative, filled in the order the envelope's cores are enumerated.
    /// </summary>
    public class PluginValidationStatus {
        private System.Collections.Generic.List<PluginValidationStatusItem> _items;
        public System.Collections.Generic.List<PluginValidationStatusItem> Items { get { return _items; } }
        public PluginValidationStatus() {
            _items = new System.Collections.Generic.List<PluginValidationStatusItem>();
        }
    }

    public class PluginValidationStatusItem {
        public Alternative Alternative { get; private set; }
        public VersusCostPluginCostAvailabilityInfo CostAvailability { get; private set; }
        public string NetPresentValuePreview { get; private set; }
        /// <summary>
        /// Until Update is called, an item reports Error with a placeholder preview.
        /// </summary>
        public PluginValidationStatusItem(Alternative alternative) {
            Alternative = alternative;
            CostAvailability = VersusCostPluginCostAvailabilityInfo.Error;
            NetPresentValuePreview = "???";
        }
        public void Update(VersusCostPluginCostAvailabilityInfo costAvailability, string netPresentValuePreview) {
            CostAvailability = costAvailability;
            NetPresentValuePreview = netPresentValuePreview;
        }
    }

    /// <summary>
    /// Bridges the per-core CostAvailabilityChanged events into one event that carries the status
    /// of every alternative.
    /// </summary>
    public class PluginValidationWrapper {
        private PluginEnvelope _envelope;
        private PluginValidationStatus _status;

        public event PluginValidationEventHandler PluginCostAvailabilityChanged;
        private Versus.Infrastructure.Services.INetPresentValueService _netPresentValueService;
        private Versus.Infrastructure.Services.ICurrencyFormatterService _currencyFormatterService;
        private Versus.Infrastructure.CurrencyFormatInfo _currencyFormatInfo;
        public PluginValidationWrapper(PluginEnvelope envelope, Versus.Infrastructure.Services.INetPresentValueService netPresentValueService, Versus.Infrastructure.Services.ICurrencyFormatterService currencyFormatterService) {
            _envelope = envelope;
            _netPresentValueService = netPresentValueService;
            _currencyFormatterService = currencyFormatterService;
            _currencyFormatInfo = _currencyFormatterService.CurrentCurrencyFormatInfo.Clone();
            // The prefix order is set only on the format info returned by Clone, and that object
            // is the one passed to FormatToString.
            _currencyFormatInfo.CurrencyOrder = CurrencyOrder.Prefix; //negative values, with suffix, look ugly.
            _status = new PluginValidationStatus();

            foreach (var kvp in envelope.Cores) {
                var alternative = kvp.Key;
                var model = kvp.Value.Model;
                var ui = kvp.Value.UI;

                // Each core model gets the same handler; the handler finds the owning alternative
                // by matching the sender.
                model.CostAvailabilityChanged += Model_CostAvailabilityChanged;
                _status.Items.Add(new PluginValidationStatusItem(alternative));

            }
        }

        /// <summary>
        /// Does nothing when no one listens, so status items keep their previous values. When costs
        /// are Available, it sums the NPV of each cost at the alternative's discount rate and
        /// formats the total. Any other state stores a fixed text. The full status object, not just
        /// the changed item, is then sent to the listener.
        /// </summary>
        private void Model_CostAvailabilityChanged(Versus.Extensibility.IVersusCostPluginCoreModel sender, VersusCostPluginCostAvailabilityInfo e) {
            if (PluginCostAvailabilityChanged != null) {
                var core = _envelope.Cores.Where(c => c.Value.Model == sender).Single();
                var alternative = core.Key;
                var statusItem = _status.Items.Where(it => it.Alternative == alternative).Single();
                if (e == VersusCostPluginCostAvailabilityInfo.Available) {
                    var costs = sender.Costs;
                    decimal sum = 0;
                    foreach (var cost in costs) {
                        sum += _netPresentValueService.GetNPV(cost.Cost, alternative.DiscountRate);
                    }
                    string sumAsString = _currencyFormatterService.FormatToString(sum, _currencyFormatInfo);

                    statusItem.Update(e, sumAsString);
                }
                else {
                    statusItem.Update(e, "(Ikke tilgjengelig)");
                }
                PluginCostAvailabilityChanged(_status);
            }
        }

        /// <summary>
        /// Replays the current availability of every core through the event handler. The listener
        /// therefore sees a full status right after subscribing, without waiting for model events.
        /// </summary>
        public void Refresh() {
            if (PluginCostAvailabilityChanged != null) {
                foreach (var kvp in _envelope.Cores) {
                    var model = kvp.Value.Model;
                    var costAvailability = model.CostsAvailability;
                    Model_CostAvailabilityChanged(model, costAvailability);
                }
            }
        }

        /// <summary>
        /// Only Error counts as invalid, so other availability states still allow Next. With no
        /// cores, the result is true.
        /// </summary>
        public bool AreAllModelsValid {
            get {
                var modelsWithError =
                    _envelope.Cores
                    .Select(core => core.Value.Model)
                    .Where(model => model.CostsAvailability == VersusCostPluginCostAvailabilityInfo.Error);
                   
                if (modelsWithError.Any()) {
                    return false;
                }
                return true;
            }
        }
    }

}
