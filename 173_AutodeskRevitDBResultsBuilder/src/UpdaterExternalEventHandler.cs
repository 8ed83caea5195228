using Autodesk.Revit.UI;

namespace Autodesk.Revit.DB.ResultsBuilder
{
    /// <summary>
    /// This class provides an update to the started application
    /// when the model of the Revit document has some modifications
    /// </summary>
    /// <remarks>
    /// This class should only handle the update procedure when the
    /// document's model is changed and not monitoring a specific change event
    /// </remarks>
    internal class UpdaterExternalEventHandler : IExternalEventHandler
    {
        /// <summary>
        /// On hand execution method
        /// </summary>
        /// <param name="api">UIApplication instance</param>
        public void Execute(UIApplication api)
        {
            // Revit calls Execute when the associated external event is raised, which gives a
            // valid API context for re-registering the updater; the UIApplication argument is not
            // used.
            ResultsBuilderApplication.RegisterResultsBuilderUpdater();
        }

        /// <summary>
        /// Handler's name
        /// </summary>
        /// <returns>The name</returns>
        public string GetName()
        {
            return "ResultBuilderUpdaterExternalEventHandler";
        }

        /// <summary>
        /// Description of this handler
        /// </summary>
        /// <returns>The description</returns>
        public string GetDescription()
        {
            return "ResultsBuilder external event for updater.";
        }

    }
}
