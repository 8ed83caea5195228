/*
 * Wraps a native licensing library loaded from framePath. FormSerializer declares the library's
 * entry points, turns .NET strings into byte arrays for them, and exposes instance methods that
 * return the library's integer status codes. The setup method that takes a bool and a StubInfo
 * sets userDataInitialized, builds SimonMapFileName and a string dictionary, opens the library
 * with the dictionary's bytes, and validates it. Most later wrappers subtract userDataInitialized
 * from the native status, so that field shifts the codes every caller sees. UpdateStub starts an
 * application session whose value lands in ld, and ResolveView(string) ends that session and
 * closes the library.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;

namespace SyneLin.WsBase
{
    #region Shafer interop definitions

    /// <summary>
    /// State is shared across calls on one instance. ld carries the session value from UpdateStub
    /// to ResolveView(string), and userDataInitialized is subtracted by later wrappers. Only the
    /// instance that ran setup returns codes shifted by that setup's offset.
    /// </summary>
    internal sealed class FormSerializer
    {
        /// <summary>
        /// Every DllImport in this class names this library with the Cdecl convention, so all entry
        /// points resolve from one native module. When its image cannot be loaded into the process,
        /// setup sees a BadImageFormatException.
        /// </summary>
        private const string framePath = "ShaferFilechck.DLL";

        /// <summary>
        /// Receives the value that NSAAppStart writes through its ref parameter in UpdateStub, and
        /// is handed back to NSAAppStop in ResolveView(string). It stays 0 until UpdateStub runs.
        /// </summary>
        private uint ld;

        /// <summary>
        /// Set only in setup, and only when the three filterContext lookups are all nonzero;
        /// otherwise it keeps its earlier value, which is 0 on a new instance. Wrappers subtract it
        /// after an int cast: a native 0 with an offset of 3 is returned as -3. A value above
        /// int.MaxValue turns negative in the cast, so the subtraction then adds.
        /// </summary>
        private uint userDataInitialized;

        /// <summary>
        /// Built twice in setup from the application-data folder and a conditionBag text. Only the
        /// second value survives. It is passed to the dictionary twice and later used to find the
        /// files handled after a failed open.
        /// </summary>
        private string SimonMapFileName;

        //Added using ClassExport for NalpLibOpen
        [DllImport(framePath, EntryPoint = "NalpLibOpen", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int ResolveView(byte[] frameLauncher);

        //Added using ClassExport for NalpLibClose
        [DllImport(framePath, EntryPoint = "NalpLibClose", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int ResolveView();

        //Added using ClassExport for NSLGetLicenseStatus
        [DllImport(framePath, EntryPoint = "NSLGetLicenseStatus", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int ResolveView(out int typeAttributes);

        //Added using ClassExport for NSLGetLicense
        [DllImport(framePath, EntryPoint = "NSLGetLicense", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int CopyPath(byte[] lineId, ref int nsystems, byte[] bufferName);

        //Added using ClassExport for NSLSetCredentials
        [DllImport(framePath, EntryPoint = "NSLSetCredentials", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int ResolveView(byte[] sample, byte[] searchLabel, ControlCollection code, int rootItem, IntPtr seg);

        //Added using ClassExport for NSLCheckCredentials
        [DllImport(framePath, EntryPoint = "NSLCheckCredentials", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int CopyPath();

        //Added using ClassExport for NSLClearCredentials
        [DllImport(framePath, EntryPoint = "NSLClearCredentials", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int TestServer();

        //Added using ClassExport for NSLGetSubExpSec
        [DllImport(framePath, EntryPoint = "NSLGetSubExpSec", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int RegisterDockingPane(ref uint pbSecondsRemCheckedOut, ref uint bAuthentication);

        //Added using ClassExport for NSLGetSubExpDate
        [DllImport(framePath, EntryPoint = "NSLGetSubExpDate", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int ResolveView(out IntPtr tId);

        //Added using ClassExport for NSLGetTrialExpSec
        [DllImport(framePath, EntryPoint = "NSLGetTrialExpSec", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int ClearImage(ref int pbSecondsRemCheckedOut, ref int bAuthentication);

        //Added using ClassExport for NSLGetTrialExpDate
        [DllImport(framePath, EntryPoint = "NSLGetTrialExpDate", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int CopyPath(out IntPtr tId);

        //Added using ClassExport for NSLGetLeaseExpSec
        [DllImport(framePath, EntryPoint = "NSLGetLeaseExpSec", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int ChangeMenuItem(ref int pbSecondsRemCheckedOut, ref int bAuthentication);

        //Added using ClassExport for NSLGetLeaseExpDate
        [DllImport(framePath, EntryPoint = "NSLGetLeaseExpDate", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int TestServer(out IntPtr tId);

        //Added using ClassExport for NSLGetMaintExpSec
        [DllImport(framePath, EntryPoint = "NSLGetMaintExpSec", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int UncheckFunction(ref int pbSecondsRemCheckedOut, ref int bAuthentication);

        //Added using ClassExport for NSLGetMaintExpDate
        [DllImport(framePath, EntryPoint = "NSLGetMaintExpDate", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int RegisterDockingPane(out IntPtr tId);

        //Added using ClassExport for NSLTestConnection2
        [DllImport(framePath, EntryPoint = "NSLTestConnection2", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int InsertBuilder(uint hwnd, uint flags);

        //Added using ClassExport for NSLReturnLicense
        [DllImport(framePath, EntryPoint = "NSLReturnLicense", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int ResolveView(byte[] nsystems, ref int bAuthentication);

        //Added using ClassExport for NSLGetUDFValue
        [DllImport(framePath, EntryPoint = "NSLGetUDFValue", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int ResolveView(byte[] bufferName, out IntPtr randomLetter);

        //Added using ClassExport for NSLGetDeactivationCertReq
        [DllImport(framePath, EntryPoint = "NSLGetDeactivationCertReq", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int CopyPath(byte[] lineId, out IntPtr ExchObject);

        //Added using ClassExport for NalpGetErrorMsg
        [DllImport(framePath, EntryPoint = "NalpGetErrorMsg", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int ResolveView(int timeout, out IntPtr pszError);

        //Added using ClassExport for NSLFree
        [DllImport(framePath, EntryPoint = "NSLFree", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int ResolveView(IntPtr x);

        //Added using ClassExport for NSLGetLicenseInfo
        [DllImport(framePath, EntryPoint = "NSLGetLicenseInfo", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int ClearTemplate(out IntPtr pbCurMsg, out IntPtr pbMaxMsg);

        //Added using ClassExport for NSLCheckoutFeature
        [DllImport(framePath, EntryPoint = "NSLCheckoutFeature", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int TestServer(byte[] oHit, ref int pSearch, byte[] searchLabel);

        //Added using ClassExport for NSLReturnFeature
        [DllImport(framePath, EntryPoint = "NSLReturnFeature", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int FreeDialog(byte[] lineId, byte[] nsystems);

        //Added using ClassExport for NSLGetFeatureStatus
        [DllImport(framePath, EntryPoint = "NSLGetFeatureStatus", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int CopyPath(byte[] oHit, ref int bAuthentication);

        //Added using ClassExport for NSAFeatureStart
        [DllImport(framePath, EntryPoint = "NSAFeatureStart", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int ResolveView(byte[] lineId, byte[] nsystems, byte[] searchLabel, ref uint pResult);

        //Added using ClassExport for NSAFeatureStop
        [DllImport(framePath, EntryPoint = "NSAFeatureStop", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int CopyPath(byte[] lineId, byte[] nsystems, byte[] searchLabel, ref uint pResult);

        //Added using ClassExport for NSASysInfo
        [DllImport(framePath, EntryPoint = "NSASysInfo", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int TestServer(byte[] lineId, byte[] nsystems, byte[] searchLabel, byte[] timelimit, byte[] systems, byte[] bufferName, byte[] DeviceType, ref uint pResult);

        //Added using ClassExport for NSAAppStart
        [DllImport(framePath, EntryPoint = "NSAAppStart", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int ResolveView(byte[] lineId, byte[] nsystems, ref uint pResult);

        //Added using ClassExport for NSAAppStop
        [DllImport(framePath, EntryPoint = "NSAAppStop", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int CopyPath(byte[] lineId, byte[] nsystems, ref uint pResult);

        //Added using ClassExport for NSAValidateLibrary
        [DllImport(framePath, EntryPoint = "NSAValidateLibrary", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int OrderMenu(int HGEOM2d, int iGUID);

        //Added using ClassExport for NSAGetPrivacy
        [DllImport(framePath, EntryPoint = "NSAGetPrivacy", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int CheckTemplate();

        //Added using ClassExport for NSASetPrivacy
        [DllImport(framePath, EntryPoint = "NSASetPrivacy", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int ResolveView(short HGEOM2d);

        //Added using ClassExport for NSASendCache
        [DllImport(framePath, EntryPoint = "NSASendCache", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int RegisterDockingPane(byte[] segmentTypeNames, ref uint ErrorCode);

        /// <summary>
        /// Does no work. Until setup runs, userDataInitialized is 0 and the wrappers return native
        /// codes unchanged.
        /// </summary>
        public FormSerializer()
        {
        }

        //Added using ClassExport for typeKeys
        internal enum TreeNodeHelper
        {
            /// <summary>
            /// Pool status codes: 1 for authorized, 0 for unset, and -1 to -5 for the failure
            /// kinds. FunctionCollection uses the same numbers for features, so values from the two
            /// enums compare equal number for number.
            /// </summary>
            POOLSTATUS_UNSET = 0,
            POOLSTATUS_AUTH = 1,
            POOLSTATUS_EXPIRED = -5,
            POOLSTATUS_UNAUTH = -4,
            POOLSTATUS_DENIED = -3,
            POOLSTATUS_UNKNOWN = -2,
            POOLSTATUS_ERROR = -1,
        }

        //Added using ClassExport for attribute
        internal enum FunctionCollection
        {
            /// <summary>
            /// Mirrors TreeNodeHelper value for value, from FEATSTATUS_AUTH at 1 down to
            /// FEATSTATUS_EXPIRED at -5.
            /// </summary>
            FEATSTATUS_UNSET = 0,
            FEATSTATUS_AUTH = 1,
            FEATSTATUS_EXPIRED = -5,
            FEATSTATUS_UNAUTH = -4,
            FEATSTATUS_DENIED = -3,
            FEATSTATUS_UNKNOWN = -2,
            FEATSTATUS_ERROR = -1,
        }

        //Added using ClassExport for map
        internal enum EditorSet
        {
            /// <summary>
            /// Product status codes, each with a DescriptionAttribute text for display. Positive
            /// values name authorized, trial or activated states, and negative values name
            /// failures. Two members, 54 and 16, share the text NetworkMaster, so a lookup by
            /// description cannot tell them apart.
            /// </summary>
            [Description("Normal LTCO")]
            PROD_LTCO_AUTHORIZED = 51,
            [Description("Online concurrency LTCO")]
            PROD_LTCO_CONCURRENT = 53,
            [Description("NetworkMaster")]
            PROD_LTCO_ACCOUNT = 54,
            [Description("ABL concurrent LTCO")]
            PROD_LTCO_ACCOUNT_CONCURRENT = 55,
            [Description("Authorized")]
            PROD_AUTHORIZED = 1,
            [Description("Undetermined")]
            PROD_UNDETERMINED = 0,
            [Description("Product has expired")]
            PROD_PRODEXPIRED = (-1),
            [Description("Backtime Counter Tripped")]
            PROD_BTCOUNTER = (-2),
            [Description("Feature not Authorised")]
            PROD_FAETURESWICHEDOFF = (-3),
            [Description("Feature/Product not Found")]
            PROD_PRODFEATNOTFOUND = (-4),
            [Description("License doesn't verify")]
            PROD_LICENSE_DOESNT_VERIFY = (-5),
            [Description("Returned license to server")]
            PROD_RETURNED_LICENSE = (-6),
            [Description("Date set back too far")]
            PROD_DATE_SET_BACK_TOO_FAR = (-7),
            [Description("Product in Invalid State")]
            PROD_INVALID_STATE = (-8),
            [Description("License is a activation receipt")]
            PROD_OFFLINELIC_RECEIPT = (-9),
            /// <summary>
            /// Values from -50 to -53 sit apart from the -1 to -9 block, and -110 to -117 form
            /// another block. Code that tests a numeric range must allow for these gaps.
            /// </summary>
            [Description("No Available Licenses")]
            PROD_NO_LICENSES = (-50),
            [Description("Daemon Failed to Verify")]
            PROD_DAEMON_VERIFY_FAILURE = (-51),
            [Description("Daemon System ID Failure")]
            PROD_DAEMON_SYSTEMID_FAILURE = (-52),
            [Description("Daemon didn't find metadata")]
            PROD_DAEMON_MISSING_META = (-53),
            [Description("Shafer marked Simon invalid")]
            PROD_SHAFER_INVALID = (-60),
            [Description("ABL cached credentials need validattion")]
            PROD_SHAFER_CREDCHECK = (-70),
            [Description("InTrial")]
            PROD_INTRIAL = 2,
            /// <summary>
            /// At +100, this is the only positive value whose text names an error, so a plain
            /// "greater than zero" test counts it with the activated states.
            /// </summary>
            [Description("Error start")]
            PROD_SERVER_ERROR_START = 100,
            [Description("Product is InActive")]
            PROD_PRODINACTIVE = (-110),
            [Description("Invalid Trial Period")]
            PROD_INVALIDTRIAL = (-111),
            [Description("ComputerID has already been activated")]
            PROD_COMPUTERIDALREADYACTIVE = (-112),
            [Description("Trial Expired")]
            PROD_EXPIRED = (-113),
            [Description("LicenseCode is inactive")]
            PROD_LCINACTIVE = (-114),
            [Description("Number of Allowed Activations Exceeded")]
            PROD_NOT_AUTHORIZED = (-115),
            [Description("Subscription Expired")]
            PROD_SUBSCRIPTION_EXPIRED = (-116),
            [Description("Duplicate Device ID")]
            PROD_DUPLICATE_DEVICE = (-117),
            [Description("ActivatedConcurrent")]
            PROD_CONCURRENT = 3,
            [Description("ActivatedABL")]
            PROD_ABL = 4,
            [Description("ActivatedABLConcurrent")]
            PROD_ABL_CONCURRENT = 5,
            [Description("ActivatedNetworkLTCO")]
            PROD_NETWORK_LTCO = 15,
            [Description("NetworkMaster")]
            PROD_NETWORK_MASTER = 16,
            [Description("Too Many Heartbeats Missed (Network)")]
            PROD_MISSED_HEARTBEATS = -200,
            [Description("Seat Revoked By Daemon")]
            PROD_SEAT_REVOKED = -201,
            [Description("ActivatedNetwork")]
            PROD_NETWORK = 14
        }

        /// <summary>
        /// Backed by short, so ResolveView(ConditionScope) can cast a member straight to the short
        /// that NSASetPrivacy takes. Setup passes OFF, which is 0.
        /// </summary>
        internal enum ConditionScope : short
        {
            OFF = 0,
            ON = 1,
            NOT_SET = 2
        }

        /// <summary>
        /// Callback shape for the code parameter of NSLSetCredentials. ContextSerializer, the only
        /// caller of that entry point in this class, passes null for it.
        /// </summary>
        internal delegate int ControlCollection(string username, string password, IntPtr data, ref string authToken, int outDataSize, ref IntPtr outData);

        #endregion Shafer interop definitions

        /// <summary>
        /// One static ToolbarSettings serves every text lookup in this class, so the static tables
        /// and the instance methods read from the same object.
        /// </summary>
        private static ToolbarSettings conditionBag = new ToolbarSettings();
        #region String decryption
        /// <summary>
        /// Maps an index to text by handing conditionBag a byte-array method of z.wh, a per-case
        /// number and a '\0' character. Indexes 0 and 2 to 18 have entries. Index 1 and anything
        /// above 18 fall to the default and give an empty string, so an unknown index looks the
        /// same as an empty result.
        /// </summary>
        [DebuggerStepThrough, DebuggerNonUserCode]
        internal static string ResolveView(uint clientStatement)
        {
            switch (clientStatement)
            {
                case 0u:
                    return conditionBag.ResolveView(new Func<byte[]>(z.wh.ResolveView), 5, '\0');
                case 2u:
                    return conditionBag.ResolveView(new Func<byte[]>(z.wh.CopyPath), 5, '\0');
                case 3u:
                    return conditionBag.ResolveView(new Func<byte[]>(z.wh.TestServer), 5, '\0');
                case 4u:
                    return conditionBag.ResolveView(new Func<byte[]>(z.wh.RegisterDockingPane), 9, '\0');
                case 5u:
                    return conditionBag.ResolveView(new Func<byte[]>(z.wh.ClearImage), 9, '\0');
                case 6u:
                    return conditionBag.ResolveView(new Func<byte[]>(z.wh.ChangeMenuItem), 9, '\0');
                case 7u:
                    return conditionBag.ResolveView(new Func<byte[]>(z.wh.UncheckFunction), 9, '\0');
                case 8u:
                    return conditionBag.ResolveView(new Func<byte[]>(z.wh.InsertBuilder), 15, '\0');
                case 9u:
                    return conditionBag.ResolveView(new Func<byte[]>(z.wh.ClearTemplate), 15, '\0');
                case 10u:
                    return conditionBag.ResolveView(new Func<byte[]>(z.wh.FreeDialog), 21, '\0');
                case 11u:
                    return conditionBag.ResolveView(new Func<byte[]>(z.wh.OrderMenu), 24, '\0');
                case 12u:
                    return conditionBag.ResolveView(new Func<byte[]>(z.wh.CheckTemplate), 24, '\0');
                case 13u:
                    return conditionBag.ResolveView(new Func<byte[]>(z.wh.UpdateStub), 26, '\0');
                case 14u:
                    return conditionBag.ResolveView(new Func<byte[]>(z.wh.DisableForm), 26, '\0');
                case 15u:
                    return conditionBag.ResolveView(new Func<byte[]>(z.wh.DisposeStream), 26, '\0');
                case 16u:
                    return conditionBag.ResolveView(new Func<byte[]>(z.wh.ExitNode), 26, '\0');
                case 17u:
                    return conditionBag.ResolveView(new Func<byte[]>(z.wh.DetachTreeNode), 28, '\0');
                case 18u:
                    return conditionBag.ResolveView(new Func<byte[]>(z.wh.SaveFile), 35, '\0');
                default:
                    return "";
            }
        }

        /// <summary>
        /// Second table with the same pattern, covering indexes 0 to 4. An index of 5 or higher
        /// returns an empty string.
        /// </summary>
        [DebuggerNonUserCode, DebuggerStepThrough]
        internal static string CopyPath(uint columnAttributes)
        {
            switch (columnAttributes)
            {
                case 0u:
                    return conditionBag.ResolveView(new Func<byte[]>(z.wh.NavigateActivator), 36, '\0');
                case 1u:
                    return conditionBag.ResolveView(new Func<byte[]>(z.wh.TogglePciture), 36, '\0');
                case 2u:
                    return conditionBag.ResolveView(new Func<byte[]>(z.wh.RemoveDevice), 36, '\0');
                case 3u:
                    return conditionBag.ResolveView(new Func<byte[]>(z.wh.ChangeDialog), 36, '\0');
                case 4u:
                    return conditionBag.ResolveView(new Func<byte[]>(z.wh.ExtractView), 38, '\0');
                default:
                    return "";
            }
        }
        #endregion String decryption

        /// <summary>
        /// Setup, in order: prepare filterContext, derive userDataInitialized, build the settings
        /// dictionary, and open the native library with it. On two specific codes it processes
        /// files and retries once; it turns privacy off when it is on, and ends with library
        /// validation. Returns the last native status. paneStatus is set to true only when the
        /// library image cannot be loaded.
        /// </summary>
        [DebuggerNonUserCode, DebuggerStepThrough]
        internal int ResolveView(ref bool paneStatus, StubInfo rowIndex)
        {
            // Passed to many helper lookups below. The same object supplies the offset inputs,
            // four dictionary values and the two NSAValidateLibrary arguments.
            ControlList filterContext = new ControlList();
            int num = 0;
            int result = 0;
            // Its return value is not used. It runs before the seed is read and before any native
            // entry point is called.
            BookmarkTable.CopyPath();
            // num2 is the seed, read by passing GetSeedValue to CopyPath(Func<int>). It feeds the
            // offset below and, later, one dictionary value through DriveEventArgs.CopyPath(ref
            // num2).
            uint num2 = (uint)CopyPath(new Func<int>(z.wh.GetSeedValue));

            // All three lookups must be nonzero for userDataInitialized to be set; if any is 0,
            // the earlier offset or the default 0 stays in force. Each lookup is called twice:
            // once in the test and once as an argument.
            if (ProjectProvider.CopyPath(filterContext) != 0
                && DatabaseStream.CopyPath(filterContext) != 0
                && PathProvider.CopyPath(filterContext) != 0)
            {
                userDataInitialized = XmlFileSerializer.CopyPath(num2, ProjectProvider.CopyPath(filterContext), DatabaseStream.CopyPath(filterContext), PathProvider.CopyPath(filterContext));
            }

            // These four stay empty when rowIndex is null, and the empty strings are still passed
            // to DialogStream.CopyPath below.
            string str3 = string.Empty;
            string str4 = string.Empty;
            string str5 = string.Empty;
            string str6 = string.Empty;
            if (rowIndex != null)
            {
                str3 = ActivityTree.CopyPath(rowIndex);
                // num is a scratch value. Here it carries the VectorType result into
                // DeviceTree.CopyPath, which takes it by ref, and it is overwritten before each
                // later DeviceTree call.
                num = VectorType.CopyPath(rowIndex);
                str4 = DeviceTree.CopyPath(ref num);
                str5 = PageSerializer.CopyPath(rowIndex);
                str6 = StreamTable.CopyPath(rowIndex);
            }
            // This first path is only checked with ProjectCollection.CopyPath and, when that
            // returns false, passed to ViewCollection.CopyPath. The next assignment replaces
            // SimonMapFileName with a second path built from the same application-data folder.
            SimonMapFileName = DomainList.CopyPath(ConfigEditor.CopyPath(System.Environment.SpecialFolder.ApplicationData), conditionBag.ResolveView(new Func<byte[]>(z.wh.ResolveIcon), 38, '\0'));
            if (!ProjectCollection.CopyPath(SimonMapFileName))
            {
                DirectoryInfo directoryInfo = ViewCollection.CopyPath(SimonMapFileName);
            }
            SimonMapFileName = DomainList.CopyPath(ConfigEditor.CopyPath(System.Environment.SpecialFolder.ApplicationData), conditionBag.ResolveView(new Func<byte[]>(z.wh.SearchDeployment), 40, '\0'));

            // Every setting goes into this one dictionary. The locals dictionary2 through
            // dictionary10 all refer to this same object, so every DialogStream.CopyPath call
            // works on one shared instance.
            Dictionary<string, string> dictionary = ConnectionInfo.CopyPath();

            Dictionary<string, string> dictionary2 = dictionary;
            // Each setting follows three steps: take a text from conditionBag, read a constant
            // from a z.wh Get method into num, then pass num through DeviceTree.CopyPath as the
            // value. For example, the value paired with the password text comes from
            // GetThirdSetting, which returns 300.
            string esn1s = conditionBag.ResolveView(new Func<byte[]>(z.wh.NavigateResource), 40, '\0');
            num = CopyPath(new Func<int>(z.wh.GetFirstSetting));
            DialogStream.CopyPath(dictionary2, esn1s, DeviceTree.CopyPath(ref num));
            Dictionary<string, string> dictionary3 = dictionary;
            string userName = conditionBag.ResolveView(new Func<byte[]>(z.wh.DisconnectSolution), 2, '\0');
            num = CopyPath(new Func<int>(z.wh.GetSecondSetting));
            DialogStream.CopyPath(dictionary3, userName, DeviceTree.CopyPath(ref num));
            // SimonMapFileName goes in directly as a value, without the num step.
            DialogStream.CopyPath(dictionary, conditionBag.ResolveView(new Func<byte[]>(z.wh.RegisterAction), 2, '\0'), SimonMapFileName);
            Dictionary<string, string> dictionary4 = dictionary;
            string password = conditionBag.ResolveView(new Func<byte[]>(z.wh.ViewNetwork), 2, '\0');
            num = CopyPath(new Func<int>(z.wh.GetThirdSetting));
            DialogStream.CopyPath(dictionary4, password, DeviceTree.CopyPath(ref num));
            Dictionary<string, string> dictionary5 = dictionary;
            string esn3 = conditionBag.ResolveView(new Func<byte[]>(z.wh.BuildNetwork), 6, '\0');
            num = CopyPath(new Func<int>(z.wh.GetFourthSetting));
            DialogStream.CopyPath(dictionary5, esn3, DeviceTree.CopyPath(ref num));
            Dictionary<string, string> dictionary6 = dictionary;
            string text = conditionBag.ResolveView(new Func<byte[]>(z.wh.PublishImage), 6, '\0');
            num = CopyPath(new Func<int>(z.wh.GetFifthSetting));
            DialogStream.CopyPath(dictionary6, text, DeviceTree.CopyPath(ref num));
            Dictionary<string, string> dictionary7 = dictionary;
            string esns = conditionBag.ResolveView(new Func<byte[]>(z.wh.OrderPath), 11, '\0');
            num = CopyPath(new Func<int>(z.wh.GetSixthSetting));
            DialogStream.CopyPath(dictionary7, esns, DeviceTree.CopyPath(ref num));
            // The four rowIndex-derived strings, which are empty when rowIndex is null.
            DialogStream.CopyPath(dictionary, conditionBag.ResolveView(new Func<byte[]>(z.wh.UnregisterDialog), 13, '\0'), str3);
            DialogStream.CopyPath(dictionary, conditionBag.ResolveView(new Func<byte[]>(z.wh.RemoveBitmap), 13, '\0'), str4);
            DialogStream.CopyPath(dictionary, conditionBag.ResolveView(new Func<byte[]>(z.wh.SaveDatabase), 17, '\0'), str5);
            DialogStream.CopyPath(dictionary, conditionBag.ResolveView(new Func<byte[]>(z.wh.TestPane), 8, '\0'), str6);

            Dictionary<string, string> dictionary8 = dictionary;
            string esn3s = conditionBag.ResolveView(new Func<byte[]>(z.wh.CloseStore), 88, '\0');
            num = CopyPath(new Func<int>(z.wh.GetSeventhSetting));
            DialogStream.CopyPath(dictionary8, esn3s, DeviceTree.CopyPath(ref num));
            Dictionary<string, string> dictionary9 = dictionary;
            string text1 = conditionBag.ResolveView(new Func<byte[]>(z.wh.DisconnectEmulator), 88, '\0');
            num = CopyPath(new Func<int>(z.wh.GetEighthSetting));
            DialogStream.CopyPath(dictionary9, text1, DeviceTree.CopyPath(ref num));

            // DriveEventArgs.CopyPath takes num2 by ref and runs only after num2 has fed the
            // offset computation, so any change it makes to num2 cannot affect
            // userDataInitialized.
            DialogStream.CopyPath(dictionary, conditionBag.ResolveView(new Func<byte[]>(z.wh.RebuildTemplate), 88, '\0'), DriveEventArgs.CopyPath(ref num2));
            // The surviving SimonMapFileName is passed a second time, paired with a different
            // conditionBag text.
            DialogStream.CopyPath(dictionary, conditionBag.ResolveView(new Func<byte[]>(z.wh.RemoveVector), 88, '\0'), SimonMapFileName);

            Dictionary<string, string> dictionary10 = dictionary;
            string text1s = conditionBag.ResolveView(new Func<byte[]>(z.wh.FreeRegistry), 88, '\0');
            num = CopyPath(new Func<int>(z.wh.GetNinthSetting));
            DialogStream.CopyPath(dictionary10, text1s, DeviceTree.CopyPath(ref num));
            // The ?? string.Empty guards turn a null lookup into an empty value before it reaches
            // DialogStream.CopyPath.
            DialogStream.CopyPath(dictionary, conditionBag.ResolveView(new Func<byte[]>(z.wh.CloneStream), 1, '\0'), MenuFactory.CopyPath(filterContext) ?? string.Empty);
            DialogStream.CopyPath(dictionary, conditionBag.ResolveView(new Func<byte[]>(z.wh.CheckForm), 6, '\0'), SymbolResolver.CopyPath(filterContext) ?? string.Empty);
            DialogStream.CopyPath(dictionary, conditionBag.ResolveView(new Func<byte[]>(z.wh.PrintEmulator), 11, '\0'), VectorStack.CopyPath(filterContext) ?? string.Empty);
            DialogStream.CopyPath(dictionary, conditionBag.ResolveView(new Func<byte[]>(z.wh.CloseVector), 18, '\0'), ViewStack.CopyPath(filterContext) ?? string.Empty);
            // ResourceService.CopyPath folds the whole dictionary, with one more conditionBag
            // text, into one string, and ConditionInvoker turns that string into bytes. Both open
            // attempts use these same bytes.
            byte[] bytes = ConditionInvoker.CopyPath(ResourceService.CopyPath(dictionary, conditionBag.ResolveView(new Func<byte[]>(z.wh.CopyResource), 40, '\0')));

            try
            {
                // ResolveView(byte[]) binds to the NalpLibOpen entry point. Its raw status is
                // kept, without the userDataInitialized offset.
                result = ResolveView(bytes);

                // If the licensing files don't verify, delete them and try again
                if (result == CopyPath(new Func<int>(z.wh.GetFileNotVerifiedCode))
                    || result == CopyPath(new Func<int>(z.wh.GetFileInvalidCode)))
                {
                    // Runs only for the codes looked up from GetFileNotVerifiedCode and
                    // GetFileInvalidCode. Each FileInfo whose NodeHelper comparison against
                    // ConnectionStream.CopyPath(145) is nonzero goes to DialogStack.CopyPath; the
                    // others are left alone. The open is then retried exactly once with the same
                    // bytes, and its status passes the same checks as a first attempt.
                    FileInfo[] files = ComponentConverter.CopyPath(ViewManager.CopyPath(SimonMapFileName));
                    num = 0;
                    // num is reused as the loop index. An empty array skips the loop and goes
                    // straight to the retry.
                    while (num < files.Length)
                    {
                        FileInfo fileInfo = files[num];
                        if (NodeHelper.CopyPath(StoreList.CopyPath(fileInfo), ConnectionStream.CopyPath(145), true) != 0)
                        {
                            DialogStack.CopyPath(fileInfo);
                        }
                        num++;
                    }

                    //try again
                    result = ResolveView(bytes);
                }

                // Unavailable statuses
                if (result != CopyPath(new Func<int>(z.wh.GetAcceptedErrorCode))
                    && result < 0)
                {
                    // Any negative status other than the accepted code ends setup here and is
                    // returned as is; 0, positive codes and the accepted code go on. For example,
                    // if the lookup yields -1074, a native -1074 continues, while -7089 after the
                    // retry is returned.
                    return result;
                }

                // DisableForm reads the privacy setting through NSAGetPrivacy. When it is nonzero,
                // privacy is set to ConditionScope.OFF through NSASetPrivacy, and that call's
                // status does not change result.
                if (DisableForm() != 0)
                {
                    bool linked = this.ResolveView(ConditionScope.OFF) == 0;
                }
            }
            catch (BadImageFormatException)
            {
                // The runtime throws BadImageFormatException when the native library's image
                // cannot be loaded into this process, and paneStatus tells the caller. result is 0
                // if the first open threw; if a later native call threw, it holds the earlier
                // status.
                paneStatus = true;
                return result;
            }

            // Reached after a successful or accepted open. NSAValidateLibrary receives two values
            // from filterContext, and its status replaces result, so the open's code no longer
            // reaches the caller.
            result = OrderMenu(ActivityService.CopyPath(filterContext), OutlineStack.CopyPath(filterContext));
            return result;
        }

        /// <summary>
        /// Starts an application session and sends system data: NSAAppStart, then NSASysInfo, then
        /// NSASendCache, stopping at the first nonzero status. None of the three statuses has
        /// userDataInitialized subtracted.
        /// </summary>
        [DebuggerStepThrough, DebuggerNonUserCode]
        internal int UpdateStub(string userName, string password, string device, string NoticeText, string rootVariable, string StrDataToWrite)
        {
            uint resultPointer = 0;

            // passwordPtr is always empty. Its bytes, or null, fill the second NSAAppStart
            // argument and the last NSASysInfo buffer, so the password parameter reaches only
            // NSASysInfo.
            string passwordPtr = "";
            var passwordBAr = ConditionInvoker.CopyPath(passwordPtr);
            var userNameByte = ConditionInvoker.CopyPath(userName);
            // ContextToken.CopyPath on each source string decides whether its buffer or null is
            // passed; the same test guards every argument below. NSAAppStart writes into ld
            // through the ref, and ResolveView(string) later passes ld to NSAAppStop.
            int result = ResolveView(ContextToken.CopyPath(userName) ? null : userNameByte, ContextToken.CopyPath(passwordPtr) ? null : passwordBAr, ref this.ld);
            if (result != 0)
            {
                return result;
            }

            var passwordByte = ConditionInvoker.CopyPath(password);
            var nPID2 = ConditionInvoker.CopyPath(device);
            var sVersion = ConditionInvoker.CopyPath(rootVariable);
            var sPluginName = ConditionInvoker.CopyPath(NoticeText);
            var sPath = ConditionInvoker.CopyPath(StrDataToWrite);
            // Argument order: userName, password, device, NoticeText, rootVariable,
            // StrDataToWrite, then the empty-string buffer. resultPointer is shared with the next
            // call.
            result = TestServer(ContextToken.CopyPath(userName) ? null : userNameByte, ContextToken.CopyPath(password) ? null : passwordByte, ContextToken.CopyPath(device) ? null : nPID2, ContextToken.CopyPath(NoticeText) ? null : sPluginName, ContextToken.CopyPath(rootVariable) ? null : sVersion, ContextToken.CopyPath(StrDataToWrite) ? null : sPath, ContextToken.CopyPath(passwordPtr) ? null : passwordBAr, ref resultPointer);

            if (result != 0)
            {
                return result;
            }

            // userNameByte is passed without the ContextToken test, so NSASendCache gets
            // ConditionInvoker's output even where the earlier calls received null.
            result = RegisterDockingPane(userNameByte, ref resultPointer);
            return result;
        }

        /// <summary>
        /// Returns the NSAGetPrivacy status unchanged. Setup reacts to any nonzero value by setting
        /// ConditionScope.OFF.
        /// </summary>
        [DebuggerStepThrough, DebuggerNonUserCode]
        internal int DisableForm()
        {
            return CheckTemplate();
        }

        /// <summary>
        /// The enum's short backing type lets the cast reach the NSASetPrivacy overload; for
        /// example, OFF is 0 and NOT_SET is 2.
        /// </summary>
        [DebuggerStepThrough, DebuggerNonUserCode]
        internal int ResolveView(ConditionScope offSet)
        {
            return ResolveView((short)offSet);
        }

        /// <summary>
        /// Ends the UpdateStub session and closes the library. NSASendCache runs first and its
        /// status is discarded. NSAAppStop then runs with ld, and NalpLibClose runs only when the
        /// stop returned 0. A failed stop leaves the library open and returns the stop's status.
        /// </summary>
        [DebuggerStepThrough, DebuggerNonUserCode]
        internal int ResolveView(string sLicenseType)
        {
            uint num = 0;
            // lastCheckout is always empty. Its bytes, or null, fill the middle NSAAppStop
            // argument.
            string lastCheckout = "";
            var num2 = ConditionInvoker.CopyPath(lastCheckout);
            var num3 = ConditionInvoker.CopyPath(sLicenseType);

            int licenseStatus = RegisterDockingPane(num3, ref num);
            // This overwrites the NSASendCache status, so only the stop and close results can
            // reach the caller.
            licenseStatus = CopyPath(ContextToken.CopyPath(sLicenseType) ? null : num3, ContextToken.CopyPath(lastCheckout) ? null : num2, ref this.ld);
            if (licenseStatus != 0)
            {
                return licenseStatus;
            }

            licenseStatus = ResolveView();

            return licenseStatus;
        }
        // This function releases any structures used by shafer - Be sure to call it
        [DebuggerStepThrough, DebuggerNonUserCode]
        internal int DisposeStream()
        {
            // Calls NalpLibClose directly, without NSAAppStop, and returns its status unchanged.
            return ResolveView();
        }

        /// <summary>
        /// Starts a feature through NSAFeatureStart with the userName and _pass bytes, plus an
        /// empty-string buffer or null. resultPointer is passed on by ref, and the status is
        /// returned without the offset.
        /// </summary>
        [DebuggerStepThrough, DebuggerNonUserCode]
        internal int TestServer(string userName, string _pass, ref uint resultPointer)
        {
            string pass = "";
            var passb = ConditionInvoker.CopyPath(pass);
            var userNameByte = ConditionInvoker.CopyPath(userName);
            var passByte = ConditionInvoker.CopyPath(_pass);

            return ResolveView(userNameByte, passByte, ContextToken.CopyPath(pass) ? null : passb, ref resultPointer);
        }

        /// <summary>
        /// Stops a feature through NSAFeatureStop with the host and service bytes. idx is a
        /// by-value parameter passed on by ref, so any value the native call writes back stays
        /// inside this method.
        /// </summary>
        [DebuggerStepThrough, DebuggerNonUserCode]
        internal int ResolveView(string host, string service, uint idx)
        {
            string service2 = "";
            var passwordByte = ConditionInvoker.CopyPath(service2);
            var hostByte = ConditionInvoker.CopyPath(host);
            var serviceByte = ConditionInvoker.CopyPath(service);
            return CopyPath(hostByte, serviceByte, ContextToken.CopyPath(service2) ? null : passwordByte, ref idx);
        }

        /// <summary>
        /// Reads license info through NSLGetLicenseInfo as two native pointers. Each pointer
        /// becomes a uint through PcitureStack.CopyPath and then PackageDictionary.CopyPath, and
        /// the returned status has the offset subtracted. For example, a native 0 with
        /// userDataInitialized at 0 returns 0.
        /// </summary>
        [DebuggerStepThrough, DebuggerNonUserCode]
        internal int ExitNode(ref uint pbSecondsRemCheckedOut, ref uint bAuthentication)
        {
            IntPtr expireSec;
            IntPtr auth;
            int num = ClearTemplate(out expireSec, out auth);
            pbSecondsRemCheckedOut = PackageDictionary.CopyPath(PcitureStack.CopyPath(ref expireSec));
            bAuthentication = PackageDictionary.CopyPath(PcitureStack.CopyPath(ref auth));
            return num - (int)userDataInitialized;
        }

        /// <summary>
        /// NSLGetLicenseStatus writes the status into validDateCodes through the out argument; the
        /// returned code carries the offset.
        /// </summary>
        [DebuggerNonUserCode, DebuggerStepThrough]
        internal int RegisterDockingPane(ref int validDateCodes)
        {
            return ResolveView(out validDateCodes) - (int)userDataInitialized;
        }

        /// <summary>
        /// Calls NSLGetLicense with the str bytes (or null, by the ContextToken test) and the
        /// userName bytes. The int the native side writes into responseSec is dropped.
        /// </summary>
        [DebuggerNonUserCode, DebuggerStepThrough]
        internal int DetachTreeNode(string str, string userName)
        {
            int responseSec = 0;

            var strByte = ConditionInvoker.CopyPath(str);
            var userNameByte = ConditionInvoker.CopyPath(userName);

            return CopyPath(ContextToken.CopyPath(str) ? null : strByte, ref responseSec, userNameByte) - (int)userDataInitialized;
        }

        /// <summary>
        /// Calls NSLReturnLicense with the bytes of errExpectedBae. The int it writes back is
        /// dropped, so only the offset status returns.
        /// </summary>
        [DebuggerStepThrough, DebuggerNonUserCode]
        internal int CopyPath(string errExpectedBae)
        {
            int validDateCodes = 0;

            var errExpectedBaeByte = ConditionInvoker.CopyPath(errExpectedBae);
            return ResolveView(errExpectedBaeByte, ref validDateCodes) - (int)userDataInitialized;
        }

        /// <summary>
        /// Calls NSLGetFeatureStatus for the feature text and returns its int through
        /// validDateCodes. CopyPath(string, ref int) reaches the same entry point.
        /// </summary>
        [DebuggerStepThrough, DebuggerNonUserCode]
        internal int ResolveView(string errCode, ref int validDateCodes)
        {
            var errCodeByte = ConditionInvoker.CopyPath(errCode);
            return CopyPath(errCodeByte, ref validDateCodes) - (int)userDataInitialized;
        }

        /// <summary>
        /// Calls NSLGetTrialExpSec. The first int reaches the caller and the second is dropped.
        /// </summary>
        [DebuggerStepThrough, DebuggerNonUserCode]
        internal int ClearImage(ref int validDateCodes)
        {
            int validquery = 0;
            return ClearImage(ref validDateCodes, ref validquery) - (int)userDataInitialized;
        }

        /// <summary>
        /// Reads text through NSLGetTrialExpDate, copies it with PackageContext.CopyPath, then
        /// passes the pointer to NSLFree. The copy must come first, because the text is read from
        /// the pointer NSLFree receives. The NSLFree status is ignored; the method returns the
        /// offset NSLGetTrialExpDate status.
        /// </summary>
        [DebuggerStepThrough, DebuggerNonUserCode]
        internal int ResolveView(ref string i)
        {
            // Added using ClassExport for NSLGetTrialExpDate
            IntPtr value;
            int num = CopyPath(out value) - (int)userDataInitialized;
            i = PackageContext.CopyPath(value);
            int num1 = ResolveView(value);
            return num;
        }

        /// <summary>
        /// Calls NSLGetSubExpSec. Only the first uint reaches the caller.
        /// </summary>
        [DebuggerStepThrough, DebuggerNonUserCode]
        internal int RegisterDockingPane(ref uint pbSecondsRemCheckedOut)
        {
            uint num = 0;
            return RegisterDockingPane(ref pbSecondsRemCheckedOut, ref num) - (int)userDataInitialized;
        }

        /// <summary>
        /// Same copy-then-free pattern as ResolveView(ref string), through NSLGetSubExpDate.
        /// </summary>
        [DebuggerStepThrough, DebuggerNonUserCode]
        internal int CopyPath(ref string i)
        {
            // Added using ClassExport for NSLGetSubExpDate
            IntPtr value;
            int num = ResolveView(out value) - (int)userDataInitialized;
            i = PackageContext.CopyPath(value);
            int num1 = ResolveView(value);
            return num;
        }

        /// <summary>
        /// Calls NSLGetLeaseExpSec and keeps only the first int.
        /// </summary>
        [DebuggerStepThrough, DebuggerNonUserCode]
        internal int ChangeMenuItem(ref int pbSecondsRemCheckedOut)
        {
            // Added using ClassExport for NSLGetLeaseExpSec
            int squery = 0;
            return ChangeMenuItem(ref pbSecondsRemCheckedOut, ref squery) - (int)userDataInitialized;
        }

        /// <summary>
        /// Same copy-then-free pattern, through NSLGetLeaseExpDate; expireSec receives the copied
        /// text.
        /// </summary>
        [DebuggerStepThrough, DebuggerNonUserCode]
        internal int TestServer(ref string expireSec)
        {
            // Added using ClassExport for NSLGetLeaseExpDate
            IntPtr value;
            int num = TestServer(out value) - (int)userDataInitialized;
            expireSec = PackageContext.CopyPath(value);
            int num1 = ResolveView(value);
            return num;
        }

        /// <summary>
        /// Calls NSLGetMaintExpSec and keeps only the first int.
        /// </summary>
        [DebuggerStepThrough, DebuggerNonUserCode]
        internal int UncheckFunction(ref int pbSecondsRemCheckedOut)
        {
            int squery = 0;
            return UncheckFunction(ref pbSecondsRemCheckedOut, ref squery) - (int)userDataInitialized;
        }

        /// <summary>
        /// Same copy-then-free pattern, through NSLGetMaintExpDate.
        /// </summary>
        [DebuggerStepThrough, DebuggerNonUserCode]
        internal int RegisterDockingPane(ref string m)
        {
            // Added using ClassExport for NSLGetMaintExpDate
            IntPtr value;
            int num = RegisterDockingPane(out value) - (int)userDataInitialized;
            m = PackageContext.CopyPath(value);
            int num1 = ResolveView(value);
            return num;
        }

        /// <summary>
        /// Looks up the value for d through NSLGetUDFValue and returns it in intNumber with the
        /// copy-then-free pattern. d gets no ContextToken test, so its bytes are passed just as
        /// ConditionInvoker produces them.
        /// </summary>
        [DebuggerStepThrough, DebuggerNonUserCode]
        internal int ResolveView(string d, ref string intNumber)
        {
            // Added using ClassExport for NSLGetUDFValue
            IntPtr value;
            int num = ResolveView(ConditionInvoker.CopyPath(d), out value) - (int)userDataInitialized;
            intNumber = PackageContext.CopyPath(value);
            int num1 = ResolveView(value);
            return num;
        }

        /// <summary>
        /// Calls NSLTestConnection2 with 0 for both arguments and returns its offset status.
        /// </summary>
        [DebuggerStepThrough, DebuggerNonUserCode]
        internal int SaveFile()
        {
            return InsertBuilder(0, 0) - (int)userDataInitialized;
        }

        /// <summary>
        /// Calls NSLReturnFeature with the bytes of result first and userName's second, the reverse
        /// of the parameter order.
        /// </summary>
        [DebuggerStepThrough, DebuggerNonUserCode]
        internal int NavigateActivator(string userName, string result)
        {
            var userNameByte = ConditionInvoker.CopyPath(userName);
            return FreeDialog(ConditionInvoker.CopyPath(result), userNameByte) - (int)userDataInitialized;
        }

        /// <summary>
        /// Same NSLGetFeatureStatus call as ResolveView(string, ref int); pSearch receives the
        /// native int.
        /// </summary>
        [DebuggerNonUserCode, DebuggerStepThrough]
        internal int CopyPath(string e, ref int pSearch)
        {
            return CopyPath(ConditionInvoker.CopyPath(e), ref pSearch) - (int)userDataInitialized;
        }

        /// <summary>
        /// Calls NSLCheckoutFeature with the result bytes first, pSearch by ref, and the userName
        /// bytes last.
        /// </summary>
        [DebuggerStepThrough, DebuggerNonUserCode]
        internal int InsertBuilder(string userName, string result, ref int pSearch)
        {
            var userNameByte = ConditionInvoker.CopyPath(userName);
            return TestServer(ConditionInvoker.CopyPath(result), ref pSearch, userNameByte) - (int)userDataInitialized;
        }

        /// <summary>
        /// Fetches a request for userName through NSLGetDeactivationCertReq and copies it into
        /// result before the pointer goes to NSLFree.
        /// </summary>
        [DebuggerStepThrough, DebuggerNonUserCode]
        internal int CopyPath(string userName, ref string result)
        {
            // Added using ClassExport for NSLGetDeactivationCertReq
            IntPtr value;
            int num = CopyPath(ConditionInvoker.CopyPath(userName), out value) - (int)userDataInitialized;
            result = PackageContext.CopyPath(value);
            ResolveView(value);
            return num;
        }

        /// <summary>
        /// Static, so it cannot subtract the instance offset. The NalpGetErrorMsg status is
        /// returned as is, and the message text is copied before NSLFree.
        /// </summary>
        [DebuggerStepThrough, DebuggerNonUserCode]
        internal static int ResolveView(int timeout, ref string intNumber)
        {
            // Added using ClassExport for NalpGetErrorMsg
            IntPtr value;
            int num = ResolveView(timeout, out value);
            intNumber = PackageContext.CopyPath(value);
            int num1 = ResolveView(value);
            return num;
        }

        /// <summary>
        /// Sets credentials. The two strings are held in a ContextSerializer whose ResolveView
        /// calls NSLSetCredentials. The call runs through ComponentSettings.CopyPath in the private
        /// ResolveView(Func&lt;int&gt;), which subtracts the offset.
        /// </summary>
        [DebuggerStepThrough, DebuggerNonUserCode]
        internal int TogglePciture(string username, string password)
        {
            ContextSerializer closure = new ContextSerializer();
            closure.username = username;
            closure.password = password;

            return this.ResolveView(closure.ResolveView);
        }

        /// <summary>
        /// Holds the two credential strings so that a parameterless Func&lt;int&gt; can carry them
        /// into ComponentSettings.CopyPath.
        /// </summary>
        private sealed class ContextSerializer
        {
            public string username;

            public string password;

            /// <summary>
            /// Passes null for the callback, 0 for the int and IntPtr.Zero for the pointer, so only
            /// the two byte buffers carry data.
            /// </summary>
            [DebuggerNonUserCode, DebuggerStepThrough]
            #region protection
            internal int ResolveView()
            {
                // Set credential information for licensing
                return FormSerializer.ResolveView(ConditionInvoker.CopyPath(username), ConditionInvoker.CopyPath(password), null, 0, IntPtr.Zero);
            }
            #endregion
        }

        /// <summary>
        /// Runs NSLClearCredentials through the same ComponentSettings route and offset as
        /// TogglePciture.
        /// </summary>
        [DebuggerNonUserCode, DebuggerStepThrough]
        internal int RemoveDevice()
        {
            return this.ResolveView(new Func<int>(TestServer));
        }

        /// <summary>
        /// Runs NSLCheckCredentials through the same route. The parameterless CopyPath overload is
        /// the one a Func&lt;int&gt; can bind to.
        /// </summary>
        [DebuggerNonUserCode, DebuggerStepThrough]
        internal int ChangeDialog()
        {
            return this.ResolveView(new Func<int>(CopyPath));
        }

        /// <summary>
        /// Instance route for Func&lt;int&gt; calls: the delegate goes to
        /// ComponentSettings.CopyPath, and the offset is subtracted from what comes back.
        /// </summary>
        [DebuggerNonUserCode, DebuggerStepThrough]
        private int ResolveView(Func<int> num)
        {
            return ComponentSettings.CopyPath(num) - (int)userDataInitialized;
        }

        /// <summary>
        /// Static route that setup uses to read the z.wh constants and codes. Unlike
        /// ResolveView(Func&lt;int&gt;), it does not subtract userDataInitialized, so comparisons
        /// against those codes are not shifted.
        /// </summary>
        [DebuggerStepThrough, DebuggerNonUserCode]
        private static int CopyPath(Func<int> num)
        {
            return ComponentSettings.CopyPath(num);
        }

        #region protection
        [Serializable]
        internal sealed partial class z
        {
            public static Func<byte[]> wi;

            public static Func<byte[]> wj;

            public static Func<byte[]> wk;

            public static Func<byte[]> wl;

            public static Func<byte[]> wm;

            public static Func<byte[]> wn;

            public static Func<byte[]> wo;

            public static Func<byte[]> wq;

            public static Func<byte[]> wr;

            public static Func<byte[]> wt;

            public static Func<byte[]> wu;

            public static Func<byte[]> wv;

            public static Func<byte[]> ww;

            public static Func<byte[]> wx;

            public static Func<byte[]> wy;

            public static Func<byte[]> wz;

            public static Func<byte[]> xa;

            public static Func<byte[]> xb;

            public static Func<byte[]> xc;

            public static Func<byte[]> xd;

            public static Func<byte[]> xe;

            public static Func<byte[]> xf;

            public static Func<byte[]> xg;

            public static Func<int> xh;

            public static Func<byte[]> xi;

            public static Func<byte[]> xj;

            public static Func<byte[]> xk;

            public static Func<int> xl;

            public static Func<byte[]> xm;

            public static Func<int> xn;

            public static Func<byte[]> xo;

            public static Func<byte[]> xp;

            public static Func<int> xq;

            public static Func<byte[]> xr;

            public static Func<int> xs;

            public static Func<byte[]> xt;

            public static Func<int> xu;

            public static Func<byte[]> xv;

            public static Func<int> xw;

            public static Func<byte[]> xx;

            public static Func<byte[]> xy;

            public static Func<byte[]> xz;

            public static Func<byte[]> ya;

            public static Func<byte[]> yb;

            public static Func<int> yc;

            public static Func<byte[]> yd;

            public static Func<int> ye;

            public static Func<byte[]> yf;

            public static Func<byte[]> yg;

            public static Func<byte[]> yh;

            public static Func<int> yi;

            public static Func<byte[]> yj;

            public static Func<byte[]> yk;

            public static Func<byte[]> yl;

            public static Func<byte[]> ym;

            public static Func<byte[]> yn;

            public static Func<int> yo;

            public static Func<int> yp;

            public static Func<int> yq;

            /// <summary>
            /// One shared instance, made once by XmlFileOptions.CopyPath in the static initializer.
            /// Every Func&lt;byte[]&gt; and Func&lt;int&gt; built in FormSerializer binds to this
            /// object's methods.
            /// </summary>
            public static readonly z wh = XmlFileOptions.CopyPath();

            /// <summary>
            /// Its 150 is read in setup as num2 through CopyPath(Func&lt;int&gt;), then fed to
            /// XmlFileSerializer.CopyPath when the offset is computed.
            /// </summary>
            [DebuggerStepThrough, DebuggerNonUserCode]
            internal int GetSeedValue()
            {
                return 150;
            }

            /// <summary>
            /// The Get*Setting constants supply dictionary values in setup, in this order: first
            /// through sixth before the rowIndex strings, seventh and eighth after them, and ninth
            /// last. Each value passes through DeviceTree.CopyPath before use.
            /// </summary>
            [DebuggerStepThrough, DebuggerNonUserCode]
            internal int GetFirstSetting()
            {
                return 1;
            }

            [DebuggerNonUserCode, DebuggerStepThrough]
            internal int GetSecondSetting()
            {
                return 0;
            }

            [DebuggerStepThrough, DebuggerNonUserCode]
            internal int GetThirdSetting()
            {
                return 300;
            }

            [DebuggerNonUserCode, DebuggerStepThrough]
            internal int GetFourthSetting()
            {
                return 25;
            }

            [DebuggerNonUserCode, DebuggerStepThrough]
            internal int GetFifthSetting()
            {
                return 10;
            }

            [DebuggerStepThrough, DebuggerNonUserCode]
            internal int GetSixthSetting()
            {
                return 10;
            }

            [DebuggerStepThrough, DebuggerNonUserCode]
            internal int GetSeventhSetting()
            {
                return 1;
            }

            [DebuggerNonUserCode, DebuggerStepThrough]
            internal int GetEighthSetting()
            {
                return 1;
            }

            [DebuggerStepThrough, DebuggerNonUserCode]
            internal int GetNinthSetting()
            {
                return 0;
            }

            /// <summary>
            /// If the first NalpLibOpen status matches the lookup of this code or of
            /// GetFileInvalidCode, setup hands matching files to DialogStack.CopyPath and opens
            /// once more.
            /// </summary>
            [DebuggerNonUserCode, DebuggerStepThrough]
            internal int GetFileNotVerifiedCode()
            {
                return -7089;
            }

            /// <summary>
            /// The second of the two codes that trigger the file pass and the single retry.
            /// </summary>
            [DebuggerNonUserCode, DebuggerStepThrough]
            internal int GetFileInvalidCode()
            {
                return -2023;
            }

            /// <summary>
            /// The only negative status that setup lets through to the privacy and validation
            /// steps; any other negative is returned at once.
            /// </summary>
            [DebuggerNonUserCode, DebuggerStepThrough]
            internal int GetAcceptedErrorCode()
            {
                return -1074;
            }
        }
        #endregion protection
    }
}
