using System;
using System.ComponentModel;
using System.Linq.Expressions;

namespace Utilities
{
	/// <summary>
	/// Base for objects that tell bindings about property changes, with the property named by a
	/// lambda so that renames are checked by the compiler.
	/// </summary>
	public class NotifyObject : INotifyPropertyChanged
	{
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// The name of the member that the lambda reads: () => Name gives "Name".
		/// </summary>
		public static string GetPropertyName<TProp>(Expression<Func<TProp>> property)
		{
			var body = property.Body as UnaryExpression;
			var member = (MemberExpression)(body != null ? body.Operand : property.Body);
			return member.Member.Name;
		}

		protected void RaisePropertyChanged<TProp>(Expression<Func<TProp>> property)
		{
			SendPropertyChanged(GetPropertyName(property));
		}

		protected void SendPropertyChanged(string propertyName)
		{
			PropertyChangedEventHandler handler = PropertyChanged;
			if (handler != null)
				handler(this, new PropertyChangedEventArgs(propertyName));
		}
	}
}
