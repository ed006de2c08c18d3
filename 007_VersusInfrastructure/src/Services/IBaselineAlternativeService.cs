/*
 * Holds the baseline alternative and formats an alternative's figure against it, for the whole
 * project or one cost category, with the net present value and currency services passed in.
 */
using Versus.Infrastructure.Models;

namespace Versus.Infrastructure.Services
{
    /// <summary>
    /// Only three values exist; COST_LOWER and COST_HIGHER_OR_EQUAL share the first two.
    /// </summary>
    public enum BaselineComparison
    {
        LessThanBaseline,
        GreaterThanBaseline,
        NotApplicable,
        COST_LOWER = LessThanBaseline,
        COST_HIGHER_OR_EQUAL = GreaterThanBaseline
    }

    public interface IBaselineAlternativeService
    {
        Alternative BaselineAlternative { get; set; }

        string FormatToString(Alternative alternative, INetPresentValueService npvService, ICurrencyFormatterService currencyFormatterService, out BaselineComparison baselineComparison);
        
        string FormatToString(Alternative alternative, CostCategory costCategory, INetPresentValueService npvService, ICurrencyFormatterService currencyFormatterService, out BaselineComparison baselineComparison);      
    }
}
