using System;

namespace SyneLin.Common.PlugIn
{
    /// <summary>
    /// The plug-in calls of another version of the main controllers (086's DataControllerBase), where
    /// the close and temporary save name their flag otherwise than the first-commit interfaces.
    /// </summary>
    public static class PlugInVersionExtensions
    {
        /// <summary>IPlugInAdmin.Close, its flag named all.</summary>
        public static void Close(this IPlugInAdmin admin, bool all, Action callback) => admin.Close(all, callback);

        /// <summary>IPlugIn.SaveTempData, its flag named svrNotifier.</summary>
        public static void SaveTempData(this IPlugIn plugIn, bool svrNotifier, Action callback) => plugIn.SaveTempData(svrNotifier, callback);
    }
}
