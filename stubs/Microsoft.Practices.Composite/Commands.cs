// Stand-in for Prism v1 (Composite Application Library): commands. Written from the calls in Versus.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;

namespace Microsoft.Practices.Composite.Wpf.Commands
{
	/// <summary>
	/// A command that hands Execute and CanExecute on to delegates, with the parameter cast to T.
	/// </summary>
	public class DelegateCommand<T> : ICommand
	{
		private readonly Action<T> _executeMethod;
		private readonly Func<T, bool> _canExecuteMethod;

		public DelegateCommand(Action<T> executeMethod)
			: this(executeMethod, null)
		{
		}

		public DelegateCommand(Action<T> executeMethod, Func<T, bool> canExecuteMethod)
		{
			if (executeMethod == null)
				throw new ArgumentNullException("executeMethod");
			_executeMethod = executeMethod;
			_canExecuteMethod = canExecuteMethod;
		}

		private EventHandler _canExecuteChanged;

		/// <summary>
		/// Raised on RaiseCanExecuteChanged, and whenever WPF suggests a requery
		/// (CommandManager.RequerySuggested, e.g. after InvalidateRequerySuggested).
		/// </summary>
		public event EventHandler CanExecuteChanged
		{
			add { _canExecuteChanged += value; CommandManager.RequerySuggested += value; }
			remove { _canExecuteChanged -= value; CommandManager.RequerySuggested -= value; }
		}

		public bool CanExecute(object parameter)
		{
			return _canExecuteMethod == null || _canExecuteMethod(parameter is T ? (T)parameter : default(T));
		}

		public void Execute(object parameter)
		{
			_executeMethod(parameter is T ? (T)parameter : default(T));
		}

		public void RaiseCanExecuteChanged()
		{
			EventHandler handler = _canExecuteChanged;
			if (handler != null)
				handler(this, EventArgs.Empty);
		}
	}

	/// <summary>
	/// A command made of the commands registered on it: it can execute when there is at least one
	/// and all of them can, and executing it executes each of them.
	/// </summary>
	public class CompositeCommand : ICommand
	{
		private readonly List<ICommand> _commands = new List<ICommand>();

		public event EventHandler CanExecuteChanged;

		public void RegisterCommand(ICommand command)
		{
			if (command == null)
				throw new ArgumentNullException("command");
			lock (_commands)
				_commands.Add(command);
			command.CanExecuteChanged += OnRegisteredCommandCanExecuteChanged;
			OnRegisteredCommandCanExecuteChanged(this, EventArgs.Empty);
		}

		public void UnregisterCommand(ICommand command)
		{
			lock (_commands)
				_commands.Remove(command);
			command.CanExecuteChanged -= OnRegisteredCommandCanExecuteChanged;
			OnRegisteredCommandCanExecuteChanged(this, EventArgs.Empty);
		}

		public bool CanExecute(object parameter)
		{
			ICommand[] commands;
			lock (_commands)
				commands = _commands.ToArray();
			return commands.Length > 0 && commands.All(c => c.CanExecute(parameter));
		}

		public void Execute(object parameter)
		{
			ICommand[] commands;
			lock (_commands)
				commands = _commands.ToArray();
			foreach (ICommand command in commands)
				command.Execute(parameter);
		}

		private void OnRegisteredCommandCanExecuteChanged(object sender, EventArgs e)
		{
			EventHandler handler = CanExecuteChanged;
			if (handler != null)
				handler(this, EventArgs.Empty);
		}
	}
}
