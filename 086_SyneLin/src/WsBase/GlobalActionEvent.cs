using Prism.Events;

namespace SyneLin.WsBase
{
    /// <summary>
    /// Asks the main region controller for one of the program's own actions (the frame modeler's
    /// "StartPrestress") from a place that has no reference to it.
    /// </summary>
    public class GlobalActionEvent : PubSubEvent<GlobalActionEventArgument>
    {
    }
}
