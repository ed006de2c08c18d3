/*
 * Code-behind for the page-mode control, whose radio buttons both mirror and pick the
 * application's active page. The selection is set from outside through SetPageMode, while button
 * clicks raise ActiveViewChanged with the matching page. The view model is carried in DataContext
 * so bindings can reach it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Practices.Composite;
using Versus.Infrastructure.Services;

namespace Versus.Modules.PageModeModule.PageMode
{
    public partial class PageModeView : UserControl, IPageModeView
    {
        bool _isActive;

        public PageModeView()
        {
            InitializeComponent();
        }

        #region IPageModeView Members

        public PageModeViewModel ViewModel
        {
            // Returns null when DataContext is unset or holds some other type.
            get { return this.DataContext as PageModeViewModel; }
            set { this.DataContext = value; }
        }

        public void SetPageMode(ActiveView pageMode)
        {
            // StartPage and any other value fall through with no button changed.
            switch (pageMode)
            {
                case ActiveView.EditPage:
                    _editPageRadioButton.IsChecked = true;
                    break;
                case ActiveView.SensitivityAnalysisPage:
                    _sensitivityPageRadioButton.IsChecked = true;
                    break;
                case ActiveView.ReportPage:
                    _reportPageRadioButton.IsChecked = true;
                    break;
            }
        }

        /// <summary>
        /// Starting with an empty delegate lets the event be raised without a null check when
        /// nothing has subscribed.
        /// </summary>
        public event EventHandler<ActiveViewChangedEventArgs> ActiveViewChanged = delegate { };

        #endregion

        #region IActiveAware Members

        public bool IsActive
        {
            get
            {
                return _isActive;
            }
            set
            {
                _isActive = value;
                // Raised on every set, even when the value is unchanged; the presenter reacts to
                // an activation by building a new view model.
                this.IsActiveChanged(this, new EventArgs());
            }
        }

        public event EventHandler IsActiveChanged = delegate { };

        #endregion

        /// <summary>
        /// Each click handler reports one page; StartPage has a click handler but no case in
        /// SetPageMode.
        /// </summary>
        private void StartPageRadioButton_Click(object sender, RoutedEventArgs e)
        {
            ActiveViewChanged(this, new ActiveViewChangedEventArgs(ActiveView.StartPage));
        }

        private void EditPageRadioButton_Click(object sender, RoutedEventArgs e)
        {
            ActiveViewChanged(this, new ActiveViewChangedEventArgs(ActiveView.EditPage));
        }

        private void SensitivityPageRadioButton_Click(object sender, RoutedEventArgs e)
        {
            ActiveViewChanged(this, new ActiveViewChangedEventArgs(ActiveView.SensitivityAnalysisPage));
        }

        private void ReportPageRadioButton_Click(object sender, RoutedEventArgs e)
        {
            ActiveViewChanged(this, new ActiveViewChangedEventArgs(ActiveView.ReportPage));
        }
    }
}
