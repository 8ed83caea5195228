using Prism.Events;

namespace SyneLin.WsBase
{
    /// <summary>Published when the user's unit settings have been changed and saved.</summary>
    public class UnitsSettingsChangedEvent : PubSubEvent<bool>
    {
    }
}
