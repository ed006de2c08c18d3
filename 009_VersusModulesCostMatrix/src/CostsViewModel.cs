/*
 * Exposes one cost category's costs for one alternative in a budget as a bindable WPF control.
 * Each read of Costs wraps the budget's current costs in new CostViewModel objects. Setting
 * CostCategory, or calling OnCostAdded or OnCostChanged, raises PropertyChanged so that bound
 * views read the values again. The services, commands, study period and sparkline type are only
 * handed on to each CostViewModel.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Versus.Infrastructure.Models;
using System.Windows.Input;
using Versus.Infrastructure.Services;
using System.Windows;
using System.Windows.Controls;
using Versus.Infrastructure;

namespace Versus.Modules.CostMatrix
{
    public class CostsViewModel : Control, INotifyPropertyChanged
    {
        private INetPresentValueService _netPresentValueService;
        private ICurrencyFormatterService _currencyFormatterService;

        private Budget _budget;
        private Alternative _alternative;
        private CostCategory _costCategory;
        private ICommand _editCostCommand;
        private ICommand _deleteCostCommand;
        private StudyPeriod _studyPeriod;
        private SparklineType _sparklineType;

        public CostCategory CostCategory
        {
            get { return _costCategory; }
            set
            {
                _costCategory = value;
                if (PropertyChanged != null)
                {
                    // Costs, Header, Description and DescriptionVisibility all read _costCategory,
                    // so all four are raised together. No event is raised under the name
                    // "CostCategory" itself.
                    PropertyChanged(this, new PropertyChangedEventArgs("Costs"));
                    PropertyChanged(this, new PropertyChangedEventArgs("Header"));
                    PropertyChanged(this, new PropertyChangedEventArgs("Description"));
                    PropertyChanged(this, new PropertyChangedEventArgs("DescriptionVisibility"));
                }
            }
        }

        /// <summary>
        /// Costs is rebuilt on every read, so raising "Costs" is what makes bindings enumerate it
        /// again. Callers must call this after changing the budget, or the view keeps showing the
        /// old list.
        /// </summary>
        public void OnCostAdded()
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs("Costs"));
        }

        public void OnCostChanged()
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs("Costs"));
        }

        public CostsViewModel(INetPresentValueService netPresentValueService, ICurrencyFormatterService currencyFormatterService, Budget budget, Alternative alternative, CostCategory costCategory, ICommand editCostCommand, ICommand deleteCostCommand, StudyPeriod studyPeriod, SparklineType sparklineType)
        {
            _netPresentValueService = netPresentValueService;
            _currencyFormatterService = currencyFormatterService;

            _budget = budget;
            _alternative = alternative;
            _costCategory = costCategory;
            _editCostCommand = editCostCommand;
            _deleteCostCommand = deleteCostCommand;
            _studyPeriod = studyPeriod;
            _sparklineType = sparklineType;

            // Bindings inside this control resolve against the view model's own properties.
            this.DataContext = this;
        }

        public IEnumerable<CostViewModel> Costs
        {
            get
            {
                // The budget is queried only when the sequence is enumerated. Each enumeration
                // makes new CostViewModel instances, so item identity is not kept between reads.
                foreach (var cost in _budget.GetCosts(_costCategory, _alternative))
                {
                    yield return new CostViewModel(_netPresentValueService, _currencyFormatterService, _alternative, cost, _editCostCommand, _deleteCostCommand, _studyPeriod, _sparklineType);
                }
            }
        }

        public string Header
        {
            get { return _costCategory.Name; }
        }

        public string Description
        {
            get { return _costCategory.Description; }
        }

        public Visibility DescriptionVisibility
        {
            get 
            {
                // A null or empty description gives Collapsed, so the description takes no layout
                // space.
                if (!string.IsNullOrEmpty(Description))
                    return Visibility.Visible;
                else
                    return Visibility.Collapsed;         
            }
        }

        #region INotifyPropertyChanged Members

        /// <summary>
        /// Raised only when handlers are attached, because every raise above is guarded by a null
        /// check.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion
    }
}
