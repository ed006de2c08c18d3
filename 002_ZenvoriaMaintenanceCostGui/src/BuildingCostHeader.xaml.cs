/*
 * Shows a building-type choice and keeps the chosen building and the current BuildingCost in step
 * in both directions. When a new Lookup arrives, the control copies its building types. When a
 * BuildingCost arrives, it picks the type whose NS3457Code matches. When the user picks a type, it
 * asks Lookup for a fresh BuildingCost. While a building is selected, changes to its GrossArea are
 * copied into BuildingCost.Area. The combo's SelectionChanged handler is detached while the
 * selection is set from code, so that path does not start a new lookup.
 */
namespace Zenvoria.MaintenanceCost.Gui {
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using System.Windows.Input;
    using Zenvoria.MaintenanceCost.Classes;
    using WPF;

    /// <summary>
    /// Interaction logic for BuildingCostHeader.xaml
    /// </summary>
    public partial class BuildingCostHeaderControl : StandardControl {

        // Fields
        private bool _showCombo;
        private IEnumerable<Building> _buildingTypes;
        private bool _useNewNS3454;

        // Dependency properties
        public static readonly DependencyProperty SelectedBuildingProperty =
            DependencyProperty.Register("SelectedBuilding", typeof(Building), typeof(BuildingCostHeaderControl), new UIPropertyMetadata(null));

        // Constructor
        public BuildingCostHeaderControl() {
            InitializeComponent();
            // This puts a specific en-US culture in the control's resources under the key
            // "cultureInfo", where resource lookups by that key can find it.
            this.Resources["cultureInfo"] = System.Globalization.CultureInfo.CreateSpecificCulture("en-US");
        }

        #region Public properties

        public Building SelectedBuilding {
            get { return (Building)GetValue(SelectedBuildingProperty); }
            set { SetValue(SelectedBuildingProperty, value); }
        }

        public bool ShowCombo {
            get {
                return _showCombo;
            }
            set {
                _showCombo = value;
                base.SendPropertyChanged("ShowCombo");
            }
        }

        public IEnumerable<Building> BuildingTypes {
            get {
                return _buildingTypes;
            }
            set {
                // The values are copied into a new list, so the source is enumerated only once and
                // later changes to it are not seen. A null value makes the List constructor throw
                // ArgumentNullException.
                _buildingTypes = new List<Building>(value);
                base.SendPropertyChanged("BuildingTypes");
            }
        }

        public bool UseNewNS3454 {
            get {
                return _useNewNS3454;
            }
            set {
                _useNewNS3454 = value;
                base.SendPropertyChanged("UseNewNS3454");
            }
        }

        #endregion

        // Overridden/inherited methods
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e) {
            base.OnPropertyChanged(e);

            if (e.Property == SelectedBuildingProperty) {
                Building oldBuilding = e.OldValue as Building;
                if (oldBuilding != null) {
                    // The handler is unhooked from the previous building so that its later
                    // GrossArea changes no longer write into BuildingCost.
                    oldBuilding.PropertyChanged -= new PropertyChangedEventHandler(SelectedBuilding_PropertyChanged);
                }
                if (SelectedBuilding != null) {
                    // Removing before adding keeps exactly one subscription, even if this building
                    // was already hooked. Removing a handler that is not attached does nothing.
                    SelectedBuilding.PropertyChanged -= new PropertyChangedEventHandler(SelectedBuilding_PropertyChanged);
                    SelectedBuilding.PropertyChanged += new PropertyChangedEventHandler(SelectedBuilding_PropertyChanged);
                }
            } else if (e.Property == LookupProperty) {
                BuildingTypes = Lookup.GetBuildingTypes();
            } else if (e.Property == BuildingCostProperty) {
                // Any change to BuildingCost, including one made by the combo handler below,
                // re-selects the matching building type.
                SetSelectedBuilding();
            }
        }

        private void SetSelectedBuilding() {
            _buildingTypeComboBox.SelectionChanged -= _buildingTypeComboBox_SelectionChanged;
            // If BuildingTypes is still null because Lookup has not arrived yet, nothing is
            // selected here. The Loaded handler tries again later.
            if (BuildingTypes != null && BuildingCost != null) {
                // No match leaves SelectedBuilding null, and more than one match makes
                // SingleOrDefault throw InvalidOperationException.
                SelectedBuilding = BuildingTypes.SingleOrDefault(b => b.NS3457Code == BuildingCost.BuildingType.ToString());
            }
            _buildingTypeComboBox.SelectionChanged += _buildingTypeComboBox_SelectionChanged;
        }

        void SelectedBuilding_PropertyChanged(object sender, PropertyChangedEventArgs e) {
            if (e.PropertyName == "GrossArea") {
                // A GrossArea of null becomes an area of 0.
                BuildingCost.Area = SelectedBuilding.GrossArea ?? 0;
            }
        }

        void _buildingTypeComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e) {
            Window win = UIHelper.TryFindParent<Window>(this);
            if (win != null) {
                win.Cursor = Cursors.Wait;
            }   // if
            InvalidateVisual();

            try {
                // The portion falls back to 100 when nothing is selected or the building has no
                // GrossArea. A building with a GrossArea of 250 gives a portion of 250.
                int portion = SelectedBuilding == null ? 100 : (SelectedBuilding.GrossArea ?? 100);
                // Assigning BuildingCost here triggers SetSelectedBuilding through
                // OnPropertyChanged, which re-selects the matching building while this handler is
                // detached.
                BuildingCost = Lookup.GetBuildingCost(SelectedBuilding, portion, new decimal(0.5), true, UseNewNS3454);
                SendPropertyChanged("BuildingCosts");
            } finally {
                if (win != null) {
                    // The window cursor is reset in finally, so a failed lookup does not leave the
                    // wait cursor in place.
                    win.Cursor = null;
                }   // if
            }
        }
        private void _buildingCostHeaderControl_Loaded(object sender, RoutedEventArgs e) {
            // This retries the selection when BuildingCost was set before the building types were
            // available and the combo is still empty.
            if (ShowCombo && BuildingCost != null && _buildingTypeComboBox.SelectedItem == null) {
                SetSelectedBuilding();
            }
        }

    }
}
