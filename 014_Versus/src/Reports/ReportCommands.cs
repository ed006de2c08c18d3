/*
 * Defines four WPF routed UI commands for printing, previewing and exporting reports to PDF or
 * Excel. They are created once in the static constructor with ReportCommands as owner type and
 * exposed as read-only static properties for UI bindings.
 */
using System.Windows.Input;

namespace Reports
{
    public static class ReportCommands
    {
        static ReportCommands()
        {
            // The first argument is the display text, and the second is the command name.
            ToPrintCommand = new RoutedUICommand("Print", "ToPrintCommand", typeof(ReportCommands));
            ToPreviewCommand = new RoutedUICommand("Preview", "ToPreviewCommand", typeof(ReportCommands));
            ToPdfCommand = new RoutedUICommand("Pdf", "ToPdfCommand", typeof(ReportCommands));
            ToExcelCommand = new RoutedUICommand("Excel", "ToExcelCommand", typeof(ReportCommands));
        }

        public static RoutedUICommand ToPrintCommand
        {
            get;
            private set;
        }

        public static RoutedUICommand ToPreviewCommand
        {
            get;
            private set;
        }

        public static RoutedUICommand ToPdfCommand
        {
            get;
            private set;
        }

        public static RoutedUICommand ToExcelCommand
        {
            get;
            private set;
        }
    }
}
