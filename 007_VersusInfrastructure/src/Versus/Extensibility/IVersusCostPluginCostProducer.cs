/*
 * Lets a plugin report whether its costs can be taken and expose them, and raise an event when
 * that availability changes, passing the core model and the new state.
 */
using System.Collections.Generic;
using Versus.Infrastructure.Models;

namespace Versus.Extensibility
{
    /// <summary>
    /// Only three values exist; every other name is an alias of Valid or Invalid, so comparing
    /// against UpToDate is the same as comparing against Valid.
    /// </summary>
    public enum VersusCostPluginCostAvailabilityInfo
    {
        Invalid,
        Valid,
        ValidWithPreview,

        // The names the program and the plugins use: costs can be taken, or they can't (yet).
        Available = Valid,
        UpToDate = Valid,
        CostsAreAvailable = Valid,
        BrickBuildingCostsChanges = Valid,
        Error = Invalid,
        UnAvailable = Invalid,
        None = Invalid,
        CostsCanBeComputedInitially = Invalid
    }

    public delegate void VersusCostPluginCostAvailabilityChangedEventHandler(IVersusCostPluginCoreModel sender, VersusCostPluginCostAvailabilityInfo e);

    public interface IVersusCostPluginCostProducer
    {
        event VersusCostPluginCostAvailabilityChangedEventHandler CostAvailabilityChanged;

        VersusCostPluginCostAvailabilityInfo CostsAvailability { get; }

        IEnumerable<PluginCost> Costs { get; }
    }
}
