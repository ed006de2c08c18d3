/*
 * User control that shows the project header, binding to its view model through DataContext,
 * forwarding button clicks as EditProject, and reporting activation changes.
 */
using System;
using System.Windows.Controls;
using Microsoft.Practices.Composite;
using Microsoft.Practices.Composite.Regions;

namespace Versus.Modules.ProjectInfo.ProjectInfo
{
    public partial class ProjectInfoView : UserControl, IProjectInfoView
    {
        /// <summary>
        /// Starts with an empty handler so it can be raised without a null check.
        /// </summary>
        private event EventHandler _editProject = delegate { };

        public event EventHandler EditProject
        {
            add { _editProject += value; }
            remove { _editProject -= value; }
        }

        public ProjectInfoView(IRegionManager regionManager)
        {
            InitializeComponent();
            _regionManager = regionManager;
        }

        public ProjectViewModel ViewModel
        {
            get { return DataContext as ProjectViewModel; }
            // Clearing DataContext first means that assigning the same instance again still
            // produces a change, so bindings refresh.
            set {
                (DataContext) = null;
                DataContext = value;
            }
        }

        private void Button_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            _editProject(this, e);
        }

        #region Implementation of IActiveAware

        private IRegionManager _regionManager;
        private bool _isActive;

        public bool IsActive
        {
            get { return _isActive; }
            set
            {
                _isActive = value;
                // Raised on every set, even when the value is unchanged.
                IsActiveChanged(this, new EventArgs());
            }
        }

        public event EventHandler IsActiveChanged = delegate { };

        #endregion
    }
}
