using System.Collections.Generic;
using System.Linq;
using Versus.Infrastructure.Models;

namespace Versus.Infrastructure.Services
{
    /// <summary>
    /// Keeps the cost caboodles of the project: the costs a plugin delivered, with the plugin's
    /// state, so that the plugin can be opened again on them.
    /// </summary>
    public class CostCaboodleService : ICostCaboodleService
    {
        private readonly List<CostCaboodle> _caboodles = new List<CostCaboodle>();

        public void Add(CostCaboodle caboodle)
        {
            _caboodles.Add(caboodle);
        }

        public void Remove(CostCaboodle caboodle)
        {
            _caboodles.Remove(caboodle);
        }

        /// <summary>
        /// Takes the cost out of the caboodle that holds it; the caboodle itself stays.
        /// </summary>
        public void Remove(Cost cost)
        {
            CostCaboodle caboodle = GetCaboodle(cost);
            if (caboodle != null)
                caboodle.Remove(cost);
        }

        /// <summary>
        /// The caboodle holding this very cost object, or null.
        /// </summary>
        public CostCaboodle GetCaboodle(Cost cost)
        {
            return _caboodles.FirstOrDefault(c => c.CostCaboodleEntries.Any(e => e.Cost == cost));
        }

        public IEnumerable<CostCaboodle> CostCaboodles
        {
            get { return _caboodles; }
        }

        public void Clear()
        {
            _caboodles.Clear();
        }
    }
}
