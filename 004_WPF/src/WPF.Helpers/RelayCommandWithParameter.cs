/*
 * Wraps an action and an optional predicate as a WPF command that takes a typed parameter, with
 * WPF asking CanExecute again whenever CommandManager suggests a re-query.
 */
using System;
using System.Windows.Input;
using Zaltaren.Infrastructure.Commanding;

namespace WPF.Helpers
{
	/// <summary>
	/// Command whose parameter is cast to T before it is handed to the delegates.
	/// </summary>
	public class RelayCommandWithParameter<T> : IRelayCommand
	{
		private readonly Action<T> _execute;
		private readonly Predicate<T> _canExecute;

		public RelayCommandWithParameter(Action<T> execute, Predicate<T> canExecute)
		{
			if (execute == null)
				throw new ArgumentNullException("execute");
			_execute = execute;
			_canExecute = canExecute;
		}

		public event EventHandler CanExecuteChanged
		{
			add { CommandManager.RequerySuggested += value; }
			remove { CommandManager.RequerySuggested -= value; }
		}

		public bool CanExecute(object parameter)
		{
			// A parameter that is not a T, including null, reaches the predicate as default(T),
			// such as 0 for int; with no predicate the command stays enabled.
			return _canExecute == null || _canExecute(parameter is T ? (T)parameter : default(T));
		}

		public void Execute(object parameter)
		{
			_execute(parameter is T ? (T)parameter : default(T));
		}
	}
}
