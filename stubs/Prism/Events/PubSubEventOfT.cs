// Stand-in for Prism's PubSubEvent<TPayload> (Prism is not served here): hands each published
// payload to the subscribers whose filter accepts it. Subscriptions are held strongly;
// keepSubscriberReferenceAlive is accepted and changes nothing.
using System;

namespace Prism.Events
{
    public class PubSubEvent<TPayload> : EventBase
    {
        public SubscriptionToken Subscribe(Action<TPayload> action)
        {
            return Subscribe(action, ThreadOption.PublisherThread, false, null);
        }

        public SubscriptionToken Subscribe(Action<TPayload> action, Predicate<TPayload> filter)
        {
            return Subscribe(action, ThreadOption.PublisherThread, false, filter);
        }

        public SubscriptionToken Subscribe(Action<TPayload> action, ThreadOption threadOption)
        {
            return Subscribe(action, threadOption, false, null);
        }

        public SubscriptionToken Subscribe(Action<TPayload> action, bool keepSubscriberReferenceAlive)
        {
            return Subscribe(action, ThreadOption.PublisherThread, keepSubscriberReferenceAlive, null);
        }

        public SubscriptionToken Subscribe(Action<TPayload> action, ThreadOption threadOption, bool keepSubscriberReferenceAlive)
        {
            return Subscribe(action, threadOption, keepSubscriberReferenceAlive, null);
        }

        public virtual SubscriptionToken Subscribe(Action<TPayload> action, ThreadOption threadOption, bool keepSubscriberReferenceAlive, Predicate<TPayload> filter)
        {
            Func<object, bool> accepts = filter == null ? (Func<object, bool>)null : payload => filter((TPayload)payload);
            return InternalSubscribe(action ?? throw new ArgumentNullException(nameof(action)), accepts, threadOption);
        }

        public virtual void Publish(TPayload payload)
        {
            InternalPublish(payload, action => ((Action<TPayload>)action)(payload));
        }

        public virtual void Unsubscribe(Action<TPayload> subscriber)
        {
            InternalUnsubscribe(subscriber);
        }

        public virtual bool Contains(Action<TPayload> subscriber)
        {
            return InternalContains(subscriber);
        }
    }
}
