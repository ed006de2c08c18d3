/*
 * Stores the current file name and raises PropertyChanged for CurrentFileName on every assignment,
 * including when the value does not change.
 */
using System.ComponentModel;
using Microsoft.Practices.Composite.Events;
using Versus.Infrastructure.Commands;
using Versus.Infrastructure.Events;

namespace Versus.Infrastructure.Services
{
	public class CurrentSessionService : ICurrentSessionService, INotifyPropertyChanged
	{
		private string _currentFileName;

		public CurrentSessionService()
		{
			_currentFileName = null;
		}

		public string CurrentFileName
		{
			get
			{
				return _currentFileName;
			}
			set
			{
				_currentFileName = value;
				PropertyChanged(this, new PropertyChangedEventArgs("CurrentFileName"));
			}
		}

		#region INotifyPropertyChange Membmers

		/// <summary>
		/// Starting with an empty delegate lets the setter raise the event without checking for
		/// null when nobody has subscribed.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged = delegate { };

		#endregion
	}
}
