using Microsoft.Practices.Composite.Events;
using Versus.Infrastructure.Events;

namespace Versus.Infrastructure.Services
{
    /// <summary>
    /// Holds the current sparkline chart type and publishes SparklineChangedEvent whenever it
    /// changes. The default is Bar.
    /// </summary>
    public class SparklineService : ISparklineService
    {
        // Private variables
        private SparklineType _sparklineType; // Fallback mechanism if sparkline mode is not set anywhere

        private IEventAggregator _eventAggregator;

        /// <summary>
        /// Constructs a service controlling the sparkline chart type visualization
        /// </summary>
        /// <param name="eventAggregator"></param>
        public SparklineService(IEventAggregator eventAggregator)
            : this(SparklineType.Bar, eventAggregator)
        {
        }

        /// <summary>
        /// Constructs a service controlling the sparkline chart type visualization
        /// </summary>
        /// <param name="sparklineType"></param>
        /// <param name="eventAggregator"></param>
        public SparklineService(SparklineType sparklineType, IEventAggregator eventAggregator)
        {
            _sparklineType = sparklineType;
            _eventAggregator = eventAggregator;
        }

        public SparklineType CurrentSparklineType
        {
            get
            {
                return _sparklineType;
            }
            set
            {
                // Setting the same value publishes nothing, so subscribers only hear real changes.
                if (_sparklineType == value)
                    return;   // Bail early if no change is made

                // The field is updated before publishing, so handlers that read
                // CurrentSparklineType see the new value.
                _sparklineType = value;    // Make the change
                var sparklineChangedEvent = _eventAggregator.GetEvent<SparklineChangedEvent>();
                if (sparklineChangedEvent != null)
                    sparklineChangedEvent.Publish(_sparklineType); // broadcast the change
            } // End set
        }
    }
}
