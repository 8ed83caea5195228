using Prism.Events;

namespace SyneLin.WsBase
{
    /// <summary>Published when the user's preferences (the 3D scene's among them) have been committed.</summary>
    public class ApplicationPreferencesChangedEvent : PubSubEvent<bool>
    {
    }
}
