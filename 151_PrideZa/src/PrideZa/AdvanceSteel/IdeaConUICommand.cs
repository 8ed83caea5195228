/*
 * Registers the ConUI command. It records usage, loads three plugin assemblies from this
 * assembly's folder and then obtains the client for the current dispatcher. It takes no document
 * lock or transaction, and its NoInternalLock flag keeps the host from locking the document for
 * it. Any exception is logged, written to the console and rethrown.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Threading;
using Autodesk.AutoCAD.ApplicationServices.Core;
using Autodesk.AutoCAD.Interop;
using Autodesk.AutoCAD.Interop.Common;
using SyneLin.WsBase;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using SyneLin.WsLibCssService;
using PrideZa.Diagnostics;
using AdRuntime = Autodesk.AdvanceSteel.Runtime;

namespace PrideZa.AdvanceSteel
{
    public class IdeaConUICommand : IdeaConCheckCmdBase
    {		
		readonly IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("as.plugin.command.conui");

		public IdeaConUICommand() : base(CodeType.EC3EN)
        {
        }

        [AdRuntime.CommandMethod("TEST_GROUP", "ConUI", "ConUI", AdRuntime.CommandFlags.Redraw | AdRuntime.CommandFlags.Session | AdRuntime.CommandFlags.NoInternalLock)]
        public void Create()
        {			
			try
			{
				ideaLogger.LogDebug($"Create started.");

                new ApplicationTracking("TRACKING-ID-PLACEHOLDER").TrackApp("Advance Steel - Con UI ");
				ideaLogger.LogEventInformation(
					new PrideZa.Diagnostics.BimPluginCommandEvent("Connection UI"));

                string plugInPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                // Full paths beside the plugin make these assemblies load from that folder before
                // the client is created.
                Assembly.LoadFrom(Path.Combine(plugInPath, "SyneLin.OpenModel.dll"));
                Assembly.LoadFrom(Path.Combine(plugInPath, "PrideZa.Plugin.dll"));
                Assembly.LoadFrom(Path.Combine(plugInPath, "PrideZa.Translation.dll"));

				// Dispatcher.CurrentDispatcher is the dispatcher of the thread running the
				// command, created for it if it has none.
				PrideZaClient.GetClient(ideaLogger, Dispatcher.CurrentDispatcher);
			}
			catch (Exception ex)
			{
				ideaLogger.LogError($"Create failed with error ", ex);

				Console.WriteLine(ex.Message);
				throw;
			}
			ideaLogger.LogDebug($"Create exitting.");
		}
	}
}
