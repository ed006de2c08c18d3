using System;
using System.Collections.Generic;

namespace Versus.Extensibility
{
    /// <summary>
    /// The Guid identifies the plugin, so IPluginService.GetDescriptorFromGuid can resolve a stored
    /// plugin back to its descriptor.
    /// </summary>
    public interface IVersusCostPluginDescriptor
    {
        Guid Guid { get; }

        String Name { get; }

        String Description { get; }

        String Vendor { get; }

        IEnumerable<AutomatableParameter> AutomatableParameters { get; }

        /// <summary>
        /// Classification Guids this plugin can produce costs for.
        /// </summary>
        IEnumerable<Guid> SupportedClassifications { get; }

        IVersusCostPluginComputer CreateComputer();

        /// <summary>
        /// The UI edits the model passed in rather than creating its own.
        /// </summary>
        VersusCostPluginUI CreateUI(IVersusCostPluginModel model);
    }

    /// <summary>
    /// Older descriptor contract whose computers carry their own state; see
    /// IVersusCostPluginComputerOLD.
    /// </summary>
    public interface IVersusCostPluginDescriptorOLD
    {
        String Name { get; }

        String Description { get; }

        /// <summary>
        /// A list of descriptors for the various automatable parameters
        /// </summary>
        IEnumerable<AutomatableParameter> AutomatableParameters { get; }

        /// <summary>
        /// Instanciates a new object that can compute an extended cost.
        /// </summary>
        IVersusCostPluginComputerOLD CreateComputer();

        /// <summary>
        /// Creates a default UI that can be used to edit the cost.
        /// </summary>
        VersusCostPluginUIOLD CreateUI();

        /// <summary>
        /// Creates a new UI to edit the provided computer's state.
        /// </summary>
        VersusCostPluginUIOLD CreateUI(IVersusCostPluginComputerOLD computer);
    }
}
