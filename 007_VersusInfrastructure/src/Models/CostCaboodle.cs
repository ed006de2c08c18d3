/*
 * Tracks the costs produced for one plugin snapshot. Each cost is paired with a plugin moniker and
 * a dirty flag that records whether the cost's values have changed.
 */
using System.Collections.Generic;
using System.Linq;

namespace Versus.Infrastructure.Models
{
    public class CostCaboodleEntry
    {
        public Cost Cost { get; private set; }
        public string PluginMoniker { get; private set; }

        public bool IsCostDirty { get; set; }

        public CostCaboodleEntry(Cost cost, string moniker, bool dirty)
        {
            Cost = cost;
            PluginMoniker = moniker;
            IsCostDirty = dirty;
        }

        /// <summary>
        /// Compares before copying, because afterwards the two would match. Once set, the flag
        /// stays true until the two-argument overload clears it.
        /// </summary>
        public void Update(Cost newCost)
        {
            if (!IsCostDirty)
                IsCostDirty = !Cost.EqualsByValue(newCost);
            // Copies into the existing Cost instance, so anything holding that reference sees the
            // new values.
            Cost.DeepCopyFrom(newCost);
        }
        public void Update(Cost newCost, bool isDirty)
        {
            Cost.DeepCopyFrom(newCost);
            IsCostDirty = isDirty;
        }
    }

    public class CostCaboodle
    {
        private List<CostCaboodleEntry> _entries;

        public PluginSnapshot PluginSnapshot { get; private set; }

        public IEnumerable<CostCaboodleEntry> CostCaboodleEntries
        {
            get { return _entries; }
        }

        public CostCaboodle(PluginSnapshot snapshot, IEnumerable<CostCaboodleEntry> costs)
        {
            PluginSnapshot = snapshot;
            _entries = new List<CostCaboodleEntry>(costs);
        }

        public void Update(PluginSnapshot snapshot)
        {
            PluginSnapshot = snapshot;
        }

        public void Add(CostCaboodleEntry entry)
        {
            _entries.Add(entry);
        }

        internal void Remove(Cost cost)
        {
            // Matches by reference. SingleOrDefault throws if two entries hold the same cost, and
            // a cost with no entry removes nothing.
            var selectedEntry = _entries.Where(e => e.Cost == cost).SingleOrDefault();
            _entries.Remove(selectedEntry);
        }

        internal void Remove(CostCaboodleEntry entry)
        {
            _entries.Remove(entry);
        }
    }
}
