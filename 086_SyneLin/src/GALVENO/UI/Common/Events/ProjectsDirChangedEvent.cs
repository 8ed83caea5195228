using Prism.Events;

namespace GALVENO.UI.Common.Events
{
    /// <summary>Published when the user's projects folder has been changed and saved.</summary>
    public class ProjectsDirChangedEvent : PubSubEvent
    {
    }
}
