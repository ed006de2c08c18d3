/*
 * Exposes what a cost editor works on: the alternative, the cost category and its
 * EditCostViewModelDual, all read only.
 */
using System.Windows.Controls;
using Versus.Infrastructure.Models;

namespace Versus.Infrastructure
{
    public interface IEditCostViewModel
    {
        Alternative Alternative { get; }

        CostCategory CostCategory { get; }

        EditCostViewModelDual EditCostViewModelDual { get; }
    }
}
