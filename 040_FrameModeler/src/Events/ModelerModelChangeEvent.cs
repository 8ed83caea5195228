using Prism.Events;

namespace FrameModeler.Events
{
    /// <summary>Published when the frame modeler's structural model has changed (after a calculation).</summary>
    public class ModelerModelChangeEvent : PubSubEvent<ModelerModelChangeEventArg>
    {
    }
}
