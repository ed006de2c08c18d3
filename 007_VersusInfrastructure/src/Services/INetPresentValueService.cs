using Versus.Infrastructure.Models;

namespace Versus.Infrastructure.Services
{
    /// <summary>
    /// All overloads discount with the DiscountRate supplied by the caller, so one rate can be
    /// applied to every overload when comparing alternatives.
    /// </summary>
    public interface INetPresentValueService
    {
        /// <summary>
        /// Calculates the Net Present Value (NPV) of a given ICostStreamer
        /// </summary>
        /// <param name="costStreamer"></param>
        /// <param name="rate">The discount rate</param>
        /// <returns>The NPV of the ICostStreamer</returns>
        decimal GetNPV(ICostStreamer costStreamer, DiscountRate rate);

        /// <summary>
        /// Calculates the Net Present Value (NPV) of the given Cost using the given DiscountRate.
        /// </summary>
        /// <param name="cost">The Cost</param>
        /// <param name="rate">The DiscountRate</param>
        /// <returns>Returns the NPV in decimal</returns>
        decimal GetNPV(Cost cost, DiscountRate rate);

        /// <summary>
        /// Calculates the Net Present Value (NPV) of a given alternative under a given CostCategory.
        /// </summary>
        /// <param name="costCategory">The CostCategory or 'subset' under which the NPV is to be calculated</param>
        /// <param name="alternative">The Alternative</param>
        /// <param name="rate">The discount rate</param>
        /// <returns>Returns the NPV in decimal</returns>
        decimal GetNPV(CostCategory costCategory, Alternative alternative, DiscountRate rate);

        /// <summary>
        /// Calculate the Net Present Value (NPV) of a given alternative under the project as a whole.
        /// </summary>
        /// <param name="alternative">The Alternative</param>
        /// <param name="rate">The discount rate</param>
        /// <returns>Returns the NPV in decimal</returns>
        decimal GetNPV(Alternative alternative, DiscountRate rate);
    }
}
