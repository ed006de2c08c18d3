/*
 * Wraps a building-type header and a cost list in one control and exposes their settings as its
 * own properties. ShowPricePrSqm, CheckMode and ShowCombo read and write the child controls
 * directly and then raise PropertyChanged on this control. Initialize configures the header and
 * list first, then sets this control's Lookup and CheckMode.
 */
namespace Zenvoria.MaintenanceCost.Gui {
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using Zenvoria.MaintenanceCost.Classes;

    /// <summary>
    /// Interaction logic for BuildingCostControl.xaml
    /// </summary>
    public partial class BuildingCostControl : StandardControl {

        #region Constructor

        public BuildingCostControl() {
            InitializeComponent();
            // The header keeps this flag in a field that is false by default, so the combined
            // control turns it on unless a caller sets it back to false.
            ShowCombo = true;

            // Relays the list's event with this control's own BuildingCost, which the XAML binds
            // to the list's.
            _buildingCostListControl.BuildingCostSelected += delegate {
                base.SendBuildingCostSelected();
            };
        }

        #endregion

        #region Public methods

        public void Initialize(CostLookup lookup, CheckMode mode, bool useNewNS3454) {
            // The flag goes to the header before the list is initialized. The header uses it when
            // a combo selection fetches a new cost.
            _buildingCostHeaderControl.UseNewNS3454 = useNewNS3454;
            _buildingCostListControl.Initialize(lookup, mode, useNewNS3454);

            // The finally block resets the cursor to null even if setting Lookup or CheckMode
            // throws, so the wait cursor is never left showing.
            Cursor = Cursors.Wait;
            try {
                Lookup = lookup;
                // This runs through the CheckMode setter below, so the list receives the same mode
                // a second time, after its own Initialize has already applied it.
                CheckMode = mode;
            } finally {
                Cursor = null;
            }
        }

        #endregion

        #region Public properties

        public bool ShowPricePrSqm {
            get { return _buildingCostListControl.ShowPricePrSqm; }
            set {
                _buildingCostListControl.ShowPricePrSqm = value;
                SendPropertyChanged("ShowPricePrSqm");
            }
        }

        public CheckMode CheckMode {
            get { return _buildingCostListControl.CheckMode; }
            set {
                _buildingCostListControl.CheckMode = value;
                SendPropertyChanged("CheckMode");
            }
        }

        public bool ShowCombo {
            get { return _buildingCostHeaderControl.ShowCombo; }
            set {
                _buildingCostHeaderControl.ShowCombo = value;
                SendPropertyChanged("ShowCombo");
            }
        }

        /// <summary>
        /// Empty when the list's CheckMode is NotCheckable.
        /// </summary>
        public IEnumerable<CostTriple> CheckedCosts {
            get {
                // The list returns an iterator, so the mode is checked each time the result is
                // enumerated, not when this property is read.
                return _buildingCostListControl.CheckedCosts;
            }
        }

        #endregion

    }
}
