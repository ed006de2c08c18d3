/*
 * A dialog that shows a report UserControl placed in its border through View; View reads back null
 * when the border holds anything else. Close sets DialogResult to true, which closes a window
 * opened with ShowDialog.
 */
using System.Windows;
using System.Windows.Controls;

namespace VersusApp
{
    /// <summary>
    /// Interaction logic for ReportWindow.xaml
    /// </summary>
    public partial class ReportWindow : Window
    {
        public UserControl View
        {
            get { return _reportControlBorder.Child as UserControl; }
            set { _reportControlBorder.Child = value; }
        }
        public ReportWindow()
        {
            InitializeComponent();
        }

        private void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
        }
    }
}
