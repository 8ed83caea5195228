/*
 * Saves the current Tekla connection selection into a project folder as an .ideacon file plus a
 * matching .selection XML file. WriteProject derives the file name from the sorted beam IDs and
 * asks before overwriting. It converts the selection through the same open-model pipeline used by
 * the Tekla exports and enables equilibrium checking on every connection. It then serializes a
 * TeklaProjectSelection beside the connection file. It returns the written path, or an empty
 * string when the user declines or a caught failure occurs.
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
using PrideZa.ConProjectManager.Tools;
using PrideZa.Diagnostics;
using PrideZa.Plugin.ConversionTables;
using PrideZa.TeklaLink;
using PrideZa.TeklaShared.Descriptors;
using PrideZa.TeklaShared.TeklaToIOM;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Xml.Serialization;
using Tekla.Structures.Model;
using Tekla.Structures.Model.Operations;
using SelectedItemsInTS = PrideZa.Tekla.SelectedItemsInTS;

namespace SyneLin.TeklaLink
{
	/// <summary>
	/// Implements IProjectStorage; the only state is the target folder given at construction.
	/// </summary>
	public class SaveToTeklaProjectStrategy : IProjectStorage
	{
		private string ProjectDir { get; }

		private static IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("tekla.exportstrategy.totekla", LoggerCreationOptions.none);

		public SaveToTeklaProjectStrategy(string projectDir)
		{
			ProjectDir = projectDir;
		}

		/// <summary>
		/// GetConnectionFileName is called before the try, so an empty beam selection throws
		/// InvalidOperationException to the caller instead of returning an empty string.
		/// </summary>
		public string WriteProject(Window window, Model myModel, SelectedItemsInTS teklaSelection)
		{
			string connectionFileName = GetConnectionFileName(teklaSelection);
			string text = Path.Combine(ProjectDir, connectionFileName);
			// An existing file is replaced only when the rewrite dialog returns true; on refusal
			// the main window stops being topmost and nothing is written.
			if (File.Exists(text) && !ProjectTool.ShowRewriteDialog(text))
			{
				Application.Current.MainWindow.Topmost = false;
				return string.Empty;
			}
			try
			{
				SyneLin.OpenModel.CountryCode countryCode = SyneLin.OpenModel.CountryCode.eCountryCode_eEN;
				// The design code comes from the live selection; codes without a case, such as 0
				// or 3, keep eEN.
				switch (teklaSelection.DesignCode)
				{
				case 1:
					countryCode = SyneLin.OpenModel.CountryCode.eCountryCode_eCZ;
					break;
				case 2:
					countryCode = SyneLin.OpenModel.CountryCode.eCountryCode_eDE;
					break;
				case 4:
					countryCode = SyneLin.OpenModel.CountryCode.eCountryCode_ePL;
					break;
				case 5:
					countryCode = SyneLin.OpenModel.CountryCode.eCountryCode_eRO;
					break;
				case 6:
					countryCode = SyneLin.OpenModel.CountryCode.eCountryCode_eRU;
					break;
				case 7:
					countryCode = SyneLin.OpenModel.CountryCode.eCountryCode_eRU_forOFD;
					break;
				case 8:
					countryCode = SyneLin.OpenModel.CountryCode.eCountryCode_eCZ_EN;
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
				ConnectionDescriptor connectionDescriptor = connectionDescriptorFactory.Create(teklaSelection.ConnectionPoint, teklaSelection.SelectedBeams, teklaSelection.ConnectionParts);
				teklaToIom.AddConnectionToOpenModel(openModel, teklaSelection, connectionDescriptor);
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
				// Every imported connection gets CheckEquilibrium set before the file is written.
				foreach (System.Collections.Generic.KeyValuePair<int, ConnData> connection in ideaProjectData.Connections)
				{
					connection.Value.Header.CheckEquilibrium = true;
				}
				ideaLogger.LogInformation("Writing file '" + text + "'.", (Action<IIdeaAttachmentAppender>)null);
				// text is already a full path under ProjectDir, and staging uses a fresh GUID
				// temporary folder.
				WriteProjectToFile(ideaProjectData, text, TeklaToIdeaCon.GetName());
				// The selection file shares the connection file's stem, e.g. 7-19-42.ideacon gives
				// 7-19-42.selection.
				string path = Path.ChangeExtension(text, ".selection");
				IxvolixProject ixvolixProject = teklaSelection.ToIxvolixSelection();
				System.Collections.Generic.List<int> source = teklaSelection.SelectedBeams.Select((Beam b) => b.Identifier.ID).ToList();
				source.Sort();
				// The description repeats the file stem, built the same way as in
				// GetConnectionFileName: beam IDs in ascending order, joined by hyphens.
				ixvolixProject.Description = string.Join("-", source.Select((int id) => id.ToString()));
				// Wraps the descriptor with copies of its description, design code and Tekla
				// project file name for XML serialization.
				TeklaProjectSelection teklaProjSel = new TeklaProjectSelection
				{
					SelectionDescriptor = ixvolixProject,
					Description = ixvolixProject.Description,
					DesignCode = ixvolixProject.DesignCode,
					TeklaProjectFileName = ixvolixProject.TeklaProjectFileName
				};
				// FileMode.Create replaces any earlier selection file, and the XML is written as
				// UTF-16 through Encoding.Unicode.
				using (FileStream stream = new FileStream(path, FileMode.Create, FileAccess.Write))
				{
					using (StreamWriter textWriter = new StreamWriter(stream, Encoding.Unicode))
					{
						new XmlSerializer(typeof(TeklaProjectSelection)).Serialize(textWriter, teklaProjSel);
					}
				}
			}
			catch (Exception innerException)
			{
				ideaLogger.LogError("Writing project failed", innerException, (Action<IIdeaAttachmentAppender>)null);
				Console.WriteLine(innerException.GetDescription(10));
				Operation.DisplayPrompt(innerException.Message);
				// Errors from conversion or either file write are logged, shown as a prompt and
				// reported as an empty string; the .ideacon may already exist if only the
				// selection write failed.
				return string.Empty;
			}
			return text;
		}

		/// <summary>
		/// Builds the connection file name from the selected beams' IDs sorted in ascending order,
		/// so the same set of beams always maps to the same name; e.g. IDs 42, 7, 19 give
		/// 7-19-42.ideacon.
		/// </summary>
		internal string GetConnectionFileName(SelectedItemsInTS teklaSelection)
		{
			// With no beams there is nothing to name, so the call throws instead of returning an
			// empty name.
			if (teklaSelection.SelectedBeams.Count == 0)
			{
				throw new InvalidOperationException("Nothing to save");
			}
			System.Collections.Generic.List<int> list = teklaSelection.SelectedBeams.Select((Beam b) => b.Identifier.ID).ToList();
			list.Sort();
			string path = string.Join("-", list.Select((int id) => id.ToString()));
			// The joined IDs contain no dot, so ChangeExtension simply appends .ideacon.
			return Path.ChangeExtension(path, ".ideacon");
		}

		public bool WriteProjectToFile(ConDataContract ideaProjectData, string fileName, string from = "")
		{
			// Returns true whenever WriteProjToFile returns; each call stages through its own GUID
			// temporary folder.
			ConProjectTools.WriteProjToFile(ideaProjectData, GetProjTempDir(), fileName, overwriteExistingFile: true, from);
			return true;
		}

		internal static string GetAppTempDir()
		{
			return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "SYNELIN");
		}

		internal static string GetProjTempDir()
		{
			return Path.Combine(GetAppTempDir(), Guid.NewGuid().ToString());
		}
	}
}
