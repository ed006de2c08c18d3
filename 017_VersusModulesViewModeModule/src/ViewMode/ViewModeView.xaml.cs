/*
 * WPF code-behind for the Edit and Presentation buttons. SetViewMode checks the matching button,
 * while each click raises ViewModeChanged with a fixed mode and leaves _viewMode as it was.
 * Setting IsActive raises IsActiveChanged so the presenter can re-sync.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Versus.Modules.ViewModeModule.ViewMode
{
    using Versus.Infrastructure;

    public partial class ViewModeView : UserControl, IViewModeView
    {
        private ViewMode _viewMode;

        public ViewModeView()
        {
            InitializeComponent();
        }

        public void SetViewMode(ViewMode viewMode)
        {
            _viewMode = viewMode;
            // A mode other than Edit or Presentation leaves both buttons as they were.
            switch (_viewMode)
            {
                case ViewMode.Edit:
                    _edit.IsChecked = true;
                    break;
                case ViewMode.Presentation:
                    _presentation.IsChecked = true;
                    break;
            }
        }

        /// <summary>
        /// The empty default handler lets the click methods raise the event without a null check.
        /// </summary>
        public event EventHandler<ViewModeEventArgs> ViewModeChanged = (param0, param1) => { };

        public void IsEditButtonEnabled(bool enabled)
        {
            _edit.IsEnabled = enabled;
        }

        public void IsPresentationButtonEnabled(bool enabled)
        {
            _presentation.IsEnabled = enabled;
        }

        private void Edit_Clicked(object sender, RoutedEventArgs e)
        {
            ViewModeChanged(this, new ViewModeEventArgs(ViewMode.Edit));
        }

        private void Presentation_Clicked(object sender, RoutedEventArgs e)
        {
            ViewModeChanged(this, new ViewModeEventArgs(ViewMode.Presentation));
        }

        private bool _isActive;
        public bool IsActive
        {
            get { return _isActive; }
            set
            {
                _isActive = value;
                // Raised on every assignment, even when the value does not change.
                IsActiveChanged(this, new EventArgs());
            }
        }


        public event EventHandler IsActiveChanged = (param0, param1) => { };
    }
}
