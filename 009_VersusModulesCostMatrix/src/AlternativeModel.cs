/*
 * Wraps one Alternative as a bindable item for a cost matrix view, alongside the cost breakdown
 * structure, budget, services and display settings passed in at construction. Net present value,
 * its formatted text and the baseline flag are not stored: each read asks the injected services
 * again. Because nothing is cached, an outside caller must call the internal On... methods when
 * the underlying numbers or the baseline change, so that bound views raise PropertyChanged and
 * re-read those properties. Commands are not created here but taken from a shared
 * VersusCommandsProxy.
 */
using System;
using System.Windows.Input;
using System.Windows;
using Versus.Infrastructure;
using System.ComponentModel;
using Versus.Infrastructure.Commands;
using Versus.Infrastructure.Models;
using Versus.Infrastructure.Services;
using Microsoft.Practices.Composite.Events;
using System.Windows.Media;


namespace Versus.Modules.CostMatrix
{
    public class AlternativeModel : INotifyPropertyChanged
    {
        /// <summary>
        /// These service and model references are assigned only in the constructor and have no
        /// setters, so they stay fixed for the object's lifetime.
        /// </summary>
        private INetPresentValueService _netPresentValueService;
        private ICurrencyFormatterService _currencyFormatter;
        private IBaselineAlternativeService _baselineAlternativeService;
        private IGraphicalUserInterfaceService _guiService;
        private CostBreakdownStructure _costBreakdownStructure;
        private Budget _budget;
        private IEventAggregator _eventAggregator;

        public INetPresentValueService NetPresentValueService
        { 
            get { return _netPresentValueService; } 
        }

        public ICurrencyFormatterService CurrencyFormatter
        { 
            get { return _currencyFormatter; }
        }

        public IBaselineAlternativeService BaselineAlternativeService
        {
            get { return _baselineAlternativeService; }
        }

        public IGraphicalUserInterfaceService GuiService
        {
            get { return _guiService; }
        }

        /// <summary>
        /// Setting this publicly changes what NPV, formatting and the baseline check compute from,
        /// but it raises no PropertyChanged of its own.
        /// </summary>
        public Alternative Alternative
        {
            get;
            set;
        }
        
        public CostBreakdownStructure CostBreakdownStructure
        {
            get { return _costBreakdownStructure; }
        }

        public Budget Budget
        {
            get { return _budget; }
        }

        #region Projects CommandS

        public ICommand EditAlternativeCommand
        {
            get;
            private set;
        }

        public ICommand RemoveAlternativeCommand
        {
            get;
            private set;
        }

        public ICommand SetBaselineAlternativeCommand
        {
            get;
            private set;
        }

        #endregion

        public ICommand EditCostCommand
        {
            get;
            private set;
        }

        public ICommand DeleteCostCommand
        {
            get;
            private set;
        }

        public StudyPeriod StudyPeriod
        {
            get;
            private set;
        }

        public SparklineType SparklineType
        {
            get;
            private set;
        }

        public AlternativeModel(
            Alternative alternative, 
            CostBreakdownStructure costBreakdownStructure,             
            Budget budget,
            INetPresentValueService netPresentValueService, 
            ICurrencyFormatterService currencyFormatter,
            IBaselineAlternativeService baselineAlternativeService,            
            IGraphicalUserInterfaceService guiService,
            IEventAggregator eventAggregator,
            Color backgroundGradientColor,
            StudyPeriod studyPeriod,
            SparklineType sparklineType,
            VersusCommandsProxy commandsProxy)                        
        {
            Alternative = alternative;
            _costBreakdownStructure = costBreakdownStructure;
            _budget = budget;
            _netPresentValueService = netPresentValueService;
            _baselineAlternativeService = baselineAlternativeService;
            _guiService = guiService;
            _eventAggregator = eventAggregator;
            _currencyFormatter = currencyFormatter;

            StudyPeriod = studyPeriod;
            SparklineType = sparklineType;

            BackgroundGradientColor = backgroundGradientColor;

            // The proxy's command properties are read once here, so if the proxy later gets
            // different command objects, this model keeps the old ones.
            EditAlternativeCommand = commandsProxy.EditAlternativeCommand;
            RemoveAlternativeCommand = commandsProxy.RemoveAlternativeCommand;
            SetBaselineAlternativeCommand = commandsProxy.SetBaselineAlternativeCommand;

            EditCostCommand = commandsProxy.EditCostCommand;
            DeleteCostCommand = commandsProxy.DeleteCostCommand;
        }

        public decimal NetPresentValue
        {
            get
            {
                // The discount rate comes from the alternative itself and the value is recomputed
                // on every read, so repeated bindings call the service each time.
                return _netPresentValueService.GetNPV(Alternative, Alternative.DiscountRate);
            }
        }


        public String FormattedNetPresentValue
        {
            get
            {
                BaselineComparison baselineComparison;
                // The baseline comparison result is discarded; only the text is returned, and it
                // can depend on which alternative is currently the baseline.
                return _baselineAlternativeService.FormatToString(Alternative, _netPresentValueService, _currencyFormatter, out baselineComparison);         
            }
        }

        public Color BackgroundGradientColor
        {
            get;
            internal set;            
        }

        public bool IsBaselineAlternative
        {
            get
            {
                // True only when the service's current baseline equals this model's Alternative
                // under the == operator, so the flag follows the shared service state.
                return _baselineAlternativeService.BaselineAlternative == Alternative;
            }
        }

        internal void OnAlternativeNetPresentValueChanged()
        {            
            // Only the formatted text is announced, not NetPresentValue, so views bound to the raw
            // number are not told to refresh.
            PropertyChanged(this, new PropertyChangedEventArgs("FormattedNetPresentValue"));
        }

        internal void OnCostCategoryNetPresentValueChanged(CostCategory costCategory)
        {
        }

        internal void OnBaselineAlternativeChanged()
        {            
            // Both names are raised because changing the baseline alters the flag and can alter
            // the formatted text through the baseline service.
            PropertyChanged(this, new PropertyChangedEventArgs("IsBaselineAlternative"));
            PropertyChanged(this, new PropertyChangedEventArgs("FormattedNetPresentValue"));
        }

        /// <summary>
        /// Lets outside code announce any property name, such as a cost-related binding this class
        /// does not raise itself.
        /// </summary>
        public void RaiseNotifyPropertyChanged(String property)
        {
            PropertyChanged(this, new PropertyChangedEventArgs(property));
        }

        #region INotifyPropertyChanged Members
        /// <summary>
        /// The empty delegate means PropertyChanged is never null, so the methods above can invoke
        /// it without a null check even when no view has subscribed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };

        #endregion
    }
}
