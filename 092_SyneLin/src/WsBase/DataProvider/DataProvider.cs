/*
 * Serves one client session of a WCF data service around a model M that holds data D. A session is
 * either a server session, built inside an incoming call, or a desktop session that has a client
 * callback. Initialize deserializes the client's init data and builds a Unity container, and
 * InitializeContainer wraps that container and may add an access validation service. OpenService
 * then creates the working directories and either creates a new project, opens one from cloud
 * storage, or, on desktop, creates one directly, returning the model data in binary. Saves write
 * the data as XML into the project directory before the storage project is saved. CloseService and
 * Dispose release the storage project, autosave on dispose, and delete directories the session
 * created.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.IO;
using System.Diagnostics;
using Microsoft.Win32.SafeHandles;
using System.Threading;
using System.Resources;
using System.Globalization;
using System.ServiceModel.Channels;
using Unity;
using Unity.Lifetime;

using GALVENO;
using SyneLin.Common;
using SyneLin.Services;
using SyneLin.WsLib;
using CI.Common.Tools;
using CI.Common;
using SyneLin.ProjectStorage.Service;
using PrideZa.Diagnostics;

namespace SyneLin.WsBase.DataProvider
{
	/// <summary>
	/// DataProver.
	/// </summary>
	public abstract class DataProvider<D, M> : WsService, IWsDataProviderBase<D>, ICloudStorage<D>
		where D : class
		where M : class, IModel<D>
	{
        private static readonly IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("ws.common.dataprovider", LoggerCreationOptions.None);
        protected M myModel = null;
        private string myIpAddress = String.Empty;
        private string myAppWorkingDir = null;
        private string projectDir = null;
        private string temporaryDir = null;
        private int myPort = 0;
        /// <summary>
        /// Selects the branch taken in OpenService; it is true only when the callback constructor
        /// is used.
        /// </summary>
        private bool myIsDesktop = false;

        protected IUnityContainer myUContainer = null;

        IAccessValidationService myAccessValidationService = null;
	    protected IAccessValidationService AccessValidationService
	    {
	        get => myAccessValidationService;
            set => myAccessValidationService = value;
	    }
        WsServiceInitData<D> myServiceInitData = null;
		protected WsServiceInitData<D> ServiceInitData
		{
			get { return myServiceInitData; }
			set { myServiceInitData = value; }
		}

        #region construction/destruction
		/// <summary>
		/// Must run inside a WCF operation, because the client's address and port come from
		/// OperationContext.Current; the working directory falls back to a Projects folder under
		/// the process's current directory when no shared temp dir is set.
		/// </summary>
		public DataProvider()
		{
			myIsDesktop = false;
            RemoteEndpointMessageProperty prop = OperationContext.Current.IncomingMessageProperties[RemoteEndpointMessageProperty.Name] as RemoteEndpointMessageProperty;
            myIpAddress = prop.Address;
            myPort      = prop.Port;
            Trace.TraceInformation("{0} New Session ip = {1}:{2}", GetType().Name, myIpAddress, myPort);

            if (SharedAppData.AppProjectTempDir != null)
                myAppWorkingDir = SharedAppData.AppProjectTempDir;
            else
				myAppWorkingDir = Path.Combine(System.IO.Directory.GetCurrentDirectory(), "Projects");
		}

		/// <summary>
		/// Desktop sessions take their working directory from the settings' temporary web service
		/// directory and record no remote endpoint.
		/// </summary>
		public DataProvider(IWsServiceCallback callback)
		: base(callback)
		{
		    myIsDesktop = true;
            myAppWorkingDir = SettingsStorage.TempWsDir();
		}

        /// <summary>
        /// Creates the session container that InitializeContainer and CreateDirectories use, so it
        /// must run before them. The provider is registered with an externally controlled lifetime
        /// so the container does not dispose it. When initData is null, ServiceInitData stays null,
        /// while OpenService reads it without a check.
        /// </summary>
        protected override void Initialize(byte[] initData)
        {
            wsServiceLogger.LogDebug("DataProvider.Initialize");
                        
            myUContainer = new UnityContainer();
            myUContainer.RegisterInstance<IWsCallback>(this, new ExternallyControlledLifetimeManager());
            myUContainer.RegisterType<IUnitsProvider, UnitsProvider>();

            if (initData != null)
            {
                ServiceInitData = DataSerializer<WsServiceInitData<D>>.ReadBIN(initData);

                if (!string.IsNullOrEmpty(ServiceInitData.RequiredCulture))
                {
                    // The client's culture becomes the thread's UI culture so resources resolve in
                    // the client's language.
                    ClientsCulture = new CultureInfo(ServiceInitData.RequiredCulture);
                    Thread.CurrentThread.CurrentUICulture = ClientsCulture;                 
                }
            }            
        }

        protected override WsServiceContainer InitializeContainer()
        {
            wsServiceLogger.LogDebug("DataProvider.InitializeContainer");            
            WsServiceContainer wsContainer = new WsServiceContainer(myUContainer);
            wsContainer.RegisterType<IWsReport, WsReportAssembler>("ReportAssembler");

            // The access validation service is created only when the client sent a token and a
            // storage factory is registered globally; otherwise AccessValidationService stays
            // null.
            if (ServiceInitData?.Token != null)
            {                
                if (SharedAppData.Container.IsRegistered<IProjectFromStorageFactory>())
                {
                    var projectFrmStrFactory = SharedAppData.Container.Resolve<IProjectFromStorageFactory>();
                    myAccessValidationService = projectFrmStrFactory.CreateAccessValidationService(ServiceInitData.Token);
                    wsContainer.RegisterInstance<IAccessValidationService>(myAccessValidationService, "AccessValidationService");
                }
            }
            return wsContainer;
        }
        #endregion

        #region open / create session

        /// <summary>
        /// Web service open
        /// </summary>
        protected override byte[] OpenService()
        {
            wsServiceLogger.LogDebug("DataProvider.OpenService");
            // Directories come first because both project branches use ProjectDir, and the desktop
            // branch resolves the report path that CreateDirectories registers.
            CreateDirectories();

            if (!myIsDesktop)
            {
                // Projects whose ID contains SharedData get no model here, so null is returned; an
                // empty ID creates a new project, and a non-empty ID opens from storage only with
                // a token and a registered factory, otherwise also leaving the model null.
                if (ServiceInitData.ProjectId == null || !ServiceInitData.ProjectId.Contains("SharedData"))
                {
                    if (string.IsNullOrEmpty(ServiceInitData.ProjectId))
                    {
                        CreateNewProjectData();
                    }
                    else if (ServiceInitData.Token != null)
                    {
                        if (SharedAppData.Container.IsRegistered<IProjectFromStorageFactory>())
                        {
                            OpenExistingProjectData();
                        }
                    }
                }
            }
            else
            {
                TemporaryDirectory = myUContainer.Resolve<string>("TempDirReport");
                CreateProject(ProjectDir, ServiceInitData.ServiceInitData);
            }

            return myModel == null ? null : DataSerializer<D>.WriteBIN(myModel.Data);
        }

        protected virtual void CreateNewProjectData()
        {
            wsServiceLogger.LogDebug("DataProvider.CreateNewProjectData");
            CreateProject(ProjectDir, ServiceInitData.ServiceInitData);
        }

        protected virtual void OpenExistingProjectData()
        {
            // ProjectFromStorage is set before the data file is read because
            // GetWsDataFileNameFromProj takes the file extension from its project type.
            var projectFrmStrFactory = SharedAppData.Container.Resolve<IProjectFromStorageFactory>();
            ProjectFromStorage = projectFrmStrFactory.CreateFromExisting(ServiceInitData.Token, ServiceInitData.ProjectId, this.ProjectDir);

            D wsData = default(D);
			using (FileStream stream = new FileStream(GetWsDataFileNameFromProj(), FileMode.Open))
			{
				wsData = DataSerializer<D>.ReadXML(stream);
				stream.Close();
			}

            CreateProject(ProjectDir, wsData);
        }
        #endregion

        /// <summary>
        /// The storage project is disposed before base cleanup, and the temporary directories are
        /// deleted last.
        /// </summary>
        protected override void CloseService()
        {
			if (ProjectFromStorage != null)
			{
                ProjectFromStorage.Dispose();
                ProjectFromStorage = null;
			}
            base.CloseService();
            DeleteTempDirectories();
        }

        /// <summary>
        /// Save data before disposing
        /// </summary>
        protected override void Dispose(bool disposing)
        {            
            // An open session with a storage project is saved as a copy whose description comes
            // from the failed-project resource format and today's UTC date, so unsaved work is
            // kept; any failure is only traced, so base.Dispose always runs.
            if (ProjectFromStorage != null && this.IsServiceOpen)
            {
                try
                {
                    if (myModel != null && myModel.Data != null)
                    {
                        SetCulture();
                        this.SaveAsToStorage(new StringParam { Value = String.Format(SyneLin.WsBase.Properties.Resources.FailedProjFormat, DateTime.UtcNow.ToShortDateString()) }, null);
                    }
                }
                catch (Exception ex)
                {
                    #region TRACE
                    Trace.TraceError(ex.GetDescription());
                    #endregion
                }
            }

            base.Dispose(disposing);
        }

        #region directories
        public string ProjectDir
        {
            get { return projectDir; }
            set { projectDir = value; }
        }

        public string TemporaryDir
        {
            get { return temporaryDir; }
            set { temporaryDir = value; }
        }

        /// <summary>
        /// With a client callback the error is logged and sent to the client and execution
        /// continues; without one a FaultException carrying a ServiceException is thrown to the
        /// caller.
        /// </summary>
        protected void CallException(Exception e, string function)
        {
            ideaLogger.LogDebug("WsPortalService - Server exception in method " + (function ?? "<null>"), e);

            if (myCallback != null)
            {
                ideaLogger.LogError("WsPortalService - Server exception in method " + (function ?? "<null>"), e);
                myCallback.ExceptionMessage(function, e.Message);
			}
            else
            {
                throw new FaultException<ServiceException>(new ServiceException() { Message = e.Message });
            }
        }

        /// <summary>
        /// Works like the exception overload but reports a plain message; a null message is logged
        /// as empty.
        /// </summary>
        protected void CallException(string function, string message)
        {
            ideaLogger.LogDebug("WsPortalService - Server error in method " + (function ?? "<null>") + ": " + (message ?? ""));

            if (myCallback != null)
            {
                ideaLogger.LogError("WsPortalService - Server error in method " + (function ?? "<null>") + ": " + (message ?? ""));
                myCallback.ExceptionMessage(function, message);
			}
            else
            {
                throw new FaultException<ServiceException>(new ServiceException() { Message = message });
            }
        }

        /// <summary>
        /// When ProjectDir is unset, a fresh GUID-named root is created under the working directory
        /// and flagged for deletion; a preset ProjectDir makes its parent the root, which is not
        /// flagged. For example, working dir W gives W\&lt;guid&gt;\&lt;project dir name&gt;, then
        /// W\&lt;guid&gt;\Temp\ReportTemp.
        /// </summary>
        protected virtual void CreateDirectories()
        {
            if (string.IsNullOrEmpty(ProjectDir))
            {
                // needed for Server while it has no default AppProjectTempDir
                RootProjDir = Path.Combine(myAppWorkingDir, Guid.NewGuid().ToString());

                ProjectDir = Path.Combine(RootProjDir, DefaultFileNames.ProjectDir);

                // This dir is deleted on release in DataProvider.CloseService
                System.IO.Directory.CreateDirectory(ProjectDir);
                deleteDirOnDispose = true;
            }
            else
            {
                RootProjDir = System.IO.Directory.GetParent(ProjectDir).ToString();
            }
            
            TemporaryDir = Path.Combine(RootProjDir, "Temp");
            if (!System.IO.Directory.Exists(TemporaryDir))
            {
                System.IO.Directory.CreateDirectory(TemporaryDir);
            }

            // Report temporary directory
            string tempDirReport = Path.Combine(TemporaryDir, "ReportTemp");
            if (!System.IO.Directory.Exists(tempDirReport))
            {
                System.IO.Directory.CreateDirectory(tempDirReport);
            }
            // The report path is registered under the name TempDirReport, which the desktop branch
            // of OpenService resolves.
            myUContainer.RegisterInstance<string>("TempDirReport", tempDirReport);
        }

        /// <summary>
        /// Deletes the whole root only when this session created it; the flag is cleared in
        /// finally, so later calls do nothing even after a failed delete whose error is only
        /// traced.
        /// </summary>
        protected void DeleteTempDirectories()
        {
            if (!deleteDirOnDispose)
            {
                return;
            }

            try
            {
                // remove all tempprary directory
                if (!string.IsNullOrEmpty(RootProjDir) && System.IO.Directory.Exists(RootProjDir))
                {
                    DeleteDirectory(RootProjDir, true);
                }
            }
            catch (Exception e)
            {
                Trace.TraceError(e.GetDescription());
            }
            finally
            {
                deleteDirOnDispose = false;
            }
        }

        /// <summary>
        /// A first delete that fails with an IO or access error is retried once after
        /// Thread.Sleep(0) yields the rest of the time slice; errors on the retry propagate to the
        /// caller.
        /// </summary>
        public static void DeleteDirectory(string dir, bool secondAttempt = false)
        {
            if (secondAttempt)
            {
                Thread.Sleep(0);

                DiskOperations.DeleteDirectory(dir);

                return;
            }

            try
            {
                DiskOperations.DeleteDirectory(dir);
            }
            catch (IOException)
            {
                DeleteDirectory(dir, true);
            }
            catch (UnauthorizedAccessException)
            {
                DeleteDirectory(dir, true);
            }
        }

        private bool deleteDirOnDispose = false;
        #endregion

        /// <summary>
        /// The PreviewCreateModel hook runs before the model exists, so derived classes can prepare
        /// what the model then uses; the new model replaces any previous one.
        /// </summary>
        public D CreateProject(string path, D _default)
        {
            PreviewCreateModel(path, _default);           
            myModel = CreateNewModel();
            myModel.CreateNewProject(path, _default);
            return myModel.Data;
        }

        protected abstract M CreateNewModel();

        protected virtual void PreviewCreateModel(string path, D _default)
        {          
        }

        #region Cloud storage operation
        private IProjectFromStorage projectFromStorage;
        protected IProjectFromStorage ProjectFromStorage
        {
            get { return projectFromStorage; }
            set { projectFromStorage = value; }
        }

        /// <summary>
        /// The token is not used; the project is created in the current ProjectDir.
        /// </summary>
        public D CreateInStorage(byte[] token, D defaultProjData)
        {
            return CreateProject(ProjectDir, defaultProjData);
        }

        public D OpenFormStorage(byte[] token, StringParam projId)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Requires a storage project and throws otherwise. Non-null data replaces the model's data
        /// first; the data is then written to the project directory so the storage save includes
        /// it, and the returned value is the ID the storage gives back.
        /// </summary>
        public StringParam SaveToStorage(D data = null)
        {
            if (ProjectFromStorage == null)
            {
                throw new ArgumentNullException($"{nameof(ProjectFromStorage)} is null");
            }

            if (data != null)
            {
                myModel.Data = data;
            }

            this.OnWriteWsDataToProject();
            string newId = ProjectFromStorage.Save();
            return new StringParam() { Value = newId};
        }

        /// <summary>
        /// Follows the same order as SaveToStorage, but saves a copy labelled with the model type
        /// name and the given description.
        /// </summary>
        public StringParam SaveAsToStorage(StringParam projDescription, D data = null)
        {
            if (this.ProjectFromStorage == null)
            {
                throw new ArgumentNullException($"{nameof(ProjectFromStorage)} is null");
            }

            if (data != null)
            {
                myModel.Data = data;
            }

            OnWriteWsDataToProject();
            string newId = ProjectFromStorage.SaveAs(this.myModel.GetModelTypeName(), projDescription.Value);
            return new StringParam() { Value = newId };
        }
        #endregion

        #region Helper methods

        protected string GetWsDataDir()
        {
            return Path.Combine(ProjectDir, DefaultFileNames.ModelerDataDirectory);
        }

        protected string GetWsDataFileNameFromModel()
        {
            // The data file is named Data with an extension of ws plus the model type name, so
            // type Conn gives <ProjectDir>\<data dir>\Data.wsConn; the project-based variant below
            // must produce the same name for saved data to be reopened.
            return Path.ChangeExtension(Path.Combine(GetWsDataDir(), "Data"), ".ws" + myModel.GetModelTypeName());
        }

        protected string GetWsDataFileNameFromProj()
        {
            return Path.ChangeExtension(Path.Combine(GetWsDataDir(), "Data"), ".ws" + SyneLin.ProjectStorage.Service.ProjectSimpleHelpers.GetProjTypeName(ProjectFromStorage.ProjSimple));
        }

        /// <summary>
        /// FileMode.Create overwrites an earlier data file; the XML written here is what
        /// OpenExistingProjectData reads back.
        /// </summary>
        protected virtual void OnWriteWsDataToProject()
        {
            string dir = GetWsDataDir();
            if (!System.IO.Directory.Exists(dir))
            {
                System.IO.Directory.CreateDirectory(dir);
            }

            using (FileStream stream = new FileStream(GetWsDataFileNameFromModel(), FileMode.Create))
            {
                DataSerializer<D>.WriteXML(stream, myModel.Data);
                stream.Close();
            }
        }
        #endregion

        // The name under which the connection app's data service reads its model.
        protected M Model => myModel;
    }

    /// <summary>
    /// Fault detail that CallException sends to clients that have no callback.
    /// </summary>
    [DataContract]
    public class ServiceException
    {
        public ServiceException()
        { }        

        [DataMember]
        public string Message { get; set; }
    }
}
