/*
 * Holds the one alternative chosen as baseline and turns net present values into display strings
 * relative to it. The constructor subscribes to PreAlternativeRemovedEvent, so removing the
 * baseline alternative clears it. The setter publishes BaselineAlternativeChangedEvent only when
 * the value actually changes. Both FormatToString overloads follow the same three cases: one
 * covers a whole alternative and the other a single cost category. Each value comes from the NPV
 * service at the alternative's own discount rate.
 */
using System;
using Versus.Infrastructure.Models;
using Microsoft.Practices.Composite.Events;
using Versus.Infrastructure.Events;

namespace Versus.Infrastructure.Services
{
    public class BaselineAlternativeService : IBaselineAlternativeService
    {
        IEventAggregator _eventAggregator;
        Alternative _baselineAlternative;
        CurrencyFormatInfo _currencyFormatInfo;

        public BaselineAlternativeService(IEventAggregator eventAggregator)
        {
            _eventAggregator = eventAggregator;
            _currencyFormatInfo = new CurrencyFormatInfo();

            eventAggregator.GetEvent<PreAlternativeRemovedEvent>().Subscribe(OnPreAlternativeRemoved);
        }

        private void OnPreAlternativeRemoved(Alternative alternative)
        {
            // Going through the property rather than the field means clearing the baseline also
            // publishes the change event, with null as its value.
            if (BaselineAlternative == alternative)
                BaselineAlternative = null;
        }

        public Alternative BaselineAlternative
        {
            get { return _baselineAlternative; }
            set
            {
                // Assigning the same alternative again publishes nothing, so subscribers only hear
                // about real changes, including a change to null.
                if (_baselineAlternative != value)
                {
                    _baselineAlternative = value;
                    _eventAggregator.GetEvent<BaselineAlternativeChangedEvent>().Publish(value);
                }
            }
        }

        public string FormatToString(Alternative alternative, INetPresentValueService npvService, ICurrencyFormatterService currencyFormatterService, out BaselineComparison baselineComparison)
        {
            // With no baseline set, the alternative's own NPV is shown as a plain currency amount
            // and no comparison is reported.
            if (BaselineAlternative == null)
            {
                decimal alternativeNPV = npvService.GetNPV(alternative, alternative.DiscountRate);
                baselineComparison = BaselineComparison.NotApplicable;
                return currencyFormatterService.FormatToString(alternativeNPV);
            }

            // The baseline itself shows the fixed label instead of a zero difference.
            if (BaselineAlternative == alternative)
            {
                baselineComparison = BaselineComparison.NotApplicable;
                return FormatBaselineString();
            }

            // Each side is discounted at its own rate, so the comparison is between the two NPVs
            // as each alternative defines them. Example: baseline 1000 and alternative 750 give
            // LessThanBaseline and a difference of -250.
            decimal baselineNPV = npvService.GetNPV(BaselineAlternative, BaselineAlternative.DiscountRate);
            decimal alternativeNPV2 = npvService.GetNPV(alternative, alternative.DiscountRate);

            // Equal NPVs fall to the last branch and report NotApplicable, which matches the "="
            // string the diff formatter returns for them.
            if (alternativeNPV2 < baselineNPV)
                baselineComparison = BaselineComparison.LessThanBaseline;
            else if (alternativeNPV2 > baselineNPV)
                baselineComparison = BaselineComparison.GreaterThanBaseline;
            else
                baselineComparison = BaselineComparison.NotApplicable;

            return FormatDiffString(baselineNPV, alternativeNPV2, currencyFormatterService);
        }

        /// <summary>
        /// Same cases as the overload above, but every NPV is taken for the given cost category
        /// only.
        /// </summary>
        public string FormatToString(Alternative alternative, 
                                     CostCategory costCategory, 
                                     INetPresentValueService npvService, 
                                     ICurrencyFormatterService currencyFormatterService, 
                                     out BaselineComparison baselineComparison)
        {
            if (BaselineAlternative == null)
            {
                decimal alternativeNPV = npvService.GetNPV(costCategory, alternative, alternative.DiscountRate);

                baselineComparison = BaselineComparison.NotApplicable;
                return currencyFormatterService.FormatToString(alternativeNPV);
            }

            if (BaselineAlternative == alternative)
            {
                baselineComparison = BaselineComparison.NotApplicable;
                return FormatBaselineString();
            }

            decimal baselineNPV = npvService.GetNPV(costCategory, BaselineAlternative, BaselineAlternative.DiscountRate);
            decimal alternativeNPV2 = npvService.GetNPV(costCategory, alternative, alternative.DiscountRate);

            if (alternativeNPV2 < baselineNPV)
                baselineComparison = BaselineComparison.LessThanBaseline;
            else if (alternativeNPV2 > baselineNPV)
                baselineComparison = BaselineComparison.GreaterThanBaseline;
            else
                baselineComparison = BaselineComparison.NotApplicable;
            
            return FormatDiffString(baselineNPV, alternativeNPV2, currencyFormatterService);
        }

        private string FormatBaselineString()
        {
            return "Basis";
        }

        /// <summary>
        /// Returns the alternative minus the baseline as a signed string. Zero gives "="; otherwise
        /// the result is a "- " or "+ " prefix followed by the formatter's output for the absolute
        /// value, so the formatter only ever receives a non-negative amount. Example: baseline 1000
        /// and amount 750 give a diff of -250 and "- " plus the formatted 250.
        /// </summary>
        private string FormatDiffString(decimal baselineAmount, decimal amount, ICurrencyFormatterService currencyFormatterService)
        {
            decimal diff = amount - baselineAmount;

            decimal absDiff = Math.Abs(diff);

            string sign = "";

            if (diff == 0)
                return "=";
            else if (diff < 0)
                sign = "- ";
            else if (diff > 0)
                sign = "+ ";

            return sign + currencyFormatterService.FormatToString(absDiff);    
        }
    }
}
