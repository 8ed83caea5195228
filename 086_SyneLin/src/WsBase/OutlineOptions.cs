/*
 * Wraps a native licensing library loaded through P/Invoke, together with the status enums that
 * give names to its return codes and instance methods that adapt its raw calls. The instance
 * method ReduceStub(ref bool, DriveSerializer) has to run first: it fills in the sessionInstance
 * field, builds an option string, opens the library (retrying on certain codes) and validates it.
 * Most instance wrappers then subtract that field from each native return code. Wrappers that
 * return text get a native pointer, copy it into a managed string with ViewContext.ClearConfig and
 * pass the pointer back to NSLFree. ClearConfig(string) ends the session: it sends the cache,
 * stops the application and closes the library.
 */
namespace SyneLin.WsBase
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.IO;
    using System.Runtime.InteropServices;
    using System.Security;

    using Microsoft.Win32.SafeHandles;
    using System.Collections.Generic;
    using PrideZa.Diagnostics;

    internal sealed partial class OutlineOptions
    {
        /// <summary>
        /// License status codes with readable text in Description attributes. Positive values are
        /// working license states, zero is undetermined and negative values are failures, in
        /// groups: local checks from -1 to -9, daemon errors from -50, account checks at -60 and
        /// -70, server answers from -110 and network seat loss from -200. PROD_SERVER_ERROR_START
        /// is the only large positive value. Two members, 54 and 16, carry the same description
        /// text.
        /// </summary>
        internal enum FormDesigner : int
        {
            [Description("Normal LTCO")] PROD_LTCO_AUTHORIZED = 51,
            [Description("Online concurrency LTCO")] PROD_LTCO_CONCURRENT = 53,
            [Description("NetworkMaster")] PROD_LTCO_ACCOUNT = 54,
            [Description("ABL concurrent LTCO")] PROD_LTCO_ACCOUNT_CONCURRENT = 55,
            [Description("NetworkMaster")] PROD_NETWORK_MASTER = 16,
            [Description("ActivatedNetworkLTCO")] PROD_NETWORK_LTCO = 15,
            [Description("ActivatedNetwork")] PROD_NETWORK = 14,
            [Description("ActivatedABL")] PROD_ABL = 4,
            [Description("ActivatedABLConcurrent")] PROD_ABL_CONCURRENT = 5,
            [Description("ActivatedConcurrent")] PROD_CONCURRENT = 3,
            [Description("InTrial")] PROD_INTRIAL = 2,
            [Description("Authorized")] PROD_AUTHORIZED = 1,
            [Description("Undetermined")] PROD_UNDETERMINED = 0,
            [Description("Product has expired")] PROD_PRODUCT_EXPIRED = -1,
            [Description("Backtime Counter Tripped")] PROD_BTCOUNTER = -2,
            [Description("Feature not Authorised")] PROD_FAETURESWICHEDOFF = -3,
            [Description("Feature/Product not Found")] PROD_PRODFEATNOTFOUND = -4,
            [Description("License doesn't verify")] PROD_LICENSE_DOESNT_VERIFY = -5,
            [Description("Returned license to server")] PROD_RETURNED_LICENSE = -6,
            [Description("Date set back too far")] PROD_DATE_SET_BACK_TOO_FAR = -7,
            [Description("Product in Invalid State")] PROD_INVALID_STATE = -8,
            [Description("License is a activation receipt")] PROD_OFFLINELIC_RECEIPT = -9,
            [Description("No Available Licenses")] PROD_NO_LICENSES = -50,
            [Description("Daemon Failed to Verify")] PROD_DAEMON_VERIFY_FAILURE = -51,
            [Description("Daemon System ID Failure")] PROD_DAEMON_SYSTEMID_FAILURE = -52,
            [Description("Daemon didn't find metadata")] PROD_DAEMON_MISSING_META = -53,
            [Description("Shafer marked Simon invalid")] PROD_SHAFER_INVALID = -60,
            [Description("ABL cached credentials need validattion")] PROD_SHAFER_CREDCHECK = -70,
            [Description("Error start")] PROD_SERVER_ERROR_START = 100,
            [Description("Product is InActive")] PROD_PRODINACTIVE = -110,
            [Description("Invalid Trial Period")] PROD_INVALIDTRIAL = -111,
            [Description("ComputerID has already been activated")] PROD_COMPUTERIDALREADYACTIVE = -112,
            [Description("Trial Expired")] PROD_TRIAL_EXPIRED = -113,
            [Description("LicenseCode is inactive")] PROD_LCINACTIVE = -114,
            [Description("Number of Allowed Activations Exceeded")] PROD_NOT_AUTHORIZED = -115,
            [Description("Subscription Expired")] PROD_SUBSCRIPTION_EXPIRED = -116,
            [Description("Duplicate Device ID")] PROD_DUPLICATE_DEVICE = -117,
            [Description("Too Many Heartbeats Missed (Network)")] PROD_MISSED_HEARTBEATS = -200,
            [Description("Seat Revoked By Daemon")] PROD_SEAT_REVOKED = -201,
        }

        /// <summary>
        /// Pool status values: one authorized state at 1, unset at 0 and five failure states
        /// counting down to -5.
        /// </summary>
        internal enum ClientResolver : int
        {
            POOLSTATUS_EXPIRED = -5,
            POOLSTATUS_UNAUTH = -4,
            POOLSTATUS_DENIED = -3,
            POOLSTATUS_UNKNOWN = -2,
            POOLSTATUS_ERROR = -1,
            POOLSTATUS_UNSET = 0,
            POOLSTATUS_AUTH = 1,
        }

        /// <summary>
        /// Feature status values using the same numbering as ClientResolver, -5 to 1, kept as their
        /// own type so pool and feature results can't be mixed up.
        /// </summary>
        internal enum ReferenceTree : int
        {
            FEATSTATUS_EXPIRED = -5,
            FEATSTATUS_UNAUTH = -4,
            FEATSTATUS_DENIED = -3,
            FEATSTATUS_UNKNOWN = -2,
            FEATSTATUS_ERROR = -1,
            FEATSTATUS_UNSET = 0,
            FEATSTATUS_AUTH = 1,
        }

        /// <summary>
        /// Tri-state setting stored as a short so that ReduceStub(SelectionEditor) can cast it
        /// straight to the short parameter of the NSASetPrivacy binding.
        /// </summary>
        internal enum SelectionEditor : short
        {
            OFF = 0,
            ON = 1,
            NOT_SET = 2,
        }

        /// <summary>
        /// Callback shape for NSLSetCredentials: it receives a username, password and an input
        /// pointer, and it hands back an auth token and an output buffer through ref parameters.
        /// SortDockingPane passes null here, so no callback is registered on that path.
        /// </summary>
        internal delegate int PathEditor(string username, string password, nint data, ref string authToken, int outDataSize, ref nint outData);

        /// <summary>
        /// Native library file used by the first group of imports. Later imports write the name
        /// literally with .DLL or .dll, and Windows matches file names without regard to case.
        /// </summary>
        private const string lineList = "ShaferFilechck.DLL";
        /// <summary>
        /// Transaction number that NSAAppStop writes back during ClearConfig(string). It is kept on
        /// the instance, unlike the other transaction locals in this class, which are thrown away.
        /// </summary>
        private uint appStopTransaction;
        /// <summary>
        /// Offset subtracted from most native return codes. It is set only when all three
        /// licenseInfo values in the open method are nonzero, so until then it stays 0 and codes
        /// pass through unchanged. The uint is cast to int without a check, so in the default
        /// unchecked context 4294967295 would become -1.
        /// </summary>
        private uint sessionInstance;
        /// <summary>
        /// Folder path under the roaming ApplicationData folder. The open method sets it, puts it
        /// into the options and scans it for files when a retry is needed.
        /// </summary>
        private string licenseFolder;

        /// <summary>
        /// Turns encoded byte arrays into strings. Every call passes a delegate that returns the
        /// bytes, a number and '\0'.
        /// </summary>
        private static ProjectProvider stringProvider = new ProjectProvider();
        /// <summary>
        /// Created when the type is first used, so it exists before any instance method writes a
        /// log entry.
        /// </summary>
        private static readonly IIdeaLogger logger = DeploymentOptions.ClearConfig(stringProvider.ReduceStub(new Func<byte[]>(EncodedStrings.DeployNetwork), 19, '\0'), default(LoggerCreationOptions));

        /// <summary>
        /// Opens the library with the option string that the open method builds. Its return code
        /// decides whether that method retries or stops.
        /// </summary>
        [DllImport(lineList, EntryPoint = "NalpLibOpen", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        [DebuggerStepThrough()]
        [DebuggerNonUserCode()]
        internal static extern int ReduceStub([MarshalAs(UnmanagedType.LPUTF8Str)] string lineList);
        /// <summary>
        /// Closes the library. It is used in the open retry path, at the end of ClearConfig(string)
        /// and in ListClient.
        /// </summary>
        [DllImport(lineList, EntryPoint = "NalpLibClose", CallingConvention = CallingConvention.Cdecl)]
        [DebuggerNonUserCode()]
        [DebuggerStepThrough()]
        internal static extern int ReduceStub();
        /// <summary>
        /// Reads the license status into an int. ConnectProject(ref int) calls it and subtracts the
        /// offset from its return code.
        /// </summary>
        [DllImport(lineList, EntryPoint = "NSLGetLicenseStatus", CallingConvention = CallingConvention.Cdecl)]
        [DebuggerNonUserCode()]
        [DebuggerStepThrough()]
        internal static extern int ReduceStub(out int lineList);
        /// <summary>
        /// Asks for a license with a license code. The int it writes back is a license type, which
        /// DetachXmlFile(string) discards.
        /// </summary>
        [DllImport(lineList, EntryPoint = "NSLGetLicense", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        [DebuggerNonUserCode()]
        [DebuggerStepThrough()]
        internal static extern int ClearConfig([MarshalAs(UnmanagedType.LPUTF8Str)] string lineList, ref int sessionInstance, [MarshalAs(UnmanagedType.LPUTF8Str)] string logMap);
        /// <summary>
        /// Registers credentials together with an optional callback, an int and a pointer.
        /// SortDockingPane calls it through the offset-subtracting wrapper.
        /// </summary>
        [DllImport(lineList, EntryPoint = "NSLSetCredentials", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        [DebuggerStepThrough()]
        [DebuggerNonUserCode()]
        internal static extern int ReduceStub([MarshalAs(UnmanagedType.LPUTF8Str)] string lineList, [MarshalAs(UnmanagedType.LPUTF8Str)] string sessionInstance, OutlineOptions.PathEditor logMap, int reasonEnabled, nint pathCount);
        /// <summary>
        /// Checks the stored credentials. DisconnectAction calls it through a Func&lt;int&gt;,
        /// which is how this parameterless overload gets picked.
        /// </summary>
        [DllImport(lineList, EntryPoint = "NSLCheckCredentials", CallingConvention = CallingConvention.Cdecl)]
        [DebuggerNonUserCode()]
        [DebuggerStepThrough()]
        internal static extern int ClearConfig();
        /// <summary>
        /// Clears the stored credentials. ShowStub calls it through a Func&lt;int&gt;, which is how
        /// this parameterless overload gets picked.
        /// </summary>
        [DllImport(lineList, EntryPoint = "NSLClearCredentials", CallingConvention = CallingConvention.Cdecl)]
        [DebuggerNonUserCode()]
        [DebuggerStepThrough()]
        internal static extern int DetachXmlFile();
        /// <summary>
        /// Returns the computer ID as a native string pointer. ReduceStub(out string) copies it and
        /// then frees it.
        /// </summary>
        [DllImport("ShaferFilechck.dll", EntryPoint = "NSLGetComputerID", CallingConvention = CallingConvention.Cdecl)]
        [DebuggerStepThrough()]
        [DebuggerNonUserCode()]
        internal static extern int ReduceStub(out nint lineList);
        /// <summary>
        /// Reads subscription expiry seconds into two uints. DetachXmlFile(ref uint) keeps only the
        /// first.
        /// </summary>
        [DllImport("ShaferFilechck.DLL", EntryPoint = "NSLGetSubExpSec", CallingConvention = CallingConvention.Cdecl)]
        [DebuggerStepThrough()]
        [DebuggerNonUserCode()]
        internal static extern int ConnectProject(ref uint lineList, ref uint sessionInstance);
        /// <summary>
        /// Returns the subscription expiry date as a native string pointer. DetachXmlFile(ref
        /// string) copies and frees it.
        /// </summary>
        [DllImport("ShaferFilechck.DLL", EntryPoint = "NSLGetSubExpDate", CallingConvention = CallingConvention.Cdecl)]
        [DebuggerStepThrough()]
        [DebuggerNonUserCode()]
        internal static extern int ClearConfig(out nint lineList);
        /// <summary>
        /// Reads trial expiry seconds. EditEmulator(ref int) keeps the first value and drops the
        /// second.
        /// </summary>
        [DllImport("ShaferFilechck.DLL", EntryPoint = "NSLGetTrialExpSec", CallingConvention = CallingConvention.Cdecl)]
        [DebuggerStepThrough()]
        [DebuggerNonUserCode()]
        internal static extern int EditEmulator(ref int lineList, ref int sessionInstance);
        /// <summary>
        /// Returns the trial expiry date as a native string pointer. ClearConfig(ref string) reads
        /// it.
        /// </summary>
        [DllImport("ShaferFilechck.DLL", EntryPoint = "NSLGetTrialExpDate", CallingConvention = CallingConvention.Cdecl)]
        [DebuggerStepThrough()]
        [DebuggerNonUserCode()]
        internal static extern int DetachXmlFile(out nint lineList);
        /// <summary>
        /// Reads lease expiry seconds. FindNode(ref int) keeps the first value.
        /// </summary>
        [DllImport("ShaferFilechck.DLL", EntryPoint = "NSLGetLeaseExpSec", CallingConvention = CallingConvention.Cdecl)]
        [DebuggerStepThrough()]
        [DebuggerNonUserCode()]
        internal static extern int FindNode(ref int lineList, ref int sessionInstance);
        /// <summary>
        /// Returns the lease expiry date pointer. ConnectProject(ref string) reads it.
        /// </summary>
        [DllImport("ShaferFilechck.DLL", EntryPoint = "NSLGetLeaseExpDate", CallingConvention = CallingConvention.Cdecl)]
        [DebuggerStepThrough()]
        [DebuggerNonUserCode()]
        internal static extern int ConnectProject(out nint lineList);
        /// <summary>
        /// Reads maintenance expiry seconds. PrintFunction(ref int) keeps the first value.
        /// </summary>
        [DllImport("ShaferFilechck.DLL", EntryPoint = "NSLGetMaintExpSec", CallingConvention = CallingConvention.Cdecl)]
        [DebuggerStepThrough()]
        [DebuggerNonUserCode()]
        internal static extern int PrintFunction(ref int lineList, ref int sessionInstance);
        /// <summary>
        /// Returns the maintenance expiry date pointer. EditEmulator(ref string) reads it.
        /// </summary>
        [DllImport("ShaferFilechck.DLL", EntryPoint = "NSLGetMaintExpDate", CallingConvention = CallingConvention.Cdecl)]
        [DebuggerStepThrough()]
        [DebuggerNonUserCode()]
        internal static extern int EditEmulator(out nint lineList);
        /// <summary>
        /// Tests the connection. UncheckDevice always passes two zeros.
        /// </summary>
        [DllImport("ShaferFilechck.DLL", EntryPoint = "NSLTestConnection2", CallingConvention = CallingConvention.Cdecl)]
        [DebuggerStepThrough()]
        [DebuggerNonUserCode()]
        internal static extern int RegisterStream(uint lineList, uint sessionInstance);
        /// <summary>
        /// Returns a license to the server with a license code. ConnectProject(string) discards the
        /// int it writes back.
        /// </summary>
        [DllImport("ShaferFilechck.DLL", EntryPoint = "NSLReturnLicense", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        [DebuggerStepThrough()]
        [DebuggerNonUserCode()]
        internal static extern int ReduceStub([MarshalAs(UnmanagedType.LPUTF8Str)] string lineList, ref int sessionInstance);
        /// <summary>
        /// Looks up a named value and returns it as a native string pointer. ReduceStub(string, ref
        /// string) copies and frees it.
        /// </summary>
        [DllImport("ShaferFilechck.DLL", EntryPoint = "NSLGetUDFValue", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        [DebuggerNonUserCode()]
        [DebuggerStepThrough()]
        internal static extern int ReduceStub([MarshalAs(UnmanagedType.LPUTF8Str)] string lineList, out nint sessionInstance);
        /// <summary>
        /// Requests deactivation certificate text for a code. ClearConfig(string, ref string)
        /// copies and frees the pointer.
        /// </summary>
        [DllImport("ShaferFilechck.DLL", EntryPoint = "NSLGetDeactivationCertReq", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        [DebuggerStepThrough()]
        [DebuggerNonUserCode()]
        internal static extern int ClearConfig([MarshalAs(UnmanagedType.LPUTF8Str)] string lineList, out nint sessionInstance);
        /// <summary>
        /// Maps an error code to a message pointer. The static ReduceStub(int, ref string) reads it
        /// without subtracting any offset.
        /// </summary>
        [DllImport("ShaferFilechck.DLL", EntryPoint = "NalpGetErrorMsg", CallingConvention = CallingConvention.Cdecl)]
        [DebuggerNonUserCode()]
        [DebuggerStepThrough()]
        internal static extern int ReduceStub(int lineList, out nint sessionInstance);
        /// <summary>
        /// Frees a pointer returned by one of the other imports. Each string wrapper calls it once,
        /// after copying the text.
        /// </summary>
        [DllImport("ShaferFilechck.DLL", EntryPoint = "NSLFree", CallingConvention = CallingConvention.Cdecl)]
        [DebuggerNonUserCode()]
        [DebuggerStepThrough()]
        internal static extern int ReduceStub(nint lineList);
        /// <summary>
        /// Returns two native pointers describing the license. SplitFunction converts both of them
        /// into uints.
        /// </summary>
        [DllImport("ShaferFilechck.DLL", EntryPoint = "NSLGetLicenseInfo", CallingConvention = CallingConvention.Cdecl)]
        [DebuggerNonUserCode()]
        [DebuggerStepThrough()]
        internal static extern int ExtractServer(out nint lineList, out nint sessionInstance);
        /// <summary>
        /// Checks out a feature. RegisterStream(string, string, ref int) passes its second argument
        /// first and its first argument last.
        /// </summary>
        [DllImport("ShaferFilechck.DLL", EntryPoint = "NSLCheckoutFeature", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        [DebuggerNonUserCode()]
        [DebuggerStepThrough()]
        internal static extern int DetachXmlFile([MarshalAs(UnmanagedType.LPUTF8Str)] string lineList, ref int sessionInstance, [MarshalAs(UnmanagedType.LPUTF8Str)] string logMap);
        /// <summary>
        /// Returns a feature. ResolveSymbol swaps its two arguments before this call.
        /// </summary>
        [DllImport("ShaferFilechck.DLL", EntryPoint = "NSLReturnFeature", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        [DebuggerStepThrough()]
        [DebuggerNonUserCode()]
        internal static extern int DeleteGroup([MarshalAs(UnmanagedType.LPUTF8Str)] string lineList, [MarshalAs(UnmanagedType.LPUTF8Str)] string sessionInstance);
        /// <summary>
        /// Reads a feature status into the ref int. Both DetachXmlFile(string, ref int) and
        /// ConnectProject(string, ref int) end up here.
        /// </summary>
        [DllImport("ShaferFilechck.DLL", EntryPoint = "NSLGetFeatureStatus", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        [DebuggerStepThrough()]
        [DebuggerNonUserCode()]
        internal static extern int ClearConfig([MarshalAs(UnmanagedType.LPUTF8Str)] string lineList, ref int sessionInstance);
        /// <summary>
        /// Starts feature tracking and writes a transaction number back. The same number is what
        /// the stop call takes.
        /// </summary>
        [DllImport("ShaferFilechck.DLL", EntryPoint = "NSAFeatureStart", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        [DebuggerNonUserCode()]
        [DebuggerStepThrough()]
        internal static extern int ReduceStub([MarshalAs(UnmanagedType.LPUTF8Str)] string lineList, [MarshalAs(UnmanagedType.LPUTF8Str)] string sessionInstance, [MarshalAs(UnmanagedType.LPUTF8Str)] string logMap, ref uint reasonEnabled);
        /// <summary>
        /// Stops feature tracking for a transaction number given by ref.
        /// </summary>
        [DllImport("ShaferFilechck.DLL", EntryPoint = "NSAFeatureStop", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        [DebuggerStepThrough()]
        [DebuggerNonUserCode()]
        internal static extern int ClearConfig([MarshalAs(UnmanagedType.LPUTF8Str)] string lineList, [MarshalAs(UnmanagedType.LPUTF8Str)] string sessionInstance, [MarshalAs(UnmanagedType.LPUTF8Str)] string logMap, ref uint reasonEnabled);
        /// <summary>
        /// Sends system information. ToggleStream supplies six of the seven strings and always
        /// passes null as the seventh.
        /// </summary>
        [DllImport("ShaferFilechck.DLL", EntryPoint = "NSASysInfo", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        [DebuggerStepThrough()]
        [DebuggerNonUserCode()]
        internal static extern int DetachXmlFile([MarshalAs(UnmanagedType.LPUTF8Str)] string lineList, [MarshalAs(UnmanagedType.LPUTF8Str)] string sessionInstance, [MarshalAs(UnmanagedType.LPUTF8Str)] string logMap, [MarshalAs(UnmanagedType.LPUTF8Str)] string reasonEnabled, [MarshalAs(UnmanagedType.LPUTF8Str)] string pathCount, [MarshalAs(UnmanagedType.LPUTF8Str)] string userDataHandle, [MarshalAs(UnmanagedType.LPUTF8Str)] string propStore, ref uint parentId);
        /// <summary>
        /// Stops the application session and writes a transaction number into the ref uint.
        /// ClearConfig(string) passes the appStopTransaction field here.
        /// </summary>
        [DllImport("ShaferFilechck.DLL", EntryPoint = "NSAAppStop", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        [DebuggerNonUserCode()]
        [DebuggerStepThrough()]
        internal static extern int ReduceStub([MarshalAs(UnmanagedType.LPUTF8Str)] string lineList, [MarshalAs(UnmanagedType.LPUTF8Str)] string sessionInstance, ref uint logMap);
        /// <summary>
        /// Validates the library with two numbers read from license info. This is the last step of
        /// the open method.
        /// </summary>
        [DllImport("ShaferFilechck.DLL", EntryPoint = "NSAValidateLibrary", CallingConvention = CallingConvention.Cdecl)]
        [DebuggerNonUserCode()]
        [DebuggerStepThrough()]
        internal static extern int ExitSolution(int lineList, int sessionInstance);
        /// <summary>
        /// Reads the current tri-state setting. The open method sets it to OFF whenever this
        /// returns nonzero.
        /// </summary>
        [DllImport("ShaferFilechck.DLL", EntryPoint = "NSAGetPrivacy", CallingConvention = CallingConvention.Cdecl)]
        [DebuggerNonUserCode()]
        [DebuggerStepThrough()]
        internal static extern int SortCondition();
        /// <summary>
        /// Sets the tri-state setting from a short value, which ReduceStub(SelectionEditor)
        /// supplies.
        /// </summary>
        [DllImport("ShaferFilechck.DLL", EntryPoint = "NSASetPrivacy", CallingConvention = CallingConvention.Cdecl)]
        [DebuggerNonUserCode()]
        [DebuggerStepThrough()]
        internal static extern int ReduceStub(short lineList);
        /// <summary>
        /// Sends the cache for a code and writes a transaction number back. ClearConfig(string)
        /// calls it before the app stop.
        /// </summary>
        [DllImport("ShaferFilechck.DLL", EntryPoint = "NSASendCache", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        [DebuggerStepThrough()]
        [DebuggerNonUserCode()]
        internal static extern int ConnectProject([MarshalAs(UnmanagedType.LPUTF8Str)] string lineList, ref uint sessionInstance);

        /// <summary>
        /// Maps a numeric code to a decoded string. Codes 0 and 2 to 18 each have their own text,
        /// while 1, anything above 18 and every other value fall to the default and return an empty
        /// string.
        /// </summary>
        [DebuggerStepThrough()]
        [DebuggerNonUserCode()]
        internal static string ReduceStub(uint lineList)
        {
            switch (lineList)
            {
                case 0:
                    return stringProvider.ReduceStub(new Func<byte[]>(EncodedStrings.ReduceStub), 5, '\0');
                case 2:
                    return stringProvider.ReduceStub(new Func<byte[]>(EncodedStrings.ClearConfig), 5, '\0');
                case 3:
                    return stringProvider.ReduceStub(new Func<byte[]>(EncodedStrings.DetachXmlFile), 5, '\0');
                case 4:
                    return stringProvider.ReduceStub(new Func<byte[]>(EncodedStrings.ConnectProject), 9, '\0');
                case 5:
                    return stringProvider.ReduceStub(new Func<byte[]>(EncodedStrings.EditEmulator), 9, '\0');
                case 6:
                    return stringProvider.ReduceStub(new Func<byte[]>(EncodedStrings.FindNode), 9, '\0');
                case 7:
                    return stringProvider.ReduceStub(new Func<byte[]>(EncodedStrings.PrintFunction), 9, '\0');
                case 8:
                    return stringProvider.ReduceStub(new Func<byte[]>(EncodedStrings.RegisterStream), 15, '\0');
                case 9:
                    return stringProvider.ReduceStub(new Func<byte[]>(EncodedStrings.ExtractServer), 15, '\0');
                case 10:
                    return stringProvider.ReduceStub(new Func<byte[]>(EncodedStrings.DeleteGroup), 21, '\0');
                case 11:
                    return stringProvider.ReduceStub(new Func<byte[]>(EncodedStrings.ExitSolution), 24, '\0');
                case 12:
                    return stringProvider.ReduceStub(new Func<byte[]>(EncodedStrings.SortCondition), 24, '\0');
                case 13:
                    return stringProvider.ReduceStub(new Func<byte[]>(EncodedStrings.ToggleStream), 26, '\0');
                case 14:
                    return stringProvider.ReduceStub(new Func<byte[]>(EncodedStrings.ReduceImage), 26, '\0');
                case 15:
                    return stringProvider.ReduceStub(new Func<byte[]>(EncodedStrings.ListClient), 26, '\0');
                case 16:
                    return stringProvider.ReduceStub(new Func<byte[]>(EncodedStrings.SplitFunction), 26, '\0');
                case 17:
                    return stringProvider.ReduceStub(new Func<byte[]>(EncodedStrings.UncheckDevice), 28, '\0');
                case 18:
                    return stringProvider.ReduceStub(new Func<byte[]>(EncodedStrings.ResolveSymbol), 35, '\0');
                default:
                    return "";
            }
        }

        /// <summary>
        /// Maps codes 0 to 4 to decoded strings, and any other value to an empty string.
        /// </summary>
        [DebuggerStepThrough()]
        [DebuggerNonUserCode()]
        internal static string ClearConfig(uint lineList)
        {
            switch (lineList)
            {
                case 0:
                    return stringProvider.ReduceStub(new Func<byte[]>(EncodedStrings.SortDockingPane), 36, '\0');
                case 1:
                    return stringProvider.ReduceStub(new Func<byte[]>(EncodedStrings.ShowStub), 36, '\0');
                case 2:
                    return stringProvider.ReduceStub(new Func<byte[]>(EncodedStrings.DisconnectAction), 36, '\0');
                case 3:
                    return stringProvider.ReduceStub(new Func<byte[]>(EncodedStrings.AttachLine), 36, '\0');
                case 4:
                    return stringProvider.ReduceStub(new Func<byte[]>(EncodedStrings.SearchToolbox), 38, '\0');
                default:
                    return "";
            }
        }

        /// <summary>
        /// Prepares and opens the native library, then validates it. The ref flag becomes true only
        /// when loading fails with BadImageFormatException; the return value is the last native
        /// code seen. The DriveSerializer parameter shares its name with the offset field, which is
        /// why the field is written through this.
        /// </summary>
        [DebuggerStepThrough()]
        [DebuggerNonUserCode()]
        internal int ReduceStub(ref bool lineList, DriveSerializer sessionInstance)
        {
            // Source of the product-related numbers and strings read later, for the offset, the
            // options and the validation call.
            TextFileType licenseInfo = new TextFileType();
            int result = 0;
            // Comes from the static lambda wrapper, so the number is whatever
            // MenuItemHelper.ClearConfig produces from the lambda.
            uint productId = (uint)ClearConfig(() => 150);
            // The offset is computed only when all three values are nonzero. If any is zero, the
            // field keeps its earlier value, which is 0 on a new instance, and the wrappers then
            // return raw native codes.
            if (VectorLayout.ClearConfig(licenseInfo) != 0u && NodeTree.ClearConfig(licenseInfo) != 0u && MenuDesigner.ClearConfig(licenseInfo) != 0u)
            {
                this.sessionInstance = ConnectionLayout.ClearConfig(productId, VectorLayout.ClearConfig(licenseInfo), NodeTree.ClearConfig(licenseInfo), MenuDesigner.ClearConfig(licenseInfo));
            }

            // Connection fields default to empty strings, and those empty strings are what go into
            // the options when no DriveSerializer is given.
            string hostValue = string.Empty;
            string portValue = string.Empty;
            string userValue = string.Empty;
            string keyValue = string.Empty;
            int number;
            if (sessionInstance != null)
            {
                hostValue = PackageProvider.ClearConfig(sessionInstance);
                // The number goes through EmulatorScope.ClearConfig to become text, because every
                // option value is a string. The same local is reused for later numeric options.
                number = ActivityStack.ClearConfig(sessionInstance);
                portValue = EmulatorScope.ClearConfig(ref number);
                userValue = OptionsService.ClearConfig(sessionInstance);
                keyValue = ActivatorAttribute.ClearConfig(sessionInstance);
            }

            // The first folder is created if it is missing. The field is then pointed at a second
            // path, which this method does not create, and that second path is the one placed in
            // the options and scanned during a retry.
            licenseFolder = OptionsType.ClearConfig(ContextType.ClearConfig(Environment.SpecialFolder.ApplicationData), stringProvider.ReduceStub(new Func<byte[]>(EncodedStrings.QuoteStore), 38, '\0'));
            if (!PaneType.ClearConfig(licenseFolder))
            {
                DirectoryContext.ClearConfig(licenseFolder);
            }
            licenseFolder = OptionsType.ClearConfig(ContextType.ClearConfig(Environment.SpecialFolder.ApplicationData), stringProvider.ReduceStub(new Func<byte[]>(EncodedStrings.CloseDevice), 40, '\0'));

            bool diagnosticsEnabled = false;
            // When there are no diagnostics settings, the flag stays false and the lower log-level
            // branch is used.
            IIdeaDiagnosticsSettings diagnosticsSettings = PcitureCollection.ClearConfig();
            if (diagnosticsSettings != null)
            {
                diagnosticsEnabled = CommandType.ClearConfig(diagnosticsSettings);
            }
            int logLevel = diagnosticsEnabled ? ClearConfig(() => 4) : ClearConfig(() => 3);

            // Each OutlineProvider.ClearConfig call below adds one key and value to this
            // dictionary. Keys are decoded strings, and numbers are turned into text first.
            Dictionary<string, string> options = ImageContext.ClearConfig();
            OutlineProvider.ClearConfig(options, stringProvider.ReduceStub(new Func<byte[]>(EncodedStrings.EditDeployment), 40, '\0'), EmulatorScope.ClearConfig(ref logLevel));
            number = ClearConfig(() => 524800);
            OutlineProvider.ClearConfig(options, stringProvider.ReduceStub(new Func<byte[]>(EncodedStrings.ShowMemory), 27, '\0'), EmulatorScope.ClearConfig(ref number));
            number = ClearConfig(() => 0);
            OutlineProvider.ClearConfig(options, stringProvider.ReduceStub(new Func<byte[]>(EncodedStrings.AllocateDirectory), 2, '\0'), EmulatorScope.ClearConfig(ref number));
            OutlineProvider.ClearConfig(options, stringProvider.ReduceStub(new Func<byte[]>(EncodedStrings.SelectVector), 2, '\0'), licenseFolder);
            number = ClearConfig(() => 300);
            OutlineProvider.ClearConfig(options, stringProvider.ReduceStub(new Func<byte[]>(EncodedStrings.TestConfig), 2, '\0'), EmulatorScope.ClearConfig(ref number));
            number = ClearConfig(() => 25);
            OutlineProvider.ClearConfig(options, stringProvider.ReduceStub(new Func<byte[]>(EncodedStrings.AllocateTemplate), 6, '\0'), EmulatorScope.ClearConfig(ref number));
            number = ClearConfig(() => 10);
            OutlineProvider.ClearConfig(options, stringProvider.ReduceStub(new Func<byte[]>(EncodedStrings.CleanRegistry), 6, '\0'), EmulatorScope.ClearConfig(ref number));
            number = ClearConfig(() => 10);
            OutlineProvider.ClearConfig(options, stringProvider.ReduceStub(new Func<byte[]>(EncodedStrings.DisconnectXmlFile), 11, '\0'), EmulatorScope.ClearConfig(ref number));
            OutlineProvider.ClearConfig(options, stringProvider.ReduceStub(new Func<byte[]>(EncodedStrings.CloneImage), 13, '\0'), hostValue);
            OutlineProvider.ClearConfig(options, stringProvider.ReduceStub(new Func<byte[]>(EncodedStrings.ClearProcess), 13, '\0'), portValue);
            OutlineProvider.ClearConfig(options, stringProvider.ReduceStub(new Func<byte[]>(EncodedStrings.IncreaseNode), 17, '\0'), userValue);
            OutlineProvider.ClearConfig(options, stringProvider.ReduceStub(new Func<byte[]>(EncodedStrings.SortToolbar), 8, '\0'), keyValue);
            number = ClearConfig(() => 1);
            OutlineProvider.ClearConfig(options, stringProvider.ReduceStub(new Func<byte[]>(EncodedStrings.ExitImage), 88, '\0'), EmulatorScope.ClearConfig(ref number));
            number = ClearConfig(() => 1);
            OutlineProvider.ClearConfig(options, stringProvider.ReduceStub(new Func<byte[]>(EncodedStrings.ViewServer), 88, '\0'), EmulatorScope.ClearConfig(ref number));
            // The product number from earlier goes into the options as text, alongside the folder
            // path on the next line.
            OutlineProvider.ClearConfig(options, stringProvider.ReduceStub(new Func<byte[]>(EncodedStrings.CloneAddin), 88, '\0'), PaneCollection.ClearConfig(ref productId));
            OutlineProvider.ClearConfig(options, stringProvider.ReduceStub(new Func<byte[]>(EncodedStrings.CleanStream), 88, '\0'), licenseFolder);
            number = ClearConfig(() => 0);
            OutlineProvider.ClearConfig(options, stringProvider.ReduceStub(new Func<byte[]>(EncodedStrings.RebuildActivator), 88, '\0'), EmulatorScope.ClearConfig(ref number));
            // License info strings can be null, and ?? string.Empty keeps a null from reaching the
            // option builder.
            OutlineProvider.ClearConfig(options, stringProvider.ReduceStub(new Func<byte[]>(EncodedStrings.FreeConnection), 1, '\0'), DatabaseInfo.ClearConfig(licenseInfo) ?? string.Empty);
            OutlineProvider.ClearConfig(options, stringProvider.ReduceStub(new Func<byte[]>(EncodedStrings.RemoveOptions), 6, '\0'), GroupQueue.ClearConfig(licenseInfo) ?? string.Empty);
            OutlineProvider.ClearConfig(options, stringProvider.ReduceStub(new Func<byte[]>(EncodedStrings.ExitEditor), 11, '\0'), DomainConverter.ClearConfig(licenseInfo) ?? string.Empty);
            OutlineProvider.ClearConfig(options, stringProvider.ReduceStub(new Func<byte[]>(EncodedStrings.CloseVector), 18, '\0'), TreeNodeQueue.ClearConfig(licenseInfo) ?? string.Empty);
            // Flattens the dictionary into the single string that the open call takes, using a
            // decoded separator or format.
            string openOptions = PathConverter.ClearConfig(options, stringProvider.ReduceStub(new Func<byte[]>(EncodedStrings.SplitPane), 40, '\0'));

            try
            {
                // The first open attempt. Each recovery branch below retries at most once, so this
                // method never loops.
                result = ReduceStub(openOptions);
                // For either of these two codes, a warning is logged and every file in the license
                // folder that passes the StoreStack check goes to LineEditor.ClearConfig. The open
                // is then retried once.
                if (result == ClearConfig(() => -7089) || result == ClearConfig(() => -2023))
                {
                    PackageTree.ClearConfig(logger, ContextProvider.ClearConfig(stringProvider.ReduceStub(new Func<byte[]>(EncodedStrings.UpdateProcess), 197, '\0'), (object)result), null);
                    FileInfo[] files = DiskEventArgs.ClearConfig(DriveService.ClearConfig(licenseFolder));
                    // Walks the folder listing in order. A file is handed on only when the check
                    // on its DeviceSet value returns nonzero.
                    for (int index = 0; index < files.Length; index++)
                    {
                        FileInfo file = files[index];
                        if (StoreStack.ClearConfig(DeviceSet.ClearConfig(file), NetworkContext.ClearConfig(126), true) != 0)
                        {
                            LineEditor.ClearConfig(file);
                        }
                    }
                    result = ReduceStub(openOptions);
                }
                // For this code, the library is closed, PluginSerializer.ClearConfig(1000) runs
                // and the open is retried. This is checked after the first retry branch, so a
                // result from that branch can come here too.
                if (result == ClearConfig(() => -3638))
                {
                    ReduceStub();
                    PluginSerializer.ClearConfig(1000);
                    result = ReduceStub(openOptions);
                }
                // A negative code ends the method early, except the single code exempted here.
                // That one, like zero and positive codes, goes on to the privacy check and
                // validation.
                if (result != ClearConfig(() => -1074) && result < 0)
                {
                    return result;
                }
                // A nonzero privacy reading is set to OFF before validation. The result of the set
                // call is not checked.
                if (ReduceImage() != 0)
                {
                    this.ReduceStub(SelectionEditor.OFF);
                }
            }
            catch (BadImageFormatException ex)
            {
                // A BadImageFormatException means the native file could not be loaded as a usable
                // image. The flag tells the caller so, and result holds the last code, which is 0
                // if the first open threw.
                PathTable.ClearConfig(logger, stringProvider.ReduceStub(new Func<byte[]>(EncodedStrings.DeleteAssistant), 189, '\0'), ex, null);
                // Only this exception type sets the flag, so callers can tell a load failure apart
                // from the other exceptions.
                lineList = true;
                return result;
            }
            catch (Exception ex)
            {
                // Any other exception is logged and the last code is returned. The ref flag is
                // left as the caller set it.
                PathTable.ClearConfig(logger, stringProvider.ReduceStub(new Func<byte[]>(EncodedStrings.AllocateDomain), 24, '\0'), ex, null);
                return result;
            }

            // Validation runs only after a successful or tolerated open. Its code is returned as
            // it is, without the offset subtracted.
            result = ExitSolution(AssemblyTable.ClearConfig(licenseInfo), StoreType.ClearConfig(licenseInfo));
            if (result < 0)
            {
                // A negative validation code is logged but not thrown, and the caller still
                // receives it.
                BookmarkSettings.ClearConfig(logger, ContextProvider.ClearConfig(stringProvider.ReduceStub(new Func<byte[]>(EncodedStrings.FindDrive), 113, '\0'), (object)result), null);
            }
            return result;
        }

        /// <summary>
        /// Sends system info. Each of the six strings goes through AssemblyTree.ClearConfig, and a
        /// string that matches is sent as null. The transaction number written back is thrown away.
        /// </summary>
        [DebuggerStepThrough()]
        [DebuggerNonUserCode()]
        internal int ToggleStream(string lineList, string sessionInstance, string logMap, string reasonEnabled, string pathCount, string userDataHandle)
        {
            uint transaction = 0u;
            return DetachXmlFile(AssemblyTree.ClearConfig(lineList) ? null : lineList, AssemblyTree.ClearConfig(sessionInstance) ? null : sessionInstance, AssemblyTree.ClearConfig(logMap) ? null : logMap, AssemblyTree.ClearConfig(reasonEnabled) ? null : reasonEnabled, AssemblyTree.ClearConfig(pathCount) ? null : pathCount, AssemblyTree.ClearConfig(userDataHandle) ? null : userDataHandle, null, ref transaction);
        }

        /// <summary>
        /// Reads the tri-state setting straight from the native call, with no offset, so the open
        /// method can test it against zero.
        /// </summary>
        [DebuggerNonUserCode()]
        [DebuggerStepThrough()]
        internal int ReduceImage()
        {
            return SortCondition();
        }

        /// <summary>
        /// Casts the enum to short so that the NSASetPrivacy overload is chosen instead of an int
        /// overload.
        /// </summary>
        [DebuggerStepThrough()]
        [DebuggerNonUserCode()]
        internal int ReduceStub(OutlineOptions.SelectionEditor lineList)
        {
            return ReduceStub((short)lineList);
        }

        /// <summary>
        /// Closes a session for a code: send cache, then app stop, then close. The send result is
        /// overwritten without being checked. A nonzero app-stop code returns before the close,
        /// which leaves the library open.
        /// </summary>
        [DebuggerStepThrough()]
        [DebuggerNonUserCode()]
        internal int ClearConfig(string lineList)
        {
            uint sendTransaction = 0u;
            string clientData = "";
            int result = ConnectProject(lineList, ref sendTransaction);
            // The empty clientData goes through AssemblyTree.ClearConfig, which chooses null or
            // the empty string. The transaction number is stored in appStopTransaction.
            result = ReduceStub(AssemblyTree.ClearConfig(lineList) ? null : lineList, AssemblyTree.ClearConfig(clientData) ? null : clientData, ref appStopTransaction);
            if (result != 0)
            {
                return result;
            }
            result = ReduceStub();
            return result;
        }

        /// <summary>
        /// Closes the library directly, with no send-cache or app-stop step, and returns the raw
        /// close code.
        /// </summary>
        [DebuggerStepThrough()]
        [DebuggerNonUserCode()]
        internal int ListClient()
        {
            return ReduceStub();
        }

        /// <summary>
        /// Starts a feature with null as the third string. The transaction number written into
        /// logMap is what ReduceStub(string, string, uint) later expects.
        /// </summary>
        [DebuggerStepThrough()]
        [DebuggerNonUserCode()]
        internal int ClearConfig(string lineList, string sessionInstance, ref uint logMap)
        {
            return ReduceStub(lineList, sessionInstance, null, ref logMap);
        }

        /// <summary>
        /// Stops a feature. The transaction number is taken by value, so whatever the native call
        /// writes back never reaches the caller.
        /// </summary>
        [DebuggerNonUserCode()]
        [DebuggerStepThrough()]
        internal int ReduceStub(string lineList, string sessionInstance, uint logMap)
        {
            string clientData = "";
            return ClearConfig(lineList, sessionInstance, AssemblyTree.ClearConfig(clientData) ? null : clientData, ref logMap);
        }

        /// <summary>
        /// Reads license info as two pointers and turns each into a uint through ActionContext and
        /// PartitionInvoker. The ref outputs are set even when the native code reports failure.
        /// </summary>
        [DebuggerStepThrough()]
        [DebuggerNonUserCode()]
        internal int SplitFunction(ref uint lineList, ref uint sessionInstance)
        {
            nint first = default(nint);
            nint second = default(nint);
            int result = ExtractServer(out first, out second);
            lineList = PartitionInvoker.ClearConfig(ActionContext.ClearConfig(ref first));
            sessionInstance = PartitionInvoker.ClearConfig(ActionContext.ClearConfig(ref second));
            // For example, a native result of 7 with an offset of 7 returns 0.
            return result - (int)this.sessionInstance;
        }

        /// <summary>
        /// Gets the computer ID as text. The offset is subtracted before the pointer is read, and
        /// the buffer is freed after it has been copied. If the call fails, the buffer keeps its
        /// default zero and is still passed to free.
        /// </summary>
        [DebuggerNonUserCode()]
        [DebuggerStepThrough()]
        internal int ReduceStub(out string lineList)
        {
            nint buffer = default(nint);
            int result = ReduceStub(out buffer) - (int)sessionInstance;
            lineList = ViewContext.ClearConfig(buffer);
            ReduceStub(buffer);
            return result;
        }

        [DebuggerStepThrough()]
        [DebuggerNonUserCode()]
        internal int ConnectProject(ref int lineList)
        {
            // Writes the raw status into the caller's int and returns the offset-adjusted call
            // code, not the status.
            return ReduceStub(out lineList) - (int)sessionInstance;
        }

        /// <summary>
        /// Requests a license. It first logs the code masked as asterisks of the same length, so
        /// "abcd" is logged as four asterisks between two copies of
        /// NetworkContext.ClearConfig(135). A null code is logged as
        /// NetworkContext.ClearConfig(138) instead.
        /// </summary>
        [DebuggerStepThrough()]
        [DebuggerNonUserCode()]
        internal int DetachXmlFile(string lineList)
        {
            BookmarkSettings.ClearConfig(logger, ContextProvider.ClearConfig(stringProvider.ReduceStub(new Func<byte[]>(EncodedStrings.JoinSelection), 0, '\0'), lineList == null ? NetworkContext.ClearConfig(138) : OptionsInfo.ClearConfig(NetworkContext.ClearConfig(135), new string('*', lineList.Length), NetworkContext.ClearConfig(135))), null);
            int licenseType = 0;
            // The license type written back is discarded, and only the adjusted call code is
            // returned.
            return ClearConfig(lineList, ref licenseType, null) - (int)sessionInstance;
        }

        /// <summary>
        /// Returns the license for a code. The int the native call writes back is dropped, and the
        /// offset-adjusted code is returned.
        /// </summary>
        [DebuggerNonUserCode()]
        [DebuggerStepThrough()]
        internal int ConnectProject(string lineList)
        {
            int licenseType = 0;
            return ReduceStub(lineList, ref licenseType) - (int)sessionInstance;
        }

        /// <summary>
        /// Reads a feature status into the caller's int and subtracts the offset from the call
        /// code.
        /// </summary>
        [DebuggerNonUserCode()]
        [DebuggerStepThrough()]
        internal int DetachXmlFile(string lineList, ref int sessionInstance)
        {
            return ClearConfig(lineList, ref sessionInstance) - (int)this.sessionInstance;
        }

        /// <summary>
        /// Returns trial seconds through lineList. The second native output goes to a local that is
        /// never read.
        /// </summary>
        [DebuggerNonUserCode()]
        [DebuggerStepThrough()]
        internal int EditEmulator(ref int lineList)
        {
            int unused = 0;
            return EditEmulator(ref lineList, ref unused) - (int)sessionInstance;
        }

        /// <summary>
        /// Trial expiry date as text. It follows the usual steps: call, adjust, copy, free.
        /// </summary>
        [DebuggerNonUserCode()]
        [DebuggerStepThrough()]
        internal int ClearConfig(ref string lineList)
        {
            nint buffer = default(nint);
            int result = DetachXmlFile(out buffer) - (int)sessionInstance;
            lineList = ViewContext.ClearConfig(buffer);
            ReduceStub(buffer);
            return result;
        }

        /// <summary>
        /// Subscription seconds through lineList. The second uint the native call writes is
        /// dropped.
        /// </summary>
        [DebuggerNonUserCode()]
        [DebuggerStepThrough()]
        internal int DetachXmlFile(ref uint lineList)
        {
            uint unused = 0u;
            return ConnectProject(ref lineList, ref unused) - (int)sessionInstance;
        }

        /// <summary>
        /// Subscription expiry date as text, copied from the native buffer before that buffer is
        /// freed.
        /// </summary>
        [DebuggerNonUserCode()]
        [DebuggerStepThrough()]
        internal int DetachXmlFile(ref string lineList)
        {
            nint buffer = default(nint);
            int result = ClearConfig(out buffer) - (int)sessionInstance;
            lineList = ViewContext.ClearConfig(buffer);
            ReduceStub(buffer);
            return result;
        }

        /// <summary>
        /// Lease seconds through lineList. The second native output is dropped.
        /// </summary>
        [DebuggerStepThrough()]
        [DebuggerNonUserCode()]
        internal int FindNode(ref int lineList)
        {
            int unused = 0;
            return FindNode(ref lineList, ref unused) - (int)sessionInstance;
        }

        /// <summary>
        /// Lease expiry date as text. It uses the same call, adjust, copy and free steps as the
        /// other date readers.
        /// </summary>
        [DebuggerNonUserCode()]
        [DebuggerStepThrough()]
        internal int ConnectProject(ref string lineList)
        {
            nint buffer = default(nint);
            int result = ConnectProject(out buffer) - (int)sessionInstance;
            lineList = ViewContext.ClearConfig(buffer);
            ReduceStub(buffer);
            return result;
        }

        /// <summary>
        /// Maintenance seconds through lineList. The second native output is dropped.
        /// </summary>
        [DebuggerNonUserCode()]
        [DebuggerStepThrough()]
        internal int PrintFunction(ref int lineList)
        {
            int unused = 0;
            return PrintFunction(ref lineList, ref unused) - (int)sessionInstance;
        }

        /// <summary>
        /// Maintenance expiry date as text, copied and then freed.
        /// </summary>
        [DebuggerNonUserCode()]
        [DebuggerStepThrough()]
        internal int EditEmulator(ref string lineList)
        {
            nint buffer = default(nint);
            int result = EditEmulator(out buffer) - (int)sessionInstance;
            lineList = ViewContext.ClearConfig(buffer);
            ReduceStub(buffer);
            return result;
        }

        /// <summary>
        /// Looks up a named value and returns it through sessionInstance. The field has to be
        /// written as this.sessionInstance here because the parameter has the same name.
        /// </summary>
        [DebuggerStepThrough()]
        [DebuggerNonUserCode()]
        internal int ReduceStub(string lineList, ref string sessionInstance)
        {
            nint buffer = default(nint);
            int result = ReduceStub(lineList, out buffer) - (int)this.sessionInstance;
            sessionInstance = ViewContext.ClearConfig(buffer);
            ReduceStub(buffer);
            return result;
        }

        /// <summary>
        /// Connection test with two zero arguments, returning the offset-adjusted code.
        /// </summary>
        [DebuggerStepThrough()]
        [DebuggerNonUserCode()]
        internal int UncheckDevice()
        {
            return RegisterStream(0u, 0u) - (int)sessionInstance;
        }

        /// <summary>
        /// Returns a feature. The parameters reach the native call in reverse order, so the second
        /// argument is passed first.
        /// </summary>
        [DebuggerNonUserCode()]
        [DebuggerStepThrough()]
        internal int ResolveSymbol(string lineList, string sessionInstance)
        {
            return DeleteGroup(sessionInstance, lineList) - (int)this.sessionInstance;
        }

        /// <summary>
        /// Same native call as DetachXmlFile(string, ref int), with the same offset applied. It
        /// exists as a second name for the feature status read.
        /// </summary>
        [DebuggerNonUserCode()]
        [DebuggerStepThrough()]
        internal int ConnectProject(string lineList, ref int sessionInstance)
        {
            return ClearConfig(lineList, ref sessionInstance) - (int)this.sessionInstance;
        }

        /// <summary>
        /// Checks out a feature with the second argument first and the first argument last. The int
        /// written back comes through logMap.
        /// </summary>
        [DebuggerNonUserCode()]
        [DebuggerStepThrough()]
        internal int RegisterStream(string lineList, string sessionInstance, ref int logMap)
        {
            return DetachXmlFile(sessionInstance, ref logMap, lineList) - (int)this.sessionInstance;
        }

        /// <summary>
        /// Deactivation certificate request as text. The native buffer is copied into
        /// sessionInstance and then freed.
        /// </summary>
        [DebuggerStepThrough()]
        [DebuggerNonUserCode()]
        internal int ClearConfig(string lineList, ref string sessionInstance)
        {
            nint buffer = default(nint);
            int result = ClearConfig(lineList, out buffer) - (int)this.sessionInstance;
            sessionInstance = ViewContext.ClearConfig(buffer);
            ReduceStub(buffer);
            return result;
        }

        /// <summary>
        /// Turns an error code into its message. Being static, it has no instance field to read, so
        /// it returns the raw native code with no offset.
        /// </summary>
        [DebuggerNonUserCode()]
        [DebuggerStepThrough()]
        internal static int ReduceStub(int lineList, ref string sessionInstance)
        {
            nint buffer = default(nint);
            int result = ReduceStub(lineList, out buffer);
            sessionInstance = ViewContext.ClearConfig(buffer);
            ReduceStub(buffer);
            return result;
        }

        /// <summary>
        /// Sets credentials without a callback, passing null, 0 and a zero pointer. The call runs
        /// through the offset-subtracting wrapper.
        /// </summary>
        [DebuggerNonUserCode()]
        [DebuggerStepThrough()]
        internal int SortDockingPane(string lineList, string sessionInstance)
        {
            return this.ReduceStub(() => ReduceStub(lineList, sessionInstance, null, 0, IntPtr.Zero));
        }

        [DebuggerNonUserCode()]
        [DebuggerStepThrough()]
        internal int ShowStub()
        {
            return this.ReduceStub(new Func<int>(DetachXmlFile));
        }

        [DebuggerNonUserCode()]
        [DebuggerStepThrough()]
        internal int DisconnectAction()
        {
            return this.ReduceStub(new Func<int>(ClearConfig));
        }

        /// <summary>
        /// Runs the delegate through MenuItemHelper.ClearConfig and then subtracts the offset,
        /// which is how the credential methods return adjusted codes.
        /// </summary>
        [DebuggerStepThrough()]
        [DebuggerNonUserCode()]
        private int ReduceStub(Func<int> lineList)
        {
            return MenuItemHelper.ClearConfig(lineList) - (int)sessionInstance;
        }

        /// <summary>
        /// Same delegate path with no offset, so it needs no instance. The open method uses it for
        /// every numeric constant and comparison code.
        /// </summary>
        [DebuggerNonUserCode()]
        [DebuggerStepThrough()]
        private static int ClearConfig(Func<int> lineList)
        {
            return MenuItemHelper.ClearConfig(lineList);
        }
    }
}
