/*
 * Holds the data for the start page used when editing an existing cost, and the page itself.
 * CostWizardStartPageEditInput wraps the edited BudgetItem and an optional CostCaboodle, and turns
 * them into strings for the page's bindings. CostWizardViewModel carries the services, the
 * selections made in the main UI and the selections made within the wizard. Enter must be called
 * with the input first: it sets the page's DataContext and collapses buttons for edit modes that
 * do not apply. A button click raises Done with the chosen CostWizardEditMode.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Versus.Infrastructure.Services;
using Versus.Infrastructure.Models;

namespace VersusApp
{
    /// <summary>
    /// Every getter reads through BudgetItem or Caboodle when it is called. BudgetItem must be set
    /// before Cost, Alternative or FormattedCost are read, and Caboodle may stay null.
    /// </summary>
    public class CostWizardStartPageEditInput
    {
        public INetPresentValueService NetPresentValueService { get; set; }
        public ICurrencyFormatterService CurrencyFormatterService { get; set; }
        public BudgetItem BudgetItem { get; set; }
        public CostCaboodle Caboodle { get; set; }

        public Cost Cost { get { return BudgetItem.Cost; } }

        /// <summary>
        /// Recomputed on each read: the cost is discounted with its alternative's DiscountRate
        /// through the NPV service, and the result is formatted as currency. Both services must be
        /// set.
        /// </summary>
        public string FormattedCost
        {
            get
            {
                var present = NetPresentValueService.GetNPV(Cost, Alternative.DiscountRate);
                return CurrencyFormatterService.FormatToString(present);
            }
        }

        public Alternative Alternative { get { return BudgetItem.Alternative; } }

        public string CaboodleInfo
        {
            get
            {
                // With no caboodle the bound text is empty. With a group of 3 entries it reads
                // "...med 3 kostnader."
                if (Caboodle == null) return string.Empty;
                return string.Format("Den valgte kostnaden ble opprettet i en gruppe med {0} kostnader.", Caboodle.CostCaboodleEntries.Count());
            }
        }

        public string PluginName
        {
            get
            {
                // Both checks are needed because a caboodle can exist without a plugin snapshot.
                // In either case the page gets an empty string instead of a descriptor field.
                if (Caboodle == null || Caboodle.PluginSnapshot == null) return string.Empty;
                return Caboodle.PluginSnapshot.PluginDescriptor.Name;
            }
        }

        public string PluginDescription
        {
            get
            {
                if (Caboodle == null || Caboodle.PluginSnapshot == null) return string.Empty;
                return Caboodle.PluginSnapshot.PluginDescriptor.Description;
            }
        }

        public string PluginVendor
        {
            get
            {
                if (Caboodle == null || Caboodle.PluginSnapshot == null) return string.Empty;
                return Caboodle.PluginSnapshot.PluginDescriptor.Vendor;
            }
        }
    }

    /// <summary>
    /// Selections from the main UI are passed into the constructor and kept apart from the wizard's
    /// own selections, which start blank.
    /// </summary>
    public class CostWizardViewModel
    {
        public CostWizardViewModel(StudyPeriod studyPeriod, IPluginService pluginService, ICostCategoryClassificationService classificationService, INetPresentValueService netPresentValueService, ICurrencyFormatterService currencyFormatterService, IGraphicalUserInterfaceService guiService, CostBreakdownStructure cbs, IEnumerable<Alternative> alternatives, CostCategory costCategorySelectedInUI, IEnumerable<Alternative> alternativesSelectedInUI)
        {
            StudyPeriod = studyPeriod;
            PluginService = pluginService;
            ClassificationService = classificationService;
            NetPresentValueService = netPresentValueService;
            CurrencyFormatterService = currencyFormatterService;
            GuiService = guiService;

            CostBreakdownStructure = cbs;
            Alternatives = alternatives;
            AlternativesSelectedInUI = alternativesSelectedInUI;
            CostCategorySelectedInUI = costCategorySelectedInUI;

            // The wizard starts with no category and an empty alternatives list, whatever is
            // selected in the UI.
            CostCategorySelectedInWizard = null;
            _alternativeSelectedInWizard = new List<Alternative>();
        }

        public readonly StudyPeriod StudyPeriod;

        public CostBreakdownStructure CostBreakdownStructure { get; private set; }

        public IEnumerable<Alternative> Alternatives { get; private set; }

        public CostCategory CostCategorySelectedInUI { get; private set; }

        public IEnumerable<Alternative> AlternativesSelectedInUI { get; private set; }

        public IPluginService PluginService { get; private set; }

        public ICostCategoryClassificationService ClassificationService { get; private set; }

        public INetPresentValueService NetPresentValueService { get; private set; }

        public ICurrencyFormatterService CurrencyFormatterService { get; private set; }

        public IGraphicalUserInterfaceService GuiService { get; private set; }

        public CostCategory CostCategorySelectedInWizard { get; set; }

        private List<Alternative> _alternativeSelectedInWizard;
        /// <summary>
        /// Has no setter, so pages change this one list in place rather than replacing it.
        /// </summary>
        public List<Alternative> AlternativesSelectedInWizard { get { return _alternativeSelectedInWizard; } }

        public CostType CostType { get; set; }

        public Versus.Extensibility.IVersusCostPluginDescriptor PluginSelectedInWizard { get; set; }

        public IEnumerable<CostCategory> PluginSupportedCostCategories
        {
            get
            {
                // PluginSelectedInWizard must be set before this is read. The classification
                // service maps the plugin's supported classifications to categories again on every
                // read.
                return ClassificationService.GetMappedCostCategories(PluginSelectedInWizard.SupportedClassifications);
            }
        }

        public PluginSnapshot PluginSnapshot { get; set; }

        public Cost CostToBeEdited { get; set; }

        public CostCaboodle CostCaboodleToBeEdited { get; set; }

        public IEnumerable<BudgetItem> BudgetItems { get; set; }
    }


    public enum CostWizardEditMode
    {
        Single,
        Caboodle,
        Plugin
    }

    /// <summary>
    /// Interaction logic for CostWizardStartPageEdit.xaml
    /// </summary>
    public partial class CostWizardStartPageEdit : UserControl, IAutonomousCostWizardPage<CostWizardEditMode>, ICostWizardPageIO<CostWizardStartPageEditInput, CostWizardEditMode>
    {
        /// <summary>
        /// DataContext is read with an "as" cast, so this yields null while the DataContext holds
        /// anything else.
        /// </summary>
        CostWizardStartPageEditInput ViewModel
        {
            get
            {
                return DataContext as CostWizardStartPageEditInput;
            }
            set
            {
                DataContext = value;
            }
        }

        public CostWizardStartPageEdit()
        {
            InitializeComponent();
        }

        public string MainInstruction
        {
            get { return "Redigere Kostnad"; }
        }

        public event NavigationalPossibilitiesChangedEventHandler NavigationalPossibilitiesChanged = delegate { };

        public NavigationalPossibilities Activate()
        {
            return new NavigationalPossibilities { Previous = NavigationalPossibilities.State.Disabled, Next = NavigationalPossibilities.State.Hidden };
        }

        /// <summary>
        /// The empty default delegate lets the click handlers raise Done without a null check.
        /// </summary>
        public event AutonomousCostWizardPageEventHandler<CostWizardEditMode> Done = delegate { };

        private void SingleButton_Click(object sender, RoutedEventArgs e)
        {
            Done(this, CostWizardEditMode.Single);
        }

        private void MultipleButton_Click(object sender, RoutedEventArgs e)
        {
            Done(this, CostWizardEditMode.Caboodle);
        }

        private void PluginButton_Click(object sender, RoutedEventArgs e)
        {
            Done(this, CostWizardEditMode.Plugin);
        }

        public NavigationalPossibilities Enter(CostWizardStartPageEditInput input)
        {
            ViewModel = input;
            // The Single button is never collapsed below, so editing only the selected cost is
            // always offered.
            var c = input.Caboodle;

            // If the user's selected cost was not created in a caboodle, we may not favor the mode
            // that allows to edit the entire group.
            if(c == null)
            {
                _caboodleButton.Visibility = Visibility.Collapsed;
                _pluginButton.Visibility = Visibility.Collapsed;
            }
            else
            {
                // Count() enumerates the entries. Exactly one entry means the group is the cost
                // itself, so the group mode is dropped. For example, a caboodle with 1 entry and a
                // snapshot keeps Single and Plugin visible.
                var hasPlugin = c.PluginSnapshot != null;
                var isSingle = c.CostCaboodleEntries.Count() == 1;

                if (c == null || isSingle)
                    _caboodleButton.Visibility = Visibility.Collapsed;

                // Buttons are only ever collapsed here, so a page instance keeps any button hidden
                // by an earlier Enter.
                if(!hasPlugin)
                    _pluginButton.Visibility = Visibility.Collapsed;
            }

            // Gives the same navigation state as Activate.
            return new NavigationalPossibilities { Previous = NavigationalPossibilities.State.Disabled, Next = NavigationalPossibilities.State.Hidden };
        }


        public CostWizardEditMode Result
        {
            get { return CostWizardEditMode.Single; }
        }
    }
}
