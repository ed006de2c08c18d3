/*
 * Modal dialog that asks whether to delete a single cost or use DeleteCaboodle, storing the choice
 * in Result and closing through DialogResult.
 */
using System.Windows;

namespace VersusApp
{
    /// <summary>
    /// Window for determining the deletion scope of a cost.
    /// </summary>
    public partial class DeleteCostWindow : Window
    {
        /// <summary>
        /// Read it only when ShowDialog returned true, because cancelling leaves it at the enum
        /// default, DeleteSingle.
        /// </summary>
        public DeleteAction Result
        {
            get; private set;
        }

        public DeleteCostWindow(DeleteCostViewModel viewModel)
        {
            DataContext = viewModel;
            InitializeComponent();
        }

        private void SingleButton_Click(object sender, RoutedEventArgs e)
        {
            Result = DeleteAction.DeleteSingle;
            // Setting DialogResult closes a window opened with ShowDialog.
            DialogResult = true;
        }

        private void CaboodleButton_Click(object sender, RoutedEventArgs e)
        {
            Result = DeleteAction.DeleteCaboodle;
            DialogResult = true;
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }

        public enum DeleteAction { DeleteSingle, DeleteCaboodle}
    }

}
