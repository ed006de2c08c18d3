/*
 * A plugin computer that creates a single core model.
 */
namespace Versus.Extensibility
{
    public interface IVersusStandardCostPluginComputer : IVersusCostPluginComputer
    {
        IVersusCostPluginCoreModel CreateModel();
    }
}
