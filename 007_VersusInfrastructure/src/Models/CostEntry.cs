namespace Versus.Infrastructure.Models
{
    /// <summary>
    /// An entry to an <see cref="ICostStreamer"/>. This entry represents a cost that is incurred at a specific
    /// year.
    /// </summary>
    public struct CostEntry
    {
        /// <summary>
        /// Gets and sets the age of the project at which the cost value was incurred.
        /// </summary>
        public int Year { get; set; }

        /// <summary>
        /// Gets and sets the cost value at the specified Year (the year of the project where the cost was incurred).
        /// </summary>
        public decimal Value { get; set; }
    }
}
