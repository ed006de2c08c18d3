/*
 * Lists the cost kinds; OnceOffCost shares OnceOff's value 0.
 */
namespace Versus.Infrastructure.Models
{
    public enum CostType
    {
        OnceOff,
        ConstantAnnuity,
        LinearAnnuity,
        CompoundedAnnuity,
        OnceOffCost = OnceOff
    }
}
