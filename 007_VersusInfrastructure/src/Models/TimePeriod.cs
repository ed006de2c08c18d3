namespace Versus.Infrastructure.Models
{
    /// <summary>
    /// Simplified representation of a time period, suitable for inputs and 
    /// interfaces that work with periods that are not valid assumptions but 
    /// merely derived from the existing framework. Never mix up these values 
    /// with those of Framework.Period. It is recommended that only one Framework.Period 
    /// is valid at any time, and that none of Framework.Period's parameters 
    /// are exposed in user interfaces.
    /// </summary>
    public enum TimePeriod
    {
        /// <summary>
        /// Decade has no explicit value, so it takes 4, following Year = 3.
        /// </summary>
        [DisplayString("Dag")]
        Day = 0,
        [DisplayString("Uke")]
        Week = 1,
        [DisplayString("Måned")]
        Month = 2,
        [DisplayString("År")]
        Year = 3,
        [DisplayString("Dekade")]
        Decade,
        Years = Year
    }
}
