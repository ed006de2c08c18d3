/*
 * Yields cost entries for a given study period, and can clone itself.
 */
using System.Collections.Generic;

namespace Versus.Infrastructure.Models
{
    public interface ICostStreamer
    {
        IEnumerable<CostEntry> GetStream(StudyPeriod studyPeriod);

        #region Clonable
            ICostStreamer Clone();
        #endregion
    }
}
