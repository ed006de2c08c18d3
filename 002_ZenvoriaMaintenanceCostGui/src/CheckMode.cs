namespace Zenvoria.MaintenanceCost.Gui
{
    /// <summary>
    /// How the costs of the building-cost list can be checked.
    /// </summary>
    public enum CheckMode
    {
        Checkable,
        NotCheckable,
        SingleCheckedCost
    }

    /// <summary>
    /// What the building-cost window shows: the cost key of a building, or the maintenance items.
    /// </summary>
    public enum Mode
    {
        Costs,
        Details
    }
}

namespace Zenvoria.MaintenanceCost.Classes
{
    public delegate void BuildingCostSelectedHandler(BuildingCost buildingCost);
}
