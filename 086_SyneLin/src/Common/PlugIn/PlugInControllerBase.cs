using Unity;

namespace SyneLin.Common.PlugIn
{
    /// <summary>
    /// What the program and the view models use of a plug-in controller whatever its view model's
    /// type: the plug-in's own container, its view model, the rebuild of its task list and the news
    /// that the report setup of its data changed.
    /// </summary>
    public abstract class PlugInControllerBase
    {
        /// <summary>The plug-in's own container, a child of the program's.</summary>
        public abstract IUnityContainer PluginContainer { get; }

        /// <summary>The plug-in's view model; none until a task is first entered.</summary>
        public abstract IVMController GetVMControllerInstance();

        /// <summary>
        /// Makes the task list anew (the tasks follow the data); the actual task stays where a task
        /// of its ID is still listed.
        /// </summary>
        public abstract void RefreshTasks();

        /// <summary>The report setup of the data changed: it is to be saved and the report shown anew.</summary>
        public abstract void RaiseOnChangedReportSetupData();
    }
}
