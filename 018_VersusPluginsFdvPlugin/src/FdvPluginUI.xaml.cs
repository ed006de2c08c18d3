/*
 * WPF code-behind that hosts a building cost control and pushes the user's selection into
 * FdvPluginModel. The constructor initializes the control with the model's cost lookup in
 * single-checked-cost mode and restores a previously held BuildingCost. Selecting a building cost,
 * or a later TotalCost change on it, runs UpdateModel. UpdateModel copies the building cost and
 * checked costs to the model and sets its cost availability. A UseNewNS3454 change on the model
 * reinitializes the control under a busy cursor.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Zenvoria.MaintenanceCost;
using Zenvoria.MaintenanceCost.Gui;
using Versus.Extensibility;
using WPF;

namespace Versus.Plugins.FdvPlugin
{
    /// <summary>
    /// Interaction logic for FdvPluginUI.xaml
    /// </summary>
    public partial class FdvPluginUI : VersusCostPluginUI
    {
        /// <summary>
        /// Goes through DataModel, so it requires Model to be an FdvPluginModel.
        /// </summary>
        private CostLookup CostLookup
        {
            get
            {
                return DataModel.CostLookup;
            }
        }

        public FdvPluginUI(IVersusCostPluginModel model)
            : base(model)
        {
            InitializeComponent();
            _buildingCostControl.BuildingCostSelected += BuildingCostControl_BuildingCostSelected;

            _buildingCostControl.Initialize(CostLookup, CheckMode.SingleCheckedCost, this.DataModel.UseNewNS3454);

            // Restores only when the model already carries a building cost; otherwise the control
            // keeps its freshly initialized state.
            if (DataModel.BuildingCost != null)
            {
                _buildingCostControl.BuildingCost = DataModel.BuildingCost;
            }
        }

        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);
            // Reacts only to DataContext changes, and only when Model casts to FdvPluginModel.
            if (e.Property == FrameworkElement.DataContextProperty && this.DataModel != null)
            {
                this.DataModel.PropertyChanged += (s, ev)  =>
                {
                    // Only a switch of the UseNewNS3454 flag reinitializes the control, re-reading
                    // the lookup and the new flag from the model.
                    if (ev.PropertyName == "UseNewNS3454")
                    {
                        using (new BusyCursor())
                        {
                            _buildingCostControl.Initialize(CostLookup, CheckMode.SingleCheckedCost, this.DataModel.UseNewNS3454);
                        }
                    }
                };
            }
        }


        public FdvPluginModel DataModel
        {
            get
            {
                // The `as` cast yields null for any other model type instead of throwing.
                return Model as FdvPluginModel;
            }
        }

        private void BuildingCostControl_BuildingCostSelected(BuildingCost buildingCost)
        {
            // Removing before adding keeps a single subscription when the same BuildingCost is
            // selected again, so each TotalCost change runs UpdateModel once.
            buildingCost.PropertyChanged -= BuildingCost_PropertyChanged;
            buildingCost.PropertyChanged += BuildingCost_PropertyChanged;
            UpdateModel();
        }

        private void UpdateModel()
        {
            DataModel.BuildingCost = _buildingCostControl.BuildingCost;
            // Lazy query over Cost items only; it is enumerated by CostsChanged and again by
            // Count.
            var costs = _buildingCostControl.CheckedCosts.OfType<Cost>();
            DataModel.CostsChanged(costs);
            // Any checked cost marks costs as BrickBuildingCostsChanges; none resets availability
            // to None.
            if (costs.Count() > 0)
            {
                DataModel.CostsAvailability = VersusCostPluginCostAvailabilityInfo.BrickBuildingCostsChanges;
            }
            else
            {
                DataModel.CostsAvailability = VersusCostPluginCostAvailabilityInfo.None;
            }
        }

        private void BuildingCost_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Other property changes are ignored; only the total triggers a model refresh.
            if (e.PropertyName == "TotalCost")
            {
                UpdateModel();
            }
        }

        private void FooButton_Click(object sender, RoutedEventArgs e)
        {

        }
    }
}
