/*
 * Code-behind of the sparkline dialog: its view model is its DataContext, and its OK and Cancel
 * buttons only raise OkClicked and CancelClicked, reading and closing nothing themselves.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Versus.Infrastructure.Wizards.SparkLineWizard
{
    /// <summary>
    /// Lets the user choose how the costs' sparklines are drawn.
    /// </summary>
    public partial class SparkLineWizard : UserControl
    {
        public event EventHandler OkClicked = delegate { };
        public event EventHandler CancelClicked = delegate { };

        public SparkLineViewModel ViewModel
        {
            // A DataContext of another type throws InvalidCastException; null gives null.
            get { return (SparkLineViewModel)DataContext; }
            set { DataContext = value; }
        }

        public SparkLineWizard()
        {
            InitializeComponent();
        }

        private void Ok_Click(object sender, RoutedEventArgs e)
        {
            OkClicked(this, e);
        }

        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            CancelClicked(this, e);
        }
    }
}
