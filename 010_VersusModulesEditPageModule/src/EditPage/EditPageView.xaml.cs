/*
 * Defines the edit page view contract and its WPF control, which keeps the view model as its data
 * context and reports activation changes through an event.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Practices.Composite;
using Microsoft.Practices.Composite.Regions;

namespace Versus.Modules.EditPageModule.EditPage
{
    public interface IEditPageView : IActiveAware
    {
        EditPageViewModel ViewModel { get; set; }
    }

    /// <summary>
    /// Interaction logic for EditPageView.xaml
    /// </summary>
    public partial class EditPageView : UserControl, IEditPageView
    {
        private bool _isActive;
        private IRegionManager _regionManager;

        public EditPageView(IRegionManager regionManager)
        {
            InitializeComponent();
            _regionManager = regionManager;
        }

        #region IEditPageView Members
        public EditPageViewModel ViewModel
        {
            get
            {
                // Returns null when the data context is unset or holds some other type.
                return DataContext as EditPageViewModel;
            }
            set
            {
                this.DataContext = value;
            }
        }
        #endregion

        #region IActiveAware Members
        public bool IsActive
        {
            get { return _isActive; }
            set
            {
                // Every assignment raises the event, even when the value is unchanged.
                _isActive = value;
                IsActiveChanged(this, new EventArgs());
            }
        }

        /// <summary>
        /// The empty default handler lets IsActive raise the event without a null check when nobody
        /// has subscribed.
        /// </summary>
        public event EventHandler IsActiveChanged = delegate { };
        #endregion
    }
}
