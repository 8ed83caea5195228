// Stand-in for Prism's PubSubEvent (Prism is not served here): an event with no payload.
// Subscriptions are held strongly; keepSubscriberReferenceAlive is accepted and changes nothing.
using System;

namespace Prism.Events
{
    public class PubSubEvent : EventBase
    {
        public SubscriptionToken Subscribe(Action action)
        {
            return Subscribe(action, ThreadOption.PublisherThread, false);
        }

        public SubscriptionToken Subscribe(Action action, ThreadOption threadOption)
        {
            return Subscribe(action, threadOption, false);
        }

        public SubscriptionToken Subscribe(Action action, bool keepSubscriberReferenceAlive)
        {
            return Subscribe(action, ThreadOption.PublisherThread, keepSubscriberReferenceAlive);
        }

        public virtual SubscriptionToken Subscribe(Action action, ThreadOption threadOption, bool keepSubscriberReferenceAlive)
        {
            return InternalSubscribe(action ?? throw new ArgumentNullException(nameof(action)), null, threadOption);
        }

        public virtual void Publish()
        {
            InternalPublish(null, action => ((Action)action)());
        }

        public virtual void Unsubscribe(Action subscriber)
        {
            InternalUnsubscribe(subscriber);
        }

        public virtual bool Contains(Action subscriber)
        {
            return InternalContains(subscriber);
        }
    }
}
