using System;
using System.Windows.Input;

namespace Zaltaren.Infrastructure.Commanding
{
	public delegate bool CanExecute<T>(T arg);

	public delegate void Execute<T>(T arg);

	public delegate bool CanExecute<T, U>(T arg1, U arg2);

	public delegate void Execute<T, U>(T arg1, U arg2);

	/// <summary>
	/// A command that hands Execute and CanExecute on to delegates.
	/// </summary>
	public interface IRelayCommand : ICommand
	{
	}

	/// <summary>
	/// Command without a parameter. CanExecute is asked again whenever WPF re-queries commands.
	/// </summary>
	public class RelayCommand : IRelayCommand
	{
		private readonly Action _execute;
		private readonly Func<bool> _canExecute;

		public RelayCommand(Action execute, Func<bool> canExecute)
		{
			if (execute == null)
				throw new ArgumentNullException("execute");
			_execute = execute;
			_canExecute = canExecute;
		}

		public RelayCommand(Action execute)
			: this(execute, null)
		{
		}

		public event EventHandler CanExecuteChanged
		{
			add { CommandManager.RequerySuggested += value; }
			remove { CommandManager.RequerySuggested -= value; }
		}

		public bool CanExecute(object parameter)
		{
			return _canExecute == null || _canExecute();
		}

		public void Execute(object parameter)
		{
			_execute();
		}
	}
}
