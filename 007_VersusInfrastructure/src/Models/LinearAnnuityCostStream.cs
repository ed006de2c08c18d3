/*
 * Produces installments that start at StartYear and repeat every Interval years up to the study
 * period's PeriodCount, with each value growing linearly with the year number. When Continuous is
 * false, the series also stops after InstallmentCount entries. Clone copies all six settings into
 * a new streamer.
 */
using System;
using System.Collections.Generic;

namespace Versus.Infrastructure.Models
{
    public class LinearAnnuityCostStream : ICostStreamer
    {
        public int StartYear { get; set; }
        public decimal InstallmentValue { get; set; }
        public int Interval { get; set; }
        public bool Continuous { get; set; }
        public int InstallmentCount { get; set; }
        public double Rate { get; set; }

        #region ICostStreamer Members

        public IEnumerable<CostEntry> GetStream(StudyPeriod studyPeriod)
        {
            var installmentCount = 0;
            // Years are absolute and PeriodCount is inclusive. For example, StartYear 2, Interval
            // 3 and PeriodCount 10 give years 2, 5 and 8.
            for (int year = this.StartYear; year <= studyPeriod.PeriodCount; year += this.Interval)
            {
                if (!this.Continuous)
                {
                    // This is checked lazily inside the loop, so the exception surfaces only once
                    // enumeration begins, and never when StartYear exceeds PeriodCount.
                    if (this.InstallmentCount <= 0)
                    {
                        throw new ArgumentException("Installment count must always be larger than zero and not equal to zero if Continuous is false");
                    }
                    else if (installmentCount == this.InstallmentCount)
                    {
                        break;
                    }
                }

                // Growth uses the absolute year, not the years since StartYear. InstallmentValue
                // 100 and Rate 0.05 at year 4 give 100 × (1 + 0.2) = 120.
                decimal value = this.InstallmentValue * (decimal)(1 + year * this.Rate);

                yield return new CostEntry { Year = year, Value = value };
                installmentCount++;
            }
        }

        public ICostStreamer Clone()
        {
            return new LinearAnnuityCostStream 
            {
                StartYear = this.StartYear,
                InstallmentValue = this.InstallmentValue,
                Interval = this.Interval,
                Continuous = this.Continuous,
                InstallmentCount = this.InstallmentCount,
                Rate = this.Rate
            };
        }

        #endregion
    }
}
