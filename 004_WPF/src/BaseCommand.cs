/*
 * Adapts a pair of delegates to ICommand, so a binding can run an action and ask whether that
 * action may run.
 */
using System;
using System.Windows.Input;

namespace WPF
{
  public class BaseCommand : ICommand
  {
    #region Properties

    public Predicate<object> CanExecuteDelegate { get; set; }

    public Action<object> ExecuteDelegate { get; set; }
    #endregion

    #region ICommand Members

    public bool CanExecute(object parameter)
    {
      if(CanExecuteDelegate != null)
        return CanExecuteDelegate(parameter);

      return true; // if there is no can execute default to true
    }

    public event EventHandler CanExecuteChanged
    {
      // Handlers are attached to CommandManager.RequerySuggested, so WPF asks CanExecute again on
      // its own requery triggers. The class never raises the event itself.
      add { CommandManager.RequerySuggested += value; }
      remove { CommandManager.RequerySuggested -= value; }
    }

    public void Execute(object parameter)
    {
      // With no delegate set, Execute does nothing, while CanExecute still reports true.
      if(ExecuteDelegate != null)
        ExecuteDelegate(parameter);
    }
    #endregion
  }
}
