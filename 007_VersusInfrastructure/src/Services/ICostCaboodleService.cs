/*
 * Keeps CostCaboodle objects; a caboodle can be removed itself or through its cost, and looked up
 * by cost.
 */
using System.Collections.Generic;
using Versus.Infrastructure.Models;

namespace Versus.Infrastructure.Services
{
    public interface ICostCaboodleService
    {
        void Add(CostCaboodle caboodle);

        void Remove(CostCaboodle caboodle);

        void Remove(Cost cost);

        CostCaboodle GetCaboodle(Cost cost);
        
        IEnumerable<CostCaboodle> CostCaboodles { get; }

        void Clear();
    }
}
