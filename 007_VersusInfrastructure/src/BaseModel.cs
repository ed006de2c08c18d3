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

        // Other names for the same modes: costs in detail for editing, or the overview.
        Cost = Edit,
        DETAILED = Edit,
        Relative = Edit,
        OVERVIEW = Presentation
    }
}
