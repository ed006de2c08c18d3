using Infrastructure;
using Versus.Infrastructure.Models;
using System.Windows.Threading;


namespace Versus.Infrastructure
{
    /// <summary>
    /// None is 0, so a default-initialised value means neither true nor false.
    /// </summary>
    public enum TrueFalseEnum
    {
        [DisplayString("None")]
        None = 0,
        [DisplayString("True")]
        True = 1,
        [DisplayString("False")]
        False = 2
    }

    /// <summary>
    /// Edit is 0 and is therefore the default mode.
    /// </summary>
    public enum ViewMode
    {
        Edit = 0,
        Presentation = 1,

        /// <summary>
        /// No mode chosen yet, so that the first Edit or Presentation counts as a change.
        /// </summary>
        Relative = 2,

        // Other names: new sessions start on the overview of the costs; the cost matrix's menu
        // offers the cost details from the presentation (DETAILED) and the way back from the
        // editing (OVERVIEW).
        Cost = Presentation,
        DETAILED = Presentation,
        OVERVIEW = Edit
    }
}
