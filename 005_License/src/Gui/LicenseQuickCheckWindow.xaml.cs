/*
 * Quick activation dialog over the same view model as the overview window. The constructor turns
 * off ActivateAll. OK switches the view model to single activation, sets one license on every item
 * that has both purchased and free licenses, and runs ActivateCommand under a busy cursor. It then
 * saves and closes with true. Cancel also saves the view model but activates nothing and closes
 * with false.
 */
using System.Linq;
using System.Windows;
using WPF;

namespace License.Gui
{
    /// <summary>
    /// Interaction logic for LicenseQuickCheckWindow.
    /// </summary>
    public partial class LicenseQuickCheckWindow : LicenseClientBaseWindow
    {
        public LicenseOverViewViewModel ViewModel
        {
            get
            {
                return DataContext as LicenseOverViewViewModel;
            }
            set
            {
                DataContext = value;
            }
        }

        public LicenseQuickCheckWindow(LicenseOverViewViewModel viewModel)
        {
            InitializeComponent();

            ViewModel = viewModel;
            // ActivateAll is cleared so that only the items chosen on OK are activated.
            ViewModel.ActivateAll = false;
        }

        private void _cancelButton_Click(object sender, RoutedEventArgs e)
        {
            // Cancel still saves, so changes made through bindings are kept even though the dialog
            // result is false.
            ViewModel.Save();
            DialogResult = false;
            Close();
        }

        private void _okButton_Click(object sender, RoutedEventArgs e)
        {
            using (new BusyCursor())
            {
                ViewModel.ActivateOnlyOne = true;
                // Items with no purchased licenses or no free ones keep their current
                // ActivatedLicenses value.
                foreach (var item in ViewModel.Items.Where(i => i.TotalLicenses > 0 && i.FreeLicenses > 0))
                {
                    item.ActivatedLicenses = 1;
                }
                // The command runs after the counts are set, so it sees one license on each
                // eligible item.
                ViewModel.ActivateCommand.Execute(null);
            }

            ViewModel.Save();
            DialogResult = true;
            Close();
        }
    }
}
