using System.ComponentModel;

namespace Utilities
{
	/// <summary>
	/// A user's create, read, update and delete rights on a screen. Raises PropertyChanged with the
	/// name of each right that changes.
	/// </summary>
	public interface ICRUD : INotifyPropertyChanged
	{
		bool CanCreate { get; }
		bool CanRead { get; }
		bool CanUpdate { get; }
		bool CanDelete { get; }
	}

	/// <summary>
	/// A named item with an identity, as listed in SelectWindow.
	/// </summary>
	public interface INameAndID
	{
		string Name { get; }
	}

	/// <summary>
	/// Work that returns a value, for dispatcher calls that take no arguments.
	/// </summary>
	public delegate T ActionWithReturnValue<T>();

	/// <summary>
	/// An object that holds a view model of type T.
	/// </summary>
	public interface IViewModelProperty<T>
	{
		T ViewModel { get; set; }
	}
}
