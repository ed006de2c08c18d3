/*
 * A start page for adding a cost that offers two routes. Each button raises Done with the Manual
 * or Plugin route, and the wizard subscribed to Done carries on along that route. Activate
 * disables Previous and hides Next, so the only way forward is a button.
 */
using System.Windows;
using System.Windows.Controls;

namespace VersusApp
{
    /// <summary>
    /// Interaction logic for CostWizardStartPage.xaml
    /// </summary>
    public partial class CostWizardStartPage : UserControl, IAutonomousCostWizardPage<CostWizardRoute>
    {
        public CostWizardStartPage()
        {
            InitializeComponent();
        }

        private void ManualButton_Click(object sender, RoutedEventArgs e)
        {
            // Done has no empty default handler here, so it is checked for null before the route
            // is raised.
            if(Done != null)
                Done(this, CostWizardRoute.Manual);
        }

        private void PluginButton_Click(object sender, RoutedEventArgs e)
        {
            if(Done != null)
                Done(this, CostWizardRoute.Plugin);
        }

        public event AutonomousCostWizardPageEventHandler<CostWizardRoute> Done;

        public string MainInstruction
        {
            get { return "Velg hvordan du ønsker å legge til en ny kostnad"; }
        }

        public event NavigationalPossibilitiesChangedEventHandler NavigationalPossibilitiesChanged = delegate { };

        public NavigationalPossibilities Activate()
        {
            return new NavigationalPossibilities { Previous = NavigationalPossibilities.State.Disabled, Next = NavigationalPossibilities.State.Hidden };
        }
    }
}
