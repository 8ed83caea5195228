/*
 * Exposes a connection project through the IConnHiddenCheck contract by forwarding almost every
 * call to one ConDataProviderService held in conDataProvider, with connection ids passed in as
 * strings and parsed to Guid. A project must be opened first. OpenProject treats a directory as a
 * standalone project, reading its serialized ConDataContract file and pushing it into a new
 * provider through SerializeConData; any other path is loaded by the provider directly. Most
 * string-returning methods log failures and return StringTable entry 1106 instead of throwing,
 * while OpenProject, Save, SaveAsProject and Cancel log and rethrow. CloseProject, also reached
 * through Dispose, releases the provider, callback and project so another project can be opened.
 */
#nullable disable
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Serialization;

using CI.GraphicModel;

using GALVENO.Services.Common;

using ConModeler.DataProviderService;
using ConModeler.Data;

using ConModeler.ConnectionPlugIn.DataContract;

using SyneLin;
using SyneLin.Services;
using SyneLin.Common;
using SyneLin.WsLibCssService;

using SyneLin.OpenModel;
using SyneLin.IdeaProject;
using SyneLin.OpenModel.Connection;
using SyneLin.OpenModel.Result;

using PrideZa.Plugin;

using PrideZa.Diagnostics;

using Newtonsoft.Json;

namespace App
{
    using SyneLin.ConnectionService.Service;

    using SyneLin.MPRL;

    using Viewport = CI.GraphicModel.Viewport;

    #region class ConnHiddenCalculator

    internal partial class ConnectionPlugin : IConnHiddenCheck, IDisposable
	{
		/// <summary>
		/// Timeout for calculation 1 hour
		/// </summary>
		static int calculationTimeLimit = 1000 * 60 * 60;

		private static IViewport viewport = new Viewport();

		/// <summary>
		/// Value is in milliseconds and is passed straight to Task.Wait in Calculate. It is static,
		/// so a change applies to every instance; the default 1000 * 60 * 60 is 3,600,000 ms.
		/// </summary>
		public static int CalculationTimeLimit
		{
			get { return calculationTimeLimit; }
			set { calculationTimeLimit = value; }
		}

		/// <summary>
		/// Set only by the directory branch of OpenProject, and disposed and cleared by
		/// CloseProject.
		/// </summary>
		private IIdeaProject ideaProject;

		/// <summary>
		/// Null means no project is open: OpenProject refuses to run while it is set, and
		/// CloseProject resets it. Most forwarding methods dereference it without a check, so
		/// calling them before OpenProject throws or, inside a try, yields the failure string.
		/// </summary>
		ConDataProviderService conDataProvider;

		/// <summary>
		/// The same object as conDataProvider, seen through IWsService; it is assigned and cleared
		/// together with it.
		/// </summary>
		IWsService wsService;

		/// <summary>
		/// A new callback is created for each new provider and passed to its constructor;
		/// CloseProject disposes it.
		/// </summary>
		private WsServiceCallback serviceCallback;

		/// <summary>
		/// Holds the last contract read by OpenGSAProjFromFile, or null if that read failed.
		/// </summary>
		private ConDataContract conData;

		/// <summary>
		/// Controller for WSServiceCallback
		/// </summary>
		private WsServiceCallback ServiceCallback
		{
			get { return serviceCallback; }
			set { serviceCallback = value; }
		}

		/// <summary>
		/// File which holds project data to be loaded to WS
		/// </summary>
		private String wsDataFile;

		/// <summary>
		/// File which holds project data to be loaded to WS
		/// </summary>
		private String WsDataFile
		{
			get { return wsDataFile; }
			set { wsDataFile = value; }
		}

		private String projectRootDir;

		/// <summary>
		/// After SaveAs project is different than existing project created by client
		/// </summary>
		private String projectDir;

		/// <summary>
		/// Resolved once in the constructor from the shared container and handed to every
		/// IdeaProject this instance creates.
		/// </summary>
		private readonly IMprlManager mprlManager;

		private IIdeaLogger ideaLogger;

		/// <summary>
		/// Set by Dispose2 so CloseProject runs at most once through disposal.
		/// </summary>
		private bool disposed;

		/// <summary>
		/// Project folder -> in case that we are not load project from files
		/// </summary>
		internal String ProjectRootDir
		{
			get { return projectRootDir; }
			set { projectRootDir = value; }
		}

		internal String ProjectDir
		{
			get { return projectDir; }
			set { projectDir = value; }
		}

		public ConnectionPlugin()
		{
			ideaLogger = LoggerProvider.GetLogger(StringTable.GetString(4467), default(LoggerCreationOptions));

			mprlManager = Unity.UnityContainerExtensions.Resolve<IMprlManager>(ContainerProvider.Container);
		}

		/// <summary>
		/// call the calculation and return results
		/// </summary>
		/// <param name="connectionId"></param>
		/// <returns></returns>
		public ConnectionResultsData Calculate(String connectionId)
		{
			// Stays null unless every step succeeds, because the catch below logs without
			// rethrowing; a timeout, a malformed id or a provider error all give the caller null.
			ConnectionResultsData calRes = null;

			// EndCalculation sits in the finally block, so it runs after this call even when the
			// calculation times out or throws.
			BeginCalculation();

			try
			{
				ideaLogger.LogDebug(string.Concat(StringTable.GetString(458), connectionId), null);

				// Guid.Parse throws on a malformed or null id; the catch below turns that into a
				// null result.
				Guid connIdGuid = Guid.Parse(connectionId);

				// Running CalculateAll on the thread pool lets this thread wait with the time
				// limit instead of blocking indefinitely.
				Task<CalculateAllResult> task = Task.Run(() =>
				{
					// start calculation in background
					return conDataProvider.CalculateAll(connIdGuid);
				});

				// limit for calculation
				if (!task.Wait(CalculationTimeLimit))
				{
					// On timeout the provider is told to abort, and the TimeoutException thrown
					// next is caught and logged below. Task.Wait also rethrows a failure of
					// CalculateAll wrapped in an AggregateException, which ends up in the same
					// catch.
					conDataProvider.AbortCalculation();

					ideaLogger.LogWarning(StringTable.GetString(535), null);

					throw new TimeoutException(StringTable.GetString(535));
				}

				ideaLogger.LogDebug(string.Concat(StringTable.GetString(574), connectionId, StringTable.GetString(651)), null);

				// Results are read back from the provider after the calculation has finished; the
				// CalculateAll result is not used for them.
				calRes = conDataProvider.GetConnectionResults(connIdGuid);

				ideaLogger.LogDebug(string.Concat(StringTable.GetString(668), connectionId, StringTable.GetString(651)), null);

				ideaLogger.LogDebug(StringTable.GetString(759), null);
			}
			catch (Exception exc)
			{
				ideaLogger.LogError(StringTable.GetString(774), exc, null);
			}
			finally
			{
				EndCalculation();
			}

			return calRes;
		}

		/// <summary>
		/// Cancel calculation
		/// </summary>
		public void Cancel()
		{
			try
			{
				// Without an open project Cancel does nothing; errors from AbortCalculation are
				// logged and rethrown.
				if (conDataProvider != null)
				{
					ideaLogger.LogInformation(StringTable.GetString(833), null);

					ideaLogger.LogDebug(StringTable.GetString(870), null);

					conDataProvider.AbortCalculation();
				}
			}
			catch (Exception ex)
			{
				ideaLogger.LogError(StringTable.GetString(903), ex, null);

				throw;
			}
		}

		/// <summary>
		/// Get connection model
		/// </summary>
		/// <param name="connectionId"></param>
		/// <returns></returns>
		public ConnectionData GetConnectionModel(String connectionId)
		{
			// No try block here, so a bad id or a missing project surfaces as an exception to the
			// caller.
			Guid connIdGuid = Guid.Parse(connectionId);

			return conDataProvider.GetConnectionModel(connIdGuid);
		}


		/// <summary>
		/// Calculate connection cost
		/// </summary>
		public String GetConnectionCost(String connectionId)
		{
			// Same pattern as GetConnectionModel: errors propagate to the caller.
			Guid connIdGuid = Guid.Parse(connectionId);

			return conDataProvider.GetConnectionCost(connIdGuid);
		}


		/// <summary>
		/// </summary>
		/// <param name="connectionId"></param>
		/// <returns></returns>
		public String GetAllConnectionData(String connectionId)
		{
			ideaLogger.LogDebug(string.Concat(StringTable.GetString(956), connectionId), null);

			try
			{
				Guid connIdGuid = Guid.Parse(connectionId);

				// The provider's data is serialized with default Newtonsoft settings.
				return JsonConvert.SerializeObject(conDataProvider.GetAllConnectionData(connIdGuid));
			}
			catch (Exception ex)
			{
				ideaLogger.LogError(StringTable.GetString(1029), ex, null);

				// 1106 is the common failure value returned by most string methods of this class.
				return StringTable.GetString(1106);
			}
		}

		/// <summary>
		/// </summary>
		/// <param name="connectionId"></param>
		/// <param name="templateFilePath"></param>
		/// <param name="connTemplateSetting"></param>
		/// <param name="mainMember"></param>
		/// <param name="attachedMembers"></param>
		/// <returns></returns>
		public String ApplySimpleTemplate(String connectionId, String templateFilePath, ApplyConnTemplateSetting connTemplateSetting, Int32 mainMember, List<Int32> attachedMembers)
		{
			ideaLogger.LogDebug(string.Concat(StringTable.GetString(1117), connectionId), null);

			try
			{
				// Stays null when the caller passes no settings. Four flags are copied here,
				// whereas ApplyTemplate also copies ApplyWithoutDialog.
				TemplateSetting t_TemplateSetting = null;
				if (connTemplateSetting != null)
				{
					ideaLogger.LogInformation(StringTable.GetString(1188), null);
					t_TemplateSetting = new TemplateSetting();
					t_TemplateSetting.ApplyBolts = connTemplateSetting.ApplyBolts;
					t_TemplateSetting.ApplyPlates = connTemplateSetting.ApplyPlates;
					t_TemplateSetting.ApplyWelds = connTemplateSetting.ApplyWelds;
					t_TemplateSetting.RemoveWrongPlates = connTemplateSetting.RemoveWrongPlates;
				}
				Guid connIdGuid = Guid.Parse(connectionId);

				List<WsDataRecord> memberWsDataRecords = conDataProvider.ApplyTemplateAndAddWSMembers(connIdGuid, templateFilePath, t_TemplateSetting, mainMember, attachedMembers);

				ideaLogger.LogDebug(StringTable.GetString(1249), null);

				// Success is reported as entry 1308, the same value ApplyTemplate and
				// ExportToTemplate return on success.
				return StringTable.GetString(1308);
			}
			catch (Exception ex)
			{
				ideaLogger.LogError(StringTable.GetString(1313), ex, null);

				return StringTable.GetString(1106);
			}
		}

		/// <summary>
		/// Get connection model XML
		/// </summary>
		/// <param name="connectionId"></param>
		/// <returns></returns>
		public String GetConnectionModelXML(String connectionId)
		{
			Guid connIdGuid = Guid.Parse(connectionId);

			return conDataProvider.GetConnectionModel(connIdGuid).ToXML();
		}

		/// <summary>
		/// Fill connections project info
		/// </summary>
		/// <returns></returns>
		public ConProjectInfo GetProjectInfo()
		{
			return conDataProvider.GetProjectInfo();
		}


		/// <summary>
		/// </summary>
		/// <param name="iomXmlFileName"></param>
		/// <param name="iomResXmlFileName"></param>
		/// <param name="newIdeaConFileName"></param>
		public void CreateConProjFromIOM(String iomXmlFileName, String iomResXmlFileName, String newIdeaConFileName)
		{

			ideaLogger.LogInformation(string.Concat(new string[]{ StringTable.GetString(1388), iomXmlFileName, StringTable.GetString(1485), iomResXmlFileName, StringTable.GetString(1534), newIdeaConFileName, StringTable.GetString(1585)}), null);

			try
			{
				OpenModel openModelxml = null;

				OpenModelResult amOpenModelResult = null;

				// Whitespace nodes are skipped, and CloseInput makes disposing the reader close
				// the file stream as well.
				XmlReaderSettings x_settings = new XmlReaderSettings
				{
					IgnoreComments = false,
					IgnoreWhitespace = true,
					CloseInput = true
				};

				// FileMode.Open throws if the model file is missing; the catch at the end only
				// logs, so the caller receives no error.
				using (var fileStream = new FileStream(iomXmlFileName, FileMode.Open, FileAccess.Read))
				using (var xmlReader = XmlReader.Create(fileStream, x_settings))
				{
					// ReSharper disable once JoinDeclarationAndInitializer
					string xmlRootName;

					// need root element name
					while (xmlReader.Read())
					{
						// Stops at the first element node, skipping the declaration and comments,
						// so the reader sits on the root element and XmlSerializer.Deserialize
						// starts from it.
						if (xmlReader.NodeType == XmlNodeType.Element)
						{
							break;
						}
					}

					xmlRootName = xmlReader.Name;

					ideaLogger.LogInformation(string.Concat(StringTable.GetString(1588), xmlRootName, StringTable.GetString(1585)), null);

					// Two root formats are accepted: a container holding both model and results,
					// or a bare model whose results come from the separate results file.
					if (string.Equals(xmlRootName, StringTable.GetString(1687)))
					{
						var openModelXmlContainer = (OpenModelContainer)new XmlSerializer(typeof(OpenModelContainer)).Deserialize(xmlReader);
						openModelxml = openModelXmlContainer.OpenModel;
						// IsPlaneProblem is forced to false in both branches before the model is
						// passed on.
						openModelxml.IsPlaneProblem = false;

						amOpenModelResult = openModelXmlContainer.OpenModelResult;
					}
					else if (string.Equals(xmlRootName, StringTable.GetString(1724)))
					{
						openModelxml = (OpenModel)new XmlSerializer(typeof(OpenModel)).Deserialize(xmlReader);
						openModelxml.IsPlaneProblem = false;

						// The results file is optional; when it is absent amOpenModelResult stays
						// null and is passed on as null.
						if (File.Exists(iomResXmlFileName))
						{
							amOpenModelResult = OpenModelResult.FromFile(iomResXmlFileName);
						}
					}
					else
					{
						// Any other root name is rejected with an exception that the catch below
						// logs.
						throw new Exception(string.Concat(StringTable.GetString(1743), xmlReader.Name, StringTable.GetString(1585)));
					}
				}

				// Runs after the reader and stream are closed, using the model and results read
				// above.
				ConnectionSrvSingleton.Instance.CreateConProjFromIOM(openModelxml, amOpenModelResult, newIdeaConFileName);
			}
			catch (Exception exc)
			{
				// Failures are logged but not rethrown.
				ideaLogger.LogError(string.Concat(new string[]{ StringTable.GetString(1784), iomXmlFileName, StringTable.GetString(1485), iomResXmlFileName, StringTable.GetString(1534), newIdeaConFileName, StringTable.GetString(1585)}), exc, null);
			}

		}

		/// <summary>
		/// </summary>
		/// <param name="ideaConProject"></param>
		public void OpenProject(String ideaConProject)
		{
			ideaLogger.LogDebug(string.Concat(StringTable.GetString(1895), ideaConProject), null);

			try
			{
				// One project per instance: CloseProject must run before another project is
				// opened.
				if (conDataProvider != null)
				{
					ideaLogger.LogWarning(StringTable.GetString(1950), null);
					throw new InvalidOperationException(StringTable.GetString(1950));
				}

				// A directory is opened as a standalone project; anything else is read as a
				// project file by the provider.
				if (Directory.Exists(ideaConProject))
				{
					ideaLogger.LogInformation(string.Concat(StringTable.GetString(2001), ideaConProject, StringTable.GetString(2048)), null);
					// open standalone project
					this.ideaProject = new IdeaProject(mprlManager);

					// The session is established and closed again right away; the project data is
					// then read from the data file inside the directory.
					IServiceInputParam sessionInputParams = this.ideaProject.EstablishSession(ideaConProject, null, null);

					// session ended
					this.ideaProject.CloseProject(false);

					// The data file path is the project directory plus two StringTable segments.
					WsDataFile = Path.Combine(ideaConProject, StringTable.GetString(2063), StringTable.GetString(2086));

					// OpenGSAProjFromFile creates conDataProvider through SerializeConData, so
					// this branch also leaves a provider set although it never assigns one here.
					bool globalReady = OpenGSAProjFromFile(WsDataFile);
				}
				else
				{
					ideaLogger.LogInformation(string.Concat(StringTable.GetString(2001), ideaConProject, StringTable.GetString(2107)), null);

					// File branch: callback and provider are built here, then ReadGSAProject loads
					// the file.
					ServiceCallback = new WsServiceCallback();

					conDataProvider = new ConDataProviderService(ServiceCallback, null);

					wsService = conDataProvider;

					conDataProvider.ReadGSAProject(ideaConProject);

					// Copying ProjectDir from the loaded project info lets WsDataFile be resolved
					// under that directory.
					conDataProvider.ProjectDir = conDataProvider.GetConModel().GetConData().ProjectInfo.ProjectDir;

					WsDataFile = Path.Combine(conDataProvider.ProjectDir, StringTable.GetString(2063), StringTable.GetString(2086));
				}
			}
			catch (Exception exc)
			{
				ideaLogger.LogError(StringTable.GetString(2136), exc, null);

				throw;
			}
		}

		/// <summary>
		/// </summary>
		/// <param name="newProjectFileName"></param>
		public void SaveAsProject(String newProjectFileName)
		{
			ideaLogger.LogDebug(string.Concat(StringTable.GetString(2199), newProjectFileName), null);

			try
			{
				// The null-conditional chain covers a missing provider, model or data; any of
				// these is reported as InvalidOperationException, logged and rethrown.
				var engCamsciru = conDataProvider?.GetConModel()?.GetConData();
				if (engCamsciru == null)
				{
					ideaLogger.LogWarning(StringTable.GetString(2258), null);
					throw new InvalidOperationException(StringTable.GetString(2258));
				}

				// A fresh temporary path is passed to SaveAs together with the target file name.
				string tempProject = CreateTempFilePath();

				conDataProvider.GetConModel().GetConData().SaveAs(tempProject, newProjectFileName, true, "");
			}
			catch (Exception exc)
			{
				ideaLogger.LogError(StringTable.GetString(2297), exc, null);

				throw;
			}
		}
		/// <summary>
		/// Save opened project to opened file
		/// </summary>
		public void Save()
		{
			// With no open project the file name is logged as empty, and the check inside the try
			// reports the missing project.
			ideaLogger.LogDebug(string.Concat(StringTable.GetString(2364), conDataProvider?.GetConModel()?.GetConData()?.ProjectInfo?.FileName), null);

			try
			{
				var engCamsciru = conDataProvider?.GetConModel()?.GetConData();
				if (engCamsciru == null)
				{
					ideaLogger.LogWarning(StringTable.GetString(2258), null);
					throw new InvalidOperationException(StringTable.GetString(2258));
				}

				string tempProject = CreateTempFilePath();

				// Writes back to the file name recorded in the project info.
				engCamsciru.SaveAs(tempProject, conDataProvider.GetConModel().GetConData().ProjectInfo.FileName, true, "");
			}
			catch (Exception exc)
			{
				ideaLogger.LogError(StringTable.GetString(2403), exc, null);

				throw;
			}
		}

		/// <summary>
		/// </summary>
		/// <returns></returns>
		public List<ProjectItem> GetMaterialsInProject()
		{
			// Each Key/Value entry becomes a ProjectItem with the key as Id; list order follows
			// the collection's enumeration order. With no open project this throws to the caller.
			var materials = conDataProvider.GetConModel().GetConData().Materials;
			return materials.Select(item => new ProjectItem
			{
				Id = item.Key,
				Name = item.Value.Name
			}).ToList();
		}

		/// <summary>
		/// </summary>
		/// <returns></returns>
		public List<ProjectItem> GetCrossSectionsInProject()
		{
			// Same projection as GetMaterialsInProject, over cross-sections.
			var csData = conDataProvider.GetConModel().GetConData().CrossSections;
			return csData.Select(item => new ProjectItem
			{
				Id = item.Key,
				Name = item.Value.Name
			}).ToList();
		}

		/// <summary>
		/// </summary>
		/// <returns></returns>
		public List<ProjectItem> GetBoltAssembliesInProject()
		{
			// Same projection as GetMaterialsInProject, over bolt assemblies.
			var names = conDataProvider.GetConModel().GetConData().BoltAssemblies;
			return names.Select(item => new ProjectItem
			{
				Id = item.Key,
				Name = item.Value.Name
			}).ToList();
		}

		/// <summary>
		/// </summary>
		/// <param name="boltAssemblyName"></param>
		/// <returns></returns>
		public Int32 AddBoltAssembly(String boltAssemblyName)
		{
			// The returned number comes from the provider unchanged; errors propagate.
			return conDataProvider.AddBoltAssembly(boltAssemblyName);
		}

		/// <summary>
		/// </summary>
		/// <param name="connectionId"></param>
		/// <returns></returns>
		public String GetParametersJSON(String connectionId)
		{
			ideaLogger.LogInformation(string.Concat(StringTable.GetString(2452), connectionId, StringTable.GetString(1585)), null);

			try
			{
				Guid connIdGuid = Guid.Parse(connectionId);

				var rval = conDataProvider.GetParametersJSON(connIdGuid);
				return rval;
			}
			catch (Exception exc)
			{
				// Failures are logged at information level with the message only, and the method
				// returns 1106.
				ideaLogger.LogInformation(string.Concat(StringTable.GetString(2537), exc.Message, StringTable.GetString(2608)), null);

				return StringTable.GetString(1106);
			}
		}

		/// <summary>
		/// </summary>
		/// <param name="connectionId"></param>
		/// <param name="parametersJSON"></param>
		/// <returns></returns>
		public String ApplyParameters(String connectionId, String parametersJSON)
		{
			ideaLogger.LogInformation(string.Concat(StringTable.GetString(2613), connectionId, StringTable.GetString(1585)), null);

			try
			{
				Guid connIdGuid = Guid.Parse(connectionId);

				// The provider's string is returned unchanged on success.
				var rval = conDataProvider.ApplyParameters(connIdGuid, parametersJSON);
				return rval;
			}
			catch (Exception exc)
			{
				ideaLogger.LogInformation(string.Concat(StringTable.GetString(2694), exc.Message, StringTable.GetString(2608)), null);

				return StringTable.GetString(1106);
			}
		}

		/// <summary>
		/// </summary>
		/// <param name="connectionId"></param>
		/// <returns></returns>
		public String GetConnectionLoadingJSON(String connectionId)
		{
			ideaLogger.LogInformation(string.Concat(StringTable.GetString(2761), connectionId, StringTable.GetString(1585)), null);

			try
			{
				Guid connIdGuid = Guid.Parse(connectionId);

				// Same error handling as GetParametersJSON.
				var rval = conDataProvider.GetConnectionLoadingJSON(connIdGuid);
				return rval;
			}
			catch (Exception exc)
			{
				ideaLogger.LogInformation(string.Concat(StringTable.GetString(2860), exc.Message, StringTable.GetString(2608)), null);

				return StringTable.GetString(1106);
			}
		}

		/// <summary>
		/// </summary>
		/// <param name="connectionId"></param>
		/// <param name="loadingJSON"></param>
		/// <returns></returns>
		public String UpdateLoadingFromJson(String connectionId, String loadingJSON)
		{
			ideaLogger.LogInformation(string.Concat(StringTable.GetString(2945), connectionId, StringTable.GetString(1585)), null);

			try
			{
				Guid connIdGuid = Guid.Parse(connectionId);

				// Same error handling as GetParametersJSON.
				var rval = conDataProvider.UpdateLoadingFromJson(connIdGuid, loadingJSON);
				return rval;
			}
			catch (Exception exc)
			{
				ideaLogger.LogInformation(string.Concat(StringTable.GetString(3024), exc.Message, StringTable.GetString(2608)), null);

				return StringTable.GetString(1106);
			}
		}

		/// <summary>
		/// </summary>
		/// <param name="connectionId"></param>
		/// <returns></returns>
		public String GetCheckResultsJSON(String connectionId)
		{
			// This method logs with the same entries, 2761 and 2860, as GetConnectionLoadingJSON.
			ideaLogger.LogInformation(string.Concat(StringTable.GetString(2761), connectionId, StringTable.GetString(1585)), null);

			try
			{
				Guid connIdGuid = Guid.Parse(connectionId);

				var rval = conDataProvider.GetCheckResultsJSON(connIdGuid);
				return rval;
			}
			catch (Exception exc)
			{
				ideaLogger.LogInformation(string.Concat(StringTable.GetString(2860), exc.Message, StringTable.GetString(2608)), null);

				return StringTable.GetString(1106);
			}
		}

		/// <summary>
		/// </summary>
		/// <returns></returns>
		internal static String GetAppTempDir()
		{
			// The temporary directory is owned by the service singleton.
			return ConnectionSrvSingleton.AppTempDir;
		}

		/// <summary>
		/// </summary>
		/// <returns></returns>
		internal static String CreateTempFilePath()
		{
			// Combines the temp directory with a new Guid in its 36-character form, for example
			// tempDir\3f2504e0-4f89-11d3-9a0c-0305e82c3301, so each call yields a distinct path.
			return Path.Combine(GetAppTempDir(), Guid.NewGuid().ToString());
		}

		/// <summary>
		/// Apply model on particular connection
		/// </summary>
		/// <param name="connectionId"></param>
		/// <param name="conTemplateFileName"></param>
		/// <param name="connTemplateSetting"></param>
		/// <returns></returns>
		public String ApplyTemplate(String connectionId, String conTemplateFileName, ApplyConnTemplateSetting connTemplateSetting)
		{
			ideaLogger.LogDebug(string.Concat(StringTable.GetString(3089), connectionId), null);

			try
			{
				// The id is parsed before the settings are copied, so a bad id fails before any
				// template work starts.
				Guid connIdGuid = Guid.Parse(connectionId);

				TemplateSetting t_TemplateSetting = null;
				if (connTemplateSetting != null)
				{
					t_TemplateSetting = new TemplateSetting();
					t_TemplateSetting.ApplyBolts = connTemplateSetting.ApplyBolts;
					t_TemplateSetting.ApplyPlates = connTemplateSetting.ApplyPlates;
					t_TemplateSetting.ApplyWelds = connTemplateSetting.ApplyWelds;
					t_TemplateSetting.RemoveWrongPlates = connTemplateSetting.RemoveWrongPlates;
					t_TemplateSetting.ApplyWithoutDialog = connTemplateSetting.ApplyWithoutDialog;
				}

				conDataProvider.ApplyTemplate(connIdGuid, conTemplateFileName, t_TemplateSetting);

				ideaLogger.LogDebug(StringTable.GetString(3148), null);

				return StringTable.GetString(1308);
			}
			catch (Exception ex)
			{
				ideaLogger.LogError(StringTable.GetString(3195), ex, null);

				return StringTable.GetString(1106);
			}
		}

		/// <summary>
		/// </summary>
		/// <param name="connectionId"></param>
		/// <param name="conTemplateFileName"></param>
		/// <returns></returns>
		public String ExportToTemplate(String connectionId, String conTemplateFileName)
		{
			ideaLogger.LogDebug(string.Concat(StringTable.GetString(3834), connectionId), null);

			try
			{
				Guid connIdGuid = Guid.Parse(connectionId);

				// An empty or null template returns entry 3899 without creating the target file.
				String xmlTemplate = conDataProvider.ExportToConTemplateJSON(connIdGuid);

				if (String.IsNullOrEmpty(xmlTemplate))
				{
					return StringTable.GetString(3899);
				}

				// FileMode.Create overwrites an existing file, and Encoding.UTF8 writes a byte
				// order mark. Closing the writer also closes the stream, so the second Close in
				// the finally block does nothing.
				FileStream fileStream = new FileStream(conTemplateFileName, FileMode.Create, FileAccess.Write);
				StreamWriter streamWriter = new StreamWriter(fileStream, Encoding.UTF8);
				try
				{
					streamWriter.Write(xmlTemplate);
					streamWriter.Close();
				}
				finally
				{
					fileStream.Close();
					fileStream.Dispose();
				}

				return StringTable.GetString(1308);
			}
			catch (Exception ex)
			{
				ideaLogger.LogWarning(StringTable.GetString(3912), ex, null);

				// Unlike most methods, failure here returns the exception message text rather than
				// 1106.
				return ExceptionHelper.GetMessage(ex, 10);
			}
		}

		/// <summary>
		/// </summary>
		/// <param name="connectionId"></param>
		/// <param name="expression"></param>
		/// <param name="argumentsJSON"></param>
		/// <returns></returns>
		public String EvaluateExpression(String connectionId, String expression,
			String argumentsJSON)
		{
			ideaLogger.LogDebug(string.Concat(StringTable.GetString(3985), connectionId), null);

			try
			{
				// The id is passed through as a string, not parsed to a Guid as elsewhere.
				return conDataProvider.EvaluateExpression(connectionId, expression,
					argumentsJSON);
			}
			catch (Exception ex)
			{
				ideaLogger.LogWarning(StringTable.GetString(3912), ex, null);

				var exceptionMessage = ExceptionHelper.GetMessage(ex, 10);

				// The caller receives 1106, not the formatted exception message.
				return StringTable.GetString(1106);
			}
		}	

		/// <summary>
		/// Close loaded project
		/// </summary>
		public void CloseProject()
		{
			ideaLogger.LogDebug(StringTable.GetString(4054), null);

			try
			{
				// Provider, callback and project are each released only if set, so repeated calls
				// do nothing. An exception is logged, not rethrown, and any fields after the
				// failing step stay set.
				if (conDataProvider != null)
				{
					conDataProvider.Close();

					conDataProvider = null;

					wsService = null;
					
					ideaLogger.LogDebug(StringTable.GetString(4099), null);
				}

				if (ServiceCallback != null)
				{
					ServiceCallback.Dispose();

					ServiceCallback = null;
				}

				if (ideaProject != null)
				{
					ideaProject.Dispose();
					ideaProject = null;
				}
			}
			catch (Exception exc)
			{
				ideaLogger.LogError(StringTable.GetString(4162), exc, null);
			}
		}

		/// <summary>
		/// Delete all applied operation from connection
		/// </summary>
		/// <param name="connectionId"></param>
		/// <returns></returns>
		public String DeleteAllOperations(String connectionId)
		{
			ideaLogger.LogDebug(string.Concat(StringTable.GetString(4227), connectionId), null);

			// Parsing happens outside the try, so a malformed id throws to the caller, while
			// provider errors become 1106.
			Guid connIdGuid = Guid.Parse(connectionId);

			try
			{
				conDataProvider.DeleteAllOperations(connIdGuid);

				// Success here is an empty string, not the 1308 value used by the template
				// methods.
				return "";
			}
			catch (Exception ex)
			{
				ideaLogger.LogWarning(StringTable.GetString(4298), ex, null);

				var exceptionMessage = ExceptionHelper.GetMessage(ex, 10);

				return StringTable.GetString(1106);
			}
		}


		/// <summary>
		/// </summary>
		/// <param name="prjFileName"></param>
		private Boolean OpenGSAProjFromFile(String prjFileName)
		{
			// Cleared first so a failed read leaves no contract from an earlier project.
			conData = null;

			using (FileStream fs = new FileStream(prjFileName, FileMode.Open, FileAccess.Read))
			{
				var serializer = new DataContractSerializer(typeof(ConDataContract));
				{
					conData = (ConDataContract)serializer.ReadObject(fs);
				}

				fs.Close();
			}
			// Returns true when SerializeConData has produced initialization bytes for the
			// contract just read.
			return SerializeConData(conData) != null;
		}

		/// <summary>
		/// </summary>
		/// <param name="conDataContract"></param>
		/// <returns></returns>
		internal byte[] SerializeConData(ConDataContract conDataContract)
		{
			// Replaces the callback, provider and wsService with new instances; in the directory
			// path of OpenProject this is the step that opens the project.
			ServiceCallback = new WsServiceCallback();

			conDataProvider = new ConDataProviderService(ServiceCallback, null);

			wsService = conDataProvider;

			// need to serialize message for communication through WCF
			var conDataContractMessage = new WsServiceInitData<ConDataContract>();
			conDataContractMessage.ServiceName = StringTable.GetString(4377);
			conDataContractMessage.Version = StringTable.GetString(4384);
			conDataContractMessage.Culture = StringTable.GetString(4391);
			conDataContractMessage.Data = conDataContract;

			// message object to use it in Async callback later
			byte[] outData = null;

			// The serialized message is sent through BeginInitialize; its callback stores the
			// EndInitialize bytes in outData.
			var result = wsService.BeginInitialize(
				SerializationHelper.Serialize(conDataContractMessage),
				m =>
				{
					// when the open function is completed, this callback is called
					outData = wsService.EndInitialize(m);
				}, null);

			// Reports whether the callback has already filled outData by the time this line runs.
			bool completed = outData != null;
			ideaLogger.LogDebug(string.Concat(StringTable.GetString(4396), completed.ToString()), null);

			// Taken from the contract so the provider's ProjectDir matches the data just loaded.
			conDataProvider.ProjectDir = conDataContract.ProjectInfo.ProjectDir;

			return outData;
		}

		/// <summary>
		/// Dispose implementation
		/// </summary>
		/// <param name="disposing"></param>
		protected virtual void Dispose2(bool disposing)
		{
			// After the first call the flag makes later calls do nothing.
			if (!disposed)
			{
				if (disposing)
				{
					CloseProject();
				}

				disposed = true;
			}
		}

		/// <summary>
		/// </summary>
		public void Dispose()
		{
			// Always passes true, so CloseProject runs on the first Dispose.
			Dispose2(true);
		}
	}

	#endregion
}
