/*
 * Lists the available cost plugins as PluginViewModel wrappers in a list box and stores the user's
 * choice in the shared CostWizardViewModel. Each selection change writes the chosen descriptor, or
 * null, and raises new navigation possibilities. Next is enabled only when exactly one plugin is
 * selected. PluginViewModel exposes a descriptor's name, description and vendor, plus which of its
 * supported classifications the classification service can or cannot map to cost categories.
 */
using System.Linq;
using WPF;
using Versus.Extensibility;
using Versus.Infrastructure.Services;

namespace VersusApp {
    /// <summary>
    /// Interaction logic for CostWizardSelectPluginPage.xaml
    /// </summary>
    public partial class CostWizardSelectPluginPage : ICostWizardPage {
        private CostWizardViewModel CostWizardViewModel { get; set; }
        private System.Collections.Generic.List<PluginViewModel> ViewModel { get; set; }
        
        private NavigationalPossibilitiesChangedEventHandler NavigationalPossibilitiesChangedInternal = (param0) => { };
        
        public CostWizardSelectPluginPage(CostWizardViewModel viewModel) {
            CostWizardViewModel = viewModel;
            DataContext = viewModel.PluginService.Plugins;
            // One wrapper is created per plugin, each sharing the wizard's classification service.
            // The list becomes the page's DataContext.
            ViewModel = viewModel.PluginService.Plugins.Select(plugin => new PluginViewModel(CostWizardViewModel.ClassificationService, plugin)).ToList();
            DataContext = ViewModel;
            InitializeComponent();
        }

        public string MainInstruction {
            get { return "Velg plugin for å generere kostnader"; }
        }

        public event NavigationalPossibilitiesChangedEventHandler NavigationalPossibilitiesChanged {
            add { NavigationalPossibilitiesChangedInternal += value; }
            remove { NavigationalPossibilitiesChangedInternal -= value; }
        }

        /// <summary>
        /// Reads the list box directly, so a selection made earlier is kept when the page is shown
        /// again.
        /// </summary>
        public NavigationalPossibilities Activate() {
            return new NavigationalPossibilities {
                Previous = NavigationalPossibilities.State.Enabled,
                Next = NavigationalPossibilities.EnableIf(_pluginListBox.SelectedItems.Count == 1)
            };
        }


        /// <summary>
        /// A selection of zero or several items, or a selected item that is not a PluginViewModel,
        /// clears PluginSelectedInWizard and disables Next.
        /// </summary>
        private void PluginListBox_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e) {
            IVersusCostPluginDescriptor descriptor = null;
            if (_pluginListBox.SelectedItems.Count == 1) {
                var pluginViewModel = _pluginListBox.SelectedItems[0] as PluginViewModel;
                if (pluginViewModel != null) {
                    descriptor = pluginViewModel.Descriptor;
                }
            }
                
            if (descriptor != null) {
                CostWizardViewModel.PluginSelectedInWizard = descriptor;
            }
            else {
                CostWizardViewModel.PluginSelectedInWizard = null;
            }

            NavigationalPossibilitiesChangedInternal(new NavigationalPossibilities {
                Previous = NavigationalPossibilities.State.Enabled,
                Next = NavigationalPossibilities.EnableIf(CostWizardViewModel.PluginSelectedInWizard != null)
            });
        }
    }

    public class PluginViewModel {
        private Versus.Infrastructure.Services.ICostCategoryClassificationService _classificationService;
        private IVersusCostPluginDescriptor _descriptor;
        public IVersusCostPluginDescriptor Descriptor { get { return _descriptor; } }
        public PluginViewModel(Versus.Infrastructure.Services.ICostCategoryClassificationService classificationService, IVersusCostPluginDescriptor descriptor) {
            _classificationService = classificationService;
            _descriptor = descriptor;
        }

        public string Name { get { return _descriptor.Name; } }
        public string Description { get { return _descriptor.Description; } }
        public string Vendor { get { return _descriptor.Vendor; } }

        /// <summary>
        /// Each access queries the classification service again with the descriptor's supported
        /// classifications.
        /// </summary>
        public System.Collections.Generic.IEnumerable<Versus.Infrastructure.Models.CostCategory> MappedClassifications { get { 
            return _classificationService.GetMappedCostCategories(_descriptor.SupportedClassifications);
        } }
        /// <summary>
        /// Enumerates MappedClassifications fully each time it is read; the same holds for
        /// HasUnmappedClassifications below.
        /// </summary>
        public bool HasMappedClassifications { get { return MappedClassifications.Count() > 0; } }
        public System.Collections.Generic.IEnumerable<System.Guid> UnmappedClassifications { get { 
            return _classificationService.GetUnmappedCostCategories(_descriptor.SupportedClassifications); 
        } }
        public bool HasUnmappedClassifications { get { return UnmappedClassifications.Count() > 0; } }
        
    }

    public class MappedClassification {
        public System.Guid Guid { get; private set; }
        public Versus.Infrastructure.Models.CostCategory CostCategory { get; private set; }
    }
}
