// Stand-in for Prism v1 (Composite Application Library): events. Written from the calls in Versus.
using System;
using System.Collections.Generic;
using System.Windows.Threading;

namespace Microsoft.Practices.Composite
{
	/// <summary>
	/// A view that a region activates and deactivates.
	/// </summary>
	public interface IActiveAware
	{
		bool IsActive { get; set; }

		event EventHandler IsActiveChanged;
	}
}

namespace Microsoft.Practices.Composite.Events
{
	/// <summary>
	/// Hands out one instance of each event type.
	/// </summary>
	public interface IEventAggregator
	{
		TEventType GetEvent<TEventType>() where TEventType : EventBase, new();
	}

	public class EventAggregator : IEventAggregator
	{
		private readonly Dictionary<Type, EventBase> _events = new Dictionary<Type, EventBase>();

		public TEventType GetEvent<TEventType>() where TEventType : EventBase, new()
		{
			lock (_events)
			{
				EventBase existing;
				if (!_events.TryGetValue(typeof(TEventType), out existing))
				{
					existing = new TEventType();
					_events.Add(typeof(TEventType), existing);
				}
				return (TEventType)existing;
			}
		}
	}

	public abstract class EventBase
	{
	}

	/// <summary>
	/// Where a subscriber is called: on the publisher's thread, or queued on the dispatcher of the
	/// thread that subscribed (the UI thread).
	/// </summary>
	public enum ThreadOption
	{
		PublisherThread,
		UIThread,
		BackgroundThread
	}

	public class DataEventArgs<TData> : EventArgs
	{
		public DataEventArgs(TData value)
		{
			Value = value;
		}

		public TData Value { get; private set; }
	}
}

namespace Microsoft.Practices.Composite.Wpf.Events
{
	using Microsoft.Practices.Composite.Events;

	/// <summary>
	/// An event with a payload. Subscribers are held for the life of the event and called in the
	/// order they subscribed.
	/// </summary>
	public class CompositeWpfEvent<TPayload> : EventBase
	{
		private class Subscription
		{
			public Action<TPayload> Action;
			public ThreadOption ThreadOption;
			public Dispatcher Dispatcher;
			public Predicate<TPayload> Filter;
		}

		private readonly List<Subscription> _subscriptions = new List<Subscription>();

		public void Subscribe(Action<TPayload> action)
		{
			Subscribe(action, ThreadOption.PublisherThread, false, null);
		}

		public void Subscribe(Action<TPayload> action, bool keepSubscriberReferenceAlive)
		{
			Subscribe(action, ThreadOption.PublisherThread, keepSubscriberReferenceAlive, null);
		}

		public void Subscribe(Action<TPayload> action, ThreadOption threadOption, bool keepSubscriberReferenceAlive)
		{
			Subscribe(action, threadOption, keepSubscriberReferenceAlive, null);
		}

		public void Subscribe(Action<TPayload> action, ThreadOption threadOption, bool keepSubscriberReferenceAlive, Predicate<TPayload> filter)
		{
			if (action == null)
				throw new ArgumentNullException("action");
			var subscription = new Subscription { Action = action, ThreadOption = threadOption, Filter = filter };
			if (threadOption == ThreadOption.UIThread)
				subscription.Dispatcher = Dispatcher.CurrentDispatcher;
			lock (_subscriptions)
				_subscriptions.Add(subscription);
		}

		public void Unsubscribe(Action<TPayload> action)
		{
			lock (_subscriptions)
				_subscriptions.RemoveAll(s => s.Action == action);
		}

		public void Publish(TPayload payload)
		{
			Subscription[] subscriptions;
			lock (_subscriptions)
				subscriptions = _subscriptions.ToArray();

			foreach (Subscription subscription in subscriptions)
			{
				if (subscription.Filter != null && !subscription.Filter(payload))
					continue;
				switch (subscription.ThreadOption)
				{
					case ThreadOption.UIThread:
						Dispatch(subscription, payload);
						break;
					case ThreadOption.BackgroundThread:
						System.Threading.ThreadPool.QueueUserWorkItem(state => subscription.Action(payload));
						break;
					default:
						subscription.Action(payload);
						break;
				}
			}
		}

		/// <summary>
		/// Queues the call on the subscriber's dispatcher, so it runs after the publisher's own code,
		/// also when the publisher is on that thread.
		/// </summary>
		private static void Dispatch(Subscription subscription, TPayload payload)
		{
			subscription.Dispatcher.BeginInvoke(DispatcherPriority.Normal, subscription.Action, payload);
		}
	}
}
