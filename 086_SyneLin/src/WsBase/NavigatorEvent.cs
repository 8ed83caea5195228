using Prism.Events;

namespace SyneLin.WsBase
{
    /// <summary>Published by the navigator when the UI status of the application with data D changes.</summary>
    public class NavigatorEvent<D> : PubSubEvent<NavigatorEventArg<D>>
    {
    }
}
