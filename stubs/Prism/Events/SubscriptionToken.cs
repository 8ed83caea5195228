// Stand-in for Prism's SubscriptionToken (Prism is not served here): names one subscription;
// disposing it unsubscribes.
using System;

namespace Prism.Events
{
    public sealed class SubscriptionToken : IDisposable
    {
        private Action<SubscriptionToken> unsubscribe;

        public SubscriptionToken(Action<SubscriptionToken> unsubscribe)
        {
            this.unsubscribe = unsubscribe;
        }

        public void Dispose()
        {
            unsubscribe?.Invoke(this);
            unsubscribe = null;
        }
    }
}
