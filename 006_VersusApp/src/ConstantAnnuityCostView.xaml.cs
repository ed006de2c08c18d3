/*
 * Edits the details of a cost in an EditCostViewModel, choosing between a continuous mode and an
 * installment mode through a pair of radio buttons. Assigning a view model as DataContext caps the
 * start-year rule at the study's period count. It also restores the radio choice from Continuous,
 * falling back to continuous when that has no value. Each radio handler toggles the installment
 * count control and its validation watch, writes Continuous to the view model, raises
 * CostStreamerChanged and prompts a command requery. The constructor gives each instance its own
 * radio group name.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Versus.Infrastructure;

namespace VersusApp
{
    public partial class ConstantAnnuityCostView : UserControl, ICostStreamerDetailsView, ICostStreamerChanged
    {
        public EditCostViewModel ViewModel
        {
            get { return (EditCostViewModel)DataContext; }
            set { DataContext = value; }
        }

        /// <summary>
        /// Read from the control's resources under the same key that the continuous handler looks
        /// up, so both see one instance.
        /// </summary>
        public ValidationManager ValidationManager
        {
            get { return (ValidationManager)Resources["ValidationManager"]; }
        }

        public ConstantAnnuityCostView()
        {
            InitializeComponent();
            InstallmentCountNumericUpDown.Foreground = new SolidColorBrush(Color.FromRgb(85, 80, 85));
            InstallmentCountNumericUpDown.IsEnabled = false;

            // Generate anonymous group name for the magic one-of radio buttons
            var generatedAnonymousGroupName = Guid.NewGuid();
            // Radio buttons that share a GroupName are exclusive within the same root, so a fresh
            // GUID keeps two instances of this view in one window from clearing each other's
            // choice.
            _continuousRadioButton.GroupName = generatedAnonymousGroupName.ToString();
            _notContinuousRadioButton.GroupName = generatedAnonymousGroupName.ToString();
        }

        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            if (e.Property == FrameworkElement.DataContextProperty)
            {
                var newv = e.NewValue as EditCostViewModel;
                if (newv != null)
                {
                    StartYearIntegerRangeValidationRule.Maximum = newv.StudyPeriod.PeriodCount;

                    var nv = e.NewValue as EditCostViewModel;
                    if (nv.Continuous.HasValue)
                    {
                        _continuousRadioButton.IsChecked = nv.Continuous.Value;
                        if (nv.Continuous.Value)
                        {
                            _continuousRadioButton.IsChecked = true;
                            // Click is not raised by setting IsChecked in code, so the handler
                            // runs directly with a null sender and null args.
                            ContinuousRadioButton_Click(null, null);
                        }
                        else
                        {
                            _notContinuousRadioButton.IsChecked = true;
                            NotContinuousRadioButton_Click(null, null);
                        }
                    }
                    else
                    {
                        _continuousRadioButton.IsChecked = true; // continuous is default
                        ContinuousRadioButton_Click(null, null);
                    }
                }
            }

            // Passes every property change on, including the DataContext change handled above.
            base.OnPropertyChanged(e);
        }

        public event CostStreamerChangedHandler CostStreamerChanged = delegate { };

        private void ContinuousRadioButton_Click(object sender, RoutedEventArgs e)
        {
            InstallmentCountNumericUpDown.IsEnabled = false;
            InstallmentCountNumericUpDown.Foreground = new SolidColorBrush(Color.FromRgb(200, 200, 200));
            // A continuous cost needs no count, so the count's error does not hold it back.
            ValidationManager.ForgetObject(InstallmentCountNumericUpDown);

            if (this.DataContext != null && this.DataContext is EditCostViewModel)
            {
                var viewModel = this.DataContext as EditCostViewModel;
                // Also persists the default: a view model whose Continuous was unset becomes true
                // here.
                viewModel.Continuous = true;
            }

            if (sender == null && e == null)
            {
                var validationManager = this.Resources["ValidationManager"] as ValidationManager;
                var next = validationManager.HasError;
            }

            CostStreamerChanged();
            CommandManager.InvalidateRequerySuggested();
        }

        private void NotContinuousRadioButton_Click(object sender, RoutedEventArgs e)
        {
            InstallmentCountNumericUpDown.IsEnabled = true;
            InstallmentCountNumericUpDown.Foreground = new SolidColorBrush(Color.FromRgb(85, 80, 85));
            // Reverses the ForgetObject call made in continuous mode, so count errors again reach
            // the ValidationManager.
            ValidationManager.ObserveObject(InstallmentCountNumericUpDown);

            if (this.DataContext != null && this.DataContext is EditCostViewModel)
            {
                var viewModel = this.DataContext as EditCostViewModel;
                viewModel.Continuous = false;
            }

            CostStreamerChanged();
            CommandManager.InvalidateRequerySuggested();
        }
    }
}
