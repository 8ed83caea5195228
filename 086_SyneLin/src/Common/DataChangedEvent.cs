using Prism.Events;

namespace SyneLin.Common
{
    /// <summary>Published after an operation changed the data: which collections and items.</summary>
    public class DataChangedEvent : PubSubEvent<DataChangedEventArg>
    {
    }
}
