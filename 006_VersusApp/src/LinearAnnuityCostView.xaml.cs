/*
 * A details view for a linear annuity cost, where radio buttons choose between a continuous cost
 * and one with an installment count. When an EditCostViewModel becomes the DataContext, the
 * start-year validation maximum is set from the study period. The click handler that matches the
 * model's Continuous flag is then replayed, so the count field's enabled state, colour, validation
 * tracking and the model agree. Each click also raises CostStreamerChanged and asks WPF to
 * re-query command state.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Versus.Infrastructure;
using Versus.Infrastructure.ValidationRules;

namespace VersusApp
{
    /// <summary>
    /// Interaction logic for LinearAnnuityCostView.xaml
    /// </summary>
    public partial class LinearAnnuityCostView : UserControl, ICostStreamerDetailsView, ICostStreamerChanged
    {
        public EditCostViewModel ViewModel
        {
            get { return (EditCostViewModel)DataContext; }
            set { DataContext = value; }
        }

        public LinearAnnuityCostView()
        {
            InitializeComponent();
            InstallmentCountNumericUpDown.Foreground = new SolidColorBrush(Color.FromRgb(85, 80, 85));
            // The count field stays disabled until a DataContext with an EditCostViewModel selects
            // a mode.
            InstallmentCountNumericUpDown.IsEnabled = false;
        }

        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            if (e.Property == DataContextProperty)
            {
                var vm = e.NewValue as EditCostViewModel;
                if (vm != null)
                {
                    // The start year is limited to the study period length. For example, a
                    // PeriodCount of 30 allows years up to 30.
                    StartYearIntegerRangeValidationRule.Maximum = vm.StudyPeriod.PeriodCount;
                    // The handlers are called directly with null sender and args, which they do
                    // not use. They write the same Continuous value back into the model.
                    if (vm.Continuous != null)
                    {

                        _continuousRadioButton.IsChecked = vm.Continuous;
                        if (vm.Continuous == true)
                        {
                            _continuousRadioButton.IsChecked = true;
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
                        // A null Continuous is treated as continuous. The handler then sets
                        // model.Continuous to true, so after this the model no longer holds null.
                        _continuousRadioButton.IsChecked = true;
                        ContinuousRadioButton_Click(null, null);
                    }

                }
            }
            // Calling the base keeps WPF's normal handling of every property change, including
            // DataContext.
            base.OnPropertyChanged(e);

        }

        private void ContinuousRadioButton_Click(object sender, RoutedEventArgs e)
        {
            InstallmentCountNumericUpDown.IsEnabled = false;
            InstallmentCountNumericUpDown.Foreground = new SolidColorBrush(Color.FromRgb(200, 200, 200));
            // A continuous cost needs no count, so the count's error does not hold it back.
            ValidationManager.ForgetObject(InstallmentCountNumericUpDown);
            // Only the model update depends on the DataContext type. The field state and the
            // events apply either way.
            if (DataContext != null && DataContext is EditCostViewModel)
            {
                EditCostViewModel model = DataContext as EditCostViewModel;
                model.Continuous = true;
            }
            CostStreamerChanged();
            // Makes WPF re-evaluate CanExecute on commands, since the validation state they may
            // depend on has just changed.
            CommandManager.InvalidateRequerySuggested();
        }

        private void NotContinuousRadioButton_Click(object sender, RoutedEventArgs e)
        {
            InstallmentCountNumericUpDown.IsEnabled = true;
            InstallmentCountNumericUpDown.Foreground = new SolidColorBrush(Color.FromRgb(85, 80, 85));
            // Installments are in use, so errors in the count are tracked again.
            ValidationManager.ObserveObject(InstallmentCountNumericUpDown);
            if (DataContext != null && DataContext is EditCostViewModel)
            {
                EditCostViewModel model = DataContext as EditCostViewModel;
                model.Continuous = false;
            }
            CostStreamerChanged();
            CommandManager.InvalidateRequerySuggested();
        }

        public ValidationManager ValidationManager
        {
            get
            {
                // Looked up by key in the control's resources on every access.
                return (ValidationManager)Resources["ValidationManager"];
            }
        }

        /// <summary>
        /// The empty default delegate lets the handlers raise the event without a null check.
        /// </summary>
        public event CostStreamerChangedHandler CostStreamerChanged = delegate { };
    }
}
