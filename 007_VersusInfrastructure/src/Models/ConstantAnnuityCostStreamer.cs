/*
 * Produces a flat annuity: the same InstallmentValue at StartYear and every Interval years after,
 * up to the study period's PeriodCount. It stops after InstallmentCount entries unless Continuous
 * is set. Equality compares the settings, but ignores InstallmentCount when both streamers are
 * continuous, because the count is then never read.
 */
using System;
using System.Collections.Generic;

using System.Windows.Controls;

namespace Versus.Infrastructure.Models
{
    public class ConstantAnnuityCostStreamer : ICostStreamer, IEquatable<ConstantAnnuityCostStreamer>
    {
        

        public int StartYear
        { get; set; }
        public decimal InstallmentValue
        { get; set; }
        public int Interval
        { get; set; }
        public bool Continuous
        { get; set; }
        public int InstallmentCount
        { get; set; }

        /// <summary>
        /// The defaults describe a single zero-value installment in year 0.
        /// </summary>
        public ConstantAnnuityCostStreamer()
        {
            StartYear = 0;
            InstallmentValue = 0;
            Interval = 1;
            Continuous = false;
            InstallmentCount = 1;
        }

        public IEnumerable<CostEntry> GetStream(StudyPeriod studyPeriod)
        {
            int installmentCounter= 0;
            // Example: StartYear 2, Interval 3, InstallmentCount 2 and PeriodCount 20 yield years
            // 2 and 5. With Continuous set, the same settings yield 2, 5, 8, 11, 14, 17 and 20.
            for (int i = StartYear; i <= studyPeriod.PeriodCount; i+=Interval)
            {
                if (!Continuous)
                {
                    // This throws only when enumeration reaches a year in range, not when the
                    // property is set.
                    if (InstallmentCount <= 0) throw new ArgumentException("Installment count must always be larger than zero and not equal to zero if Continuous is false");
                    if (installmentCounter == InstallmentCount) break;
                }
                var entry = new CostEntry
                {
                    Year = i,
                    Value = InstallmentValue
                };
                yield return entry;
                installmentCounter++;
            }
        }


        public ICostStreamer Clone()
        {
            return new ConstantAnnuityCostStreamer
            {
                StartYear = StartYear,
                InstallmentValue = InstallmentValue,
                Interval = Interval,
                Continuous = Continuous,
                InstallmentCount = InstallmentCount
            };
        }

        public bool Equals(ConstantAnnuityCostStreamer other)
        {
            if (other == null) return false;
            var sameStaticParameters = StartYear == other.StartYear
                     && InstallmentValue == other.InstallmentValue
                       && Interval == other.Interval
                         && Continuous == other.Continuous;
            if (!sameStaticParameters) return false;
            // Continuous streams never read InstallmentCount, so a differing count doesn't make
            // them unequal.
            if (Continuous)
            {
                //they are both continuous and share the same static parameters
                return true;
            }
            else
            {
                if (InstallmentCount != other.InstallmentCount) return false;
                return true;
            }
        }
        public override bool Equals(object obj)
        {
            // Any object that isn't a ConstantAnnuityCostStreamer, including null, is unequal.
            var other = obj as ConstantAnnuityCostStreamer;
            if (other == null) return false;
            return Equals(other);
        }
    }
}
