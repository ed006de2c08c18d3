/*
 * Holds one CompositeCommand per program action in static readonly fields, and VersusCommandsProxy
 * exposes the same instances through instance properties. Parts of the program register their
 * command handlers on a command, and whatever executes that command runs the registered handlers.
 * Because the fields are static and are never reassigned, every caller reaches the same command
 * objects for the whole run, whether it goes through VersusCommands directly or through a proxy.
 */
using Microsoft.Practices.Composite.Wpf.Commands;

namespace Versus.Infrastructure.Commands
{
    /// <summary>
    /// The program's commands. Each exists once, so that what one part registers on it another
    /// part executes.
    /// </summary>
    public static class VersusCommands
    {
        /// <summary>
        /// Readonly, so the field cannot be swapped for another command; handlers registered on it
        /// stay reachable by every later caller.
        /// </summary>
        public static readonly CompositeCommand LoadCommand = new CompositeCommand();
        /// <summary>
        /// Save and SaveAs are separate objects, so executing one never runs the handlers
        /// registered on the other.
        /// </summary>
        public static readonly CompositeCommand SaveCommand = new CompositeCommand();
        public static readonly CompositeCommand SaveAsCommand = new CompositeCommand();
        public static readonly CompositeCommand CloseCommand = new CompositeCommand();
        public static readonly CompositeCommand NewCommand = new CompositeCommand();
        /// <summary>
        /// What each command does is decided only by what is registered on it; nothing here links
        /// one field to another.
        /// </summary>
        public static readonly CompositeCommand EditProjectCommand = new CompositeCommand();
        public static readonly CompositeCommand LoadCostBreakdownStructureTemplateCommand = new CompositeCommand();
        public static readonly CompositeCommand EditAlternativeCommand = new CompositeCommand();
        public static readonly CompositeCommand SetBaselineAlternativeCommand = new CompositeCommand();
        public static readonly CompositeCommand EditCostCommand = new CompositeCommand();
        public static readonly CompositeCommand DeleteCostCommand = new CompositeCommand();
        public static readonly CompositeCommand NewAlternativeCommand = new CompositeCommand();
        public static readonly CompositeCommand RemoveAlternativeCommand = new CompositeCommand();
        public static readonly CompositeCommand ChangeCurrencyFormatCommand = new CompositeCommand();
        public static readonly CompositeCommand ChangeSparkLineCommand = new CompositeCommand();
        public static readonly CompositeCommand ClearMostRecentlyUsedCommand = new CompositeCommand();
        public static readonly CompositeCommand ViewModeCommand = new CompositeCommand();
        /// <summary>
        /// The four page-activation commands are likewise independent; activating one page here
        /// does not touch the others.
        /// </summary>
        public static readonly CompositeCommand ActivateStartPageCommand = new CompositeCommand();
        public static readonly CompositeCommand ActivateEditPageCommand = new CompositeCommand();
        public static readonly CompositeCommand ActivateSensitivityAnalysisPageCommand = new CompositeCommand();
        public static readonly CompositeCommand ActivateReportPageCommand = new CompositeCommand();
        /// <summary>
        /// A new command needs both a field here and a matching property in VersusCommandsProxy, or
        /// code that uses the proxy cannot reach it.
        /// </summary>
        public static readonly CompositeCommand AddCostCommand = new CompositeCommand();
    }

    /// <summary>
    /// Instance access to the shared VersusCommands: every proxy hands out the same commands.
    /// </summary>
    public class VersusCommandsProxy
    {
        /// <summary>
        /// Virtual, so a subclass can return other commands in place of the shared ones; this class
        /// returns the same static instance on every read.
        /// </summary>
        public virtual CompositeCommand LoadCommand { get { return VersusCommands.LoadCommand; } }
        public virtual CompositeCommand SaveCommand { get { return VersusCommands.SaveCommand; } }
        public virtual CompositeCommand SaveAsCommand { get { return VersusCommands.SaveAsCommand; } }
        public virtual CompositeCommand CloseCommand { get { return VersusCommands.CloseCommand; } }
        public virtual CompositeCommand NewCommand { get { return VersusCommands.NewCommand; } }
        public virtual CompositeCommand EditProjectCommand { get { return VersusCommands.EditProjectCommand; } }
        public virtual CompositeCommand LoadCostBreakdownStructureTemplateCommand { get { return VersusCommands.LoadCostBreakdownStructureTemplateCommand; } }
        public virtual CompositeCommand EditAlternativeCommand { get { return VersusCommands.EditAlternativeCommand; } }
        public virtual CompositeCommand SetBaselineAlternativeCommand { get { return VersusCommands.SetBaselineAlternativeCommand; } }
        public virtual CompositeCommand EditCostCommand { get { return VersusCommands.EditCostCommand; } }
        public virtual CompositeCommand DeleteCostCommand { get { return VersusCommands.DeleteCostCommand; } }
        public virtual CompositeCommand NewAlternativeCommand { get { return VersusCommands.NewAlternativeCommand; } }
        public virtual CompositeCommand RemoveAlternativeCommand { get { return VersusCommands.RemoveAlternativeCommand; } }
        public virtual CompositeCommand ChangeCurrencyFormatCommand { get { return VersusCommands.ChangeCurrencyFormatCommand; } }
        public virtual CompositeCommand ChangeSparkLineCommand { get { return VersusCommands.ChangeSparkLineCommand; } }
        public virtual CompositeCommand ClearMostRecentlyUsedCommand { get { return VersusCommands.ClearMostRecentlyUsedCommand; } }
        public virtual CompositeCommand ViewModeCommand { get { return VersusCommands.ViewModeCommand; } }
        public virtual CompositeCommand ActivateStartPageCommand { get { return VersusCommands.ActivateStartPageCommand; } }
        public virtual CompositeCommand ActivateEditPageCommand { get { return VersusCommands.ActivateEditPageCommand; } }
        public virtual CompositeCommand ActivateSensitivityAnalysisPageCommand { get { return VersusCommands.ActivateSensitivityAnalysisPageCommand; } }
        public virtual CompositeCommand ActivateReportPageCommand { get { return VersusCommands.ActivateReportPageCommand; } }
        /// <summary>
        /// Each property only reads its field, so a proxy holds no state and any two proxies hand
        /// out identical commands.
        /// </summary>
        public virtual CompositeCommand AddCostCommand { get { return VersusCommands.AddCostCommand; } }
    }
}
