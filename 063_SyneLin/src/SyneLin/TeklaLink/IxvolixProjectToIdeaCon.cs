/*
 * Turns a saved joint project file and the connected Tekla model into connection data. The flow
 * is: check the model, deserialize the project, pick a design code, convert the selection into an
 * open model, drop the bolts and welds reported by a self-hosted connection service, then
 * calculate. GetProjectData returns the result, and ReExportConnection can first reload the
 * joint's members. ReadModelAndSave, reached through Export, also writes the result beside the
 * project file and releases the model. The two static methods log, show and rethrow errors, while
 * ReadModelAndSave reports errors as false.
 */
using ConnectionTeklaPlugin;
using ConnectionTeklaPlugin.Controls.PrideZaMessageBox;
using SyneLin.ConnectionService.Service;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Result;
using SyneLin.Tekla2IOM;
using SyneLin.WsLibCssService;
using PrideZa.ConProjectManager;
using PrideZa.Diagnostics;
using PrideZa.Plugin;
using PrideZa.Public;
using PrideZa.Tekla;
using PrideZa.TeklaShared.Descriptors;
using PrideZa.TeklaShared.TeklaToIOM;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using ConModeler.Data;
using SyneLin.ConnectionHelper;
using SyneLin.IdeaProject;
using PrideZa.Diagnostics.PluginAdapter;
using M = Tekla.Structures.Model;

namespace SyneLin.TeklaLink
{
	/// <summary>
	/// An export strategy bound to one project file, which it receives in the constructor. Its
	/// static methods repeat the same conversion pipeline for callers that have no instance.
	/// </summary>
	public class IxvolixProjectToIdeaCon : ExportStrategy
	{
		/// <summary>
		/// Static, so every instance and both static methods log through the same logger.
		/// </summary>
		private static IIdeaLogger logger = IdeaLoggerContext.CreateLogger<IxvolixProjectToIdeaCon>();
		/// <summary>
		/// Read only by ReadModelAndSave, both to load the project and to derive the output file
		/// name.
		/// </summary>
		private readonly string projectFileName;

		public IxvolixProjectToIdeaCon(string projectFileName)
		{
			this.projectFileName = projectFileName;
		}

		public override bool Export()
		{
			// Passes ReadModelAndSave to IdeaWindowTools.OpenDialog as a callback and returns that
			// call's result.
			return IdeaWindowTools.OpenDialog(ReadModelAndSave);
		}

		/// <summary>
		/// Runs the full pipeline for the given project file and returns the calculated data
		/// without saving anything.
		/// </summary>
		public static ConDataContract GetProjectData(string ixvolixFileName)
		{
			M.Model model = ModelHelper.GetModel();
			// Checked before the project is read, so an unconnected model fails fast with no error
			// window, since this throw sits outside the try.
			if (!model.GetConnectionStatus())
			{
				throw new ApplicationException("Model is not defined");
			}

			IxvolixProject project = IxvolixSerializer.Deserialize(ixvolixFileName);
			SelectedItemsInTS selected = new SelectedItemsInTS(project, model);
			try
			{
				CountryCode countryCode;
				// Maps the stored integer to a design code, and values with no case fall to ECEN.
				// For example, 3 has no case, so a project storing 3, 0 or 9 is calculated as
				// ECEN.
				switch (project.GetCountryCode())
				{
					case 1:
						countryCode = CountryCode.EN1993_Recommended;
						break;
					case 2:
						countryCode = CountryCode.EN1993_CzechNationalAnnex;
						break;
					case 4:
						countryCode = CountryCode.AISC360_10_LRFD;
						break;
					case 5:
						countryCode = CountryCode.AS4100_1998;
						break;
					case 6:
						countryCode = CountryCode.EN1993_IranianNationalAnnex;
						break;
					case 7:
						countryCode = CountryCode.EN1993_TurkishNationalAnnex;
						break;
					case 8:
						countryCode = CountryCode.CSN015006_1987;
						break;

					default:
						countryCode = CountryCode.ECEN;
						break;
				}

				TeklaToIOM tekla2IOM = new TeklaToIOM();
				// Each run gives the converter new empty point and selection id tables, so no
				// entries are shared between calls.
				tekla2IOM.ConversionPointIdTable = new Dictionary<string, Tuple<int, string>>();
				tekla2IOM.ConversionSelectionIdTable = new Dictionary<string, Tuple<int, string>>();
				tekla2IOM.CountryCode = countryCode;
				SyneLin.OpenModel.OpenModel openModel = tekla2IOM.CreateOpenModel(countryCode);

				// The connection part is built from the selection's joint, mark and position, then
				// handed to ExportData together with the selection.
				var part = new GenerationManager().CreateConnectionPart(selected.GetJoint(), selected.PartMark, selected.PartPosition);

				tekla2IOM.ExportData(openModel, selected, part);

				IList<Tuple<string, string, string, string>> openModelResultOnBoltTuple = null;
				IList<Tuple<string, string, string>> openModelResultOnWeldTuple = null;
				// The flag is set before the service is fetched, and the using block disposes the
				// service once both queries have returned.
				ConnectionSrvSingleton.IsSelfHosted = true;
				using (var service = ConnectionSrvSingleton.GetConnectionSrvResult())
				{
					openModelResultOnBoltTuple = service.GetWorstBolts(new Tuple<SyneLin.OpenModel.OpenModel>(openModel));
					openModelResultOnWeldTuple = service.GetWorstWelds(new Tuple<SyneLin.OpenModel.OpenModel>(openModel));
				}

				// Both result lists go back to the converter, and the open model it returns
				// replaces the one used so far.
				openModel = tekla2IOM.RemoveWorstBoltsAndWeldsFromOpenModel(openModel, openModelResultOnBoltTuple, openModelResultOnWeldTuple);

				var ideaLinkClient = new PrideZa.OpenModelLink.OpenModelLink();
				var resultOnModel = new OpenModelResult();
				// The calculation receives a result holding a single empty member-result entry,
				// not an empty list.
				var resultMembers = new List<ResultOnMembers>();
                resultMembers.Add(new ResultOnMembers());
				resultOnModel.SetResultsOnMembers(resultMembers);

				var conDataContract = ideaLinkClient.CalculateConnectionIdeaCon(openModel, resultOnModel);
				return conDataContract;
			}
			catch (Exception e)
			{
				// Logs the error, shows it in an error window and a message box, and then rethrows
				// it so the caller still sees the failure.
				logger.Error(nameof(IxvolixProjectToIdeaCon) + " exception", e);
				IdeaWindowTools.ShowException(new ExceptionWindow(e, 10));
				PrideZaMessageBox.Show(e.Message);

				throw;
			}
		}

		/// <summary>
		/// Same pipeline as GetProjectData, but the project file comes from the connection view
		/// model. When reInputParts is true, the members are read again from the joint in the model
		/// before conversion.
		/// </summary>
		public static ConDataContract ReExportConnection(IConnectionVM conn, bool reInputParts)
		{
			M.Model model = ModelHelper.GetModel();
			if (!model.GetConnectionStatus())
			{
				throw new ApplicationException("Model is not defined");
			}

			IxvolixProject project = IxvolixSerializer.Deserialize(conn.GetIxvolixFileName());
			SelectedItemsInTS selected = new SelectedItemsInTS(project, model);
			if (reInputParts)
			{
				// Replaces the selection's members with those currently found at the joint, so
				// parts changed in the model since the project was saved are used.
				List<M.Part> newParts = TeklaToIdeaCon.GetMembers(TeklaConnection.GetJoint(selected));
				selected.ReloadMembers(newParts);
			}
			
			try
			{
				CountryCode countryCode;
				switch (project.GetCountryCode())
				{
					case 1:
						countryCode = CountryCode.EN1993_Recommended;
						break;
					case 2:
						countryCode = CountryCode.EN1993_CzechNationalAnnex;
						break;
					case 4:
						countryCode = CountryCode.AISC360_10_LRFD;
						break;
					case 5:
						countryCode = CountryCode.AS4100_1998;
						break;
					case 6:
						countryCode = CountryCode.EN1993_IranianNationalAnnex;
						break;
					case 7:
						countryCode = CountryCode.EN1993_TurkishNationalAnnex;
						break;
					case 8:
						countryCode = CountryCode.CSN015006_1987;
						break;

					default:
						countryCode = CountryCode.ECEN;
						break;
				}

				TeklaToIOM tekla2IOM = new TeklaToIOM();
				tekla2IOM.ConversionPointIdTable = new Dictionary<string, Tuple<int, string>>();
				tekla2IOM.ConversionSelectionIdTable = new Dictionary<string, Tuple<int, string>>();
				tekla2IOM.CountryCode = countryCode;
				SyneLin.OpenModel.OpenModel openModel = tekla2IOM.CreateOpenModel(countryCode);
				
				var part = new GenerationManager().CreateConnectionPart(selected.GetJoint(), selected.PartMark, selected.PartPosition);

				tekla2IOM.ExportData(openModel, selected, part);

				IList<Tuple<string, string, string, string>> openModelResultOnBoltTuple = null;
				IList<Tuple<string, string, string>> openModelResultOnWeldTuple = null;
				ConnectionSrvSingleton.IsSelfHosted = true;
				using (var service = ConnectionSrvSingleton.GetConnectionSrvResult())
				{
					openModelResultOnBoltTuple = service.GetWorstBolts(new Tuple<SyneLin.OpenModel.OpenModel>(openModel));
					openModelResultOnWeldTuple = service.GetWorstWelds(new Tuple<SyneLin.OpenModel.OpenModel>(openModel));
				}

				openModel = tekla2IOM.RemoveWorstBoltsAndWeldsFromOpenModel(openModel, openModelResultOnBoltTuple, openModelResultOnWeldTuple);

				var ideaLinkClient = new PrideZa.OpenModelLink.OpenModelLink();
				var resultOnModel = new OpenModelResult();
				var resultMembers = new List<ResultOnMembers>();
                resultMembers.Add(new ResultOnMembers());
				resultOnModel.SetResultsOnMembers(resultMembers);

				var conDataContract = ideaLinkClient.CalculateConnectionIdeaCon(openModel, resultOnModel);
				return conDataContract;
			}
			catch (Exception e)
			{
				logger.Error(nameof(IxvolixProjectToIdeaCon) + " exception", e);
				IdeaWindowTools.ShowException(new ExceptionWindow(e, 10));
				PrideZaMessageBox.Show(e.Message);

				throw;
			}
		}
		

        /// <summary>
        /// Dialog callback that returns false when the project file is missing or any step inside
        /// the try fails. The model and save checks before the try throw instead, so they skip the
        /// finally block and ReleaseModel.
        /// </summary>
        private bool ReadModelAndSave(Window window)
		{
			if (!File.Exists(projectFileName))
			{
				return false;
			}

			IxvolixProject project = IxvolixSerializer.Deserialize(projectFileName);
			
			M.Model model = ModelHelper.GetModel();
			if (!model.GetConnectionStatus())
			{
				throw new ApplicationException("Model is not defined");
			}
			
			// The connection project folder is the project file's directory joined with the
			// country-code extension. For example, directory D with extension E gives D\E.
			string connectionPath = Path.GetDirectoryName(projectFileName);
			connectionPath = Path.Combine(connectionPath, project.GetCountryCodeExtension());

			var modelInfo = model.GetInfo();
			// When a connection project is already open at that folder for this model, it is saved
			// first, and a failed save aborts with an exception before any conversion.
			if (ApplicationHandler.IsConnectionProjectOpen(connectionPath, modelInfo.ModelPath) && !ApplicationHandler.Instance.SaveConnectionProjects(connectionPath, false))
			{
				throw new ApplicationException("Unable to save: " + connectionPath);
			}

			SelectedItemsInTS selected = new SelectedItemsInTS(project, model);
			try
			{
				CountryCode countryCode;
				switch (project.GetCountryCode())
				{
					case 1:
						countryCode = CountryCode.EN1993_Recommended;
						break;
					case 2:
						countryCode = CountryCode.EN1993_CzechNationalAnnex;
						break;
					case 4:
						countryCode = CountryCode.AISC360_10_LRFD;
						break;
					case 5:
						countryCode = CountryCode.AS4100_1998;
						break;
					case 6:
						countryCode = CountryCode.EN1993_IranianNationalAnnex;
						break;
					case 7:
						countryCode = CountryCode.EN1993_TurkishNationalAnnex;
						break;
					case 8:
						countryCode = CountryCode.CSN015006_1987;
						break;
						
					default:
						countryCode = CountryCode.ECEN;
						break;
				}

				TeklaToIOM tekla2IOM = new TeklaToIOM();
				tekla2IOM.ConversionPointIdTable = new Dictionary<string, Tuple<int, string>>();
				tekla2IOM.ConversionSelectionIdTable = new Dictionary<string, Tuple<int, string>>();
				tekla2IOM.CountryCode = countryCode;
				SyneLin.OpenModel.OpenModel openModel = tekla2IOM.CreateOpenModel(countryCode);

				var part = new GenerationManager().CreateConnectionPart(selected.GetJoint(), selected.PartMark, selected.PartPosition);

				tekla2IOM.ExportData(openModel, selected, part);


				IList<Tuple<string, string, string, string>> openModelResultOnBoltTuple = null;
				IList<Tuple<string, string, string>> openModelResultOnWeldTuple = null;
				ConnectionSrvSingleton.IsSelfHosted = true;
				using (var service = ConnectionSrvSingleton.GetConnectionSrvResult())
				{
					openModelResultOnBoltTuple = service.GetWorstBolts(new Tuple<SyneLin.OpenModel.OpenModel>(openModel));
					openModelResultOnWeldTuple = service.GetWorstWelds(new Tuple<SyneLin.OpenModel.OpenModel>(openModel));
				}

				openModel = tekla2IOM.RemoveWorstBoltsAndWeldsFromOpenModel(openModel, openModelResultOnBoltTuple, openModelResultOnWeldTuple);

				var ideaLinkClient = new PrideZa.OpenModelLink.OpenModelLink();
				var resultOnModel = new OpenModelResult();
				var resultMembers = new List<ResultOnMembers>();
                resultMembers.Add(new ResultOnMembers());
				resultOnModel.SetResultsOnMembers(resultMembers);

				var conDataContract = ideaLinkClient.CalculateConnectionIdeaCon(openModel, resultOnModel);
				// The output sits beside the project file under the same name, with only the
				// extension replaced by ConFileExtension.
				string filename = Path.ChangeExtension(projectFileName, PluginFilesLocator.ConFileExtension);

				WriteProjectToFile(conDataContract, filename, TeklaToIdeaCon.GetApplicationName());
				return true;
			}
			catch (Exception e)
			{
				logger.Error(nameof(IxvolixProjectToIdeaCon) + " exception", e);
				IdeaWindowTools.ShowException(new ExceptionWindow(e, 10));
				PrideZaMessageBox.Show(e.Message);
				
				// Unlike the static methods, this path swallows the error after reporting it and
				// returns false to the dialog.
				return false;
			}
			finally
			{
				// Runs after success and after a caught failure, so the model is released once the
				// try has been entered.
				ApplicationHandler.Instance.ReleaseModel();
			}
		}
        
		/// <summary>
		/// Saves through ConProjectManager with a fresh working path. It returns true whenever
		/// SaveFile returns, and exceptions from SaveFile reach the caller.
		/// </summary>
		public bool WriteProjectToFile(ConDataContract ideaProjectData, string fileName, string from = "")
		{
			ConProjectManager.SaveFile(ideaProjectData, GetDefaultProjectFilePath(), fileName, true, from);
            return true;
        }

        /// <summary>
        /// Builds the PrideZa folder path under the user's local application data.
        /// </summary>
        internal static string GetAppDataFolder()
        {
			return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "PrideZa");
        }

        /// <summary>
        /// Only builds the path string and creates nothing on disk.
        /// </summary>
        internal static string GetDefaultProjectFilePath()
		{
            // A new GUID per call, so two saves never share a working path under
            // LocalApplicationData\PrideZa.
            return Path.Combine(GetAppDataFolder(), Guid.NewGuid().ToString());
        }
    }
}
