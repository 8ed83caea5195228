using App.Holders;
using CI.Common.UnitConverters;
using GALVENO.Services.NonConformity;
using ConModeler.ConnectionPlugIn;
using ConModeler.Data;
using ConModeler.DataProviderService;
using SyneLin.Common;
using SyneLin.Connections;
using SyneLin.Connections.Model;
using SyneLin.IdeaProject;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Connection;
using SyneLin.Services;
using SyneLin.WsBaseCore;
using SyneLin.WsLibCssService;
using PrideZa;
using PrideZa.Diagnostics;
using PrideZa.OpenModelLink;
using PrideZa.Plugin;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Security.Policy;
using System.ServiceModel;
using System.Threading;
using System.Xml.Serialization;

namespace SyneLin.ConnectionService.Service
{
    public class ConnectionSrv
    {

        /// <summary>
        /// instance of connection DataProvierService
        /// </summary>
        private ConDataProviderService m_connProviderService = null;

        /// <summary>
        /// Gets the connection provider service.
        /// </summary>
        /// <value>
        /// The connection provider service.
        /// </value>
        public ConDataProviderService ConnProviderService
        {
            get { return m_connProviderService; }
        }

        /// <summary>
        /// instance of connection service 
        /// </summary>
        private IWsService m_IdeakhonnectionService = null;

        /// <summary>
        /// static logger object
        /// </summary>
        private static IIdeaLogger m_logger = IdeaLoggerFactory.Create<ConnectionSrv>();

        /// <summary>
        /// Default number of seconds for asynchronous process to end
        /// </summary>
        private static readonly TimeSpan DefaultWaitTime = TimeSpan.FromSeconds(4.5);

        /// <summary>
        /// SyneLin project
        /// </summary>
        IIdeaProject m_syneLinProject = null;

        /// <summary>
        /// Gets the idea project.
        /// </summary>
        /// <value>
        /// The idea project.
        /// </value>
        public IIdeaProject IdeaProject
        {
            get { return m_syneLinProject; }
        }

        ConDataContract m_conDataContract;

        /// <summary>
        /// Gets the con data contract.
        /// </summary>
        /// <value>
        /// The con data contract.
        /// </value>
        public ConDataContract ConDataContract
        {
            get { return m_conDataContract; }
        }

        #region public properties
        /// <summary>
        /// Gets or sets the progress callback.
        /// </summary>
        public IProgressCallback ProgressCallback { get; set; }

        #endregion
        /// <summary>
        /// Opens the idea con project file and result file.
        /// </summary>
        /// <param name="ideaConFile">The idea con file.</param>
        /// <param name="ideaResultFile">The idea result file.</param>
        /// <param name="unitProfile">The unit profile.</param>
        public void OpenIdeaConProjectFileAndResultFile(string ideaConFile, string ideaResultFile, int unitProfile)
        {
            OpenIdeaConProjectFile(ideaConFile, unitProfile);
            // A missing result file is not an error: the project opens without results. The load
            // flag and the fetched results are discarded.
            if (File.Exists(ideaResultFile))
            {
                bool res = ConnProviderService.LoadResults(ideaResultFile);
                ConnectionResultsData conRes = ConnProviderService.GetResults();

            }
        }

        /// <summary>
        /// Sets the and open idea con project file and result file.
        /// </summary>
        /// <param name="ideaConFile">The idea con file.</param>
        /// <param name="ideaResultFile">The idea result file.</param>
        /// <param name="unitProfile">The unit profile.</param>
        public void SetAndOpenIdeaConProjectFileAndResultFile(byte[] ideaConFile, byte[] ideaResultFile, int unitProfile, string projectId)
        {
            SetAndOpenIdeaConProjectFile(ideaConFile, unitProfile, projectId);
            // An empty array means there are no results; a null array throws
            // NullReferenceException after the project has already opened.
            if (ideaResultFile.Length > 0)
            {
                bool res = ConnProviderService.LoadResults(ideaResultFile);
                ConnectionResultsData conRes = ConnProviderService.GetResults();
            }
        }

        /// <summary>
        /// Opens the idea con project file.
        /// </summary>
        /// <param name="ideaConFile">The idea con file.</param>
        public void OpenIdeaConProjectFile(string ideaConFile, int unitProfile)
        {
            m_logger.Information($"OpenIdeaConProjectFile: {ideaConFile}");
            // Each open path requires a fresh instance: once a project is held, CloseServices must
            // run before another project can be opened.
            if (m_syneLinProject != null)
                throw new Exception("the m_syneLinProject must not be set");

            // OperationContext.Current is null outside a WCF call, for example in direct
            // in-process use, so the per-session unit profile is applied only when a service
            // operation is running.
            var Eep = OperationContext.Current;
            if (Eep != null)
            {
                var CarBonSession = Eep.InstanceContext;
                if(CarBonSession != null)
                {
                    // The unit setting is an optional extension on the WCF instance context; when
                    // none is registered, the profile from the caller is skipped for this session.
                    var chuck = CarBonSession.Extensions.Find<InstanceUnitSetting>();
                    chuck?.SetUnitProfile(unitProfile);
                }

            }

            m_connProviderService?.CloseService();
            IWsServiceCallback callback = new WsServiceCallbackAdapter(ProgressCallback);
            m_connProviderService = new ConDataProviderService(callback, null);
            m_IdeakhonnectionService = m_connProviderService;
            m_connProviderService.InitWithProjectFile(ideaConFile);
        }

        /// <summary>
        /// Opens the con data.
        /// </summary>
        /// <param name="conDataContract">The con data contract.</param>
        public void OpenConData(ConDataContract conDataContract, int unitProfile)
        {
            m_logger.Information($"OpenConData: {conDataContract == null}");
            if (m_syneLinProject != null)
                throw new Exception("the m_syneLinProject must not be set");

            var Eep = OperationContext.Current;
            if (Eep != null)
            {
                var CarBonSession = Eep.InstanceContext;
                if (CarBonSession != null)
                {
                    var chuck = CarBonSession.Extensions.Find<InstanceUnitSetting>();
                    chuck?.SetUnitProfile(unitProfile);
                }

            }

            IWsServiceCallback callback = new WsServiceCallbackAdapter(ProgressCallback);
            m_connProviderService = new ConDataProviderService(callback, null);
            m_IdeakhonnectionService = m_connProviderService;
            m_connProviderService.InitWithProjectData(conDataContract);
        }

        /// <summary>
        /// Sets the and open idea con project file.
        /// </summary>
        /// <param name="ideaConFile">The idea con file.</param>
        public void SetAndOpenIdeaConProjectFile(byte[] ideaConFile, int unitProfile, string projectId)
        {
            m_logger.Information($"SetAndOpenIdeaConProjectFile: {projectId}");
            if (m_syneLinProject != null)
                throw new Exception("the m_syneLinProject must not be set");
            var Eep = OperationContext.Current;
            if(Eep != null)
            {
                var CarBonSession = Eep.InstanceContext;
                if(CarBonSession != null)
                {
                    var chuck = CarBonSession.Extensions.Find<InstanceUnitSetting>();
                    chuck?.SetUnitProfile(unitProfile);
                }
            }

            // Besides the per-session setting, this path also reconfigures the process-wide unit
            // converter, so it affects every session that shares WebServiceConfig.Instance.
            if (WebServiceConfig.Instance.UnitSetting != null && WebServiceConfig.Instance.UnitConverter != null)
            {
                WebServiceConfig.Instance.UnitSetting.SetUnitProfile(unitProfile);
                WebServiceConfig.Instance.UnitConverter.Configure(WebServiceConfig.Instance.UnitSetting);
            }

            m_logger.Information($"SetAndOpenIdeaConProjectFile: {projectId}");

            // Only this path sets m_syneLinProject, so only after this call do the other open
            // methods refuse to run and SaveIdeaConToProjectFile save into the project directory.
            m_syneLinProject = RSLib.BIM.ConnectionProject.Create(null);

            // The bytes are read as XML in the project format; the memory stream is handed over
            // and not disposed here.
            m_syneLinProject.OpenWithXml(new MemoryStream(ideaConFile), null);

            // The location points back at the directory the opened project reported, so the
            // ConData path below resolves under it.
            m_syneLinProject.LocationInfo = new ProjectLocationInfo
            {
                ProjectDirectory = m_syneLinProject.ProjectInfo.ProjectDirectory
            };

            m_logger.Information($"SetAndOpenIdeaConProjectFile: {projectId}");

            // The connection data is expected at ProjectDirectory\ConData\ConData.xml; a missing
            // file makes FileStream throw, and that exception is logged and rethrown.
            string conDataFile = Path.Combine(m_syneLinProject.ProjectInfo.ProjectDirectory, "ConData", "ConData.xml");

            try
            {
                // The return value is ignored, so a null default location still counts as a
                // successful open; only exceptions abort.
                bool loaded = LoadConData(conDataFile);
                m_logger.Information($"SetAndOpenIdeaConProjectFile: {projectId}");
            }
            catch (Exception exc)
            {
                m_logger.Error($"Exc in LoadConData({conDataFile})", exc);
                throw;
            }

        }

        /// <summary>
        /// Saves the IdeaConFile to open project file.
        /// </summary>
        /// <param name="ideaConFile">The idea con file.</param>
        public void SaveIdeaConToProjectFile(string ideaConFile)
        {
            String dir = String.Empty;
            // Without an opened project, the save goes to a new GUID-named folder under the
            // application temp directory, so each call writes to a different place.
            if (m_syneLinProject != null)
            {
                dir = m_syneLinProject.ProjectInfo.ProjectDirectory;
            }
            else
            {
                dir = GetTempProjectPath();
            }

            // This needs a provider service, which SetAndOpenIdeaConProjectFile alone does not
            // create; that path leaves m_connProviderService null.
            m_connProviderService.IdeaProjectService().Project.SaveProject(dir, ideaConFile, true, "");
        }

        /// <summary>
        /// Saves the results to file.
        /// </summary>
        /// <param name="ideaResultFile">The idea result file.</param>
        public void SaveResultToFile(string ideaResultFile)
        {
            m_logger.Information($"SaveResultFile: {ideaResultFile}");

            ConnProviderService.SaveResults(ideaResultFile);
        }

        /// <summary>
        /// Gets the idea con result file.
        /// </summary>
        /// <returns>idea con result file</returns>
        public byte[] GetResultFile()
        {
            m_logger.Information($"GetResultFile");
            return ConnProviderService.SaveResults();
        }


        /// <summary>
        /// Gets the application temporary dir.
        /// </summary>
        /// <returns>
        /// The application temporary dir.
        /// </returns>
        internal static String GetAppTempDir()
        {
            return ConnectionSrvSingleton.AppTempDir;
        }

        internal static String GetTempProjectPath()
        {
            // A new GUID every call, so two calls never return the same path.
            return Path.Combine(GetAppTempDir(), System.Guid.NewGuid().ToString());
        }

        /// <summary>
        /// Loads the con data.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        /// <returns></returns>
        private bool LoadConData(String filePath)
        {
            // Cleared first so that a failed read leaves no stale contract from an earlier load.
            m_conDataContract = null;
            using (var fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read))
            {
                DataContractSerializer serializer = new DataContractSerializer(typeof(ConDataContract));
                m_conDataContract = (ConDataContract)serializer.ReadObject(fileStream);
            }
            // Returns false when no default location can be created for the loaded contract, even
            // though the contract itself has been stored.
            return this.CreateDefaultLocationForConData(m_conDataContract) != null;
        }

        /// <summary>
        /// Opens the connection service.
        /// </summary>
        /// <param name="conData">The con data.</param>
        public byte[] OpenConnectionService(ConDataContract conData)
        {
            IWsServiceCallback callback = new WsServiceCallbackAdapter(ProgressCallback);
            m_connProviderService = new ConDataProviderService(callback, null);
            m_IdeakhonnectionService = m_connProviderService;

            WsServiceInitData<ConDataContract> initData = new WsServiceInitData<ConDataContract>();
            initData.BimLocationId = "";
            initData.DatabaseDescription = "";
            initData.ProjectDescription = "";
            initData.InitData = conData;

            byte[] result = null;
            // End waits for the asynchronous open to complete and returns its data.
            // DefaultWaitTime is not used here.
            IAsyncResult res = m_IdeakhonnectionService.BeginOpenAndInitializeService(initData, null, null);
            result = m_IdeakhonnectionService.EndOpenAndInitializeService(res);

            // Logs whether the open returned data.
            m_logger.Information($"OpenConnectionService result: {result != null}");

            return result;
        }

        /// <summary>
        /// Gets the connection model.
        /// </summary>
        /// <param name="connectionId">The connection identifier.</param>
        /// <returns></returns>
        public ConnectionData GetConnectionModel(System.Guid connectionId)
        {
            // The IOM model is fetched and discarded before the connection data is read.
            OpenModelContainer pp = m_connProviderService.GetIOMModelSync(connectionId);
            return m_connProviderService.GetConnectionDataSync(connectionId);
        }

        /// <summary>
        /// Gets the connection IOM model.
        /// </summary>
        /// <param name="connectionId">The connection identifier.</param>
        /// <returns>IOM model of connection</returns>
        public OpenModelContainer GetConnectionIOMModel(System.Guid connectionId)
        {
            return m_connProviderService.GetIOMModelSync(connectionId);
        }

        /// <summary>
        /// Gets the con results data.
        /// </summary>
        /// <param name="connectionId">The connection identifier.</param>
        /// <returns></returns>
        public CheckResultsData GetDetailedConResultsData(Guid connectionId, String culture = "en-US")
        {
            var currentUICulture = Thread.CurrentThread.CurrentUICulture;
            var currentCulture = Thread.CurrentThread.CurrentCulture;
            try
            {
                // An unknown culture name makes CreateSpecificCulture throw, and both thread
                // cultures then fall back to en-US. As in GetConnectionResultsData, the previous
                // cultures are restored after the call.
                Thread.CurrentThread.CurrentUICulture = CultureInfo.CreateSpecificCulture(culture);
                Thread.CurrentThread.CurrentCulture = CultureInfo.CreateSpecificCulture(culture);
            }
            catch
            {
                Thread.CurrentThread.CurrentUICulture = CultureInfo.CreateSpecificCulture("en-US");
                Thread.CurrentThread.CurrentCulture = CultureInfo.CreateSpecificCulture("en-US");
            }
            try
            {
                return m_connProviderService.GetDetailedConResultsSync(connectionId);
            }
            finally
            {
                Thread.CurrentThread.CurrentUICulture = currentUICulture;
                Thread.CurrentThread.CurrentCulture = currentCulture;
            }
        }
        
        /// <summary>
        /// Gets the detailed con results as string.
        /// </summary>
        /// <param name="connectionId">The connection id.</param>
        /// <returns></returns>
        public string GetDetailedConResultsJSON(Guid connectionId, String culture)
        {
            CheckResultsData checkResults = GetDetailedConResultsData(connectionId, culture);

            string resultString = String.Empty;
            var serSettings = new JsonSerializerSettings();
            // The custom contract resolver decides which CheckResultsData members appear in the
            // JSON, so the output shape is not the default Newtonsoft one.
            serSettings.ContractResolver = new CheckResultsContractResolver();
            var serializationSettings = serSettings;
            return Newtonsoft.Json.JsonConvert.SerializeObject(checkResults, serializationSettings);
        }
        
        /// <summary>
        /// Gets the nonconformities.
        /// </summary>
        /// <param name="connectionId">The connection identifier.</param>
        /// <returns>INonConformityIssues object</returns>
        public INonConformityIssues GetNonconformities(System.Guid connectionId)
        {
            return m_connProviderService.GetConNonconformitiesReportSync(connectionId);
        }

        /// <summary>
        /// Gets the weld stress.
        /// </summary>
        /// <param name="connectionId">The connection identifier.</param>
        /// <param name="weldId">The weld identifier.</param>
        /// <returns></returns>
        public List<double[]> GetWeldStress(System.Guid connectionId, int weldId)
        {
            return m_connProviderService.GetWeldStressSync(connectionId, weldId);
        }

        /// <summary>
        /// Gets the weld uid.
        /// </summary>
        /// <param name="connectionId">The connection identifier.</param>
        /// <param name="tableId">The table identifier.</param>
        /// <returns></returns>
        public int GetWeldUid(System.Guid connectionId, Int32 tableId)
        {
            return m_connProviderService.GetWeldUid(connectionId, tableId); 
        }

        /// <summary>
        /// Gets the connection results data.
        /// </summary>
        /// <param name="connectionId">The connection identifier.</param>
        /// <returns></returns>
        public ConnectionResultsData GetConnectionResultsData(Guid connectionId)
        {
            ConnectionResultsData connResults = null;
            var currentCulture = Thread.CurrentThread.CurrentCulture;
            try
            {
                // Results are computed under the invariant culture so number formatting does not
                // depend on the caller's locale; finally restores the previous culture even when
                // the call throws.
                Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
                m_logger.Information("Before calcSync");

                connResults = m_connProviderService.GetConResultsSync(connectionId);

                m_logger.Information("After calcSync");
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = currentCulture;
            }

            m_logger.Information($"Leave Get connection resultsData");

            return connResults;
        }

        /// <summary>
        /// Calculates the project.
        /// </summary>
        /// <param name="connectionId">The connection identifier.</param>
        /// <returns></returns>
        public ConnectionResultsData CalculateProject(Guid connectionId)
        {
            bool calculation = false;
            if (m_connProviderService != null)
            {
                m_logger.Information($"Find Conn View");
                // Having no active connection view only logs a warning; the calculation below
                // still runs whatever calculation is.
                if (!string.IsNullOrEmpty(m_connProviderService.ActiveConnViewId))
                {
                    m_logger.Information($"Create conn view {m_connProviderService.ActiveConnViewId}");
                    calculation = true;
                }
            }

            if (!calculation)
            {
                m_logger.Warning($"Calculation of connection not processed");
            }
            ConnectionResultsData connResults = null;
            var currentCulture = Thread.CurrentThread.CurrentCulture;
            try
            {
                // As in GetConnectionResultsData, the invariant culture stays in effect for both
                // calculating and reading results, and is restored in finally.
                Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
                m_logger.Information("Before calcSync");
                // The calculation outcome is not checked; results are read right after it whatever
                // the outcome.
                CalculateAllResult bFResult = m_connProviderService.CalculateAll(connectionId);
                m_logger.Information("After calcSync");
                connResults = m_connProviderService.GetConResultsSync(connectionId);
                m_logger.Information("Get connection results for connection");
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = currentCulture;
            }
            
            m_logger.Information($"Leave Get connection resultsData");

            return connResults;
        }

        /// <summary>
        /// Gets the connection model desktop.
        /// </summary>
        /// <param name="connectionId">The connection identifier.</param>
        /// <param name="maskId">The mask identifier.</param>
        /// <returns>
        /// IConnectionModel
        /// </returns>
        public IConnectionModel GetConnectionModelDesktop(System.Guid connectionId, int maskId = 0)
        {
            IConnectionModel conModel = null;
            IConnectionEditorContext nextContext = null;
            m_connProviderService.GetConEditorContext(connectionId, ref conModel, ref nextContext, maskId);
            return conModel;
        }

        public IConItemModel GetConItemModel(Guid connectionId)
        {
            try
            {
                return m_connProviderService.GetConItemModel(connectionId);
            }
            catch (Exception exc)
            {
                m_logger.Error($"Exception in GetConItemModel for connectionId {connectionId}", exc);
                throw;
            }
        }
        /// <summary>
        /// Closes the services.
        /// </summary>
        public void CloseServices()
        {
            // Provider and project are released separately, so this works after any open path and
            // is safe to call twice.
            if (m_connProviderService != null)
            {
                m_connProviderService.CloseService();
                m_connProviderService = null;
                m_IdeakhonnectionService = null;
                m_logger.Information($"Closing the conData provider service");
            }

            if (m_syneLinProject != null)
            {
                m_syneLinProject.Dispose();
                m_syneLinProject = null;
            }
        }
        /// <summary>
        /// Reads all bytes from stream.
        /// </summary>
        /// <param name="input">The input.</param>
        /// <returns></returns>
        public static byte[] ReadFully(Stream input)
        {
            // Reads in 16 KB chunks until Read returns 0. Reading starts at the current position
            // and is not rewound.
            byte[] buffer = new byte[16 * 1024];
            using (MemoryStream ms = new MemoryStream())
            {
                int read;
                while ((read = input.Read(buffer, 0, buffer.Length)) > 0)
                {
                    ms.Write(buffer, 0, read);
                }
                return ms.ToArray();
            }
        }

        /// <summary>
        /// Converts the stream to a byte array.
        /// </summary>
        /// <param name="stream"></param>
        /// <returns></returns>
        public static byte[] StreamToByteArray(System.IO.Stream stream)
        {
            // For a MemoryStream, ToArray returns the whole buffer whatever the current position,
            // whereas ReadFully would start at the position.
            if (stream is System.IO.MemoryStream res)
            {
                return res.ToArray();
            }

            return ReadFully(stream);
        }

        public byte[] ImportFromIOM(byte[] iomContainerInBytes)
        {
            // An empty Guid means the generated connection id is kept.
            return ImportFromIOM(iomContainerInBytes, new System.Guid());
        }

        public byte[] ImportFromIOMAndSetId(byte[] iomContainerInBytes, System.Guid connestionId)
        {
            return ImportFromIOM(iomContainerInBytes, connestionId);
        }
        private byte[] ImportFromIOM(byte[] iomContainerInBytes, System.Guid connestionId = new System.Guid())
        {
            m_logger.Information($"ImportFromIOM Start");

            // Neither reader nor stream is disposed; both live only in memory.
            var container =new StreamReader(new MemoryStream(iomContainerInBytes));

            var serializer = new XmlSerializer(typeof(OpenModelContainer));

            m_logger.Information($"serializer.Deserialize start");

            OpenModelContainer omContainerIn = (OpenModelContainer)serializer.Deserialize(container);

            var openModelLink = new OpenModelLink();

            m_logger.Information($"omContainerIn Start");
            // Converts with zero, null and default arguments for the options this overload
            // accepts, including a default AmericanSubcode.
            ConDataContract connDataIn = openModelLink.ConvertIom2Con(omContainerIn.Model, omContainerIn.IomGeometry, 0, null, default(AmericanSubcode), null);

            // Only the first connection item gets the caller's id; when there are no items the id
            // is silently dropped.
            if (connestionId != Guid.Empty)
            {
                if ( connDataIn.ConnectionItems.Count > 0)
                {
                    var firstConn = connDataIn.ConnectionItems.First();
                    firstConn.Value.Header.conGuid = connestionId;
                }
            }

            m_logger.Information($"Start con conData");
            // Serialization goes through a new GUID-named path under the application temp
            // directory, so concurrent imports do not collide.
            var conStream = connDataIn.ToStream(Path.Combine(GetAppTempDir(), System.Guid.NewGuid().ToString()), true, "");
            m_logger.Information($"End con data");

            return StreamToByteArray(conStream);
            }
    }
}
