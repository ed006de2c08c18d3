/*
 * Computes, for one alternative, the running total of its discounted costs for each study year,
 * using the alternative's own discount rate. It then maps that total to drawing coordinates, with
 * 20 units per year on x and the total truncated to an integer on y. The constructor does all the
 * work, so the points are ready as soon as the object exists.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Versus.Infrastructure.Models;
using System.Windows.Media;

namespace Versus.Modules.SensitivityAnalysisPage.SensitivityAnalysisPage
{
    public class AlternativeChartViewModel
    {
        private Alternative _alternative;
        private VersusRepository _repository;
        /// <summary>
        /// Maps each study year to the running total of present values up to that year.
        /// </summary>
        private Dictionary<int, decimal> _costPoints;
        /// <summary>
        /// Holds the drawing points; it is public so that a Polyline can use it directly as its
        /// Points.
        /// </summary>
        public PointCollection _pointCollection;
        private int _periodCount;

        public AlternativeChartViewModel(Alternative alternative, VersusRepository repository)
        {
            _alternative = alternative;
            _repository = repository;
            // Adds one because years run from 0 through PeriodCount inclusive; a 3-year period
            // gives 4 years.
            _periodCount = repository.Project.StudyPeriod.PeriodCount + 1;
            _pointCollection = new PointCollection();
            _costPoints = new Dictionary<int, decimal>();
            for (int i = 0; i < _periodCount; i++ )
            {
                _costPoints.Add(i, new Decimal(0));
            }
            DoIt();   
        }

        private void DoIt()
        {
            // Discounts with the alternative's own rate, not the page's adjustable rate.
            IEnumerable<Cost> costs = _repository.Budget.GetCosts(_alternative);
            int year;
            decimal presentValue;
            int accumulatedYear;

            foreach (Cost cost in costs)
            {
                IEnumerable<CostEntry> costEntries = cost.CostStreamer.GetStream(_repository.Project.StudyPeriod);
            
                foreach (CostEntry costEntry in costEntries)
                {
                    year = costEntry.Year;
                    presentValue = costEntry.Value / (decimal)Math.Pow((1 + _alternative.DiscountRate.Rate), costEntry.Year);
                    // Adds the value to its year and each later year; a year at or beyond
                    // _periodCount adds nothing, and a negative year throws KeyNotFoundException.
                    for (accumulatedYear = year; accumulatedYear < _periodCount; accumulatedYear++)
                    {
                        _costPoints[accumulatedYear] += presentValue;
                    }
                }
            }
            // Spaces years 20 units apart; with 4 years, x takes the values 0, 20, 40 and 60.
            int x_increment = 20;
            for (int year_idx = 0; year_idx < _periodCount; year_idx++)
            {
                int x = x_increment * year_idx;
                // Truncates toward zero, and the decimal-to-int cast throws OverflowException for
                // totals outside the int range.
                int y = (int)_costPoints[year_idx];
                _pointCollection.Add(new Point(x, y)); 
            }
        }
    }
}
