using Prism.Events;

namespace SyneLin.WsBase
{
    /// <summary>
    /// Published when a plug-in or a check service has changed the project outside the modeler
    /// (the tendon editor, a check service); the main region controller then syncs the modeler's
    /// data from it. The argument is null when nothing is to be synced.
    /// </summary>
    public class ExternModifyEvent : PubSubEvent<string>
    {
    }
}
