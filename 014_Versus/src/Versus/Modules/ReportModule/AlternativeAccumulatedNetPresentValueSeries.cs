/*
 * Computes, for one alternative, the running total of discounted costs at each year of the study
 * period. Update rebuilds a dictionary keyed by year from 0 to PeriodCount. Each cost entry is
 * discounted by (1 + rate)^year and added to its own year and every later year, so each key ends
 * up holding the sum up to that year. GetAccumulatedNetPresentValues reads the keys back in year
 * order.
 */
using System;
using System.Collections.Generic;
using Reports;
using Versus.Infrastructure.Models;
namespace Versus.Modules.ReportModule
{
    public class AlternativeAccumulatedNetPresentValueSeries
    {
        private int _maxYear;
        private DiscountRate _discountRate;
        private Dictionary<int, decimal> _yearToNetPresentValueMapping;
        public AlternativeAccumulatedNetPresentValueSeries(Alternative alternative, Budget budget, StudyPeriod studyPeriod, DiscountRate discountRate)
        {
            _discountRate = discountRate;
            _yearToNetPresentValueMapping = new Dictionary<int, decimal>();
            Update(alternative, budget, studyPeriod);
        }
        public void Update(Alternative alternative, Budget budget, StudyPeriod studyPeriod)
        {
            _maxYear = studyPeriod.PeriodCount;
            // Clears keys 0 to _maxYear. Keys left over from an earlier, longer period stay in the
            // dictionary but are never read, because enumeration stops at _maxYear.
            ZeroMapping();
            var totalNPV = 0m; // Not needed but nice for debugging
            foreach (var cost in budget.GetCosts(alternative))
            {
                foreach (var costEntry in cost.CostStreamer.GetStream(studyPeriod))
                {
                    var year = costEntry.Year;
                    // For example, a value of 1000 in year 2 at a rate of 0.05 gives 1000 / 1.1025
                    // ≈ 907.03.
                    var npv = costEntry.Value / (decimal)Math.Pow(1 + _discountRate.Rate, year);
                    totalNPV += npv;
                    // Adds the discounted value to every year from its own year onward. An entry
                    // dated after PeriodCount adds nothing, and a year below 0 has no key, so +=
                    // throws KeyNotFoundException.
                    for (int yearIndex = year; yearIndex < _maxYear + 1; yearIndex++)
                    {
                        _yearToNetPresentValueMapping[yearIndex] += npv;
                    }
                }
            }
        }
        /// <summary>
        /// Lazily yields one pair per year from 0 to _maxYear, using the values present when it is
        /// enumerated.
        /// </summary>
        public IEnumerable<YearNetPresentValue> GetAccumulatedNetPresentValues()
        {
            for (int year = 0; year < this._maxYear + 1; year++)
            {
                decimal npv = _yearToNetPresentValueMapping[year];
                yield return new YearNetPresentValue(year, npv);
            }
        }
        private void ZeroMapping()
        {
            for (int year = 0; year < _maxYear + 1; year++)
            {
                _yearToNetPresentValueMapping[year] = 0m;
            }
        }
    }
}
