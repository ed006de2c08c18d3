/*
 * Hosts the report screen as a WPF user control. It passes its view model on to the inner main
 * report window and signals activation changes through IActiveAware.
 */
using System;
using System.Windows;
using Microsoft.Practices.Composite;
using System.Windows.Controls;

namespace Versus.Modules.ReportModule
{
    /// <summary>
    /// Interaction logic for ReportView.xaml
    /// </summary>
    public partial class ReportView : UserControl, IReportView, IActiveAware
    {
        #region Fields

        private Boolean _isActive;

        #endregion

        #region Constructor

        /// <summary>
        ///     Create a new instance of the ReportView class.
        /// </summary>
        public ReportView()
        {
            this.InitializeComponent();
        }

        #endregion

        public ReportViewModel ViewModel
        {
            get { return DataContext as ReportViewModel; }
            // Setting the model updates both the data context and the inner window, so both hold
            // the same instance. The getter returns null if the data context holds anything else.
            set { DataContext = value; this._mainReportWindow.ViewModel = value; }
        }

        public void ResetView()
        {
            _mainReportWindow.ResetView();
        }

        #region IActiveAware Members

        public Boolean IsActive
        {
            get { return this._isActive; }
            // IsActiveChanged fires on every set, even when the value does not change.
            set
            {
                this._isActive = value;

                if (this.IsActiveChanged != null)
                {
                    this.IsActiveChanged(this, new EventArgs());
                }
            }
        }

        public event EventHandler IsActiveChanged;

        #endregion
    }
}
