/*
 * Code-behind for the unit-cost editor, which turns the form's validation state into the model's
 * cost availability. The constructor that takes a model finds the validation manager in the grid's
 * resources and subscribes to its error events. It then binds the model as DataContext and
 * publishes an initial availability. Any later change in validation errors updates availability
 * again.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using Versus.Infrastructure;
using Versus.Extensibility;

using System.Windows.Controls.Primitives;



using System.Windows.Automation;

namespace Versus.Plugins.UnitCostPlugin
{
    /// <summary>
    /// Interaction logic for UnitCostPluginUI.xaml
    /// </summary>
    public partial class UnitCostPluginUI : VersusCostPluginUI
    {
        ValidationManager _validationManager;

        public UnitCostPluginModel ViewModel
        {
            get { return DataContext as UnitCostPluginModel; }
            set { DataContext = value; }
        }

        /// <summary>
        /// This constructor neither wires the validation manager nor sets a model.
        /// </summary>
        public UnitCostPluginUI()
        {
            InitializeComponent();
        }

        public UnitCostPluginUI(IVersusCostPluginModel model) : base(model)
        {
            InitializeComponent();

            // The resource is declared in XAML, so it exists only after InitializeComponent has
            // run.
            _validationManager = _grid.Resources["_validationManager"] as ValidationManager;
            _validationManager.ValidationErrorsDetected += new System.EventHandler(ValidationManager_ValidationErrorsDetected);
            _validationManager.ValidationErrorsResolved += new System.EventHandler(ValidationManager_ValidationErrorsResolved);

            ViewModel = model as UnitCostPluginModel;

            // The host gets an availability state before any validation event fires; this must
            // follow the ViewModel assignment because it writes to the model.
            UpdateValidness();
        }

        void ValidationManager_ValidationErrorsDetected(object sender, System.EventArgs e)
        {
            UpdateValidness();
        }

        void ValidationManager_ValidationErrorsResolved(object sender, System.EventArgs e)
        {
            UpdateValidness();
        }

        /// <summary>
        /// Any outstanding error marks costs UnAvailable; otherwise they are UpToDate.
        /// </summary>
        void UpdateValidness()
        {
            if (_validationManager.HasError)
            {
                ViewModel.CostsAvailability = VersusCostPluginCostAvailabilityInfo.UnAvailable;
            }
            else
            {
                ViewModel.CostsAvailability = VersusCostPluginCostAvailabilityInfo.UpToDate;
            }
        }
    }
}
