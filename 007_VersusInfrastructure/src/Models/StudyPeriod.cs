/*
 * The length of a study as a count of time periods plus their unit, identified by a Guid. The cost
 * streamers treat PeriodCount as the last year, inclusive, that may carry a cost.
 */
using System;

namespace Versus.Infrastructure.Models
{
    public class StudyPeriod : IGuidIdentifiable
    {
        #region Constructors

        /// <summary>
        /// Defaults to zero periods measured in years, with a fresh Guid. With zero periods, a
        /// streamer starting at year 1 yields nothing.
        /// </summary>
        public StudyPeriod()
            : this(0, TimePeriod.Year, Guid.NewGuid())
        {
        }

        public StudyPeriod(int periodCount, TimePeriod period)
            : this(periodCount, period, Guid.NewGuid())
        {
        }

        public StudyPeriod(int periodCount, TimePeriod period, Guid guidID)
        {
            this.PeriodCount = periodCount;
            this.Period = period;
            this.GuidID = guidID;
        }

        #endregion

        #region Properties

        public int PeriodCount { get; set; }

        public TimePeriod Period { get; set; }

        public Guid GuidID { get; set; }

        #endregion
    }
}
