/*
 * Hosts one cost-entry child view, chosen by the cost type of the EditCostViewModel in
 * DataContext. It shows a cost chart and a formatted net present value only while neither this
 * control's validation manager nor the child's reports errors. Validation events from both
 * managers, and cost-streamer changes from the child, all go to RaiseHasValidationErrorChanged.
 * That method re-evaluates HasValidationError, rebuilds or hides the chart, and notifies
 * subscribers of HasValidationErrorChanged. Nothing is drawn before the Loaded event sets _loaded.
 * From then on SetupCostVisualizer builds _streamer from the view model's nullable fields, and
 * SetNPV reads that same _streamer, so the chart must be set up before the value is computed.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Versus.Infrastructure;
using Versus.Infrastructure.Models;
using Versus.Infrastructure.Services;

namespace VersusApp
{
    /// <summary>
    /// Interaction logic for MasterCostView.xaml
    /// </summary>
    public partial class MasterCostView : UserControl
    {
        #region Constructor
        public MasterCostView()
        {
            InitializeComponent();
            ValidationManager validationManager;

            //Relay the validation events of this view to the master cost view
            //Empty default invokation
            HasValidationErrorChanged += new HasValidationErrorChangedHandler(delegate(object param0, HasValidationErrorChangedEvent param1) { });

            // The manager is fetched by resource key, so a missing resource gives null and the
            // subscription on the next line throws.
            validationManager = (ValidationManager)Resources["ValidationManager"];
            // Detected and resolved both go to one handler, because the handler re-reads the
            // combined state rather than relying on which event fired.
            validationManager.ValidationErrorsDetected += new EventHandler(ValidationHandler);
            validationManager.ValidationErrorsResolved += new EventHandler(ValidationHandler);
            
            Loaded += new RoutedEventHandler(MasterCostView_Loaded);

            // Once loaded, an error report also runs SetupCostVisualizer, whose error branch hides
            // the chart, shows the placeholder text and clears the net present value; a false
            // report does nothing here.
            HasValidationErrorChanged += (sender, args)=>
                                             {
                                                 if (_loaded && args.HasValidationError)
                                                 {
                                                     SetupCostVisualizer();
                                                 }
                                             };
        }
        #endregion Constructor
        
        #region Field
        /// <summary>
        /// Set by the Loaded handler and never cleared; it gates both
        /// RaiseHasValidationErrorChanged and SetupCostVisualizer, so no chart is built before the
        /// Loaded event.
        /// </summary>
        private bool _loaded;
        /// <summary>
        /// Built by the latest SetupCostVisualizer run that passed validation and read by SetNPV;
        /// it keeps its last value while errors hide the chart.
        /// </summary>
        private ICostStreamer _streamer;
        #endregion Field
        
        #region Event Handler
        #region Loaded
        /// <summary>
        /// _loaded must be set first, because the constructor's handler and SetupCostVisualizer
        /// both skip drawing while it is false. The event is raised directly rather than through
        /// RaiseHasValidationErrorChanged, so subscribers receive the current state whether or not
        /// it is an error. The final SetupCostVisualizer call then draws either the chart or the
        /// placeholder.
        /// </summary>
        private void MasterCostView_Loaded(object sender, RoutedEventArgs e)
        {
            _loaded = true;
            HasValidationErrorChanged(this, new HasValidationErrorChangedEvent(HasValidationError));
            SetupCostVisualizer();
        }
        #endregion Loaded

        #region ValidationErrorsResolved, ValidationErrorDetected
        /// <summary>
        /// Shared by this control's manager and the hosted child's manager; it ignores the sender
        /// and re-evaluates the whole state.
        /// </summary>
        private void ValidationHandler(object sender, EventArgs args)
        {
            RaiseHasValidationErrorChanged();
        }
        #endregion ValidationErrorsResolved, ValidationErrorDetected
        #endregion Event Handler
        
        #region Public Property
        /// <summary>
        /// True when this control's manager has an error, when the hosted child's manager has one,
        /// or when no ICostStreamerDetailsView child is hosted at all, so an empty housing counts
        /// as invalid. For example, with no error here but a hosted detail view whose manager
        /// reports an error, the second branch returns true; with neither in error it falls through
        /// to false.
        /// </summary>
        public bool HasValidationError
        {
            get
            {
                ValidationManager validationManager;

                validationManager = (ValidationManager)Resources["ValidationManager"];

                if (validationManager.HasError)
                {
                    return true;
                }
                else if(CostViewHousing.Child != null && CostViewHousing.Child is ICostStreamerDetailsView)
                {
                    ValidationManager costViewValidationManager = (CostViewHousing.Child as ICostStreamerDetailsView).ValidationManager;

                    if (validationManager.HasError || costViewValidationManager.HasError)
                    {
                        return true;
                    }
                }
                else
                {
                    // Reached when the housing is empty or holds a view of another type, which
                    // keeps the chart hidden until a detail view is hosted.
                    return true;
                }

                return false;
            } 
        }
        /// <summary>
        /// Both services must be set for SetNPV to fill the value box; if either is null, the box
        /// keeps its previous text.
        /// </summary>
        public INetPresentValueService NetPresentValueService { get; set; }
        public ICurrencyFormatterService CurrencyFormatterService { get; set; }
        #endregion Public Property

        #region Public Events
        /// <summary>
        /// Never null, because the constructor attaches an empty handler first; every raise site
        /// therefore invokes it without a null check.
        /// </summary>
        public event HasValidationErrorChangedHandler HasValidationErrorChanged;
        #endregion Public Events

        #region Protected Method
        /// <summary>
        /// Reacts only to DataContext changes. A new EditCostViewModel replaces the hosted child:
        /// handlers on the previous child are detached first, so the discarded view no longer
        /// drives this control. Then a view matching CostType is created, given the view model, and
        /// subscribed before it is placed in the housing. Any other value, including null, empties
        /// the housing.
        /// </summary>
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);

            if (e.Property == FrameworkElement.DataContextProperty)
            {
                var viewModel = e.NewValue as EditCostViewModel;

                if (viewModel != null)
                {
                    //release old control events
                    if (CostViewHousing.Child != null)
                    {
                        ICostStreamerDetailsView view = CostViewHousing.Child as ICostStreamerDetailsView;

                        view.ValidationManager.ValidationErrorsDetected -= ValidationHandler;
                        view.ValidationManager.ValidationErrorsResolved -= ValidationHandler;

                        if (CostViewHousing.Child is ICostStreamerChanged)
                        {
                            ((ICostStreamerChanged)CostViewHousing.Child).CostStreamerChanged -= CostStreamerChangedHandler;
                        }
                    }
                    #region Create new Cost View
                    // Each of the four branches repeats the same wiring with a different view
                    // type.
                    if (viewModel.CostType == CostType.OnceOffCost)
                    {
                        var view = new OnceOffCostView();
                        view.ViewModel = viewModel;
                        view.ValidationManager.ValidationErrorsDetected += ValidationHandler;
                        view.ValidationManager.ValidationErrorsResolved += ValidationHandler;

                        CostViewHousing.Child = view;
                    }
                    else if (viewModel.CostType == CostType.ConstantAnnuity)
                    {
                        var view = new ConstantAnnuityCostView();
                        view.ViewModel = viewModel;
                        view.ValidationManager.ValidationErrorsDetected += ValidationHandler;
                        view.ValidationManager.ValidationErrorsResolved += ValidationHandler;

                        CostViewHousing.Child = view;
                    }
                    else if (viewModel.CostType == CostType.LinearAnnuity)
                    {
                        var view = new LinearAnnuityCostView();
                        view.ViewModel = viewModel;
                        view.ValidationManager.ValidationErrorsDetected += ValidationHandler;
                        view.ValidationManager.ValidationErrorsResolved += ValidationHandler;

                        CostViewHousing.Child = view;
                    }
                    else if (viewModel.CostType == CostType.CompoundedAnnuity)
                    {
                        var view = new CompoundedAnnuityCostView();
                        view.ViewModel = viewModel;
                        view.ValidationManager.ValidationErrorsDetected += ValidationHandler;
                        view.ValidationManager.ValidationErrorsResolved += ValidationHandler;

                        CostViewHousing.Child = view;
                    }
                    //Subscribe new control
                    if (CostViewHousing.Child is ICostStreamerChanged)
                    {
                        ((ICostStreamerChanged)CostViewHousing.Child).CostStreamerChanged += CostStreamerChangedHandler;
                    }
                    // Raised even before Loaded, unlike RaiseHasValidationErrorChanged, so a
                    // parent learns the new view's state at once; the constructor's handler still
                    // skips the chart until loaded.
                    HasValidationErrorChanged(this, new HasValidationErrorChangedEvent(HasValidationError));
                 #endregion Create new Cost View
                }
                else
                {
                    //release old child
                    CostViewHousing.Child = null;
                    // With the housing empty, HasValidationError evaluates to true, so this always
                    // reports an error.
                    HasValidationErrorChanged(this, new HasValidationErrorChangedEvent(HasValidationError));
                }
            }
        }
        #region event Handling

        /// <summary>
        /// Raised by the hosted child when its cost data changes; it goes through the same
        /// re-evaluation, so the chart and net present value follow edits that leave the validation
        /// state unchanged.
        /// </summary>
        private void CostStreamerChangedHandler()
        {
            RaiseHasValidationErrorChanged();
        }
        /// <summary>
        /// Does nothing before Loaded. With an error it only notifies, and the constructor's
        /// handler then hides the chart. Without one it rebuilds the chart and net present value
        /// first, so subscribers told false see the updated display.
        /// </summary>
        private void RaiseHasValidationErrorChanged()
        {
            if (_loaded)
            {
                if (HasValidationError)
                {
                    HasValidationErrorChanged(this, new HasValidationErrorChangedEvent(true));
                }
                else
                {
                    SetupCostVisualizer();

                    HasValidationErrorChanged(this, new HasValidationErrorChangedEvent(false));
                }
            }
        }
        #endregion
        #endregion
        #region Private Method
        /// <summary>
        /// Computes the net present value of _streamer at the view model's discount rate and writes
        /// it in the current currency format, so it must run after SetupCostVisualizer has assigned
        /// _streamer; passing false blanks the box.
        /// </summary>
        private void SetNPV(bool set)
        {
            if (set)
            {
                if (NetPresentValueService != null && CurrencyFormatterService != null)
                {
                    // Called with true only from SetupCostVisualizer's valid branch, which has
                    // already read DataContext as an EditCostViewModel.
                    DiscountRate discountRate = new DiscountRate((DataContext as EditCostViewModel).DiscountRate);
                    decimal npv = NetPresentValueService.GetNPV(_streamer, discountRate);
                    NetPresentValueTextBox.Text = CurrencyFormatterService.FormatToString(npv, CurrencyFormatterService.CurrentCurrencyFormatInfo);
                }
            }
            else
            {
                NetPresentValueTextBox.Text = string.Empty;
            }
        }
        /// <summary>
        /// The .Value reads rely on validation: every field the cost type needs is in error while it
        /// is empty. The count may be empty for a continuous cost, whose stream ignores it.
        /// </summary>
        private void SetupCostVisualizer()
        {
            // Both conditions are rechecked because this method is also reached from the Loaded
            // handler and the constructor's event handler, and a .Value read on an empty nullable
            // field would throw.
            if (HasValidationError == false && _loaded)
            {
                // Stays null if CostType matches none of the four branches, in which case the
                // visualizer receives null.
                CostVisualizerViewModel viewModel = null;
                EditCostViewModel editCost = DataContext as EditCostViewModel;
                
                if (editCost.CostType == CostType.OnceOffCost)
                {
                    #region OnceOffCostStreamer
                    _streamer = new OnceOffCostStreamer
                                   {
                                       StartYear = editCost.StartYear.Value
                                       , InstallmentValue = editCost.InstallmentValue.Value
                                   };
                    viewModel = new CostVisualizerViewModel(_streamer
                        , (DataContext as EditCostViewModel).StudyPeriod
                        , new DiscountRate((DataContext as EditCostViewModel).DiscountRate));
                    #endregion OnceOffCostStreamer
                }
                else if (editCost.CostType == CostType.ConstantAnnuity)
                {
                    #region ConstantAnnuityCostStreamer
                    // InstallmentCount alone uses GetValueOrDefault, so an empty count becomes its
                    // type's default instead of throwing; every other field read here must hold a
                    // value.
                    _streamer = new ConstantAnnuityCostStreamer
                     {
                         StartYear = editCost.StartYear.Value
                         , InstallmentValue = editCost.InstallmentValue.Value
                         , Continuous = editCost.Continuous.Value
                         , InstallmentCount = editCost.InstallmentCount.GetValueOrDefault()
                         , Interval = editCost.Interval.Value
                     };
                    viewModel = new CostVisualizerViewModel(_streamer
                        , (DataContext as EditCostViewModel).StudyPeriod
                        , new DiscountRate((DataContext as EditCostViewModel).DiscountRate));
                    #endregion ConstantAnnuityCostStreamer
                }
                else if (editCost.CostType == CostType.LinearAnnuity)
                {
                    #region LinearAnnuityCostStreamer
                    // Same fields as the constant annuity plus Rate, taken from RateOverInflation;
                    // the compounded branch below builds the same set for a different streamer
                    // type.
                    _streamer = new LinearAnnuityCostStream
                     {
                         StartYear = editCost.StartYear.Value
                         , InstallmentValue = editCost.InstallmentValue.Value
                         , Continuous = editCost.Continuous.Value
                         , InstallmentCount = editCost.InstallmentCount.GetValueOrDefault()
                         , Interval = editCost.Interval.Value
                         , Rate = editCost.RateOverInflation.Value
                     };
                    viewModel = new CostVisualizerViewModel(_streamer
                        , (DataContext as EditCostViewModel).StudyPeriod
                        , new DiscountRate((DataContext as EditCostViewModel).DiscountRate));
                    #endregion LinearAnnuityCostStreamer
                }
                else if (editCost.CostType == CostType.CompoundedAnnuity)
                {
                    #region CompoundedAnnuityCostStreamer
                    _streamer = new CompoundedAnnuityCostStream
                     {
                         StartYear = editCost.StartYear.Value
                         , InstallmentValue = editCost.InstallmentValue.Value
                         , Continuous = editCost.Continuous.Value
                         , InstallmentCount = editCost.InstallmentCount.GetValueOrDefault()
                         , Interval = editCost.Interval.Value
                         , Rate = editCost.RateOverInflation.Value
                     };
                    viewModel = new CostVisualizerViewModel(_streamer
                        , (DataContext as EditCostViewModel).StudyPeriod
                        , new DiscountRate((DataContext as EditCostViewModel).DiscountRate));
                    #endregion CompoundedAnnuityCostStreamer
                }

                // The chart and the placeholder text are toggled as a pair, so in either branch
                // exactly one of them is visible.
                CostVisualizer.Visibility = Visibility.Visible;
                CostVisualizer.ViewModel = viewModel;

                CostVisualizerTextBlock.Visibility = Visibility.Hidden;

                // Runs after _streamer has been replaced above, so the displayed value matches the
                // chart.
                SetNPV(true);
            }
            else
            {
                CostVisualizerTextBlock.Visibility = Visibility.Visible;
                CostVisualizer.Visibility = Visibility.Hidden;

                SetNPV(false);
            }
        }
        #endregion Private Method
    }
}
