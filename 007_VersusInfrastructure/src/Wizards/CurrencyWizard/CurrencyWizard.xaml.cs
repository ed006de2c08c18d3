/*
 * Code-behind for a currency wizard control whose DataContext is a CurrencyViewModel. The
 * ViewModel setter moves the PropertyChanged subscription from the old view model to the new one.
 * Each CurrencyOrder change resets CurrencyDecimalDigits to zero. The OK and Cancel handlers just
 * forward to OkClicked and CancelClicked.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;

namespace Versus.Infrastructure.Wizards.CurrencyWizard
{
    /// <summary>
    /// Interaction logic for CurrencyWizard.xaml
    /// </summary>
    public partial class CurrencyWizard : UserControl
    {
        /// <summary>
        /// An empty delegate lets these events be raised without a null check when nobody
        /// subscribes.
        /// </summary>
        public event EventHandler OkClicked = delegate { };
        public event EventHandler CancelClicked = delegate { };

        public CurrencyViewModel ViewModel { 
            get { 
                return (CurrencyViewModel)DataContext;
            } 
            set { 
                // Unhooking first stops a replaced view model from still triggering the reset. A
                // DataContext that is not a CurrencyViewModel throws on the cast.
                if(DataContext != null)
                {
                    var oldViewModel = (CurrencyViewModel)DataContext;
                    if(oldViewModel != null)
                    {
                        oldViewModel.PropertyChanged -= new PropertyChangedEventHandler(viewModel_PropertyChanged);
                    }
                }

                DataContext = value;

                if(DataContext != null)
                {
                    var viewModel = (CurrencyViewModel)DataContext;
                    if(viewModel != null)
                    {
                        viewModel.PropertyChanged += new PropertyChangedEventHandler(viewModel_PropertyChanged);
                    }
                }
            }
        }

        public CurrencyWizard()
        {
            InitializeComponent();
        }

        void viewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if(e.PropertyName.Equals("CurrencyOrder"))
            {
                ViewModel.CurrencyDecimalDigits = 0;
            }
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
