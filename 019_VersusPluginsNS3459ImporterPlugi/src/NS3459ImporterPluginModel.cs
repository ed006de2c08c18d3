using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Collections;
using Versus.Extensibility;
using Versus.Infrastructure.Models;

namespace Versus.Plugins.NS3459ImporterPlugin
{
    /// <summary>
    /// Holds the chapter totals from an imported NS 3459 file and hands them to the host as one-off
    /// costs. Import runs NS3459Importer, stores the result and raises CostAvailabilityChanged.
    /// Until then, CostsAvailability reports that costs can be computed initially and Costs returns
    /// null.
    /// </summary>
    public class NS3459ImporterPluginModel : IVersusCostPluginCoreModel
    {
        /// <summary>
        /// Null means nothing has been imported; any non-null value, even an empty list, counts as
        /// available.
        /// </summary>
        IEnumerable<NS3459ChapterCost> _chapterCosts = null;

        public NS3459ImporterPluginModel()
        {
            _chapterCosts = null;
        }

        public XElement SaveState()
        {
            return null;
        }
        public void LoadState(XElement state)
        {
        }

        public event VersusCostPluginCostAvailabilityChangedEventHandler CostAvailabilityChanged;

        public VersusCostPluginCostAvailabilityInfo CostsAvailability
        {
            get { return _chapterCosts == null ? VersusCostPluginCostAvailabilityInfo.CostsCanBeComputedInitially : VersusCostPluginCostAvailabilityInfo.CostsAreAvailable; }
        }

        public IEnumerable<PluginCost> Costs
        {
            get 
            {
                // Create an enumeration of PluginCost based on the NS3459ChapterCost
                if (_chapterCosts != null)
                {
                    List<PluginCost> costs = new List<PluginCost>();
                    // Each chapter becomes a once-off cost in year 0 under N12_Nybygg, keyed by
                    // its code and named from code and description, for example 05 Ukjent when no
                    // name was found. The list is rebuilt on every read.
                    foreach (NS3459ChapterCost chapterCost in _chapterCosts)
                        costs.Add(new PluginCost(ClassificationHelper.N12_Nybygg, new Cost() { Name = chapterCost.ChapterID + " " + chapterCost.ChapterDescription, CostStreamer = new OnceOffCostStreamer() { InstallmentValue = chapterCost.Sum, StartYear = 0 } }, chapterCost.ChapterID));
                    return costs;
                }
                return null;
            }
        }

        internal void Import(string filename)
        {
            NS3459Importer importer = new NS3459Importer();
            // If Load throws, the exception reaches the caller before assignment, so earlier costs
            // stay and no event is raised.
            _chapterCosts = importer.Load(filename);
            if (CostAvailabilityChanged != null)
                CostAvailabilityChanged(this, VersusCostPluginCostAvailabilityInfo.CostsAreAvailable);
        }
    }
}
