/*
 * Wraps a native licensing library loaded from ShaferFilechck.DLL. Static extern declarations bind
 * its entry points through overloads that differ only by signature, and the instance methods turn
 * strings into byte arrays before each call and native string pointers back into managed strings
 * after it. The ref-bool, AssistantHelper overload of DeployBookmark must run first: it fills the
 * nextUserData offset, the storage path and a key/value dictionary, opens the library with data
 * built from that dictionary, and validates it. Most instance wrappers then subtract the
 * nextUserData offset from the native status. The sessionId field is shared between the
 * application start and stop calls.
 */
using System.Runtime.InteropServices;
using System;
using System.Collections.Generic;


namespace GALVENO.ConcServicePresentation
{
    /// <summary>
    /// One instance carries the session id, the status offset and the storage path. The static
    /// externs and the static error-message helper can be called without an instance.
    /// </summary>
    internal sealed class MethodManager
    {
        /// <summary>
        /// Same library name that each DllImport attribute below repeats as a literal.
        /// </summary>
        private const string logCollection = "ShaferFilechck.DLL";

        /// <summary>
        /// Status codes running from -201 to 100, with zero named PROD_UNDETERMINED. Nothing in
        /// this class converts native results to these members, so callers compare them against the
        /// raw int statuses.
        /// </summary>
        internal enum ProcessLoader
        {
            PROD_LTCO_AUTHORIZED = 51,
            PROD_LTCO_CONCURRENT = 53,
            PROD_LTCO_ACCOUNT = 54,
            PROD_LTCO_ACCOUNT_CONCURRENT = 55,
            PROD_NETWORK_MASTER = 16,
            PROD_NETWORK_LTCO = 15,
            PROD_NETWORK = 14,
            PROD_ABL = 4,
            PROD_ABL_CONCURRENT = 5,
            PROD_CONCURRENT = 3,
            PROD_INTRIAL = 2,
            PROD_AUTHORIZED = 1,
            PROD_UNDETERMINED = 0,
            PROD_PRODEXPIRED = -1,
            PROD_BTCOUNTER = -2,
            PROD_FAETURESWICHEDOFF = -3,
            PROD_PRODFEATNOTFOUND = -4,
            PROD_LICENSE_DOESNT_VERIFY = -5,
            PROD_RETURNED_LICENSE = -6,
            PROD_DATE_SET_BACK_TOO_FAR = -7,
            PROD_INVALID_STATE = -8,
            PROD_OFFLINELIC_RECEIPT = -9,
            PROD_NO_LICENSES = -50,
            PROD_DAEMON_VERIFY_FAILURE = -51,
            PROD_DAEMON_SYSTEMID_FAILURE = -52,
            PROD_DAEMON_MISSING_META = -53,
            PROD_SHAFER_INVALID = -60,
            PROD_SHAFER_CREDCHECK = -70,
            PROD_SERVER_ERROR_START = 100,
            PROD_PRODINACTIVE = -110,
            PROD_INVALIDTRIAL = -111,
            PROD_COMPUTERIDALREADYACTIVE = -112,
            PROD_EXPIRED = -113,
            PROD_LCINACTIVE = -114,
            PROD_NOT_AUTHORIZED = -115,
            PROD_SUBSCRIPTION_EXPIRED = -116,
            PROD_DUPLICATE_DEVICE = -117,
            PROD_MISSED_HEARTBEATS = -200,
            PROD_SEAT_REVOKED = -201
        }


        /// <summary>
        /// Pool status values from -5 to 1, where 0 means unset. The same numbers appear in
        /// ToolbarResolver under feature-status names.
        /// </summary>
        internal enum ToolbarQueue
        {
            POOLSTATUS_EXPIRED = -5,
            POOLSTATUS_UNAUTH = -4,
            POOLSTATUS_DENIED = -3,
            POOLSTATUS_UNKNOWN = -2,
            POOLSTATUS_ERROR = -1,
            POOLSTATUS_UNSET = 0,
            POOLSTATUS_AUTH = 1
        }


        internal enum ToolbarResolver
        {
            FEATSTATUS_EXPIRED = -5,
            FEATSTATUS_UNAUTH = -4,
            FEATSTATUS_DENIED = -3,
            FEATSTATUS_UNKNOWN = -2,
            FEATSTATUS_ERROR = -1,
            FEATSTATUS_UNSET = 0,
            FEATSTATUS_AUTH = 1
        }



        /// <summary>
        /// Backed by short, so a cast passes the value unchanged to NSASetPrivacy, which takes a
        /// short. For example OFF becomes 0 and NOT_SET becomes 2.
        /// </summary>
        internal enum ReferenceSet : short
        {
            OFF = 0,
            ON = 1,
            NOT_SET = 2
        }


        /// <summary>
        /// Matches the callback parameter of NSLSetCredentials. The only shown caller, IconEditor,
        /// passes null for it.
        /// </summary>
        internal delegate int ConnectionStream(string username, string password, IntPtr data, ref string authToken, int outDataSize, ref IntPtr outData);

        /// <summary>
        /// Shared decoder used by every string lookup in this class. Each lookup passes an
        /// ApplicationFirewall field, a byte argument and a '\0' character.
        /// </summary>
        private static ServerSettings ListSmoother = new ServerSettings();

        /// <summary>
        /// Maps indices 0 to 4 to strings produced by ListSmoother. Any other index, such as 5 or
        /// uint.MaxValue, returns an empty string.
        /// </summary>
        internal static string OpenSolution(uint logCollection)
        {
            switch (logCollection)
            {
                case 0U: return ListSmoother.DeployBookmark(ApplicationFirewall.BatchBuildActivator, (byte)36, '\0');
                case 1U: return ListSmoother.DeployBookmark(ApplicationFirewall.OrderCondition, (byte)36, '\0');
                case 2U: return ListSmoother.DeployBookmark(ApplicationFirewall.OpenControl, (byte)36, '\0');
                case 3U: return ListSmoother.DeployBookmark(ApplicationFirewall.RegisterBitmap, (byte)36, '\0');
                case 4U: return ListSmoother.DeployBookmark(ApplicationFirewall.AllocateStore, (byte)38, '\0');
                default: return "";
            }
        }


        /// <summary>
        /// Maps indices 0 and 2 to 18 to strings from ListSmoother. Index 1 has no case, so it
        /// returns an empty string, as does any index above 18.
        /// </summary>
        internal static string DeployBookmark(uint logCollection)
        {
            switch (logCollection)
            {
                case 0U: return ListSmoother.DeployBookmark(ApplicationFirewall.DeployBookmark, (byte)5, '\0');
                case 2U: return ListSmoother.DeployBookmark(ApplicationFirewall.OpenSolution, (byte)5, '\0');
                case 3U: return ListSmoother.DeployBookmark(ApplicationFirewall.CleanProject, (byte)5, '\0');
                case 4U: return ListSmoother.DeployBookmark(ApplicationFirewall.AllocateBitmap, (byte)9, '\0');
                case 5U: return ListSmoother.DeployBookmark(ApplicationFirewall.CloseResource, (byte)9, '\0');
                case 6U: return ListSmoother.DeployBookmark(ApplicationFirewall.FreeToolbox, (byte)9, '\0');
                case 7U: return ListSmoother.DeployBookmark(ApplicationFirewall.FindDatabase, (byte)9, '\0');
                case 8U: return ListSmoother.DeployBookmark(ApplicationFirewall.SplitWindow, (byte)15, '\0');
                case 9U: return ListSmoother.DeployBookmark(ApplicationFirewall.UpdateSolution, (byte)15, '\0');
                case 10U: return ListSmoother.DeployBookmark(ApplicationFirewall.ReplaceDevice, (byte)21, '\0');
                case 11U: return ListSmoother.DeployBookmark(ApplicationFirewall.ShowContext, (byte)24, '\0');
                case 12U: return ListSmoother.DeployBookmark(ApplicationFirewall.InsertPciture, (byte)24, '\0');
                case 13U: return ListSmoother.DeployBookmark(ApplicationFirewall.SearchTemplate, (byte)26, '\0');
                case 14U: return ListSmoother.DeployBookmark(ApplicationFirewall.BuildDirectory, (byte)26, '\0');
                case 15U: return ListSmoother.DeployBookmark(ApplicationFirewall.InsertBuilder, (byte)26, '\0');
                case 16U: return ListSmoother.DeployBookmark(ApplicationFirewall.OpenQueue, (byte)26, '\0');
                case 17U: return ListSmoother.DeployBookmark(ApplicationFirewall.ExitToolbar, (byte)28, '\0');
                case 18U: return ListSmoother.DeployBookmark(ApplicationFirewall.DisconnectPackage, (byte)35, '\0');
                default: return "";
            }
        }


        /// <summary>
        /// NalpLibOpen takes the byte array that the initializer builds from its dictionary. The
        /// initializer treats a negative result as fatal unless it equals one specific value.
        /// </summary>
        [DllImport("ShaferFilechck.DLL", EntryPoint = "NalpLibOpen", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int DeployBookmark(byte[] logCollection);


        [DllImport("ShaferFilechck.DLL", EntryPoint = "NalpLibClose", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int DeployBookmark();


        /// <summary>
        /// NSLGetLicenseStatus writes the status into the out int. AllocateBitmap(ref int) then
        /// offsets the return code.
        /// </summary>
        [DllImport("ShaferFilechck.DLL", EntryPoint = "NSLGetLicenseStatus", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int DeployBookmark(out int logCollection);


        [DllImport("ShaferFilechck.DLL", EntryPoint = "NSLGetLicense", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int OpenSolution(byte[] logCollection, ref int nextUserData, byte[] wrapperToken);


        [DllImport("ShaferFilechck.DLL", EntryPoint = "NSLSetCredentials", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int DeployBookmark(byte[] logCollection, byte[] nextUserData, ConnectionStream wrapperToken, int variableLength, IntPtr rootColor);


        [DllImport("ShaferFilechck.DLL", EntryPoint = "NSLCheckCredentials", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int OpenSolution();


        [DllImport("ShaferFilechck.DLL", EntryPoint = "NSLClearCredentials", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int CleanProject();


        [DllImport("ShaferFilechck.DLL", EntryPoint = "NSLGetSubExpSec", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int AllocateBitmap(ref uint logCollection, ref uint nextUserData);


        /// <summary>
        /// Each extern with an out IntPtr returns a native string. The wrappers convert it with
        /// AddinService and then release it through NSLFree, the DeployBookmark(IntPtr) overload.
        /// </summary>
        [DllImport("ShaferFilechck.DLL", EntryPoint = "NSLGetSubExpDate", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int DeployBookmark(out IntPtr logCollection);


        [DllImport("ShaferFilechck.DLL", EntryPoint = "NSLGetTrialExpSec", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int CloseResource(ref int logCollection, ref int nextUserData);


        [DllImport("ShaferFilechck.DLL", EntryPoint = "NSLGetTrialExpDate", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int OpenSolution(out IntPtr logCollection);


        [DllImport("ShaferFilechck.DLL", EntryPoint = "NSLGetLeaseExpSec", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int FreeToolbox(ref int logCollection, ref int nextUserData);


        [DllImport("ShaferFilechck.DLL", EntryPoint = "NSLGetLeaseExpDate", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int CleanProject(out IntPtr logCollection);


        [DllImport("ShaferFilechck.DLL", EntryPoint = "NSLGetMaintExpSec", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int FindDatabase(ref int logCollection, ref int nextUserData);


        [DllImport("ShaferFilechck.DLL", EntryPoint = "NSLGetMaintExpDate", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int AllocateBitmap(out IntPtr logCollection);


        [DllImport("ShaferFilechck.DLL", EntryPoint = "NSLTestConnection2", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int SplitWindow(uint logCollection, uint nextUserData);


        [DllImport("ShaferFilechck.DLL", EntryPoint = "NSLReturnLicense", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int DeployBookmark(byte[] logCollection, ref int nextUserData);


        [DllImport("ShaferFilechck.DLL", EntryPoint = "NSLGetUDFValue", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int DeployBookmark(byte[] logCollection, out IntPtr nextUserData);


        [DllImport("ShaferFilechck.DLL", EntryPoint = "NSLGetDeactivationCertReq", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int OpenSolution(byte[] logCollection, out IntPtr nextUserData);


        [DllImport("ShaferFilechck.DLL", EntryPoint = "NalpGetErrorMsg", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int DeployBookmark(int logCollection, out IntPtr nextUserData);


        /// <summary>
        /// NSLFree releases pointers handed out by the library. Callers must finish converting the
        /// pointer before calling this, since it is not read afterwards.
        /// </summary>
        [DllImport("ShaferFilechck.DLL", EntryPoint = "NSLFree", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int DeployBookmark(IntPtr logCollection);


        [DllImport("ShaferFilechck.DLL", EntryPoint = "NSLGetLicenseInfo", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int UpdateSolution(out IntPtr logCollection, out IntPtr nextUserData);


        [DllImport("ShaferFilechck.DLL", EntryPoint = "NSLCheckoutFeature", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int CleanProject(byte[] logCollection, ref int nextUserData, byte[] wrapperToken);


        [DllImport("ShaferFilechck.DLL", EntryPoint = "NSLReturnFeature", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int ReplaceDevice(byte[] logCollection, byte[] nextUserData);


        [DllImport("ShaferFilechck.DLL", EntryPoint = "NSLGetFeatureStatus", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int OpenSolution(byte[] logCollection, ref int nextUserData);


        /// <summary>
        /// NSAFeatureStart and NSAFeatureStop take the ref uint as an in/out value.
        /// CleanProject(string, string, ref uint) passes the caller's variable straight through.
        /// </summary>
        [DllImport("ShaferFilechck.DLL", EntryPoint = "NSAFeatureStart", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int DeployBookmark(byte[] logCollection, byte[] nextUserData, byte[] wrapperToken, ref uint variableLength);


        [DllImport("ShaferFilechck.DLL", EntryPoint = "NSAFeatureStop", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int OpenSolution(byte[] logCollection, byte[] nextUserData, byte[] wrapperToken, ref uint variableLength);


        /// <summary>
        /// NSASysInfo takes seven byte arrays and a ref uint. SearchTemplate passes each one as
        /// either converted text or null.
        /// </summary>
        [DllImport("ShaferFilechck.DLL", EntryPoint = "NSASysInfo", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int CleanProject(byte[] logCollection, byte[] nextUserData, byte[] wrapperToken, byte[] variableLength, byte[] rootColor, byte[] namesHandle, byte[] messageLength, ref uint versionAvailable);


        /// <summary>
        /// NSAAppStart and NSAAppStop both receive this.sessionId by ref. A stop therefore uses
        /// whatever value the start, or an earlier stop, left in that field.
        /// </summary>
        [DllImport("ShaferFilechck.DLL", EntryPoint = "NSAAppStart", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int DeployBookmark(byte[] logCollection, byte[] nextUserData, ref uint wrapperToken);


        [DllImport("ShaferFilechck.DLL", EntryPoint = "NSAAppStop", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int OpenSolution(byte[] logCollection, byte[] nextUserData, ref uint wrapperToken);


        /// <summary>
        /// NSAValidateLibrary is the final step of initialization, called with two integers read
        /// from XmlFileHelper. Its result becomes the initializer's return value.
        /// </summary>
        [DllImport("ShaferFilechck.DLL", EntryPoint = "NSAValidateLibrary", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int ShowContext(int logCollection, int nextUserData);


        [DllImport("ShaferFilechck.DLL", EntryPoint = "NSAGetPrivacy", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int InsertPciture();


        [DllImport("ShaferFilechck.DLL", EntryPoint = "NSASetPrivacy", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int DeployBookmark(short logCollection);


        [DllImport("ShaferFilechck.DLL", EntryPoint = "NSASendCache", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int AllocateBitmap(byte[] logCollection, ref uint nextUserData);

        /// <summary>
        /// Initializes the library and returns a native status. The ref bool is set to true only
        /// when a BadImageFormatException is caught, which typically means the DLL's bitness does
        /// not match the process. Steps run in order: compute the status offset, gather values from
        /// the optional helper, set up storagePath, fill the dictionary, open the library, adjust
        /// the privacy setting, then validate.
        /// </summary>
        internal int DeployBookmark(ref bool logCollection, AssistantHelper nextUserData)
        {
            XmlFileHelper standardConfig = new XmlFileHelper();
            int num = 0;
            // The Random from FormTree is never read later in this method.
            Random random = FormTree.OpenSolution();
            // The static OpenSolution(Func<int>) hands the lambda to ActionLoader. Its result,
            // cast to uint, is both the first argument to SymbolEditor and a later dictionary
            // value, through DialogAttribute.
            uint logCollection2 = (uint)OpenSolution(() => 150);
            // The offset is computed only when all three config values are nonzero. Otherwise
            // nextUserData keeps its previous value, which is 0 on a new instance, and statuses
            // pass through unchanged.
            if (MethodDictionary.OpenSolution(standardConfig) != 0U && Outline.OpenSolution(standardConfig) != 0U && ActionHelper.OpenSolution(standardConfig) != 0U)
            {
                this.nextUserData = SymbolEditor.OpenSolution(logCollection2, MethodDictionary.OpenSolution(standardConfig), Outline.OpenSolution(standardConfig), ActionHelper.OpenSolution(standardConfig));
            }
            // These four strings stay empty when no helper is supplied, so their dictionary
            // entries below get empty values instead of null.
            string nextUserData3 = string.Empty;
            string wrapperToken = string.Empty;
            string variableLength = string.Empty;
            string text = string.Empty;
            int logCollection3;
            // Each value comes from a different reader of the AssistantHelper. logCollection3 is
            // reused as a scratch int here and for each numeric entry later.
            if (nextUserData != null)
            {
                nextUserData3 = DirectoryInvoker.OpenSolution(nextUserData);
                logCollection3 = OptionsManager.OpenSolution(nextUserData);
                wrapperToken = IconFactory.OpenSolution(ref logCollection3);
                variableLength = CommandAttribute.OpenSolution(nextUserData);
                text = FileFactory.OpenSolution(nextUserData);
            }
            // The first path is built from the ApplicationData folder. When RegistryFactory
            // reports false for it, ToolbarList is called with it, and only then is the field
            // replaced by a second ApplicationData path.
            this.storagePath = ResourceTree.OpenSolution(VectorScope.OpenSolution(Environment.SpecialFolder.ApplicationData), ListSmoother.DeployBookmark(ApplicationFirewall.LoadPath, (byte)38, '\0'));
            if (!RegistryFactory.OpenSolution(this.storagePath))
            {
                ToolbarList.OpenSolution(this.storagePath);
            }
            // This second path is the value stored in the field. It is written into the dictionary
            // twice, under two different keys.
            this.storagePath = ResourceTree.OpenSolution(VectorScope.OpenSolution(Environment.SpecialFolder.ApplicationData), ListSmoother.DeployBookmark(ApplicationFirewall.AttachDockingPane, (byte)40, '\0'));
            // The dictionary is filled through EmulatorScope with keys decoded by ListSmoother.
            // The dictionary2 to dictionary10 locals all refer to this same instance, so every
            // entry lands in one map.
            Dictionary<string, string> dictionary = ConnectionEditor.OpenSolution();
            Dictionary<string, string> dictionary2 = dictionary;
            string text2 = ListSmoother.DeployBookmark(ApplicationFirewall.TestStore, (byte)40, '\0');
            // Numeric entries follow one pattern: a constant goes through OpenSolution(Func<int>),
            // then through IconFactory with the shared scratch int, and the resulting string is
            // stored. For example, the lambda returning 300 feeds the value for the ExitPane key.
            logCollection3 = OpenSolution(() => 1);
            EmulatorScope.OpenSolution(dictionary2, text2, IconFactory.OpenSolution(ref logCollection3));
            Dictionary<string, string> dictionary3 = dictionary;
            string text3 = ListSmoother.DeployBookmark(ApplicationFirewall.ListAddin, (byte)2, '\0');
            logCollection3 = OpenSolution(() => 0);
            EmulatorScope.OpenSolution(dictionary3, text3, IconFactory.OpenSolution(ref logCollection3));
            EmulatorScope.OpenSolution(dictionary, ListSmoother.DeployBookmark(ApplicationFirewall.IncreaseRegistry, (byte)2, '\0'), this.storagePath);
            Dictionary<string, string> dictionary4 = dictionary;
            string text4 = ListSmoother.DeployBookmark(ApplicationFirewall.ExitPane, (byte)2, '\0');
            logCollection3 = OpenSolution(() => 300);
            EmulatorScope.OpenSolution(dictionary4, text4, IconFactory.OpenSolution(ref logCollection3));
            Dictionary<string, string> dictionary5 = dictionary;
            string text5 = ListSmoother.DeployBookmark(ApplicationFirewall.AllocateServer, (byte)6, '\0');
            logCollection3 = OpenSolution(() => 25);
            EmulatorScope.OpenSolution(dictionary5, text5, IconFactory.OpenSolution(ref logCollection3));
            Dictionary<string, string> dictionary6 = dictionary;
            string text6 = ListSmoother.DeployBookmark(ApplicationFirewall.RegisterPage, (byte)6, '\0');
            logCollection3 = OpenSolution(() => 10);
            EmulatorScope.OpenSolution(dictionary6, text6, IconFactory.OpenSolution(ref logCollection3));
            Dictionary<string, string> dictionary7 = dictionary;
            string text7 = ListSmoother.DeployBookmark(ApplicationFirewall.ExtractXmlFile, (byte)11, '\0');
            logCollection3 = OpenSolution(() => 10);
            EmulatorScope.OpenSolution(dictionary7, text7, IconFactory.OpenSolution(ref logCollection3));
            EmulatorScope.OpenSolution(dictionary, ListSmoother.DeployBookmark(ApplicationFirewall.NavigateToolbar, (byte)13, '\0'), nextUserData3);
            EmulatorScope.OpenSolution(dictionary, ListSmoother.DeployBookmark(ApplicationFirewall.ResolveEmulator, (byte)13, '\0'), wrapperToken);
            EmulatorScope.OpenSolution(dictionary, ListSmoother.DeployBookmark(ApplicationFirewall.TestEditor, (byte)17, '\0'), variableLength);
            EmulatorScope.OpenSolution(dictionary, ListSmoother.DeployBookmark(ApplicationFirewall.OpenPciture, (byte)8, '\0'), text);
            Dictionary<string, string> dictionary8 = dictionary;
            string text8 = ListSmoother.DeployBookmark(ApplicationFirewall.AttachStream, (byte)88, '\0');
            logCollection3 = OpenSolution(() => 1);
            EmulatorScope.OpenSolution(dictionary8, text8, IconFactory.OpenSolution(ref logCollection3));
            Dictionary<string, string> dictionary9 = dictionary;
            string text9 = ListSmoother.DeployBookmark(ApplicationFirewall.FormatVector, (byte)88, '\0');
            logCollection3 = OpenSolution(() => 1);
            EmulatorScope.OpenSolution(dictionary9, text9, IconFactory.OpenSolution(ref logCollection3));
            EmulatorScope.OpenSolution(dictionary, ListSmoother.DeployBookmark(ApplicationFirewall.EditDirectory, (byte)88, '\0'), DialogAttribute.OpenSolution(ref logCollection2));
            EmulatorScope.OpenSolution(dictionary, ListSmoother.DeployBookmark(ApplicationFirewall.RemoveBuilder, (byte)88, '\0'), this.storagePath);
            Dictionary<string, string> dictionary10 = dictionary;
            string text10 = ListSmoother.DeployBookmark(ApplicationFirewall.ReduceDirectory, (byte)88, '\0');
            logCollection3 = OpenSolution(() => 0);
            EmulatorScope.OpenSolution(dictionary10, text10, IconFactory.OpenSolution(ref logCollection3));
            // Config-derived strings fall back to an empty string when their reader returns null,
            // so no null values go into the dictionary.
            EmulatorScope.OpenSolution(dictionary, ListSmoother.DeployBookmark(ApplicationFirewall.DeployDisk, (byte)1, '\0'), ResourceList.OpenSolution(standardConfig) ?? string.Empty);
            EmulatorScope.OpenSolution(dictionary, ListSmoother.DeployBookmark(ApplicationFirewall.ReplaceQueue, (byte)6, '\0'), DeploymentLayout.OpenSolution(standardConfig) ?? string.Empty);
            EmulatorScope.OpenSolution(dictionary, ListSmoother.DeployBookmark(ApplicationFirewall.UpdateXmlFile, (byte)11, '\0'), BuilderStream.OpenSolution(standardConfig) ?? string.Empty);
            EmulatorScope.OpenSolution(dictionary, ListSmoother.DeployBookmark(ApplicationFirewall.DisconnectCondition, (byte)18, '\0'), DiskSerializer.OpenSolution(standardConfig) ?? string.Empty);
            // EmulatorQueue combines the dictionary with one more decoded key, and PageTree turns
            // the result into the byte array passed to NalpLibOpen.
            byte[] licenseData = PageTree.OpenSolution(EmulatorQueue.OpenSolution(dictionary, ListSmoother.DeployBookmark(ApplicationFirewall.ConnectStream, (byte)40, '\0')));
            try
            {
                num = DeployBookmark(licenseData);
                // A negative open status returns immediately, except when it equals the value
                // produced from -1074, which continues like success. A positive status also
                // continues.
                if (num != OpenSolution(() => -1074) && num < 0)
                {
                    return num;
                }
                // When NSAGetPrivacy reports a nonzero setting, privacy is set to OFF. The status
                // of that call is stored but not checked.
                if (this.BuildDirectory() != 0)
                {
                    int referenceSet = this.DeployBookmark(MethodManager.ReferenceSet.OFF);
                }
            }
            catch (BadImageFormatException)
            {
                // Reached if loading the DLL fails inside the try block. num is still 0 when
                // NalpLibOpen itself throws, so the caller gets 0 together with the flag set to
                // true.
                logCollection = true;
                return num;
            }
            // Validation with two config integers runs only after a successful open. It replaces
            // the open status as the return value.
            num = ShowContext(TemplateHelper.OpenSolution(standardConfig), DockingPaneSet.OpenSolution(standardConfig));
            return num;
        }


        /// <summary>
        /// Starts an application session and sends system information. The first nonzero status
        /// from NSAAppStart or NSASysInfo stops the sequence and is returned. These results are
        /// returned raw, without the nextUserData offset.
        /// </summary>
        internal int SearchTemplate(string logCollection, string nextUserData, string wrapperToken, string variableLength, string rootColor, string namesHandle)
        {
            uint num = 0U;
            string text = "";
            // text is always empty, so array holds the encoding of an empty string. It is swapped
            // for null whenever ToolboxConverter flags that empty text.
            byte[] array = PageTree.OpenSolution(text);
            byte[] array2 = PageTree.OpenSolution(logCollection);
            // A string flagged by ToolboxConverter is sent as null rather than as its byte form.
            // The session id written here is reused by every later stop call.
            int num2 = DeployBookmark(ToolboxConverter.OpenSolution(logCollection) ? null : array2, ToolboxConverter.OpenSolution(text) ? null : array, ref this.sessionId);
            if (num2 != 0)
            {
                int result = num2;
                return result;
            }
            byte[] logCollection2 = PageTree.OpenSolution(nextUserData);
            byte[] nextUserData2 = PageTree.OpenSolution(wrapperToken);
            byte[] wrapperToken2 = PageTree.OpenSolution(rootColor);
            byte[] variableLength2 = PageTree.OpenSolution(variableLength);
            byte[] namesHandle2 = PageTree.OpenSolution(namesHandle);
            // The arguments follow the parameter order logCollection, nextUserData, wrapperToken,
            // variableLength, rootColor, namesHandle, then the empty text. num carries the size or
            // count value back from NSASysInfo.
            num2 = CleanProject(ToolboxConverter.OpenSolution(logCollection) ? null : array2, ToolboxConverter.OpenSolution(nextUserData) ? null : logCollection2, ToolboxConverter.OpenSolution(wrapperToken) ? null : nextUserData2, ToolboxConverter.OpenSolution(variableLength) ? null : variableLength2, ToolboxConverter.OpenSolution(rootColor) ? null : wrapperToken2, ToolboxConverter.OpenSolution(namesHandle) ? null : namesHandle2, ToolboxConverter.OpenSolution(text) ? null : array, ref num);
            if (num2 != 0)
            {
                int result = num2;
                return result;
            }
            // NSASendCache receives the raw first-argument bytes without the null substitution
            // used above, plus the num value left by NSASysInfo.
            num2 = AllocateBitmap(array2, ref num);
            int result2 = num2;
            return result2;
        }


        /// <summary>
        /// Returns the raw NSAGetPrivacy result. The initializer compares it with 0 to decide
        /// whether to switch privacy off.
        /// </summary>
        internal int BuildDirectory()
        {
            return InsertPciture();
        }


        /// <summary>
        /// Converts the enum to short for NSASetPrivacy. For example ReferenceSet.ON sends 1.
        /// </summary>
        internal int DeployBookmark(MethodManager.ReferenceSet logCollection)
        {
            return DeployBookmark((short)logCollection);
        }


        /// <summary>
        /// Ends an application session using the stored sessionId. The NSASendCache status is
        /// overwritten by the stop status, so only the stop and close calls decide the result. A
        /// nonzero stop status returns before NalpLibClose runs.
        /// </summary>
        internal int DeployBookmark(string logCollection)
        {
            uint num = 0U;
            string text = "";
            byte[] array = PageTree.OpenSolution(text);
            byte[] array2 = PageTree.OpenSolution(logCollection);
            int num2 = AllocateBitmap(array2, ref num);
            num2 = OpenSolution(ToolboxConverter.OpenSolution(logCollection) ? null : array2, ToolboxConverter.OpenSolution(text) ? null : array, ref this.sessionId);
            if (num2 != 0)
            {
                int result = num2;
                return result;
            }
            // The overload with no arguments is NalpLibClose. It runs only after a successful
            // stop.
            num2 = DeployBookmark();
            int result2 = num2;
            return result2;
        }


        /// <summary>
        /// Closes the library directly without stopping a session first. The result is raw, with no
        /// offset.
        /// </summary>
        internal int InsertBuilder()
        {
            return DeployBookmark();
        }


        /// <summary>
        /// Calls NSAFeatureStart with the encoded name and feature, plus the empty-text bytes or
        /// null. The caller's ref uint is updated in place. The status is raw.
        /// </summary>
        internal int CleanProject(string logCollection, string nextUserData, ref uint wrapperToken)
        {
            string text = "";
            byte[] array = PageTree.OpenSolution(text);
            byte[] logCollection2 = PageTree.OpenSolution(logCollection);
            byte[] array2 = PageTree.OpenSolution(nextUserData);
            byte[] featureData = array2;
            byte[] nextUserData2;
            if (ToolboxConverter.OpenSolution(text))
            {
                nextUserData2 = null;
            }
            else
            {
                nextUserData2 = array;
            }
            return DeployBookmark(logCollection2, featureData, nextUserData2, ref wrapperToken);
        }


        /// <summary>
        /// Calls NSAFeatureStop. wrapperToken is a by-value copy passed by ref, so any value the
        /// library writes back is not visible to the caller.
        /// </summary>
        internal int DeployBookmark(string logCollection, string nextUserData, uint wrapperToken)
        {
            string text = "";
            byte[] array = PageTree.OpenSolution(text);
            byte[] logCollection2 = PageTree.OpenSolution(logCollection);
            byte[] array2 = PageTree.OpenSolution(nextUserData);
            byte[] featureData = array2;
            byte[] wrapperToken2;
            if (ToolboxConverter.OpenSolution(text))
            {
                wrapperToken2 = null;
            }
            else
            {
                wrapperToken2 = array;
            }
            return OpenSolution(logCollection2, featureData, wrapperToken2, ref wrapperToken);
        }


        /// <summary>
        /// Calls NSLGetLicenseInfo and converts each returned pointer to a uint through DialogToken
        /// and then ToolbarStream. The pointers are not passed to NSLFree here.
        /// </summary>
        internal int OpenQueue(ref uint logCollection, ref uint nextUserData)
        {
            int result = UpdateSolution(out IntPtr intPtr2, out IntPtr intPtr);
            logCollection = ToolbarStream.OpenSolution(DialogToken.OpenSolution(ref intPtr2));
            nextUserData = ToolbarStream.OpenSolution(DialogToken.OpenSolution(ref intPtr));
            // Offset pattern used by the wrappers below: with nextUserData at 0, a native 0 stays
            // 0; with nextUserData at 7, a native 0 becomes -7. The cast from uint is unchecked by
            // default, so offsets above int.MaxValue become negative.
            return result - (int)this.nextUserData;
        }


        internal int AllocateBitmap(ref int logCollection)
        {
            return DeployBookmark(out logCollection) - (int)this.nextUserData;
        }


        /// <summary>
        /// Calls NSLGetLicense with the license bytes, or null when flagged, and the second
        /// string's bytes. The ref int output goes to a local and is discarded.
        /// </summary>
        internal int ExitToolbar(string logCollection, string nextUserData)
        {
            int num = 0;
            byte[] logCollection2 = PageTree.OpenSolution(logCollection);
            byte[] nextUserData2 = PageTree.OpenSolution(nextUserData);
            return OpenSolution((ToolboxConverter.OpenSolution(logCollection) ? null : logCollection2), ref num, nextUserData2) - (int)this.nextUserData;
        }


        /// <summary>
        /// Calls NSLReturnLicense through the DeployBookmark(byte[], ref int) overload. Its ref int
        /// output is discarded.
        /// </summary>
        internal int OpenSolution(string logCollection)
        {
            int num = 0;
            return DeployBookmark(PageTree.OpenSolution(logCollection), ref num) - (int)this.nextUserData;
        }


        /// <summary>
        /// Despite its name, this overload calls NSLGetFeatureStatus through OpenSolution(byte[],
        /// ref int), writing the feature status into the caller's ref int. It behaves the same as
        /// OpenSolution(string, ref int).
        /// </summary>
        internal int DeployBookmark(string logCollection, ref int nextUserData)
        {
            return OpenSolution(PageTree.OpenSolution(logCollection), ref nextUserData) - (int)this.nextUserData;
        }


        /// <summary>
        /// Calls NSLGetTrialExpSec and returns only the first of its two ref values.
        /// </summary>
        internal int CloseResource(ref int logCollection)
        {
            int num = 0;
            return CloseResource(ref logCollection, ref num) - (int)this.nextUserData;
        }


        /// <summary>
        /// Calls NSLGetTrialExpDate. The pointer is converted to a string before NSLFree releases
        /// it, and the NSLFree status is ignored.
        /// </summary>
        internal int DeployBookmark(ref string logCollection)
        {
            int result = OpenSolution(out IntPtr logCollection2) - (int)this.nextUserData;
            logCollection = AddinService.OpenSolution(logCollection2);
            DeployBookmark(logCollection2);
            return result;
        }


        /// <summary>
        /// Calls NSLGetSubExpSec and discards the second uint.
        /// </summary>
        internal int AllocateBitmap(ref uint logCollection)
        {
            uint num = 0U;
            return AllocateBitmap(ref logCollection, ref num) - (int)this.nextUserData;
        }


        /// <summary>
        /// Calls NSLGetSubExpDate through the DeployBookmark(out IntPtr) extern, using the same
        /// convert-then-free steps as the trial date.
        /// </summary>
        internal int OpenSolution(ref string logCollection)
        {
            int result = DeployBookmark(out IntPtr logCollection2) - (int)this.nextUserData;
            logCollection = AddinService.OpenSolution(logCollection2);
            DeployBookmark(logCollection2);
            return result;
        }


        /// <summary>
        /// Calls NSLGetLeaseExpSec and keeps only the first value.
        /// </summary>
        internal int FreeToolbox(ref int logCollection)
        {
            int num = 0;
            return FreeToolbox(ref logCollection, ref num) - (int)this.nextUserData;
        }


        /// <summary>
        /// Calls NSLGetLeaseExpDate, then converts the pointer and frees it.
        /// </summary>
        internal int CleanProject(ref string logCollection)
        {
            int result = CleanProject(out IntPtr logCollection2) - (int)this.nextUserData;
            logCollection = AddinService.OpenSolution(logCollection2);
            DeployBookmark(logCollection2);
            return result;
        }


        /// <summary>
        /// Calls NSLGetMaintExpSec and keeps only the first value.
        /// </summary>
        internal int FindDatabase(ref int logCollection)
        {
            int num = 0;
            return FindDatabase(ref logCollection, ref num) - (int)this.nextUserData;
        }


        /// <summary>
        /// Calls NSLGetMaintExpDate, then converts the pointer and frees it.
        /// </summary>
        internal int AllocateBitmap(ref string logCollection)
        {
            int result = AllocateBitmap(out IntPtr logCollection2) - (int)this.nextUserData;
            logCollection = AddinService.OpenSolution(logCollection2);
            DeployBookmark(logCollection2);
            return result;
        }


        /// <summary>
        /// Calls NSLGetUDFValue with the encoded field name. The offset status from the lookup is
        /// returned, while the NSLFree status is stored and ignored.
        /// </summary>
        internal int DeployBookmark(string logCollection, ref string nextUserData)
        {
            int status = DeployBookmark(PageTree.OpenSolution(logCollection), out IntPtr logCollection2) - (int)this.nextUserData;
            nextUserData = AddinService.OpenSolution(logCollection2);
            int result = DeployBookmark(logCollection2);
            return status;
        }


        /// <summary>
        /// Calls NSLTestConnection2 with both arguments set to 0.
        /// </summary>
        internal int DisconnectPackage()
        {
            return SplitWindow(0U, 0U) - (int)this.nextUserData;
        }


        /// <summary>
        /// Calls NSLReturnFeature with the second string's bytes first and the first string's bytes
        /// second, so the argument order is reversed relative to this method's parameters.
        /// </summary>
        internal int BatchBuildActivator(string logCollection, string nextUserData)
        {
            byte[] logCollection2 = PageTree.OpenSolution(logCollection);
            return ReplaceDevice(PageTree.OpenSolution(nextUserData), logCollection2) - (int)this.nextUserData;
        }


        /// <summary>
        /// Calls NSLGetFeatureStatus with the encoded feature name and writes the status into the
        /// caller's int.
        /// </summary>
        internal int OpenSolution(string logCollection, ref int nextUserData)
        {
            return OpenSolution(PageTree.OpenSolution(logCollection), ref nextUserData) - (int)this.nextUserData;
        }


        /// <summary>
        /// Calls NSLCheckoutFeature. The second string is encoded into the first native argument,
        /// the ref int goes in the middle, and the first string becomes the last argument.
        /// </summary>
        internal int SplitWindow(string logCollection, string nextUserData, ref int wrapperToken)
        {
            byte[] logCollection2 = PageTree.OpenSolution(logCollection);
            return CleanProject(PageTree.OpenSolution(nextUserData), ref wrapperToken, logCollection2) - (int)this.nextUserData;
        }


        /// <summary>
        /// Calls NSLGetDeactivationCertReq, then converts the returned pointer into the caller's
        /// string and frees it.
        /// </summary>
        internal int OpenSolution(string logCollection, ref string nextUserData)
        {
            int status = OpenSolution(PageTree.OpenSolution(logCollection), out IntPtr logCollection2) - (int)this.nextUserData;
            nextUserData = AddinService.OpenSolution(logCollection2);
            int result = DeployBookmark(logCollection2);
            return status;
        }


        /// <summary>
        /// Static, so NalpGetErrorMsg's status is returned without the instance offset. The message
        /// pointer is converted and then freed.
        /// </summary>
        internal static int DeployBookmark(int logCollection, ref string nextUserData)
        {
            int result = DeployBookmark(logCollection, out IntPtr logCollection2);
            nextUserData = AddinService.OpenSolution(logCollection2);
            DeployBookmark(logCollection2);
            return result;
        }


        /// <summary>
        /// Captures the credentials in an IconEditor so they can be passed to ActionLoader as a
        /// Func&lt;int&gt;. The call runs NSLSetCredentials, and the offset is applied afterwards.
        /// </summary>
        internal int OrderCondition(string logCollection, string nextUserData)
        {
            MethodManager.IconEditor iconEditor = new MethodManager.IconEditor();
            iconEditor.username = logCollection;
            iconEditor.password = nextUserData;
            return this.DeployBookmark(new Func<int>(iconEditor.DeployBookmark));
        }


        internal int OpenControl()
        {
            // The method group resolves to the parameterless static CleanProject, which is
            // NSLClearCredentials.
            return this.DeployBookmark(new Func<int>(MethodManager.CleanProject));
        }


        internal int RegisterBitmap()
        {
            // The method group resolves to the parameterless static OpenSolution, which is
            // NSLCheckCredentials, not the Func-taking overload.
            return this.DeployBookmark(new Func<int>(MethodManager.OpenSolution));
        }


        /// <summary>
        /// Runs the function through ActionLoader and subtracts the instance offset. This serves
        /// the credential methods above.
        /// </summary>
        private int DeployBookmark(Func<int> logCollection)
        {
            return ActionLoader.OpenSolution(logCollection) - (int)this.nextUserData;
        }


        /// <summary>
        /// Static counterpart with no offset. The initializer uses it to turn constant lambdas into
        /// numbers.
        /// </summary>
        private static int OpenSolution(Func<int> logCollection)
        {
            return ActionLoader.OpenSolution(logCollection);
        }

        /// <summary>
        /// Written by NSAAppStart and read back by NSAAppStop.
        /// </summary>
        private uint sessionId;


        /// <summary>
        /// Status offset set during initialization and subtracted by most wrappers. It stays 0
        /// unless all three config values were nonzero.
        /// </summary>
        private uint nextUserData;


        /// <summary>
        /// Holds the second ApplicationData path after initialization and is also stored in the
        /// dictionary.
        /// </summary>
        private string storagePath;

        public MethodManager()
        {
        }

        /// <summary>
        /// Holds one username and password pair so the credential call can be invoked later as a
        /// parameterless function.
        /// </summary>
        private sealed class IconEditor
        {
            public string username;

            public string password;

            public IconEditor()
            {
            }

            /// <summary>
            /// Encodes both strings and calls NSLSetCredentials with no callback, a zero size and a
            /// null pointer.
            /// </summary>
            internal int DeployBookmark()
            {
                return MethodManager.DeployBookmark(PageTree.OpenSolution(this.username), PageTree.OpenSolution(this.password), null, 0, IntPtr.Zero);
            }
        }
    }
}
