namespace Versus.Extensibility
{
    /// <summary>
    /// The model of a plugin for one alternative: its state, and the costs it produces.
    /// </summary>
    public interface IVersusCostPluginCoreModel : IVersusCostPluginModel, IVersusCostPluginCostProducer
    {
    }

    /// <summary>
    /// The model an advanced plugin shares between all alternatives.
    /// </summary>
    public interface IVersusCostPluginCommonModel : IVersusCostPluginModel
    {
    }
}
