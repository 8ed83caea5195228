using Prism.Events;

namespace SyneLin.Common.PlugIn
{
    /// <summary>
    /// The event by which a plug-in tells that it was activated or deactivated.
    /// </summary>
    public class WsPluginEvent : PubSubEvent<WsPluginEventArg>
    {
    }
}
