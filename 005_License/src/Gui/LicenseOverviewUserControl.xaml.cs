/*
 * Code-behind for a user control that exposes its DataContext as a typed ViewModel property and
 * raises PropertyChanged("ViewModel") whenever the DataContext changes, so bindings on ViewModel
 * refresh.
 */
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using Zaltaren.Infrastructure.Commanding;

namespace License.Gui
{
    /// <summary>
    /// Interaction logic for LicenseOverviewUserControl.xaml
    /// </summary>
    public partial class LicenseOverviewUserControl : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// The empty delegate lets the event be raised without a null check.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };

        public LicenseOverViewViewModel ViewModel
        {
            get
            {
                // Returns null when DataContext holds any other type.
                return DataContext as LicenseOverViewViewModel;
            }
            set
            {
                DataContext = value;
            }
        }

        public LicenseOverviewUserControl()
        {
            InitializeComponent();

            this.DataContextChanged += (s, e) => PropertyChanged(this, new PropertyChangedEventArgs("ViewModel"));
        }

        private void _closeButton_Click(object sender, RoutedEventArgs e)
        {
        }
    }
}
