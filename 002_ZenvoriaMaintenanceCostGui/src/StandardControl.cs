/*
 * Base class for the cost controls. It holds the shared Lookup and BuildingCost dependency
 * properties and two events. Derived controls respond to changes in these properties by overriding
 * OnPropertyChanged. They raise PropertyChanged through SendPropertyChanged for their ordinary
 * properties.
 */
namespace Zenvoria.MaintenanceCost.Gui {
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using Zenvoria.MaintenanceCost.Classes;
    using System.Windows.Media.Effects;
    using System.ComponentModel;

    public class StandardControl : UserControl, INotifyPropertyChanged {

        // Dependency properties
        public static readonly DependencyProperty LookupProperty =
            DependencyProperty.Register("Lookup", typeof(CostLookup), typeof(StandardControl), new UIPropertyMetadata(null));

        public static readonly DependencyProperty BuildingCostProperty =
            DependencyProperty.Register("BuildingCost", typeof(BuildingCost), typeof(StandardControl), new UIPropertyMetadata(null));

        /// <summary>
        /// Starting with an empty delegate means the event is never null, so
        /// SendBuildingCostSelected can raise it with no subscribers and no null check.
        /// </summary>
        public event BuildingCostSelectedHandler BuildingCostSelected = delegate { };

        // Properties
        public CostLookup Lookup {
            get { return (CostLookup)GetValue(LookupProperty); }
            set { SetValue(LookupProperty, value); }
        }

        public BuildingCost BuildingCost {
            get { return (BuildingCost)GetValue(BuildingCostProperty); }
            set { SetValue(BuildingCostProperty, value); }
        }

        // Methods
        protected void SendPropertyChanged(string name) {
            // PropertyChanged has no default handler, unlike BuildingCostSelected, so it is
            // checked for null before it is raised.
            if (PropertyChanged != null) {
                PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }

        #region INotifyPropertyChanged Members
        public event PropertyChangedEventHandler PropertyChanged;

        protected void SendBuildingCostSelected() {
            // The current BuildingCost is sent as the argument and may be null.
            BuildingCostSelected(BuildingCost);
        }
        #endregion
    }

}
