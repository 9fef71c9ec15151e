// Stand-in for Prism's event aggregator (Prism.Events): events by type, publish/subscribe/unsubscribe,
// and the two thread options the callers pass.
using System;
using System.Collections.Generic;
using System.Threading;

namespace Prism.Events
{
    public interface IEventAggregator
    {
        TEventType GetEvent<TEventType>() where TEventType : EventBase, new();
    }

    /// <summary>
    /// Keeps one event object per event type. The synchronization context of the thread that builds
    /// the aggregator is the one UIThread subscriptions are posted to.
    /// </summary>
    public class EventAggregator : IEventAggregator
    {
        private readonly Dictionary<Type, EventBase> _events = new Dictionary<Type, EventBase>();
        private readonly SynchronizationContext _synchronizationContext = SynchronizationContext.Current;

        public TEventType GetEvent<TEventType>() where TEventType : EventBase, new()
        {
            lock (_events)
            {
                if (!_events.TryGetValue(typeof(TEventType), out EventBase existing))
                {
                    existing = new TEventType();
                    existing.SynchronizationContext = _synchronizationContext;
                    _events[typeof(TEventType)] = existing;
                }
                return (TEventType)existing;
            }
        }
    }

    public enum ThreadOption
    {
        /// <summary>The handler runs on the thread that publishes.</summary>
        PublisherThread,
        /// <summary>The handler is posted to the aggregator's UI synchronization context.</summary>
        UIThread
    }

    /// <summary>
    /// Holds the subscriptions of one event; handlers are compared by delegate equality.
    /// </summary>
    public abstract class EventBase
    {
        private readonly List<(Delegate Handler, ThreadOption Option)> _subscriptions = new List<(Delegate, ThreadOption)>();

        public SynchronizationContext SynchronizationContext { get; set; }

        protected void InternalSubscribe(Delegate handler, ThreadOption option)
        {
            if (handler == null)
            {
                throw new ArgumentNullException(nameof(handler));
            }
            lock (_subscriptions)
            {
                _subscriptions.Add((handler, option));
            }
        }

        protected void InternalUnsubscribe(Delegate handler)
        {
            lock (_subscriptions)
            {
                int index = _subscriptions.FindIndex(s => s.Handler.Equals(handler));
                if (index >= 0)
                {
                    _subscriptions.RemoveAt(index);
                }
            }
        }

        /// <summary>
        /// Calls every handler subscribed when the publish starts; with no UI context a UIThread
        /// handler runs on the publisher's thread.
        /// </summary>
        protected void InternalPublish(Action<Delegate> invoke)
        {
            (Delegate Handler, ThreadOption Option)[] snapshot;
            lock (_subscriptions)
            {
                snapshot = _subscriptions.ToArray();
            }
            foreach (var subscription in snapshot)
            {
                Delegate handler = subscription.Handler;
                if (subscription.Option == ThreadOption.UIThread && SynchronizationContext != null)
                {
                    SynchronizationContext.Post(_ => invoke(handler), null);
                }
                else
                {
                    invoke(handler);
                }
            }
        }
    }

    public class PubSubEvent : EventBase
    {
        public void Subscribe(Action action)
        {
            InternalSubscribe(action, ThreadOption.PublisherThread);
        }

        public void Subscribe(Action action, ThreadOption threadOption)
        {
            InternalSubscribe(action, threadOption);
        }

        public void Unsubscribe(Action subscriber)
        {
            InternalUnsubscribe(subscriber);
        }

        public void Publish()
        {
            InternalPublish(handler => ((Action)handler)());
        }
    }

    public class PubSubEvent<TPayload> : EventBase
    {
        public void Subscribe(Action<TPayload> action)
        {
            InternalSubscribe(action, ThreadOption.PublisherThread);
        }

        public void Subscribe(Action<TPayload> action, ThreadOption threadOption)
        {
            InternalSubscribe(action, threadOption);
        }

        public void Unsubscribe(Action<TPayload> subscriber)
        {
            InternalUnsubscribe(subscriber);
        }

        public void Publish(TPayload payload)
        {
            InternalPublish(handler => ((Action<TPayload>)handler)(payload));
        }
    }
}
