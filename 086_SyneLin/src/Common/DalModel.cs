using System;
using System.Security;
using System.Windows;
using Unity;
using SyneLin.Common.PlugIn;
using SyneLin.Services;
using SyneLin.WsBase;
using PrideZa.Diagnostics;
using SyneLin.Controls;

namespace SyneLin.Common
{
    /// <summary>
    /// Data contract for settings serialization. ActDir is the only serialized member.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute()]
    internal class SettingsDataControllerBase
    {
        public SettingsDataControllerBase() { }
        /// <summary>
        /// municipation activity directory
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ActDir { get; set; }
    }

    /// <summary>
    /// Verification data for script initialization (json).
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute()]
    internal class VerifyData
    {
        public VerifyData() { }

        /// <summary>
        ///  musí sedět se sestaveným IdeaRSWS_Nam.InterfaceService.dll  
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SubApp { get; set; }

        /// <summary>
        /// strojová verze nesoucí informaci o (ne)kompatibilitě
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int Version { get; set; }

        /// <summary>
        /// ID archivu pro instance setting
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Guid Archiv { get; set; }

        /// <summary>
        /// string verze jen pro orientaci
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string AssemblyVersion { get; set; }


        /// <summary>
        /// Builds the verification data for the running build. SubApp comes from SharedAppData, and
        /// both versions come from this type's assembly. Archiv is left at Guid.Empty.
        /// </summary>
        public static VerifyData Default
        {
            get
            {
                VerifyData dat = new();
                dat.SubApp = SharedAppData.SubApp;
                dat.Version = SettingsStorage.AssemblyVersion(dat.GetType());
                dat.AssemblyVersion = SettingsStorage.GetAssemblyVersion(dat.GetType());
                return dat;
            }
        }

        /// <summary>
        /// Returns null when the data matches, otherwise a localized message that names the stored
        /// SubApp. Only SubApp is compared; Version and Archiv are not checked here.
        /// </summary>
        public string Test()
        {
            if (this.SubApp != SharedAppData.SubApp)
            {
                return $"{SyneLin.WsBase.Properties.Resources.InvalidVerData} (SubApp = {this.SubApp})";
            }
            return null;
        }


    }
    /// <summary>
    /// Common base class: data provider for service or DLL, but no data model based on data provider
    /// </summary>
    /// <typeparam name="DP"></typeparam>
    /// <typeparam name="D"></typeparam>
    /// <typeparam name="I"></typeparam>
    public abstract class DalModel<D, DP, I> : WsPipe<DP>, IDalModel<D> where DP : class where D : class where I : class, IDataProvider<D>
    {
        #region member fields
        private static readonly IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("ws.common.datamodel");
        private bool silentMode;

        private Func<object, DP> myGetProvider;
        private string projectDir;
        #endregion

        protected abstract I CreateProviderDAL(IWsPipe service);

        #region constructor
        /// <summary>
        /// CreateProviderDAL runs inside this base constructor, before any derived constructor
        /// body, so an override must not rely on fields the derived constructor sets.
        /// </summary>
        public DalModel(IUnityContainer container) : base(container)
        {
            silentMode = false;
            ProviderDAL = CreateProviderDAL(this);
        }
        #endregion

        /// <summary>
        /// Data provider instance (service)
        /// </summary>
        protected DP myDataProvider { get { return myService; } set { myService = value; } }

        /// <summary>
        /// Data provider represents access to resources 
        /// </summary>
        protected I ProviderDAL { get; private set; }

        /// <summary>
        /// Make the DataModel silent (no messages to user)
        /// </summary>
        public bool SilentMode { get { return this.silentMode; } set { this.silentMode = value; } }

        /// <summary>
        /// Initialize data provider 
        /// </summary>
        /// <param name="dataProvider">data provider</param>
        public void Initialize(Func<object, DP> dataProvider)
        {
            // The factory is not called here. It runs lazily on first GetService or CreateModel,
            // so Initialize must be called before either of them.
            this.myGetProvider = dataProvider;
        }

        public DP DataProvider { get { return myDataProvider; } }

        #region client/server connection

        /// <summary>
        /// Creates the provider on first use. The callback receives whatever the factory returned,
        /// including null.
        /// </summary>
        protected override void GetService(Action<DP> callback)
        {
            if (this.myDataProvider == null)
            {
                InitializeProvider();
            }

            callback(this.myDataProvider);
        }

        /// <summary>
        /// The provider is created only once, so ProjectDir must be set before first use; later
        /// changes are not pushed to an existing provider.
        /// </summary>
        void InitializeProvider()
        {
            if (this.myDataProvider == null)
            {
                this.myDataProvider = this.myGetProvider(this);
                // Late-bound assignment: the provider type must expose a writable ProjectDir,
                // otherwise this throws at runtime.
                dynamic m_dataProvider = this.myDataProvider;
                if (m_dataProvider != null)
                    m_dataProvider.ProjectDir = this.ProjectDir;
            }
        }
        #endregion

        #region server OpenService
        /// <summary>
        /// Create call back on service OpenService method initialization. 
        /// </summary>
        /// <param name="callBack">call back function</param>
        public void CreateModel(string projectId, D basic, Action<D> callBack)
        {

            // This runs outside the try, so an exception from the factory goes to the caller and
            // callBack is not invoked.
            InitializeProvider();

            try
            {
                if (this.myDataProvider == null)
                {
                    // With no provider, this returns without invoking callBack.
                    return;
                }

                System.Globalization.CultureInfo culture;
                // Prefers the WsApp application culture and falls back to the current thread's UI
                // culture.
                if (Application.Current is WsApp)
                    culture = WsApp.ApplicationCulture;
                else
                    culture = System.Threading.Thread.CurrentThread.CurrentUICulture;
                SyneLin.Services.WsServiceInitData<D> dat = new WsServiceInitData<D>();
                dat.ProjectId = projectId;
                dat.ServiceInitData = basic;
                dat.AppName = WsApp.ApplicationCode;
                dat.RequiredCulture = culture.Name;
                dat.SubApp = SharedAppData.SubApp;
                // The security token is sent only when IDataStorageWs is registered; otherwise
                // Token stays unset.
                if (this.Container.IsRegistered<IDataStorageWs>())
                {
                    var storage = this.Container.Resolve<IDataStorageWs>();
                    dat.Token = storage.SecurityToken;
                }
                base.OpenService<SyneLin.Services.WsServiceInitData<D>, D>(dat, (projData) =>
                {
                    // callback na ukončení inicializace service DataStorage 
                    bool delivered = false;
                    try
                    {
                        // ProviderDAL is initialized with the returned data first, so callBack
                        // already sees it in ProviderDAL.Data.
                        ProviderDAL.Initialize(projData);
                        var data = this.ProviderDAL.Data;
                        delivered = true;
                        callBack(data);
                    }
                    catch(Exception exc)
                    {
                        // If the model was not delivered yet, callBack gets null before the error
                        // is shown, so callers must accept a null model.
                        ideaLogger.LogError("DalModel.Create open service failed", exc);
                        // situace kdy Open služby selhal
                        if (!delivered)
                            callBack(default(D));
                        ExceptionMessage("DalModel.Create", exc.Message);
                    }
                });
            }
            catch (Exception exc)
            {
                ideaLogger.LogError("DalModel.Create failed", exc);
                // situace kdy Open selhal
                callBack(default(D));
                ExceptionMessage("DalModel.Create", exc.Message);
            }

        }
        #endregion

        #region server close service
        /// <summary>
        /// Create call back on service CloseProject method initialization
        /// 
        /// //service at begin close thread. If the service has to finish something first, 
        /// //the client obtain after 1 second time interval as callback, send disconnect 
        /// //and after finishing a service program logoff for user (if was client 
        /// //loged-on = a flag inform about a state)
        /// </summary>
        /// <param name="callBack">call back function</param>
        public void Close(Action callBack)
        {
            try
            {
                // Nothing was opened, so the caller is released at once.
                if (this.myDataProvider == null)
                {
                    callBack();
                    return;
                }
                // The order is fixed: close the project on the provider, then close the service,
                // then return callBack through CallbackAsync.
                ProviderDAL.CloseProject(() =>
                {
                    // ukončení zavírání služby
                    try
                    {
                        this.CloseService(() => { this.CallbackAsync(() =>{ callBack(); }); } );
                    }
                    catch (Exception exc)
                    {
                        ideaLogger.LogError("DalModel.Close closing failed", exc);
                        callBack();
                        ExceptionMessage("DalModel.Close", exc.Message);
                    }
                });
            }
            catch (Exception exc)
            {
                ideaLogger.LogError("DalModel.Close failed", exc);
                callBack();
                ExceptionMessage("DalModel.Close", exc.Message);
            }
        }
        #endregion

        /// <summary>
        ///  Projects full path
        /// </summary>
        public string ProjectDir { get { return this.projectDir; } set { this.projectDir = value; } }

        /// <summary>
        /// Go exception handler - out of main thread
        /// </summary>
        /// <param name="msg">exception message</param>
        protected override void GoException(string msg)
        {
            // Uses the thread-safe dialog because this can run off the UI thread.
            MessageDialog.MessageTreadSafe("Error", msg, MessageDesign.Error);
        }

        IDataProvider<D> IDalModel<D>.Provider
        {
            get
            {
                return this.ProviderDAL;
            }
        }

        /// <summary>
        /// The model itself serves as the pipe for ProviderDAL and report objects.
        /// </summary>
        public IWsPipe Pipe => this;
    }
}
