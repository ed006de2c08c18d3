using System;

namespace Versus.Extensibility
{
    /// <summary>
    /// Represents an automatable parameter an extension can choose to support.
    /// </summary>
    public class AutomatableParameter
    {
        /// <summary>
        /// The GUID of this parameter.
        /// </summary>
        public Guid Guid { get; internal set; }

        /// <summary>
        /// The name to display in the user interface.
        /// </summary>
        public string DisplayName { get; internal set; }

        /// <summary>
        /// The unit of the parameter.
        /// </summary>
        public string Unit { get; internal set; }

        /// <summary>
        /// The minimum possible value.
        /// </summary>
        public double MinValue { get; internal set; }

        /// <summary>
        /// The maximum possible value.
        /// </summary>
        public double MaxValue { get; internal set; }

        /// <summary>
        /// Creates an instance of this class.
        /// </summary>
        /// <param name="guid">The GUID of the parameter</param>
        /// <param name="displayName">The display name of the parameter</param>
        /// <param name="unit">The unit of the parameter</param>
        /// <param name="minValue">The minimum value</param>
        /// <param name="maxValue">The maximum value</param>
        public AutomatableParameter(Guid guid, string displayName, string unit, double minValue, double maxValue)
        {
            // Values are stored as given, and nothing here checks that minValue is at most
            // maxValue, so callers must pass them in that order. The internal setters mean only
            // code in this assembly can change them after construction.
            this.Guid = guid;
            this.DisplayName = displayName;
            this.Unit = unit;
            this.MinValue = minValue;
            this.MaxValue = maxValue;
        }
    }
}
