using System.Linq;
using System.Xml.Serialization;

namespace Versus.Infrastructure
{
    using Infrastructure.Models;
    using Microsoft.Practices.Composite.Wpf.Events;
    using Unity;

    /// <summary>
    /// Editor for a cost made by a plugin. It keeps the plugin's version so that any user change
    /// can be detected when saving.
    /// </summary>
    public class PluginEditCostViewModel : IEditCostViewModel
    {
        public Alternative Alternative { get; private set; }
        public CostCategory CostCategory { get; private set; }
        public EditCostViewModelDual EditCostViewModelDual { get; private set; } 
        //holds a copy of the original cost from the plugin, so that processing can be done on whether or not it has been changed
        public Cost PluginMadeCost { get; private set; }
        //the existing cost this was built from; null if there is none.
        public Cost OriginalCost { get; private set; } 
        //original cost category, if we're making a modification to a plugin alternative.
        public CostCategory OriginalCostCategory { get; private set; }
        public string PluginMoniker { get; private set; }

        /// <summary>
        /// Used for a plugin cost with no existing cost behind it, so both original fields are
        /// null.
        /// </summary>
        public PluginEditCostViewModel(StudyPeriod studyPeriod, DiscountRate discountRate, Alternative alternative, CostCategory costCategory, Cost cost, string pluginMoniker)
            : this(studyPeriod, discountRate, alternative, costCategory, cost, pluginMoniker, null, null)
        {
        }

        /// <summary>
        /// When an original cost is given, the dual holds an editor for it next to the plugin's
        /// cost, so the two can be compared. The original category decides whether the existing
        /// entry is updated or replaced.
        /// </summary>
        public PluginEditCostViewModel(StudyPeriod studyPeriod, DiscountRate discountRate, Alternative alternative, CostCategory costCategory, Cost cost, string pluginMoniker, 
            Cost originalCost, CostCategory originalCostCategory)
        {
            this.Alternative = alternative;
            this.CostCategory = costCategory;
            // Stored by reference; the current editor builds new costs through MakeCost, and those
            // are compared to this one by value.
            this.PluginMadeCost = cost;
            this.PluginMoniker = pluginMoniker;
            this.OriginalCost = originalCost;
            this.OriginalCostCategory = originalCostCategory;
            var current = new EditCostViewModel(cost, studyPeriod, discountRate);
            EditCostViewModel original = null;
            if (originalCost != null)
            {
                original = new EditCostViewModel(originalCost, studyPeriod, discountRate);
            }
            EditCostViewModelDual = new EditCostViewModelDual(current, original);
        }

    }
}
