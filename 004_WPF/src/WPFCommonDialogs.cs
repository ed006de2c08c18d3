/*
 * Puts fixed captions on Dialog's information, warning and error messages, so callers pass only
 * the text and, where wanted, an owner window; the confirmation asks yes or no with the main
 * window as owner.
 */
using System.Windows;

namespace WPF
{
    /// <summary>
    /// One-line message and confirmation dialogs with their own captions.
    /// </summary>
    public static class WPFCommonDialogs
    {
        public static void ShowInformationDialog(string message)
        {
            Dialog.ShowInformationDialog("Informasjon", message);
        }

        public static void ShowInformationDialog(Window owner, string message)
        {
            Dialog.ShowInformationDialog(owner, "Informasjon", message);
        }

        public static void ShowWarningDialog(string message)
        {
            Dialog.ShowWarningDialog("Advarsel", message, null);
        }

        public static void ShowWarningDialog(Window owner, string message)
        {
            Dialog.ShowWarningDialog(owner, "Advarsel", message);
        }

        public static void ShowErrorDialog(string message)
        {
            Dialog.ShowErrorDialog("Feil", message, null);
        }

        /// <summary>
        /// True when the user answers yes.
        /// </summary>
        public static bool ShowConfirmationDialog(string title, string message)
        {
            // With no running application the dialog gets no owner rather than failing on a null
            // Application.Current.
            Window owner = Application.Current != null ? Application.Current.MainWindow : null;
            // ShowDialog returns a nullable bool, so a dialog closed without a yes (false or null)
            // counts as no.
            return new Dialog(owner, Dialog.DialogType.YesNo, title, message).ShowDialog() == true;
        }
    }
}
