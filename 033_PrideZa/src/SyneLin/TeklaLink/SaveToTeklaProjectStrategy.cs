/*
 * Builds a connection project file from the current Tekla selection and returns its path, or an
 * empty string when it stops early. WriteProject names the file from the sorted selected beam ids
 * and closes any open copy. It then maps the selection's country code and reads the Tekla model
 * into an OpenModel. That model is uploaded to the connection service to get member labels and
 * element ids, which are merged back in. WriteProject then runs modelLink.Run and hands the result
 * to TeklaStructurePrideZaDirect.WriteProject, with this object as the IProjectStorage. Finally it
 * saves the selection as XML beside the project. WriteProjectToFile and the path helpers serve
 * that storage role.
 */
using Holders;
using SyneLin.OpenModel.Result;
using SyneLin.ConnectionService.Service;
using SyneLin.WsLibCssService;
using ConModeler.Data;
using PrideZa.Diagnostics;
using PrideZa.Diagnostics.PluginAdapter;
using PrideZa.OpenModelLink;
using PrideZa.Plugin;
using PrideZa.TeklaLink.Models;
using PrideZa.TeklaShared;
using PrideZa.TeklaShared.Descriptors;
using PrideZa.TeklaShared.TeklaFiles;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using Tekla.Structures.Model;
using TeklaLink;
using PrideZa.Tekla;

namespace SyneLin.TeklaLink
{
    public class SaveToTeklaProjectStrategy : IProjectStorage
    {
        /// <summary>
        /// Folder that receives both the .ideaCon project and its _SC.xml selection file.
        /// </summary>
        private readonly string projectDir;

        public SaveToTeklaProjectStrategy(string projectDir)
        {
            this.projectDir = projectDir;
        }

        /// <summary>
        /// Static, so one logger is shared by every instance.
        /// </summary>
        private static IIdeaLogger log = PrideZa.Diagnostics.LoggerFactory.CreateLogger(PrideZa.Diagnostics.LoggerId.ConnectionLauncher);
        private string ProjectDir { get { return this.projectDir; } }

        public string WriteProject(System.Windows.Window window, Model myModel, PrideZa.Tekla.SelectedItemsInTS teklaSelection)
        {
            // This is called before the try, so an empty beam selection throws out of WriteProject
            // instead of returning an empty string.
            string teklaProjName = BuildSelectionString(teklaSelection);
			string projectFilePath = System.IO.Path.Combine(ProjectDir, teklaProjName);

			if (System.IO.File.Exists(projectFilePath))
			{
				// An existing file must be closed first. If closing fails, the backstage commands
				// are refreshed and an empty string signals that nothing was written.
				if (!PrideZa.TeklaShared.TeklaFiles.ModelTools.CloseModel(projectFilePath))
				{
                    SyneLin_ConnectionLaunchConfig.Instance.BackstageItemManager.RefreshCommands(false);
					return string.Empty;
				}
			}

			try
			{
				// Same mapping as IxvolixProjectToIOM: codes 3 and any unlisted value fall back to
				// (CountryCode)1.
				SyneLin.OpenModel.CountryCode countryCode;
                switch (teklaSelection.LoadMainrule())
				{
					case 1:
						countryCode = (SyneLin.OpenModel.CountryCode)8;
						break;
					case 2:
						countryCode = (SyneLin.OpenModel.CountryCode)9;
						break;
					case 4:
						countryCode = (SyneLin.OpenModel.CountryCode)10;
						break;
					case 5:
						countryCode = (SyneLin.OpenModel.CountryCode)11;
						break;
					case 6:
						countryCode = (SyneLin.OpenModel.CountryCode)12;
						break;
					case 7:
						countryCode = (SyneLin.OpenModel.CountryCode)13;
						break;
					case 8:
						countryCode = (SyneLin.OpenModel.CountryCode)5;
						break;
					default:
						countryCode = (SyneLin.OpenModel.CountryCode)1;
						break;
				}

                // The main converter from TS to PrideZa
                var toModel = new PrideZa.TeklaShared.TeklaToIOM.TeklaToIOM();
                // Both id tables are created fresh on each call.
                toModel.ConversionPointIdTable = new ConversionIdTable();
                toModel.ConversionSelectionIdTable = new ConversionIdTable();
                toModel.CountryCode = countryCode;
                // ReadModelFromTekla is called twice. This first call builds the OpenModel for the
                // country code. The second receives that model together with the selection and a
                // descriptor made from its columns, beams and analysis model id.
                SyneLin.OpenModel.OpenModel modelLite = toModel.ReadModelFromTekla(countryCode);

                ConnectionDescriptor modifyDescriptor = ConnectionDescriptorFactory.Instance.Create(teklaSelection.GetColumns(), teklaSelection.GetBeams(), teklaSelection.AnalysisModelId);
                toModel.ReadModelFromTekla(modelLite, teklaSelection, modifyDescriptor);
				
                // Upload model to web service
				IList<Tuple<string, string, string, string>> structuralMemberLabels = null;
                IList<Tuple<string, string, string>> elementIds = null;
                // IsSelfHosted is set before Instance is fetched. The using block disposes the
                // service after both uploads, which send the same serialized lite model.
                ConnectionSrvSingleton.IsSelfHosted = true;
                using (var connectionSrv = ConnectionSrvSingleton.Instance)
				{
                    structuralMemberLabels = connectionSrv.UploadIomModelToWorkerService(modelLite.Lite().ToXmlString());
                    elementIds = connectionSrv.UploadIomModelToWorkerService2(modelLite.Lite().ToXmlString());
				}

                // The merge output replaces modelLite, so the labels and ids from the service
                // reach the model passed to Run.
                modelLite = new ModelMerger(modelLite, structuralMemberLabels, elementIds).Merge();

				OpenModelLink modelLink = SyneLin_ConnectionLaunchConfig.ModelLink;
				SyneLin.OpenModel.OpenModel m = modelLite;

                // One empty ResultOnMembers entry is supplied as the result for Run.
                OpenModelResult result = new OpenModelResult
                {
                    ResultOnMembers = new List<ResultOnMembers>
                    {
                        new ResultOnMembers()
                    }
                };

				// Run cbfem
				ConDataContract modelIdeaCon = modelLink.Run(m, result, 0, null, default(AmericanSubcode), null);

                // Every connection is flagged New before the data is written.
                foreach (var conn in modelIdeaCon.Connections)
                {
                    conn.Value.Header.New = true;
                }

                log.Info("writeproject: " + projectFilePath + " ");
				
                // Convert model and save it
                bool written = PrideZa.TeklaLink.ExportStrategy.TeklaStructurePrideZaDirect.WriteProject(this, modelIdeaCon, projectFilePath, TeklaToIdeaCon.CreateConverter());

				// The suffix is appended to the full path, so 12_77.ideaCon becomes
				// 12_77.ideaCon_SC.xml.
				string teklaFilename = projectFilePath + "_SC.xml";
                IxvolixProject project = ModelSelectionProvider.GetProject(teklaSelection);
				System.Diagnostics.Trace.WriteLine(System.IO.Path.GetDirectoryName(projectFilePath), "save selection");

				// Save selection for ixvolix app
				List<int> beamsSelection = teklaSelection.GetBeams().Select((o) => o.Identifier.ID).ToList();
				beamsSelection.Sort();
				project.SelectedBeams = string.Join("_", beamsSelection.Select((o) => o.ToString()));

				TeklaProjectSelection projectSelection = new TeklaProjectSelection();
				projectSelection.Project = project;
				projectSelection.AnalysisModelId = project.AnalysisModelId;
				projectSelection.CountryCode = project.CountryCode;
				projectSelection.ModelName = project.ModelName;

				// FileMode.Create overwrites any earlier selection file, and the XML is written as
				// UTF-8.
				using (var fileStream = new System.IO.FileStream(teklaFilename, System.IO.FileMode.Create, System.IO.FileAccess.Write))
				using (var stream = new System.IO.StreamWriter(fileStream, Encoding.UTF8))
				{
					var serializer = new XmlSerializer(typeof(TeklaProjectSelection));
					serializer.Serialize(stream, projectSelection);
				}
            }
			catch (Exception e)
			{
				// Any failure after the close step is logged, traced and shown to the user, then
				// turned into an empty result, the same value used when closing fails.
				log.Error("IxvolixTeklaCommand:RunExport", e);
				var msg = UnhandledExceptionMessageFactory.CreateMessage(e, 10);
				System.Diagnostics.Trace.WriteLine(msg);
				bool answer = MessageShower.ShowMessage(e.Message);
				return string.Empty;
			}

			return projectFilePath;
		}

		/// <summary>
		/// Get name for tekla project using selected beam ids
		/// </summary>
		/// <param name="teklaSelection">tekla selection</param>
		/// <returns></returns>
		internal string BuildSelectionString(PrideZa.Tekla.SelectedItemsInTS teklaSelection)
		{
            // Only beams count here, so columns in the selection do not prevent the exception.
            if (teklaSelection.GetBeams().Count == 0)
            {
                throw new Exception("Select at least column");
            }

            List<int> beamsSelection = teklaSelection.GetBeams().Select((o) => o.Identifier.ID).ToList();
            beamsSelection.Sort();

            // Ids are sorted numerically before joining, so beams 305, 12 and 77 give
            // 12_77_305.ideaCon whatever the selection order.
            return string.Join("_", beamsSelection.Select((o) => o.ToString())) + ".ideaCon";
		}

		/// <summary>
		/// Write project to file defined by FileName.
		/// </summary>
		/// <param name="ideaProjectData">Project data to write</param>
		/// <param name="fileName">File name</param>
		/// <returns></returns>
		public bool WriteProjectToFile(ConDataContract ideaProjectData, string fileName, string from = "")
		{
            // The fileName and from values are passed on with a fresh GUID path, and true is
            // returned whenever that call does not throw.
            ConnectionSrv.WriteProjectToFile(ideaProjectData, GetDefaultProjectPath(), fileName, true, from);
			return true;
		}

		internal static string GetDefaultProjectDir()
		{
			// Per-user local application data folder with TeklaLink appended.
			return System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "TeklaLink");
		}

		internal static string GetDefaultProjectPath()
		{
			// A new GUID is made on each call, so every write gets a distinct path.
			return System.IO.Path.Combine(GetDefaultProjectDir(), Guid.NewGuid().ToString());
		}
	}
}
