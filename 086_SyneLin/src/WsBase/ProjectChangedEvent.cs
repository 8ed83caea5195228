using Prism.Events;

namespace SyneLin.WsBase
{
    /// <summary>Published when the project, and with it the view model VM, is replaced.</summary>
    public class ProjectChangedEvent<VM> : PubSubEvent<ProjectChangedEventArg<VM>>
    {
    }
}
