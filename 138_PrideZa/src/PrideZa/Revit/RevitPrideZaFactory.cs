using System.IO;
using System.Reflection;
using Autodesk.Revit.UI;
using PrideZa.Plugin;

namespace PrideZa.Revit
{
	/// <summary>
	/// Makes the Revit link's BIM application (one, on the command's data, with its Revit events) for
	/// the plug-in hosting, and names the application to start beside this assembly.
	/// </summary>
	public class RevitPrideZaFactory : IBIMPluginFactory
	{
		private readonly ExternalCommandData commandData;

		private RevitPrideZa application;

		public RevitPrideZaFactory(ExternalCommandData commandData)
		{
			this.commandData = commandData;
		}

		public string FeaAppName => "Revit";

		public string PrideZaAppPath => Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "ValroTra.exe");

		public IApplicationBIM Create()
		{
			if (application == null)
			{
				application = new RevitPrideZa(commandData, new FullyLoadSelectionEvent(), new GetSelectionEvent(), new GetOpenModelEvent(),
					new HighLightConnectionEvent(), new GetSerializableSelectionEvent());
			}

			return application;
		}
	}
}
