using FrameModeler.DataProviderService.Data;
using Prism.Events;

namespace FrameModeler.Events
{
    /// <summary>
    /// Asks the contributions table to be rebuilt for the picture status it carries (published by
    /// the main region controller after a calculation in the contributions group).
    /// </summary>
    public class TableResultsRegenerateEvent : PubSubEvent<FramePictureStatusData>
    {
    }
}
