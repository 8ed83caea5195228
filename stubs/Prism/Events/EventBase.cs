// Stand-in for Prism's EventBase (Prism is not served here): holds an event's subscriptions and
// hands a payload to each, on the thread that the subscriber chose and past its filter.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Prism.Events
{
    public abstract class EventBase
    {
        private readonly List<Subscription> subscriptions = new List<Subscription>();

        /// <summary>The UI thread's context, set by the aggregator that made this event.</summary>
        public SynchronizationContext SynchronizationContext { get; set; }

        public virtual void Unsubscribe(SubscriptionToken token)
        {
            lock (subscriptions)
            {
                subscriptions.RemoveAll(s => s.Token == token);
            }
        }

        public virtual bool Contains(SubscriptionToken token)
        {
            lock (subscriptions)
            {
                return subscriptions.Any(s => s.Token == token);
            }
        }

        protected SubscriptionToken InternalSubscribe(Delegate action, Func<object, bool> filter, ThreadOption threadOption)
        {
            var subscription = new Subscription(action, filter, threadOption, new SubscriptionToken(Unsubscribe));
            lock (subscriptions)
            {
                subscriptions.Add(subscription);
            }
            return subscription.Token;
        }

        protected void InternalUnsubscribe(Delegate action)
        {
            lock (subscriptions)
            {
                subscriptions.RemoveAll(s => Equals(s.Action, action));
            }
        }

        protected bool InternalContains(Delegate action)
        {
            lock (subscriptions)
            {
                return subscriptions.Any(s => Equals(s.Action, action));
            }
        }

        protected void InternalPublish(object payload, Action<Delegate> invoke)
        {
            Subscription[] current;
            lock (subscriptions)
            {
                current = subscriptions.ToArray();
            }
            foreach (Subscription subscription in current)
            {
                if (subscription.Filter != null && !subscription.Filter(payload))
                {
                    continue;
                }
                Delegate action = subscription.Action;
                switch (subscription.ThreadOption)
                {
                    case ThreadOption.UIThread when SynchronizationContext != null && SynchronizationContext != SynchronizationContext.Current:
                        SynchronizationContext.Post(state => invoke(action), null);
                        break;
                    default:
                        invoke(action);
                        break;
                }
            }
        }

        private sealed class Subscription
        {
            public Subscription(Delegate action, Func<object, bool> filter, ThreadOption threadOption, SubscriptionToken token)
            {
                Action = action;
                Filter = filter;
                ThreadOption = threadOption;
                Token = token;
            }

            public Delegate Action { get; }

            public Func<object, bool> Filter { get; }

            public ThreadOption ThreadOption { get; }

            public SubscriptionToken Token { get; }
        }
    }
}
