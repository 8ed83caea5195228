/*
 * Builds connection project data (ConDataContract) from a stored Tekla connection selection,
 * either returning it or writing it to an .ideaCon file. GetProjectData, ReExportConnection and
 * OpenProjAndExport share one pipeline. They map the project's design code to a country code,
 * build an open model with TeklaToIOM and add the connection described by the selection. They then
 * fetch cross-sections and materials from a self-hosted ConnectionSrv, run ConverseFactory's
 * conversion check and import the result through OpenModelLink. The two static methods rethrow
 * failures after logging; the dialog-driven export returns false and closes the Tekla model in a
 * finally block.
 */
using GALVENO;
using CI.Tools;
using CI.Tools.Windows;
using ConModeler.Data;
using ConModeler.DataProviderService;
using SyneLin.ConnectionService.Service;
using SyneLin.IdeaProject;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Result;
using SyneLin.TeklaLink;
using PrideZa.ConProjectManager;
using PrideZa.Diagnostics;
using PrideZa.Plugin.ConversionTables;
using PrideZa.TeklaLink;
using PrideZa.TeklaShared.Descriptors;
using PrideZa.TeklaShared.TeklaToIOM;
using System;
using System.IO;
using System.Linq;
using System.Windows;
using Tekla.Structures.Model;
using Tekla.Structures.Model.Operations;
using Tekla.Structures.Model.UI;
using SelectedItemsInTS = PrideZa.Tekla.SelectedItemsInTS;

namespace SyneLin.TeklaLink
{
	/// <summary>
	/// Instance state is only the project file path used by Export; the static methods take their
	/// input as arguments.
	/// </summary>
	public class IxvolixProjectToIdeaCon : ExportStrategy
	{
		private readonly string projectFileName;

		/// <summary>
		/// Static logger shared by the static and instance methods for error reporting.
		/// </summary>
		private static IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("prideza.teklalink.agataprojectideacon", LoggerCreationOptions.none);

		public IxvolixProjectToIdeaCon(string projectFileName)
		{
			this.projectFileName = projectFileName;
		}

		public override bool Export()
		{
			return IdeaWindowTools.OpenDialog((Func<Window, bool>)OpenProjAndExport);
		}

		/// <summary>
		/// Works on whichever model Tekla currently has loaded: unlike OpenProjAndExport it neither
		/// checks that the file exists nor opens the project's model.
		/// </summary>
		public static ConDataContract GetProjectData(string ixvolixFileName)
		{
			Model model = new Model();
			if (!model.GetConnectionStatus())
			{
				throw new Exception("Tekla is not running. Press Enter.");
			}
			IxvolixProject ixvolixProject = IxvolixProjectFactory.ReadProjectFromFile(ixvolixFileName);
			// Reading the file and resolving the selection happen outside the try, so their
			// failures skip the logging below.
			SelectedItemsInTS selection = ixvolixProject.GetSelection(model);
			try
			{
				CountryCode countryCode = CountryCode.eCountryCode_eEN;
				// Same mapping as the other methods: codes without a case, such as 0 or 3, leave
				// eEN.
				switch (ixvolixProject.DesignCode)
				{
				case 1:
					countryCode = CountryCode.eCountryCode_eCZ;
					break;
				case 2:
					countryCode = CountryCode.eCountryCode_eDE;
					break;
				case 4:
					countryCode = CountryCode.eCountryCode_ePL;
					break;
				case 5:
					countryCode = CountryCode.eCountryCode_eRO;
					break;
				case 6:
					countryCode = CountryCode.eCountryCode_eRU;
					break;
				case 7:
					countryCode = CountryCode.eCountryCode_eRU_forOFD;
					break;
				case 8:
					countryCode = CountryCode.eCountryCode_eCZ_EN;
					break;
				}
				// Each conversion starts with fresh point and selection ID tables, so no ID
				// mapping carries over from an earlier call.
				TeklaToIOM teklaToIom = new TeklaToIOM
				{
					ConversionPointIdTable = new PrideZa.LinkTools.ConversionIdTable(),
					ConversionSelectionIdTable = new PrideZa.LinkTools.ConversionIdTable(),
					CountryCode = countryCode
				};
				SyneLin.OpenModel.OpenModel openModel = teklaToIom.CreateIDEAOpenModel(countryCode);
				ConnectionDescriptorFactory connectionDescriptorFactory = new ConnectionDescriptorFactory();
				// The descriptor is built from the selection's connection point, beams and parts,
				// then added to the open model together with the selection.
				ConnectionDescriptor connectionDescriptor = connectionDescriptorFactory.Create(selection.ConnectionPoint, selection.SelectedBeams, selection.ConnectionParts);
				teklaToIom.AddConnectionToOpenModel(openModel, selection, connectionDescriptor);
				System.Collections.Generic.IList<Tuple<string, string, string, string>> crossections = null;
				System.Collections.Generic.IList<Tuple<string, string, string>> materials = null;
				// Static flag set to true before the ConnectionSrv is constructed and left set
				// afterwards.
				ConnectionSrvSingleton.IsSelfHosted = true;
				// The service is disposed once both lists are fetched for the country code stored
				// in the open model's origin settings.
				using (ConnectionSrv connectionSrv = new ConnectionSrv())
				{
					crossections = connectionSrv.GetCrossections(openModel.OriginSettings.CountryCode);
					materials = connectionSrv.GetMaterials(openModel.OriginSettings.CountryCode);
				}
				ConverseFactory converseFactory = new ConverseFactory(openModel, crossections, materials);
				// CheckConversion is given the fetched cross-section and material lists, and the
				// model it returns replaces openModel.
				openModel = converseFactory.CheckConversion();
				PrideZa.OpenModelLink.OpenModelLink openModelLink = new PrideZa.OpenModelLink.OpenModelLink();
				// Import receives a result holding one empty ResultOnMembers entry, along with 0,
				// null, subcode 0 and no existing project.
				OpenModelResult openModelResult = new OpenModelResult();
				openModelResult.ResultOnMembers = new System.Collections.Generic.List<ResultOnMembers>
				{
					new ResultOnMembers()
				};
				return openModelLink.Import(openModel, openModelResult, 0, null, (SyneLin.WsLibCssService.AmericanSubcode)0, (IIdeaProject)null);
			}
			catch (Exception innerException)
			{
				ideaLogger.LogError("GetProjectData() failed with error ", innerException, (Action<IIdeaAttachmentAppender>)null);
				Console.WriteLine(innerException.GetDescription(10));
				Operation.DisplayPrompt(innerException.Message);
				// The bare throw rethrows the original exception with its stack trace after the
				// message has been shown.
				throw;
			}
		}

		/// <summary>
		/// Rebuilds the data for an existing connection from its selection file; with reInputParts
		/// the user picks the connection parts in Tekla again before the descriptor is built,
		/// otherwise the stored parts are used.
		/// </summary>
		public static ConDataContract ReExportConnection(IConnectionVM conn, bool reInputParts)
		{
			Model model = new Model();
			if (!model.GetConnectionStatus())
			{
				throw new Exception("Tekla is not running. Press Enter.");
			}
			IxvolixProject ixvolixProject = IxvolixProjectFactory.ReadProjectFromFile(conn.GetSelectionFileName());
			SelectedItemsInTS selectedItemsInTS = ixvolixProject.GetSelection(model);
			if (reInputParts)
			{
				// The picked parts replace the stored ConnectionParts, so the descriptor below
				// uses only them.
				System.Collections.Generic.List<Part> selectedConnectionParts = TeklaToIdeaCon.SelectConnectionParts(new Picker());
				selectedItemsInTS.ConnectionParts = selectedConnectionParts;
			}
			try
			{
				CountryCode countryCode = CountryCode.eCountryCode_eEN;
				switch (ixvolixProject.DesignCode)
				{
				case 1:
					countryCode = CountryCode.eCountryCode_eCZ;
					break;
				case 2:
					countryCode = CountryCode.eCountryCode_eDE;
					break;
				case 4:
					countryCode = CountryCode.eCountryCode_ePL;
					break;
				case 5:
					countryCode = CountryCode.eCountryCode_eRO;
					break;
				case 6:
					countryCode = CountryCode.eCountryCode_eRU;
					break;
				case 7:
					countryCode = CountryCode.eCountryCode_eRU_forOFD;
					break;
				case 8:
					countryCode = CountryCode.eCountryCode_eCZ_EN;
					break;
				}
				TeklaToIOM teklaToIom = new TeklaToIOM
				{
					ConversionPointIdTable = new PrideZa.LinkTools.ConversionIdTable(),
					ConversionSelectionIdTable = new PrideZa.LinkTools.ConversionIdTable(),
					CountryCode = countryCode
				};
				SyneLin.OpenModel.OpenModel openModel = teklaToIom.CreateIDEAOpenModel(countryCode);
				ConnectionDescriptorFactory connectionDescriptorFactory = new ConnectionDescriptorFactory();
				ConnectionDescriptor connectionDescriptor = connectionDescriptorFactory.Create(selectedItemsInTS.ConnectionPoint, selectedItemsInTS.SelectedBeams, selectedItemsInTS.ConnectionParts);
				teklaToIom.AddConnectionToOpenModel(openModel, selectedItemsInTS, connectionDescriptor);
				System.Collections.Generic.IList<Tuple<string, string, string, string>> crossections = null;
				System.Collections.Generic.IList<Tuple<string, string, string>> materials = null;
				ConnectionSrvSingleton.IsSelfHosted = true;
				using (ConnectionSrv connectionSrv = new ConnectionSrv())
				{
					crossections = connectionSrv.GetCrossections(openModel.OriginSettings.CountryCode);
					materials = connectionSrv.GetMaterials(openModel.OriginSettings.CountryCode);
				}
				ConverseFactory converseFactory = new ConverseFactory(openModel, crossections, materials);
				openModel = converseFactory.CheckConversion();
				PrideZa.OpenModelLink.OpenModelLink openModelLink = new PrideZa.OpenModelLink.OpenModelLink();
				OpenModelResult openModelResult = new OpenModelResult();
				openModelResult.ResultOnMembers = new System.Collections.Generic.List<ResultOnMembers>
				{
					new ResultOnMembers()
				};
				return openModelLink.Import(openModel, openModelResult, 0, null, (SyneLin.WsLibCssService.AmericanSubcode)0, (IIdeaProject)null);
			}
			catch (Exception innerException)
			{
				ideaLogger.LogError("ReExportConnection() failed with error ", innerException, (Action<IIdeaAttachmentAppender>)null);
				Console.WriteLine(innerException.GetDescription(10));
				Operation.DisplayPrompt(innerException.Message);
				throw;
			}
		}

		/// <summary>
		/// Same pipeline as GetProjectData, but it first checks that the project file exists and
		/// opens its Tekla model, then writes the result to disk.
		/// </summary>
		private bool OpenProjAndExport(Window window)
		{
			if (!File.Exists(projectFileName))
			{
				// A missing file returns false without contacting Tekla.
				return false;
			}
			IxvolixProject ixvolixProject = IxvolixProjectFactory.ReadProjectFromFile(projectFileName);
			Model model = new Model();
			if (!model.GetConnectionStatus())
			{
				throw new Exception("Tekla is not running. Press Enter.");
			}
			string directoryName = Path.GetDirectoryName(projectFileName);
			// After Combine the variable holds the model path resolved against the project file's
			// folder.
			directoryName = Path.Combine(directoryName, ixvolixProject.TeklaProjectFileName);
			ModelInfo info = model.GetInfo();
			// Open runs only when this path differs from the loaded model's path, and a failed
			// open throws. Like the checks above, this is outside the try, so the finally Close
			// does not run for it.
			if (directoryName != info.ModelPath && !new ModelHandler().Open(directoryName, false))
			{
				throw new Exception($"Model {directoryName} has not been loaded by Tekla Structures.");
			}
			SelectedItemsInTS selection = ixvolixProject.GetSelection(model);
			try
			{
				CountryCode countryCode = CountryCode.eCountryCode_eEN;
				switch (ixvolixProject.DesignCode)
				{
				case 1:
					countryCode = CountryCode.eCountryCode_eCZ;
					break;
				case 2:
					countryCode = CountryCode.eCountryCode_eDE;
					break;
				case 4:
					countryCode = CountryCode.eCountryCode_ePL;
					break;
				case 5:
					countryCode = CountryCode.eCountryCode_eRO;
					break;
				case 6:
					countryCode = CountryCode.eCountryCode_eRU;
					break;
				case 7:
					countryCode = CountryCode.eCountryCode_eRU_forOFD;
					break;
				case 8:
					countryCode = CountryCode.eCountryCode_eCZ_EN;
					break;
				}
				TeklaToIOM teklaToIom = new TeklaToIOM
				{
					ConversionPointIdTable = new PrideZa.LinkTools.ConversionIdTable(),
					ConversionSelectionIdTable = new PrideZa.LinkTools.ConversionIdTable(),
					CountryCode = countryCode
				};
				SyneLin.OpenModel.OpenModel openModel = teklaToIom.CreateIDEAOpenModel(countryCode);
				ConnectionDescriptorFactory connectionDescriptorFactory = new ConnectionDescriptorFactory();
				ConnectionDescriptor connectionDescriptor = connectionDescriptorFactory.Create(selection.ConnectionPoint, selection.SelectedBeams, selection.ConnectionParts);
				teklaToIom.AddConnectionToOpenModel(openModel, selection, connectionDescriptor);
				System.Collections.Generic.IList<Tuple<string, string, string, string>> crossections = null;
				System.Collections.Generic.IList<Tuple<string, string, string>> materials = null;
				ConnectionSrvSingleton.IsSelfHosted = true;
				using (ConnectionSrv connectionSrv = new ConnectionSrv())
				{
					crossections = connectionSrv.GetCrossections(openModel.OriginSettings.CountryCode);
					materials = connectionSrv.GetMaterials(openModel.OriginSettings.CountryCode);
				}
				ConverseFactory converseFactory = new ConverseFactory(openModel, crossections, materials);
				openModel = converseFactory.CheckConversion();
				PrideZa.OpenModelLink.OpenModelLink openModelLink = new PrideZa.OpenModelLink.OpenModelLink();
				OpenModelResult openModelResult = new OpenModelResult();
				openModelResult.ResultOnMembers = new System.Collections.Generic.List<ResultOnMembers>
				{
					new ResultOnMembers()
				};
				ConDataContract ideaProjectData = openModelLink.Import(openModel, openModelResult, 0, null, (SyneLin.WsLibCssService.AmericanSubcode)0, (IIdeaProject)null);
				// The file name passed on is the project path plus .ideaCon, e.g. a.proj gives
				// a.proj.ideaCon, with TeklaToIdeaCon.GetName() as the from argument.
				WriteProjectToFile(ideaProjectData, projectFileName + ".ideaCon", TeklaToIdeaCon.GetName());
			}
			catch (Exception innerException)
			{
				ideaLogger.LogError("ReExportConnection() failed with error ", innerException, (Action<IIdeaAttachmentAppender>)null);
				Console.WriteLine(innerException.GetDescription(10));
				Operation.DisplayPrompt(innerException.Message);
				// Caught failures become false; the finally block still closes the model.
				return false;
			}
			finally
			{
				// Runs after success or a caught failure, closing the model through a new
				// ModelHandler.
				new ModelHandler().Close();
			}
			return true;
		}

		/// <summary>
		/// Returns true once WriteProjToFile returns; any exception it throws propagates to the
		/// caller.
		/// </summary>
		public bool WriteProjectToFile(ConDataContract ideaProjectData, string fileName, string from = "")
		{
			// Each call stages through a fresh temporary directory from GetProjTempDir and
			// overwrites an existing target file.
			ConProjectTools.WriteProjToFile(ideaProjectData, GetProjTempDir(), fileName, overwriteExistingFile: true, from);
			return true;
		}

		internal static string GetAppTempDir()
		{
			// Root for temporary data: a SYNELIN folder under the user's local application data.
			return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "SYNELIN");
		}

		internal static string GetProjTempDir()
		{
			// A new GUID on each call gives a distinct subfolder under the SYNELIN folder.
			return Path.Combine(GetAppTempDir(), Guid.NewGuid().ToString());
		}
	}
}
