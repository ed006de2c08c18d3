/*
 * Computes net present values by discounting each yearly entry of a cost stream over the project's
 * study period and summing the results. The overloads build on each other: the alternative and
 * cost-category forms gather Cost objects from the budget and call the per-cost form, which
 * discounts each entry through GetDiscountedValue. Project, Budget and CostBreakdownStructure are
 * read from the repository on every access, so results follow its current state.
 */
using System;
using System.Collections.Generic;
using Versus.Infrastructure.Models;

namespace Versus.Infrastructure.Services
{
    public class NetPresentValueService : INetPresentValueService
    {
        private  VersusRepository _repository;

        public Project Project { get { return _repository.Project; } }
        public Budget Budget { get { return _repository.Budget; } }
        public CostBreakdownStructure CostBreakdownStructure {
            get { return _repository.CostBreakdownStructure; } 
        }

        public NetPresentValueService(VersusRepository repository)
        {
            _repository = repository;
        }

        /// <summary>
        /// A null streamer yields zero, and rate is read only when there are entries to discount.
        /// </summary>
        public decimal GetNPV(ICostStreamer costStreamer, DiscountRate rate)
        {
            decimal npv = 0;
            if (costStreamer != null)
            {
                var costs = costStreamer.GetStream(Project.StudyPeriod);
                foreach (var cost in costs)
                {
                    npv += GetDiscountedValue(cost.Value, rate.Rate, cost.Year);
                }
            }
            return npv;
        }

        public decimal GetNPV(Cost cost, DiscountRate rate)
        {
            decimal npv = 0;
            if (cost.CostStreamer != null)
            {
                var costs = cost.CostStreamer.GetStream(Project.StudyPeriod);
                foreach (var c in costs)
                {
                    npv += GetDiscountedValue(c.Value, rate.Rate, c.Year);
                }
            }
            return npv;
        }

        public decimal GetNPV(CostCategory costCategory, Alternative alternative, DiscountRate rate)
        {
            // costCategory can be a leaf, or a branch - if it's a branch, we have to check all leaves
            IEnumerable<CostCategory> leaves = CostBreakdownStructure.GetFrontier(costCategory);

            // The set keeps a Cost returned for several leaves from being summed more than once,
            // going by Cost's equality.
            HashSet<Cost> costs = new HashSet<global::Versus.Infrastructure.Models.Cost>();
            foreach (var leaf in leaves)
            {
                var tempCosts = Budget.GetCosts(leaf, alternative);

                foreach (var tempCost in tempCosts)
                {
                    costs.Add(tempCost);
                }
            }
            decimal npv = 0;
            foreach (var c in costs)
            {
                npv += GetNPV(c, rate);
            }
            return npv;
        }

        public decimal GetNPV(Alternative alternative, DiscountRate rate)
        {
            var costs = Budget.GetCosts(alternative);

            decimal npv = 0;
            foreach (var c in costs)
            {
                npv += GetNPV(c, rate);
            }
            return npv;
        }

        /// <summary>
        /// Divides the value by (1 + discount)^year; for example, 100 at 0.05 in year 2 gives 100 /
        /// 1.1025 ≈ 90.70, and year 0 leaves the value unchanged. A zero divisor, as with a
        /// discount of -1 and a positive year, returns 0.
        /// </summary>
        private static decimal GetDiscountedValue(decimal value, double discount, int year)
        {
            decimal divisor = (decimal)Math.Pow(1 + discount, year);
            decimal dividend = value;
            if (divisor == 0)
            {
                return 0;
            }
            return dividend / divisor;
        }
    }
}
