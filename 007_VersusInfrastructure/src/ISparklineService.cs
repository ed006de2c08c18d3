/*
 * Lists the sparkline chart kinds, bar or line, and holds the kind currently chosen.
 */
namespace Versus.Infrastructure
{
    public enum SparklineType
    {
        [DisplayString("Stolpe")]
        Bar = 0,
        [DisplayString("Kurve")]
        Line = 1,
        /// <summary>
        /// Cost shares Bar's value 0, so it is the same member.
        /// </summary>
        Cost = Bar
    }
}

namespace Versus.Infrastructure.Services
{
    public interface ISparklineService
    {
        SparklineType CurrentSparklineType { get; set;}    
    }
}
