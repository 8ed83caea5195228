/*
 * Shared base for the connection-check commands. It stores the design code chosen by each
 * subclass. Export then turns the current selection into an open model, converts its
 * cross-sections and materials against libraries fetched from the connection service, and imports
 * the model into a connection project. It writes that project to a fixed file in the user's
 * Documents folder and starts the connection application on it. Export locks the current document
 * and opens a transaction before reading the model. Failures inside the transaction are logged and
 * printed to the command line rather than rethrown.
 */
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using SyneLin.AdvanceSteel;
using SyneLin.OpenModel;
using SyneLin.WsLibCssService;
using SyneLin.ConnectionService.Service;
using PrideZa.CADCommon;
using PrideZa.AdvanceSteelPlugin;
using ConModeler.Data;
using static GALVENO.Extension;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Serialization;
using PrideZa.Diagnostics;

using AcApp = Autodesk.AutoCAD.ApplicationServices.Core.Application;
using AcDoc = Autodesk.AutoCAD.ApplicationServices.Document;
using AcDb = Autodesk.AutoCAD.DatabaseServices.Database;
using AcEd = Autodesk.AutoCAD.EditorInput.Editor;
using AcGe = Autodesk.AutoCAD.Geometry;
using AcGi = Autodesk.AutoCAD.GraphicsInterface;
using AcIF = Autodesk.AutoCAD.Interop.Common;
using AcDbg = Autodesk.AutoCAD.Internal;
using AcUi = Autodesk.AutoCAD.Internal.Windows;
using AcWnd = Autodesk.AutoCAD.Windows;
using AdUi = Autodesk.Windows;

using AdDb = Autodesk.AutoCAD.DatabaseServices;
using AsDbg = Autodesk.AdvanceSteel.DatabaseServices;

using AdCAS = Autodesk.AdvanceSteel.CADAccess;
using AsDoc = Autodesk.AdvanceSteel.DocumentManagement;
using AsProf = Autodesk.AdvanceSteel.Profiles;
using AsSteel = Autodesk.AdvanceSteel.Modelling;
using AdRuntime = Autodesk.AdvanceSteel.Runtime;
using AdGeom = Autodesk.AdvanceSteel.Geometry;
using AsMfr = Autodesk.AdvanceSteel.Modelling;

namespace PrideZa.AdvanceSteel
{
	public class IdeaConCheckCmdBase
    {
        public static bool ResourcesInitialized = false;
        /// <summary>
        /// Logger for the concheckbase category; the derived commands declare their own loggers
        /// under other categories.
        /// </summary>
        readonly IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("as.plugin.command.concheckbase");
        /// <summary>
        /// Design code used by the command.
        /// </summary>
        internal CodeType DesignCode { get; set; }

		/// <summary>
		/// Internal, so only types in this assembly can derive with a code; each command subclass
		/// passes its own code here.
		/// </summary>
		internal IdeaConCheckCmdBase(CodeType designCode)
        {
            this.DesignCode = designCode;
        }

        /// <summary>
        /// Gives the short label used in the tracking call and the logged event name. Any code not
        /// listed, such as EC3EN, falls back to ECEN.
        /// </summary>
        private string GetTextOfDesignCode(CodeType designCode)
        {
            switch (designCode)
            {
                case CodeType.AISC:
                    return "US";
                case CodeType.CAN:
                    return "CAN";
                case CodeType.AS4100:
                    return "AUS";
                case CodeType.RUS:
                    return "RUS";
                case CodeType.CHN:
                    return "CHN";
                default:
                    return "ECEN";
            }
        }


		public static Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
		{
			AppDomain.CurrentDomain.GetAssemblies();

			//Check in already loaded assemblies
			var loadedAssembly = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(x => x.FullName == args.Name);
			if (loadedAssembly == null)
			{
				var path = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

				if (args.Name == "System.Runtime.CompilerServices.Unsafe, Version=4.0.4.1, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")
				{
					return Assembly.LoadFile(Path.Combine(path, "System.Runtime.CompilerServices.Unsafe.dll"));
				}
			}

			return null;
		}

        internal void Export()
        {
            ideaLogger.LogDebug($"Export started");

			// Removing before adding keeps exactly one subscription when the command runs several
			// times. Removing a handler that is not attached does nothing.
			AppDomain.CurrentDomain.AssemblyResolve -= new ResolveEventHandler(CurrentDomain_AssemblyResolve);
			AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(CurrentDomain_AssemblyResolve);

			new SyneLin.WsBase.ApplicationTracking("TRACKING-ID-PLACEHOLDER").TrackApp("Advance Steel - Command " + GetTextOfDesignCode(this.DesignCode));

            ideaLogger.LogEventInformation(
					new PrideZa.Diagnostics.BimPluginCommandEvent("Export " + GetTextOfDesignCode(this.DesignCode)));
			// Every path out of this method must undo this lock. The null-project return below
			// unlocks it itself; otherwise the unlock at the end of the method does.
			AsDoc.DocumentManager.LockCurrentDocument();
			using (AdCAS.TransactionManager.StartTransaction())
            {
                try
                {
					//IOM
					AdvanceSteelToIdeaTool advanceSteelToIdeaTool = new AdvanceSteelToIdeaTool();
					// The selection descriptor read here is what AddConnectionToOpenModel adds to
					// the model further down.
					SelectionDescriptor sd = advanceSteelToIdeaTool.GetSelection(false);

					// Both id tables are created fresh for each run, so ids from an earlier export
					// are not reused.
					AdvanceSteelToIOM advanceSteelToIOM = new AdvanceSteelToIOM() {ConversionPointIdTable = new PrideZa.LinkTools.ConversionIdTable(), ConversionSelectionIdTable = new PrideZa.LinkTools.ConversionIdTable()};
					// The design code becomes a CountryCode by name. For AS4100 the adapter gives
					// Australia; otherwise the code's enum name must also be a CountryCode value,
					// or Enum.Parse throws and the catch below reports it.
					CountryCode countryCode = (SyneLin.OpenModel.CountryCode) Enum.Parse(typeof(SyneLin.OpenModel.CountryCode), CountryCodeAdapter.CountryCodeAdapt(DesignCode));
					OpenModel openModel = advanceSteelToIOM.CreateIDEAOpenModel(countryCode);

					// A result container holding one empty member result is handed to Import
					// together with the model.
					SyneLin.OpenModel.Result.OpenModelResult resultOpenModel = new SyneLin.OpenModel.Result.OpenModelResult()
					{
						ResultOnMembers = new List<SyneLin.OpenModel.Result.ResultOnMembers>() {new SyneLin.OpenModel.Result.ResultOnMembers()}
					};
					
					advanceSteelToIOM.AddConnectionToOpenModel(openModel, sd);

					//IXVOLIX
					ConDataContract dataContract = ConDataContract.CreateDefault(DesignCode);

					IList<Tuple<string, string, string, string>> mprlCS = null;
					IList<Tuple<string, string, string>> mprlMaterials = null;

					// IsSelfHosted is set before the service is created. The service is used only
					// to fetch the cross-section and material libraries for the model's country,
					// and it is disposed right after.
					ConnectionSrvSingleton.IsSelfHosted = true;
					using (ConnectionSrv cs = new ConnectionSrv())
					{
						mprlCS = cs.GetCrossections(openModel.OriginSettings.CountryCode);
						mprlMaterials = cs.GetMaterials(openModel.OriginSettings.CountryCode);
					}

					// The factory receives the model and both fetched libraries; the model
					// returned by CheckConversion replaces openModel for the import.
					PrideZa.Plugin.ConversionTables.ConverseFactory conversionFactory = new PrideZa.Plugin.ConversionTables.ConverseFactory(openModel, mprlCS, mprlMaterials);
					openModel = conversionFactory.CheckConversion();

					OpenModelLink.OpenModelLink openModelLink = new OpenModelLink.OpenModelLink();
					ConDataContract project = openModelLink.Import(openModel, resultOpenModel);
					
				
					// If creation of the project failed, exit
					if (project == null)
					{
						// This return leaves the using block and the method, so the unlock at the
						// end is not reached; the document is unlocked here instead.
						AsDoc.DocumentManager.UnlockCurrentDocument();
						return;
					}

					// Safe to file
					string path = Environment.GetFolderPath(Environment.SpecialFolder.Personal);					
					// The project always gets the same name in the Documents folder, so each
					// export replaces the one before.
					string filePath = System.IO.Path.Combine(path, "AsToIdeaTempProj.ideaCon");

					// Every file in the Documents folder whose name starts with AsToIdeaTempProj
					// is deleted first, including the previous project and anything written beside
					// it.
					foreach (var f in Directory.EnumerateFiles(path, "AsToIdeaTempProj*"))
					{
						File.Delete(f);
					}

					ConModeler.DataProviderService.ConProjectTools.WriteProjToFile(project,
						AdvSteelToIdea.GetProjTempDir(),
						filePath, true, AdvSteelToIdea.GetName());

					// Launch the connection application
					string targetApp = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "IdeaConnection.exe");
					// The executable is looked for next to this plugin assembly. If it is absent,
					// the user is told on the command line and nothing is launched.
					if (File.Exists(targetApp))
					{
						using (Process p = new Process())
						{
							// Both the project path and the executable path are wrapped in quotes,
							// so paths containing spaces stay single arguments. Disposing the
							// Process object after Start does not stop the launched application.
							string args = string.Format("\"{0}\"", filePath);
							targetApp = string.Format("\"{0}\"", targetApp);
							ProcessStartInfo info = new ProcessStartInfo(targetApp, args);
							p.StartInfo = info;
							p.Start();							
						}
					}
					else
					{
						ideaLogger.LogError("Missing IdeaConnection.exe");
						AdCAS.UserInteraction.PrintMess("Missing IdeaConnection.exe");
					}
				}
				catch (Exception ex)
				{
					// Any exception from selection through launch is logged, and then ERROR and
					// the exception description are printed. It is not rethrown, so the
					// transaction ends and the final unlock still runs.
					ideaLogger.LogError($"Export failed with error ", ex);
					AdCAS.UserInteraction.PrintMess("ERROR");
					AdCAS.UserInteraction.PrintMess(ex.GetDescription());
				}
			}

			AsDoc.DocumentManager.UnlockCurrentDocument();
        }
    }
}
