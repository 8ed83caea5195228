/*
 * Runs a connection check on the current Advance Steel selection. It converts the model to an open
 * model, adds resource and load-case IDs from a self-hosted connection service, saves the
 * resulting contract data and starts an external worker process on it. The design code fixed at
 * construction picks both the logged resource name and the country code used for conversion. The
 * check runs inside a document lock and a transaction, and exceptions thrown inside it are logged
 * and traced rather than raised.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Autodesk.AdvanceSteel.CADAccess;
using Autodesk.AdvanceSteel.DocumentManagement;
using Autodesk.AdvanceSteel.Geometry;
using App.Singletons;
using ConModeler.Data;
using SyneLin.ConnectionService.Service;
using SyneLin.OpenModel.Result;
using PrideZa.CADCommon;
using PrideZa.Diagnostics;

namespace PrideZa.AdvanceSteel
{
	using SyneLin.WsLibCssService;
	using System.Diagnostics;
	
		
	public class IdeaConCheckCmdBase
	{
		static public bool ResourcesInitialized = false;
		IIdeaLogger logger = IdeaLoggerFactory.CreateLogger("PrideZa.AdvanceSteel.IdeaConCheckCmdBase");
		CodeType designCode;
		
		internal IdeaConCheckCmdBase(CodeType code)
		{
			this.DesignCode = code;
		}
		internal CodeType DesignCode { get => designCode; set => designCode = value; }
		/// <summary>
		/// Maps a design code to a resource file name. Codes not listed, EUROCODE among them, fall
		/// to the default, so EUROCODE yields "IS" and SNiPCode yields "SNiP".
		/// </summary>
		private string GetResourceFile(CodeType code)
		{
			switch (code)
			{ 
				case CodeType.DIN: return "DIN";
				case CodeType.SIA: return "SIA";
				case CodeType.UKNationalAnnex: return "BS";
				case CodeType.SNiPCode: return "SNiP";
				case CodeType.AISCUSA2005: return "AISC360_2005";
				default: return "IS";
			}
		
		}
		//I need this for assembly redirection
		
		public static System.Reflection.Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
		{
			// Returns an assembly only when one with exactly the requested full name is already in
			// the domain and the request is for "PrideZa.Public". It then loads the DLL of that
			// name from this plugin's folder. Every other request gets null, so resolution goes on
			// to other handlers or fails.
			if (AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(x => x.FullName == args.Name) != null)
			{
				//already loaded, this happens when rsServer is ran from the plugin
				var plugginPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
				if (args.Name == "PrideZa.Public")
				{
					return Assembly.LoadFrom(Path.Combine(plugginPath, "PrideZa.Public.dll"));
				}	
			}
			return null;
		}

		internal void RunCheck()
		{
			logger.LogTrace("ConCheckCmdBase.Action");
			// Each run removes the handler before adding it, so it stays registered only once.
			AppDomain.CurrentDomain.AssemblyResolve -= CurrentDomain_AssemblyResolve;
			AppDomain.CurrentDomain.AssemblyResolve += CurrentDomain_AssemblyResolve;

			new TraceSource("main").TraceInformation("Resource file " + this.GetResourceFile(this.DesignCode));
			logger.LogInformation("Resource file: " + this.GetResourceFile(this.DesignCode));

			// The lock is taken before the transaction starts and is released only after the
			// finally block has disposed the transaction.
			DocumentManager.LockCurrentDocument();
			var transaction = TransactionManager.StartTransaction();
			try
			{
				var selSubents = StaticObjects.Editor.GetSelection(false, false);


				var modelConvertor = new AdvanceSteelToIOM();
				modelConvertor.ConversionPointIdTable = new Dictionary<Point3d, int>();
				modelConvertor.ConversionSelectionIdTable = new Dictionary<(long, long), int>();

				// Enum.Parse matches the design code by name, so CountryCode needs a member
				// spelled exactly like the CodeType value. Otherwise it throws ArgumentException,
				// which the catch below logs.
				var countryCode = (SyneLin.OpenModel.CountryCode)Enum.Parse(typeof(SyneLin.OpenModel.CountryCode), this.DesignCode.ToString());
				var model = modelConvertor.GetModel(countryCode);
				var modelResult = new OpenModelResult();
				var modelOnMembers = new List<ResultOnMembers>();
				modelOnMembers.Add(new SyneLin.OpenModel.Result.ResultOnMembers());
				modelResult.ResultOnMembers = modelOnMembers;

				modelConvertor.SetSelectedSubentityIds(model, selSubents);
				
				// SafetyCheck
				SyneLin.WsLibCssService.AmericanSubcode subCode = new AmericanSubcode();
				
				IList<Tuple<string, string, string, string>> openModels = null;
				IList<Tuple<string, string, string>> loadCasesMap = null;
				// Self-hosting is switched on before the service is constructed, and the using
				// block disposes the service once both ID lookups are done.
				ConnectionSrvSingleton.IsSelfHosted = true;
				using (ConnectionSrv connSrv = new ConnectionSrv())
				{
					openModels = connSrv.GetResourceIDs(model.ConnectionData.ToIntegrationModel());
					loadCasesMap = connSrv.GetLocalTaskIDs(model.ConnectionData.ToIntegrationModel());
				}

				
				// The model is replaced by the one rebuilt with the resource IDs and the local
				// task IDs.
				model = model.UpdateModel(openModels, loadCasesMap).OpenModel;

				ConDataContract d = new ConDataBuilder().GetContractSaveData(model, modelResult, 0, null, subCode, null);

				if (d != null)
				{
					var appDataFolder = System.Environment.GetFolderPath(Environment.SpecialFolder.Personal);
					string path = System.IO.Path.Combine(appDataFolder, "localPersonalData");
					// Deletes every inputData*.json file directly in the Personal folder before
					// the new contract is saved.
					foreach (var file in Directory.EnumerateFiles(appDataFolder, "inputData*.json"))
					{
						File.Delete(file);
					}
					
					d.Save(ModelConverter.GetVersionedDataDir(), path, true, ModelConverter.GetAppName());
					string pluginPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
					string filePath = System.IO.Path.Combine(pluginPath, "WebCRS.WorkerProcess.exe");

					if (File.Exists(filePath))
					{
						using (Process pr = new Process())
						{
							// Both the executable and its single argument are wrapped in quotes so
							// that paths with spaces stay intact. The process is started without
							// waiting for it to exit.
							string arguments = string.Format("\"{0}\"", path);
							filePath = string.Format("\"{0}\"", filePath);
							ProcessStartInfo info = new ProcessStartInfo(filePath, arguments);
							pr.StartInfo = info;
							pr.Start();
						}
					}
					else
					{
						// A missing worker executable is only logged, and the saved data stays on
						// disk.
						logger.LogError("file not found");
						Trace.WriteLine("file not found");
					}
				}
				
			}
			catch (Exception e)
			{
				logger.LogError("Exception was caught in IdeaConCheckCmdBase.RunCheck", e);
				Trace.WriteLine("Connection check failed");
				Trace.WriteLine(Diagnostics.ExceptionExtractor.ExtractException(e,10));
			}
			finally
			{
				if (transaction != null) (transaction as IDisposable)?.Dispose();
			}
			
			DocumentManager.UnlockCurrentDocument();
		}

	}

}
