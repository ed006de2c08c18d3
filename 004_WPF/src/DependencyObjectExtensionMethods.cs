/*
 * Extension methods that read or write dependency properties, or run code, from any thread. Each
 * checks whether the calling thread owns the object's Dispatcher. If it does, the call runs
 * directly. Otherwise the same call is sent through Dispatcher.Invoke, which blocks until the UI
 * thread has run it.
 */
using System;
using System.Windows;

namespace WPF
{
	public static class DependencyObjectExtensionMethods
	{
		#region Delegates

		/// <summary>
		/// These delegate types match GetValue and SetValue, so those methods can be passed to
		/// Dispatcher.Invoke with their arguments.
		/// </summary>
		private delegate object GetValueDelegate(DependencyProperty dp);
		private delegate void SetValueDelegate(DependencyProperty dp, object value);
		private delegate void SetKeyValueDelegate(DependencyPropertyKey dp, object value);

		#endregion

		#region Main Functions

		public static ReturnType GetThreadSafeValue<ReturnType>(this DependencyObject Target, DependencyProperty Property)
		{
			if (Target.Dispatcher.CheckAccess())
			{
				return (ReturnType)Target.GetValue(Property);
			}
			else 
			{
				// Invoke returns object, so the value is cast to ReturnType here. A mismatched
				// type argument throws InvalidCastException.
				return (ReturnType)Target.Dispatcher.Invoke(new GetValueDelegate(Target.GetValue), Property);
			}
		}

		public static void SetThreadSafeValue(this DependencyObject Target, DependencyProperty Property, System.Object Value)
		{
			if (Target.Dispatcher.CheckAccess())
			{
				Target.SetValue(Property, Value);
			}
			else 
			{
				Target.Dispatcher.Invoke(new SetValueDelegate(Target.SetValue), Property, Value);
			}
		}

		/// <summary>
		/// This overload takes a DependencyPropertyKey and is used for read-only properties.
		/// </summary>
		public static void SetThreadSafeValue(this DependencyObject Target, DependencyPropertyKey PropertyKey, System.Object Value)
		{
			if (Target.Dispatcher.CheckAccess())
			{
				Target.SetValue(PropertyKey, Value);
			}
			else 
			{
				Target.Dispatcher.Invoke(new SetKeyValueDelegate(Target.SetValue), PropertyKey, Value);
			}
		}

		public static void ExecuteThreadSafeAction(this DependencyObject dp, Action action)
		{
			if (dp.Dispatcher.CheckAccess())
			{
				action();
			}
			else
			{
				dp.Dispatcher.Invoke(action);
			}
		}

		public static T ExecuteThreadSafeAction<T>(this DependencyObject dp, Func<T> action)
		{
			if (dp.Dispatcher.CheckAccess())
			{
				return action();
			}
			else
			{
				return (T)dp.Dispatcher.Invoke(action);
			}
		}

		#endregion
    }
}
