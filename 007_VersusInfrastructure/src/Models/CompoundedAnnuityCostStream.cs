/*
 * Generates a cost stream whose installments grow by compound interest, one entry every Interval
 * years from StartYear up to the study period's PeriodCount. The stream either runs without end or
 * stops after InstallmentCount entries, and Clone copies every setting into a new instance.
 */
using System;
using System.Collections.Generic;

using System.Windows.Controls;

namespace Versus.Infrastructure.Models
{
    public class CompoundedAnnuityCostStream : ICostStreamer
    {
        public int StartYear
        { get;set;}
        public decimal InstallmentValue
        {get;set;}
        public int Interval
        { get; set; }
        public bool Continuous
        { get; set; }
        public int InstallmentCount
        { get; set; }
        public double Rate{get;set;}


        public IEnumerable<CostEntry> GetStream(StudyPeriod studyPeriod)
        {
            CostEntry entry;
            decimal currentValue;
            int installmentCounter = 0;

            // Years are absolute indices, so the growth factor below uses the year itself, not the
            // years elapsed since StartYear.
            for (int i = StartYear; i <= studyPeriod.PeriodCount; i += Interval)
            {
                if (!Continuous)
                {
                    // This check runs lazily on the first iteration, so an invalid count only
                    // throws once the stream is enumerated and StartYear falls within the period.
                    if (InstallmentCount <= 0) throw new ArgumentException("Installment count must always be larger than zero and not equal to zero if Continuous is false");
                    if (installmentCounter == InstallmentCount) break;
                }
                // Example: InstallmentValue 100, Rate 0.05 and year 2 give 100 × 1.05² = 110.25.
                currentValue = InstallmentValue * (decimal)Math.Pow(1 + Rate, i);
                entry = new CostEntry{Year = i, Value = currentValue};
                yield return entry;
                installmentCounter++;
            }
        }


        public ICostStreamer Clone()
        {
            return new CompoundedAnnuityCostStream
            {
                StartYear = this.StartYear,
                InstallmentValue = this.InstallmentValue,
                Interval = this.Interval,
                Continuous = this.Continuous,
                InstallmentCount = this.InstallmentCount,
                Rate = this.Rate
            };
        }
    }
}
