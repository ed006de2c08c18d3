using Versus.Infrastructure;

namespace VersusApp
{
    /// <summary>
    /// A UserControl for editing a once-off cost.
    /// </summary>
    public partial class OnceOffCostView : System.Windows.Controls.UserControl, ICostStreamerDetailsView
    {
        /// <summary>
        /// Gets or sets the EditCostViewModel.
        /// </summary>
        public EditCostViewModel ViewModel 
        {
            get { return (EditCostViewModel) DataContext; }
            set { DataContext = value; }
        }

        /// <summary>
        /// Instantiate a OnceOffCostView.
        /// </summary>
        public OnceOffCostView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// ValidationRule is not a DependencyObject, so Maximum cannot be bound in XAML and is
        /// reset here whenever the DataContext changes.
        /// </summary>
        protected override void OnPropertyChanged(System.Windows.DependencyPropertyChangedEventArgs e)
        {
            if (e.Property == System.Windows.FrameworkElement.DataContextProperty)
            {
                // Start years above the study period's period count fail validation.
                var newv = e.NewValue as EditCostViewModel;
                if (newv != null)
                    StartYearIntegerRangeValidationRule.Maximum = newv.StudyPeriod.PeriodCount;
            }
            base.OnPropertyChanged(e);
        }

        public ValidationManager ValidationManager
        {
            get { return (ValidationManager) Resources["ValidationManager"]; }
        }

    }
}
