/*
 * A cost streamer for a single payment. GetStream yields at most one entry, InstallmentValue at
 * StartYear, and Clone copies both values into a new instance. Equality compares only those two
 * values, so separate instances with the same year and amount compare equal.
 */
#region Using Statements

using System;
using System.Collections.Generic;

#endregion

namespace Versus.Infrastructure.Models
{
    public class OnceOffCostStreamer : ICostStreamer, IEquatable<OnceOffCostStreamer>
    {
        #region Constructors

        /// <summary>
        /// Leaves StartYear and InstallmentValue at their defaults of zero until they are set
        /// through the properties.
        /// </summary>
        public OnceOffCostStreamer()
        {
        }

        public OnceOffCostStreamer(Int32 startYear, Decimal installmentValue)
        {
            this.StartYear = startYear;
            this.InstallmentValue = installmentValue;
        }

        #endregion

        #region Implementation of ICostStreamer

        public Int32 StartYear { get; set; }

        public Decimal InstallmentValue { get; set; }

        /// <summary>
        /// Returns a stream of values with the specified starting point
        /// in the <see cref="StudyPeriod"/>.
        /// </summary>
        /// <param name="studyPeriod">Presumably the alternative or project study period.</param>
        /// <returns>A stream of cost entries (structs) containing a year and value pair.</returns>
        public IEnumerable<CostEntry> GetStream(StudyPeriod studyPeriod)
        {
            // The bound is inclusive. StartYear 10 with PeriodCount 10 yields one entry, while
            // StartYear 11 yields an empty stream. No lower bound on the year is checked.
            if (this.StartYear <= studyPeriod.PeriodCount)
            {
                yield return new CostEntry { Year = this.StartYear, Value = this.InstallmentValue };
            }
        }

        public ICostStreamer Clone()
        {
            return new OnceOffCostStreamer(this.StartYear, this.InstallmentValue);
        }

        #endregion

        #region IEquatable<OnceOffCostStreamer> Members

        public bool Equals(OnceOffCostStreamer other)
        {
            // A null argument is never equal, and returning early here keeps the property reads
            // below from failing.
            if (other == null)
                return false;
            return this.StartYear == other.StartYear && this.InstallmentValue == other.InstallmentValue;
        }

        #endregion

        #region Overridden Methods - Equals

        public override bool Equals(object obj)
        {
            // The as cast gives null for null and for objects that are not a OnceOffCostStreamer,
            // so those return false before the typed overload runs.
            var other = obj as OnceOffCostStreamer;
            return other != null && this.Equals(other);
        }

        #endregion
    }
}
