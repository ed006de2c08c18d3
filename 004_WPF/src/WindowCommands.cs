/*
 * Provides shared commands for a Dialog. One closes it; the other asks its content to validate and
 * closes it only on success. Both are disabled when the parameter is null.
 */
using Zaltaren.Infrastructure.Commanding;
using WPF.Helpers;

namespace WPF
{
  public class WindowCommands
  {
    /// <summary>
    /// Closes a dialog window
    /// </summary>
    public static readonly IRelayCommand CancelWindowCommand = new RelayCommandWithParameter<Dialog>(param =>
    {
      Dialog dln = param;
      if(dln != null)
        dln.Close();
    }, param => param != null);

    /// <summary>
    /// Validates the dialog content and closes a dialog window
    /// </summary>
    public static readonly IRelayCommand OkWindowCommand = new RelayCommandWithParameter<Dialog>(param =>
    {
      Dialog dln = param;
      if(dln != null)
      {
        IDialogInterface idln = dln.DialogContent as IDialogInterface;
        if(idln != null)
        {
          if(idln.Validate())
          {
#pragma warning disable 0618
            // A valid dialog that is not modal stays open. A modal one gets DialogResult true and
            // is then closed.
            if(Utilities.Extensions.IsModal(dln))
#pragma warning restore 0618
            {
              dln.DialogResult = true;
              dln.Close();
            }
          }
          else
          {
            // A failed validation keeps the dialog open, and the message is shown only when it is
            // not empty.
            if(!string.IsNullOrEmpty(idln.ValidateErrorMessage))
              Dialog.ShowInformationDialog(dln.Owner, "Informasjon", idln.ValidateErrorMessage);
          }
        }
        else
        {
          // Content that does not implement IDialogInterface has nothing to validate, so the
          // dialog closes directly.
          dln.Close();
        }
      }
    }, param => param != null);
  }
}
