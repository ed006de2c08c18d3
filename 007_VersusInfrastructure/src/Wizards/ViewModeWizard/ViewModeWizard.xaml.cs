/*
 * Code-behind of the view mode dialog: the constructor checks the radio button of the given mode,
 * ViewMode reads the choice back from the buttons, and OK and Cancel only raise their events.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Versus.Infrastructure.Wizards.ViewModeWizard
{
    /// <summary>
    /// Lets the user choose between editing the costs and presenting them.
    /// </summary>
    public partial class ViewModeWizard : UserControl
    {
        public event EventHandler OkClicked = delegate { };
        public event EventHandler CancelClicked = delegate { };

        public ViewModeWizard(ViewMode viewMode)
        {
            InitializeComponent();
            _editRadioButton.IsChecked = viewMode == ViewMode.Edit;
            _presentationRadioButton.IsChecked = viewMode == ViewMode.Presentation;
        }

        /// <summary>
        /// The mode the user has chosen.
        /// </summary>
        public ViewMode ViewMode
        {
            // Presentation only when its button is checked; an unchecked or indeterminate button
            // reads as Edit.
            get { return _presentationRadioButton.IsChecked == true ? ViewMode.Presentation : ViewMode.Edit; }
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
