/*
 * Serializes a building cost selection into an XElement tree rooted at FdvRoot. The root holds the
 * building type, area and energy price. It also holds one Cost element per checked cost, carrying
 * its ID, base and current numbers, selected index, checked flag and the IDs of its corrections.
 * Only entries of CheckedCosts that are Cost instances are written; other items are dropped by
 * OfType.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using Zenvoria.MaintenanceCost;
using Versus.Extensibility;

namespace Versus.Plugins.FdvPlugin
{
    internal class FdvPluginStateSaver
    {
        /// <summary>
        /// The element names form the saved format, so any reader must use the same names.
        /// Corrections holds bare ID elements, so a cost without corrections produces an empty
        /// Corrections element.
        /// </summary>
        public XElement MakeSaveState(BuildingCost buildingCost)
        {
            XElement saveState = new XElement ("FdvRoot",
                new XElement("BuildingType", buildingCost.BuildingType),
                new XElement("Area", buildingCost.Area),
                new XElement("EnergyPrice", buildingCost.EnergyPrice),
                new XElement("Costs",
                    from cost in buildingCost.CheckedCosts.OfType<Cost>()
                    select new XElement("Cost",
                        new XElement("ID", cost.ID),
                        new XElement("BaseNumber", cost.BaseNumber),
                        new XElement("Number", cost.Number),
                        new XElement("Index", cost.SelectedIndex),
                        new XElement("IsChecked", cost.IsChecked),
                        new XElement("Corrections",
                            from correction in cost.Corrections
                            select new XElement("ID", correction.ID)
                            )
                        )
                    )
            );

            return saveState;
        }
    }
}
