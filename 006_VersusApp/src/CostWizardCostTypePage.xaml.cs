using System;
using System.Windows;
using System.Windows.Controls;
using Versus.Infrastructure.Models;

namespace VersusApp
{
    /// <summary>
    /// Wizard page for choosing the kind of cost stream: a button for each cost type ends the page
    /// with that type.
    /// </summary>
    public partial class CostWizardCostTypePage : UserControl, IAutonomousCostWizardPage<CostType>
    {
        private readonly CostWizardViewModel _viewModel;

        public CostWizardCostTypePage(CostWizardViewModel viewModel)
        {
            _viewModel = viewModel;
            InitializeComponent();
        }

        private void CostTypeButton_Click(object sender, RoutedEventArgs e)
        {
            Done(this, (CostType)Enum.Parse(typeof(CostType), (string)((Button)sender).Tag));
        }

        public string MainInstruction
        {
            get { return "Velg hvilken type kostnad du ønsker å legge til"; }
        }

        public event NavigationalPossibilitiesChangedEventHandler NavigationalPossibilitiesChanged = delegate { };

        public event AutonomousCostWizardPageEventHandler<CostType> Done = delegate { };

        public NavigationalPossibilities Activate()
        {
            // The page moves on through its buttons, so Next is hidden.
            return new NavigationalPossibilities { Previous = NavigationalPossibilities.State.Enabled, Next = NavigationalPossibilities.State.Hidden };
        }
    }
}
