/*
 * Dialog that shows a LicenseOverViewViewModel held as its DataContext. OK sets the dialog result
 * to true, saves the view model and closes the window, while Cancel closes it with false and does
 * not save.
 */
using System.Windows;

namespace License.Gui
{
    public partial class LicenseOverViewWindow : Window
    {
        public LicenseOverViewViewModel ViewModel
        {
            get
            {
                // Yields null when DataContext holds anything other than a
                // LicenseOverViewViewModel, so OK would then fail at Save.
                return DataContext as LicenseOverViewViewModel;
            }
            set
            {
                DataContext = value;
            }
        }

        public LicenseOverViewWindow()
        {
            InitializeComponent();
        }

        private void _cancelButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
            Close();
        }

        private void _okButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
            ViewModel.Save();
            Close();
        }
    }
}
