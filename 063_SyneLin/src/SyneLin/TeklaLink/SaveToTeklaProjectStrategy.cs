/*
 * Writes a selected Tekla connection as a connection project. The selection is converted to an
 * open model, which a self-hosted connection service checks and supplies materials for. The model
 * is then turned into connection data and serialized into a versioned local app data folder. A
 * sidecar file at the project path records the selection and its Ixvolix project. WriteProject
 * returns the project path on success, and an empty string when a project with the same name
 * already exists or any step in its try block fails.
 */
using SyneLin.ConnectionHelper;
using SyneLin.ConnectionService.Service;
using SyneLin.OpenModel;
using Tekla.Structures.Model;
using Tekla.Structures.Datatype;
using System;
using System.IO;
using System.Linq;
using ConModeler.Data;
using PrideZa.TeklaShared.Descriptors;
using SyneLin.OpenModel.Result;
using System.Windows;
using PrideZa.OpenModelLink;
using System.Collections.Generic;
using PrideZa.Diagnostics;
using PrideZa.TeklaShared.TeklaToIOM;
using PrideZa.Plugin;
using PrideZa.Tekla;
using Newtonsoft.Json;

namespace SyneLin.TeklaLink
{
	public class SaveToTeklaProjectStrategy : IProjectStorage
	{
		private readonly string projectDir;

		private static IIdeaLogger logger = IdeaLoggerFactory.CreateLogger("TeklaLink.SaveToTeklaProjectStrategy", LoggerCreationOptions.None);

		private string ProjectDir => projectDir;


		public SaveToTeklaProjectStrategy(string projectDir)
		{
			this.projectDir = projectDir;		
		}

		public string WriteProject(Window window, Model myModel, SelectedItemsInTS teklaSelection)
		{
			// The name comes from the sorted member ids, so the same members in any order give the
			// same name. An empty member list throws here, before the try block, so the exception
			// reaches the caller.
			string teklaSelectionFileName = BeamIdsFromSelection(teklaSelection);
			string convertProjectDir = Path.Combine(ProjectDir, teklaSelectionFileName);

			// An existing file with this name is treated as an earlier attempt whose results have
			// not been retrieved, so nothing is written.
			if (File.Exists(convertProjectDir))
			{
				if(File.Exists(convertProjectDir))
				{
					MessageBox.Show("Previous design attempt results have not been retrieved yet.\nRestart Tekla Structures and wait for previous result to be transfered", "Warning");
					return string.Empty;
				}
				
			}

			try
			{
				// Codes 1, 2 and 4 to 8 map to fixed CountryCode values; any other code falls back
				// to (CountryCode)1.
				CountryCode countryCode;
				switch (teklaSelection.CountryCode)
				{
					case 1:
						countryCode = (CountryCode)8;
						break;
					case 2:
						countryCode = (CountryCode)9;
						break;
					case 4:
						countryCode = (CountryCode)10;
						break;
					case 5:
						countryCode = (CountryCode)11;
						break;
					case 6:
						countryCode = (CountryCode)12;
						break;
					case 7:
						countryCode = (CountryCode)13;
						break;
					case 8:
						countryCode = (CountryCode)5;
						break;
					default:
						countryCode = (CountryCode)1;
						break;
				}

				var teklaToIdea = new TeklaToIOM()
				{
					ConversionPointIdTable = new TableWithConversionId(),
					ConversionSelectionIdTable = new TableWithConversionId(),
					CountryCode = countryCode
				};


				// convert toModel
				SyneLin.OpenModel.OpenModel iom = teklaToIdea.ConvertToIOMModel(countryCode);


				var connectionDesciptor = new ConnectionDescriptor(new TeklaAbstraction(),
					teklaSelection.MainBeamIds,
					teklaSelection.MembersBeamSecond,
					teklaSelection.MembersPlatesSecond);

				teklaToIdea.ConvertConnection(iom, teklaSelection, connectionDesciptor);


				IList<Tuple<string, string, string, string>> lossList = null;
				IList<Tuple<string, string, string>> materialList = null;

				// The client is created self-hosted. The model check and the material lookup each
				// receive a fresh serialization of the same model.
				ConnectionSrvSingleton.IsSelfHosted = true;
				using (var connectionSrv = ConnectionSrvSingleton.CreateClient())
				{

					lossList = connectionSrv.CheckModel(OpenModelSerializer.Serialize(iom));
					materialList = connectionSrv.GetModelMaterials(OpenModelSerializer.Serialize(iom));
				}

				// The model is rebuilt with the reported items and materials, then serialized and
				// deserialized, so later steps work on a new instance.
				iom = OpenModelSerializer.Deserialize(OpenModelSerializer.Serialize(OpenModelBuilder.BuildModel(iom, lossList, materialList)));
					

				OpenModelLink openModelLink = new OpenModelLink();

				SyneLin.OpenModel.OpenModel openModel = iom;

				// The conversion takes a result together with the model, so a result holding one
				// empty ResultOnMembers entry is supplied.
				OpenModelResult openModelResult = new OpenModelResult();
				List<ResultOnMembers> resultOnMembers = new List<ResultOnMembers>();
				resultOnMembers.Add(new ResultOnMembers());

				openModelResult.ResultOnMembers = resultOnMembers;

				ConDataContract ideaProjectData = openModelLink.GetIdeaConDataFromOpenModel(openModel, openModelResult);
				foreach (var con in ideaProjectData.ConnData)
				{
					con.Value.IsMainConnection = true;
				}
				logger.LogInformation("Writing ideaProjectData to file " + convertProjectDir + ".", null);

				// Serializes the data into the versioned app data folder, with the full project
				// path as the file name and the plug-in name as the source.
				bool storingSuccess = WriteProjectToFile(ideaProjectData, convertProjectDir, TeklaToIdeaCon.PlugInName());
				string teklaSelectionFile = convertProjectDir + ".json";

				IxvolixProject ixvolixProject = Ixvolix.Check(teklaSelection);
				string[] existingFiles = Directory.GetFiles(Path.GetDirectoryName(convertProjectDir), "*.json");

				// MemberIds is built the same way as the file name, minus the extension: members
				// 30, 5 and 12 give 5-12-30.
				List<int> teklaMemberIds = teklaSelection.MembersBeamSecond.Select(m => m.Identifier.ID).ToList();
				teklaMemberIds.Sort();
				ixvolixProject.MemberIds = string.Join("-", teklaMemberIds.Select(i => i.ToString()));

				TeklaProjectSelection teklaModelSelection = new TeklaProjectSelection();
				teklaModelSelection.IxvolixProject = ixvolixProject;
				teklaModelSelection.ModelId = ixvolixProject.ModelId;
				teklaModelSelection.CountryCode = ixvolixProject.CountryCode;
				teklaModelSelection.CrossSectionName = ixvolixProject.CrossSectionName;
				// The selection is written with XmlSerializer to the project path plus .json, for
				// example 5-12-30.ideaCon.json. FileMode.Create replaces any earlier file.
				using (var fileStream = new FileStream(teklaSelectionFile, FileMode.Create, FileAccess.Write))
				{
					using (var streamWriter = new StreamWriter(fileStream, System.Text.Encoding.UTF8))
					{
						new System.Xml.Serialization.XmlSerializer(typeof(TeklaProjectSelection)).Serialize(streamWriter, teklaModelSelection);
					}
				}
			}
			catch (Exception ex)
			{
				logger.LogError("Writing of the project failed", ex, null);
				System.Diagnostics.Trace.WriteLine(new System.Diagnostics.StackTrace(ex, 10));
				MessageBox.Show(ex.Message);
				return string.Empty;
			}
			return convertProjectDir;
		}

		/// <summary>
		/// Builds the project file name from the selection's second members: ids 30, 5 and 12 are
		/// sorted and joined as 5-12-30.ideaCon.
		/// </summary>
		internal string BeamIdsFromSelection(SelectedItemsInTS teklaSelection)
		{
			if (teklaSelection.MembersBeamSecond.Count == 0)
			{
				throw new Exception("Select Main Beam.");
			}
			List<int> teklaMembersIds = teklaSelection.MembersBeamSecond.Select(m => m.Identifier.ID).ToList();
			teklaMembersIds.Sort();
			return string.Join("-", teklaMembersIds.Select(i => i.ToString())) + ".ideaCon";
		}

		/// <summary>
		/// Always returns true; any exception from the serializer propagates to the caller.
		/// </summary>
		public bool WriteProjectToFile(ConDataContract ideaProjectData, string fileName, string from = "")
		{
			ConDataSerializer.Serialize(ideaProjectData, GetVersionedAppDataFolder(), fileName, true, from);
			return true;
		}

		internal static string GetAppDataFolder()
		{
			return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "CBFEM_Tekla");
		}

		/// <summary>
		/// The path is LocalApplicationData\CBFEM_Tekla followed by the running CLR version, so
		/// each runtime version gets its own subfolder.
		/// </summary>
		internal static string GetVersionedAppDataFolder()
		{
			return Path.Combine(GetAppDataFolder(), Environment.Version.ToString());
		}
	}
}
