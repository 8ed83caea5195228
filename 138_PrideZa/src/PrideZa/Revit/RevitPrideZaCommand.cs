using System.Diagnostics;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using PrideZa.Diagnostics;
using PrideZa.Diagnostics.PluginAdapter;
using PrideZa.Plugin;

namespace PrideZa.Revit
{
	/// <summary>
	/// The Revit command that starts the link: the link's BIM application is served to the connection
	/// application over the plug-in hosting, started on the project's folder beside the Revit file.
	/// </summary>
	[Transaction(TransactionMode.Manual)]
	public class RevitPrideZaCommand : IExternalCommand
	{
		public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
		{
			IBIMPluginHosting hosting = new GrpcBimHostingFactory(new RevitPrideZaFactory(commandData), new PluginLogger(IdeaDiagnostics.GetLogger("revit.plugin"))).Create();
			_ = hosting.RunAsync(Process.GetCurrentProcess().Id.ToString(), ((RevitPrideZa)hosting.Service).GetProjetSelectionPath());
			return Result.Succeeded;
		}
	}
}
