/*
 * User control whose data context is the start page view model. It reports activation changes
 * through IsActiveChanged.
 */
using System;
using System.Windows.Controls;
using Microsoft.Practices.Composite;
using System.Windows.Input;
using Versus.Infrastructure;

namespace Versus.Modules.StartPageModule.StartUpPage
{
    /// <summary>
    /// Interaction logic for StartupPageView.xaml
    /// </summary>
    public partial class StartupPageView : UserControl, IStartupPageView
    {
        private bool _isActive;

        public StartupPageViewModel ViewModel
        {
            get
            {
                // A null DataContext gives null, and any other type throws an invalid cast.
                return (StartupPageViewModel)DataContext;
            }
            set
            {
                DataContext = value;
            }
        }

        /// <summary>
        /// Strokes are cleared when the left button is released, so ink stays only while the button
        /// is held.
        /// </summary>
        private void InkCanvas_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (sender is InkCanvas)
            {
                InkCanvas inkCanvas = sender as InkCanvas;
                inkCanvas.Strokes.Clear();
            }
        }

        public bool IsActive
        {
            get
            {
                return _isActive;
            }
            set
            {
                // The event fires only on a real change, so setting the same value twice notifies
                // once.
                if (_isActive != value)
                {
                    _isActive = value;
                    this.IsActiveChanged(this, new System.EventArgs());
                }
            }
        }

        /// <summary>
        /// The empty default handler lets IsActive raise the event when nobody has subscribed.
        /// </summary>
        public event EventHandler IsActiveChanged = delegate { };

        public StartupPageView()
            : base()
        {
            InitializeComponent();
        }
    }
}
