/*
 * A plugin computer that creates a shared common model and alternative-specific core models.
 */
namespace Versus.Extensibility
{
    public interface IVersusAdvancedCostPluginComputer : IVersusCostPluginComputer
    {
        IVersusCostPluginCommonModel CreateCommonModel();
        IVersusCostPluginCoreModel CreateAlternativeSpecificModel();
    }
}
