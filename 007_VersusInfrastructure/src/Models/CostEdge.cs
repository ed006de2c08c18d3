/*
 * A directed QuikGraph edge from a source CostCategory to a target, with no state of its own.
 */
using QuikGraph;

namespace Versus.Infrastructure.Models
{
    class CostEdge : Edge<CostCategory>
    {
        public CostEdge(CostCategory source, CostCategory target)
            : base(source, target)
        {
        }
    }
}
