using SyneLin.Common.PlugIn;

namespace SyneLin.Common
{
    /// <summary>
    /// A plug-in that is first given its data of type D before a task is chosen.
    /// </summary>
    public interface IMainPlugIn<D> : IPlugIn
    {
        /// <summary>
        /// Keep this free of work that needs selected items; SetDefaultTask runs later for that.
        /// </summary>
        void InitializeData(D data);

        /// <summary>
        /// Problem is within BridgeLoadRating plugin when opened from BIM360, we need to wait until the plugin is initialized since we need selected items
        /// The init function is called inside InitializeData so the we can not establish when the listeners should be subscribed.
        /// Therefore we need a separate function that should be called late enought.
        /// </summary>
        /// <param name="taskID"></param>
        void SetDefaultTask(string taskID = null);
    }
}
