/*
 * Registers as a Revit external application whose startup prepares two external events, one for
 * remote results access and one for the results builder updater, while shutdown does nothing and
 * reports success.
 */
using Autodesk.Revit.UI;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB.ResultsBuilder.RemoteResults;
using Autodesk.Revit.DB.ResultsBuilder;
namespace Autodesk.Revit.UI.ResultsBuilder.Provider
{
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    [Journaling(JournalingMode.NoCommandData)]
    public class Application : IExternalApplication
    {
        public Result OnShutdown(UIControlledApplication application)
        {
            return Result.Succeeded;
        }

        public Result OnStartup(UIControlledApplication application)
        {
            //Initialize the External Event
            RemoteResultsAccess.InitializeExternalEvent(); //Remote Results Access External Event
            ResultsBuilderApplication.InitializeUpdaterExternalEvent(); //ResultsBuilderApplication External Event
            // Success is returned unconditionally once both initializations return; an exception
            // from either one propagates rather than producing a failed result.
            return Result.Succeeded;
        }
    }
}
