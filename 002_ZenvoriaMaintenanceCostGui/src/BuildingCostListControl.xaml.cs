/*
 * Lists the costs of the current BuildingCost and, depending on CheckMode, lets the user check
 * them. Each new BuildingCost raises BuildingCostSelected, and enclosing controls can relay that
 * event. CheckedCosts yields the checked costs only when the mode allows checking. A per-row
 * button opens a modal correction window for that row's cost.
 */
namespace Zenvoria.MaintenanceCost.Gui {
    using System;
    using System.Windows;
    using System.Linq;
    using System.Windows.Controls;
    using System.Windows.Input;
    using Zenvoria.MaintenanceCost.Classes;
    using System.Collections.Generic;
    using WPF;

    /// <summary>
    /// Interaction logic for BuildingCostListControl.xaml
    /// </summary>
    public partial class BuildingCostListControl : StandardControl {

        // Fields
        private CheckMode _checkMode;
        private bool _useNewNS3454;

        // Dependency properties
        public static readonly DependencyProperty ShowPricePrSqmProperty =
            DependencyProperty.Register("ShowPricePrSqm", typeof(bool), typeof(BuildingCostListControl), new UIPropertyMetadata(true));

        #region Properties

        public bool ShowPricePrSqm {
            get { return (bool)GetValue(ShowPricePrSqmProperty); }
            set { SetValue(ShowPricePrSqmProperty, value); }
        }

        /// <summary>
        /// An iterator, so the mode is checked when enumerated, not when the property is read. It
        /// yields nothing when the costs cannot be checked.
        /// </summary>
        public IEnumerable<CostTriple> CheckedCosts {
            get {
                // Enumerating with any other mode while BuildingCost is null throws when
                // BuildingCost.CheckedCosts is read.
                if (_checkMode != CheckMode.NotCheckable) {
                    foreach (CostTriple triple in BuildingCost.CheckedCosts) {
                        yield return triple;
                    }
                }
            }
        }

        public IEnumerable<Cost> BuildingCosts {
            get {
                if (BuildingCost != null) {
                    return BuildingCost.Costs;
                }   // if
                // Null, not an empty sequence, is returned when no BuildingCost is set.
                return null;
            }
        }

        public CheckMode CheckMode {
            get { 
                return _checkMode; 
            }
            set { 
                _checkMode = value;

                if(_checkMode == CheckMode.NotCheckable) {
                    // The checkbox column is removed each time the mode is set to NotCheckable.
                    // Other modes leave the columns as they are.
                    _treeListView.Columns.Remove(_checkBoxColumn);
                }   // if

                SendPropertyChanged("CheckMode"); 
            }
        }
        #endregion

        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e) {
            base.OnPropertyChanged(e);

            if (e.Property == BuildingCostProperty) {
                // This passes the new value to BuildingCostSelected subscribers every time
                // BuildingCost changes, including when it changes to null.
                SendBuildingCostSelected();
            }
        }

        public bool UseNewNS3454 { 
            get {
                return _useNewNS3454;
            }       
            set {
                _useNewNS3454 = value;
                SendPropertyChanged("UseNewNS3454");
            }
        }   // UseNewNS3454

        #region Event Handlers
        // Constructor
        public BuildingCostListControl() {
            InitializeComponent();
        }

        public void Initialize(CostLookup lookup, CheckMode mode, bool useNewNS3454) {
            // The cursor is reset in finally even if one of the setters throws.
            Cursor = Cursors.Wait;
            try {
                UseNewNS3454 = useNewNS3454;
                Lookup = lookup;
                CheckMode = mode;
            } finally {
                Cursor = null;
            }
        }

        private void _openCorrectionsButton_Click(object sender, RoutedEventArgs e) {
            Button btn = sender as Button;
            // Each row button carries its Cost in Tag. A Tag that is not a Cost makes the click do
            // nothing.
            Cost cost = btn.Tag as Cost;

            if (cost != null) {
                // When a cost has no corrections, the user sees an information message and no
                // window opens.
                if (cost.Corrections.Count() == 0) {
                    MessageBox.Show("Det finnes ingen korreksjonsfaktorer for valgt kostnad.", "Qualeria", MessageBoxButton.OK, MessageBoxImage.Information);
                    return;
                }   // if
                CorrectionWindow correctionWindow = new CorrectionWindow(Lookup, cost, UseNewNS3454);
                correctionWindow.Owner = UIHelper.TryFindParent<Window>(this);
                // ShowDialog blocks until the correction window closes. Owner is the nearest
                // parent window, or null if there is none.
                correctionWindow.ShowDialog();
            }   // if
        }
        #endregion
    }
}
