/*
 * Wraps a native licensing library: StoreHelper declares its exported functions through P/Invoke
 * and exposes instance methods that call them and return integer codes. OpenLibrary must run
 * first; it builds a startup property string from product settings, the optional StubService and a
 * cache folder under application data, opens the library with a few retries, and then validates
 * it. OpenLibrary also sets returnCodeOffset, which most later wrappers subtract from the native
 * result, so such a wrapper returns 0 exactly when the native code equals the offset. Native
 * string buffers are copied to managed strings before NSLFree releases them, and runtime text
 * comes from stringDecoder using delegates cached in the nested class j.
 */
#region Using directives

using CI.BasicTypes;
using PrideZa.Diagnostics;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;

#endregion Using directives


namespace GALVENO.SteelServiceOne
{
    internal sealed partial class StoreHelper
    {
        /// <summary>
        /// Status values for one feature: 1 means authorized, 0 unset, and each failure reason is a
        /// distinct negative number from -1 to -5. The feature wrappers below pass status as plain
        /// int, so comparing against these values needs a cast.
        /// </summary>
        internal enum FeatureStatus
        {
            FEATSTATUS_UNSET = 0,
            FEATSTATUS_AUTH = 1,
            FEATSTATUS_UNAUTH = -4,
            FEATSTATUS_ERROR = -1,
            FEATSTATUS_DENIED = -3,
            FEATSTATUS_UNKNOWN = -2,
            FEATSTATUS_EXPIRED = -5,
        }

        /// <summary>
        /// Product license states with readable text in Description attributes. Values 1 to 55 name
        /// authorized, trial or activated states and negative values name failure reasons;
        /// PROD_SERVER_ERROR_START, at 100, is the one positive value outside that range. The
        /// numbers have gaps, so test against named members rather than ranges of adjacent values.
        /// </summary>
        internal enum ProductStatus
        {
            [Description("Undetermined")]
            PROD_UNDETERMINED = 0,
            [Description("Authorized")]
            PROD_AUTHORIZED = 1,
            [Description("InTrial")]
            PROD_INTRIAL = 2,
            [Description("ActivatedConcurrent")]
            PROD_CONCURRENT = 3,
            [Description("ActivatedABL")]
            PROD_ABL = 4,
            [Description("ActivatedABLConcurrent")]
            PROD_ABL_CONCURRENT = 5,
            [Description("ActivatedNetwork")]
            PROD_NETWORK = 14,
            [Description("ActivatedNetworkLTCO")]
            PROD_NETWORK_LTCO = 15,
            [Description("NetworkMaster")]
            PROD_NETWORK_MASTER = 16,
            [Description("Normal LTCO")]
            PROD_LTCO_AUTHORIZED = 51,
            [Description("Online concurrency LTCO")]
            PROD_LTCO_CONCURRENT = 53,
            /// <summary>
            /// This description text is the same as PROD_NETWORK_MASTER's, so mapping a description
            /// back to a member cannot tell the two apart.
            /// </summary>
            [Description("NetworkMaster")]
            PROD_LTCO_ACCOUNT = 54,
            [Description("ABL concurrent LTCO")]
            PROD_LTCO_ACCOUNT_CONCURRENT = 55,
            [Description("Product has expired")]
            PROD_PRODUCT_EXPIRED = -1,
            [Description("Backtime Counter Tripped")]
            PROD_BTCOUNTER = -2,
            [Description("Feature not Authorised")]
            PROD_FAETURESWICHEDOFF = -3,
            [Description("Feature/Product not Found")]
            PROD_PRODFEATNOTFOUND = -4,
            [Description("License doesn't verify")]
            PROD_LICENSE_DOESNT_VERIFY = -5,
            [Description("Returned license to server")]
            PROD_RETURNED_LICENSE = -6,
            [Description("Date set back too far")]
            PROD_DATE_SET_BACK_TOO_FAR = -7,
            [Description("Product in Invalid State")]
            PROD_INVALID_STATE = -8,
            [Description("License is a activation receipt")]
            PROD_OFFLINELIC_RECEIPT = -9,
            [Description("No Available Licenses")]
            PROD_NO_LICENSES = -50,
            [Description("Daemon Failed to Verify")]
            PROD_DAEMON_VERIFY_FAILURE = -51,
            [Description("Daemon System ID Failure")]
            PROD_DAEMON_SYSTEMID_FAILURE = -52,
            [Description("Daemon didn't find metadata")]
            PROD_DAEMON_MISSING_META = -53,
            [Description("Shafer marked Simon invalid")]
            PROD_SHAFER_INVALID = -60,
            [Description("ABL cached credentials need validattion")]
            PROD_SHAFER_CREDCHECK = -70,
            [Description("Error start")]
            PROD_SERVER_ERROR_START = 100,
            [Description("Product is InActive")]
            PROD_PRODINACTIVE = -110,
            [Description("Invalid Trial Period")]
            PROD_INVALIDTRIAL = -111,
            [Description("ComputerID has already been activated")]
            PROD_COMPUTERIDALREADYACTIVE = -112,
            [Description("Trial Expired")]
            PROD_TRIAL_EXPIRED = -113,
            [Description("LicenseCode is inactive")]
            PROD_LCINACTIVE = -114,
            [Description("Number of Allowed Activations Exceeded")]
            PROD_NOT_AUTHORIZED = -115,
            [Description("Subscription Expired")]
            PROD_SUBSCRIPTION_EXPIRED = -116,
            [Description("Duplicate Device ID")]
            PROD_DUPLICATE_DEVICE = -117,
            [Description("Too Many Heartbeats Missed (Network)")]
            PROD_MISSED_HEARTBEATS = -200,
            [Description("Seat Revoked By Daemon")]
            PROD_SEAT_REVOKED = -201,
        }

        /// <summary>
        /// Pool status codes that carry, for each matching name, the same number as FeatureStatus,
        /// listed here in numeric order.
        /// </summary>
        internal enum PoolStatus
        {
            POOLSTATUS_UNSET = 0,
            POOLSTATUS_AUTH = 1,
            POOLSTATUS_ERROR = -1,
            POOLSTATUS_UNKNOWN = -2,
            POOLSTATUS_DENIED = -3,
            POOLSTATUS_UNAUTH = -4,
            POOLSTATUS_EXPIRED = -5,
        }

        /// <summary>
        /// Backed by short so a value can be cast straight to NSASetPrivacy's short parameter;
        /// OpenLibrary compares GetPrivacy's result with 0, which is OFF.
        /// </summary>
        internal enum PrivacyMode : short
        {
            OFF = 0,
            ON = 1,
            NOT_SET = 2,
        }

        /// <summary>
        /// File name of the native library. Each DllImport attribute below writes the name as its
        /// own literal, so renaming the library means changing every attribute as well as this
        /// constant.
        /// </summary>
        private const string LibraryName = "ShaferFilechck.DLL";
        /// <summary>
        /// Transaction id passed by reference to NSAAppStop in StopApplication; no other code in
        /// this file assigns it, so it holds its initial 0 or whatever that call writes back.
        /// </summary>
        private uint applicationTransaction;
        /// <summary>
        /// Value subtracted from most native return codes before they reach callers. It stays 0
        /// unless OpenLibrary finds all three product settings nonzero and derives it from them;
        /// with an offset of 12, a native result of 12 comes back as 0 and a result of 15 as 3.
        /// </summary>
        private uint returnCodeOffset;
        /// <summary>
        /// Cache folder path set by OpenLibrary; it is sent in two startup properties and is the
        /// folder whose files are examined when the first open fails with one of the two retry
        /// codes.
        /// </summary>
        private string cacheDirectory;

        /// <summary>
        /// Opens the native library with the single property string built by OpenLibrary. Although
        /// the attributes declare CharSet.Ansi, the MarshalAs LPUTF8Str on each string parameter
        /// here and below makes that string go across as UTF-8.
        /// </summary>
        [DllImport("ShaferFilechck.DLL", EntryPoint = "NalpLibOpen", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl), DebuggerNonUserCode, DebuggerStepThrough]
        internal static extern int NalpLibOpen([MarshalAs(UnmanagedType.LPUTF8Str)] string properties);

        [DllImport("ShaferFilechck.DLL", EntryPoint = "NalpLibClose", CallingConvention = CallingConvention.Cdecl), DebuggerNonUserCode, DebuggerStepThrough]
        internal static extern int NalpLibClose();

        /// <summary>
        /// The status comes back through the out parameter; GetLicenseStatus forwards it unchanged
        /// and offsets only the return code.
        /// </summary>
        [DllImport("ShaferFilechck.DLL", EntryPoint = "NSLGetLicenseStatus", CallingConvention = CallingConvention.Cdecl), DebuggerNonUserCode, DebuggerStepThrough]
        internal static extern int NSLGetLicenseStatus(out int licenseStatus);

        [DllImport("ShaferFilechck.DLL", EntryPoint = "NSLGetLicense", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl), DebuggerNonUserCode, DebuggerStepThrough]
        internal static extern int NSLGetLicense([MarshalAs(UnmanagedType.LPUTF8Str)] string licenseCode, ref int licenseStatus, [MarshalAs(UnmanagedType.LPUTF8Str)] string registrationInfo);

        /// <summary>
        /// The callback and data pointer let the library call back for authentication;
        /// SetCredentials passes a null callback with size 0 and IntPtr.Zero.
        /// </summary>
        [DllImport("ShaferFilechck.DLL", EntryPoint = "NSLSetCredentials", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl), DebuggerNonUserCode, DebuggerStepThrough]
        internal static extern int NSLSetCredentials([MarshalAs(UnmanagedType.LPUTF8Str)] string username, [MarshalAs(UnmanagedType.LPUTF8Str)] string password, AuthenticationCallback callback, int dataSize, IntPtr data);

        /// <summary>
        /// Managed signature for that callback. If a delegate instance is ever passed to native
        /// code it must stay referenced for as long as the library may call it, or the garbage
        /// collector can collect it.
        /// </summary>
        internal delegate int AuthenticationCallback(string username, string password, IntPtr data, ref string authToken, int outDataSize, ref IntPtr outData);

        [DllImport("ShaferFilechck.DLL", EntryPoint = "NSLCheckCredentials", CallingConvention = CallingConvention.Cdecl), DebuggerNonUserCode, DebuggerStepThrough]
        internal static extern int NSLCheckCredentials();

        [DllImport("ShaferFilechck.DLL", EntryPoint = "NSLClearCredentials", CallingConvention = CallingConvention.Cdecl), DebuggerNonUserCode, DebuggerStepThrough]
        internal static extern int NSLClearCredentials();

        /// <summary>
        /// Returns a library-allocated string through computerId; the caller copies it and then
        /// releases it with NSLFree, as GetComputerId does.
        /// </summary>
        [DllImport("ShaferFilechck.dll", EntryPoint = "NSLGetComputerID", CallingConvention = CallingConvention.Cdecl), DebuggerStepThrough, DebuggerNonUserCode]
        internal static extern int NSLGetComputerID(out IntPtr computerId);

        /// <summary>
        /// Unlike the other expiry-seconds functions, this one takes uint seconds and status.
        /// </summary>
        [DllImport("ShaferFilechck.DLL", EntryPoint = "NSLGetSubExpSec", CallingConvention = CallingConvention.Cdecl), DebuggerStepThrough, DebuggerNonUserCode]
        internal static extern int NSLGetSubExpSec(ref uint seconds, ref uint status);

        [DllImport("ShaferFilechck.DLL", EntryPoint = "NSLGetSubExpDate", CallingConvention = CallingConvention.Cdecl), DebuggerNonUserCode, DebuggerStepThrough]
        internal static extern int NSLGetSubExpDate(out IntPtr date);

        [DllImport("ShaferFilechck.DLL", EntryPoint = "NSLGetTrialExpSec", CallingConvention = CallingConvention.Cdecl), DebuggerStepThrough, DebuggerNonUserCode]
        internal static extern int NSLGetTrialExpSec(ref int seconds, ref int status);

        [DllImport("ShaferFilechck.DLL", EntryPoint = "NSLGetTrialExpDate", CallingConvention = CallingConvention.Cdecl), DebuggerStepThrough, DebuggerNonUserCode]
        internal static extern int NSLGetTrialExpDate(out IntPtr date);

        [DllImport("ShaferFilechck.DLL", EntryPoint = "NSLGetLeaseExpSec", CallingConvention = CallingConvention.Cdecl), DebuggerNonUserCode, DebuggerStepThrough]
        internal static extern int NSLGetLeaseExpSec(ref int seconds, ref int status);

        [DllImport("ShaferFilechck.DLL", EntryPoint = "NSLGetLeaseExpDate", CallingConvention = CallingConvention.Cdecl), DebuggerStepThrough, DebuggerNonUserCode]
        internal static extern int NSLGetLeaseExpDate(out IntPtr date);

        [DllImport("ShaferFilechck.DLL", EntryPoint = "NSLGetMaintExpSec", CallingConvention = CallingConvention.Cdecl), DebuggerNonUserCode, DebuggerStepThrough]
        internal static extern int NSLGetMaintExpSec(ref int seconds, ref int status);

        [DllImport("ShaferFilechck.DLL", EntryPoint = "NSLGetMaintExpDate", CallingConvention = CallingConvention.Cdecl), DebuggerNonUserCode, DebuggerStepThrough]
        internal static extern int NSLGetMaintExpDate(out IntPtr date);

        /// <summary>
        /// TestConnection calls this with both arguments set to 0.
        /// </summary>
        [DllImport("ShaferFilechck.DLL", EntryPoint = "NSLTestConnection2", CallingConvention = CallingConvention.Cdecl), DebuggerStepThrough, DebuggerNonUserCode]
        internal static extern int NSLTestConnection2(uint first, uint second);

        [DllImport("ShaferFilechck.DLL", EntryPoint = "NSLReturnLicense", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl), DebuggerNonUserCode, DebuggerStepThrough]
        internal static extern int NSLReturnLicense([MarshalAs(UnmanagedType.LPUTF8Str)] string licenseCode, ref int licenseStatus);

        [DllImport("ShaferFilechck.DLL", EntryPoint = "NSLGetUDFValue", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl), DebuggerNonUserCode, DebuggerStepThrough]
        internal static extern int NSLGetUDFValue([MarshalAs(UnmanagedType.LPUTF8Str)] string name, out IntPtr value);

        [DllImport("ShaferFilechck.DLL", EntryPoint = "NSLGetDeactivationCertReq", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl), DebuggerStepThrough, DebuggerNonUserCode]
        internal static extern int NSLGetDeactivationCertReq([MarshalAs(UnmanagedType.LPUTF8Str)] string licenseCode, out IntPtr request);

        /// <summary>
        /// The message comes back in a library buffer that GetErrorMessage frees with NSLFree after
        /// copying.
        /// </summary>
        [DllImport("ShaferFilechck.DLL", EntryPoint = "NalpGetErrorMsg", CallingConvention = CallingConvention.Cdecl), DebuggerStepThrough, DebuggerNonUserCode]
        internal static extern int NalpGetErrorMsg(int errorCode, out IntPtr message);

        /// <summary>
        /// Releases buffers the library hands back through out IntPtr parameters; call it only
        /// after the contents have been copied, since the pointer must not be read afterwards.
        /// </summary>
        [DllImport("ShaferFilechck.DLL", EntryPoint = "NSLFree", CallingConvention = CallingConvention.Cdecl), DebuggerStepThrough, DebuggerNonUserCode]
        internal static extern int NSLFree(IntPtr memory);

        /// <summary>
        /// GetLicenseInfo reads the two out pointers as the seat counts used and available.
        /// </summary>
        [DllImport("ShaferFilechck.DLL", EntryPoint = "NSLGetLicenseInfo", CallingConvention = CallingConvention.Cdecl), DebuggerStepThrough, DebuggerNonUserCode]
        internal static extern int NSLGetLicenseInfo(out IntPtr first, out IntPtr second);

        /// <summary>
        /// The native order is feature code, status, client data; CheckoutFeature takes client data
        /// first and reorders the arguments for this call.
        /// </summary>
        [DllImport("ShaferFilechck.DLL", EntryPoint = "NSLCheckoutFeature", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl), DebuggerNonUserCode, DebuggerStepThrough]
        internal static extern int NSLCheckoutFeature([MarshalAs(UnmanagedType.LPUTF8Str)] string featureCode, ref int featureStatus, [MarshalAs(UnmanagedType.LPUTF8Str)] string clientData);

        [DllImport("ShaferFilechck.DLL", EntryPoint = "NSLReturnFeature", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl), DebuggerStepThrough, DebuggerNonUserCode]
        internal static extern int NSLReturnFeature([MarshalAs(UnmanagedType.LPUTF8Str)] string featureCode, [MarshalAs(UnmanagedType.LPUTF8Str)] string clientData);

        [DllImport("ShaferFilechck.DLL", EntryPoint = "NSLGetFeatureStatus", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl), DebuggerStepThrough, DebuggerNonUserCode]
        internal static extern int NSLGetFeatureStatus([MarshalAs(UnmanagedType.LPUTF8Str)] string featureCode, ref int featureStatus);

        /// <summary>
        /// The transaction id is passed by reference, so a value the library writes back reaches
        /// StartFeature's caller.
        /// </summary>
        [DllImport("ShaferFilechck.DLL", EntryPoint = "NSAFeatureStart", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl), DebuggerStepThrough, DebuggerNonUserCode]
        internal static extern int NSAFeatureStart([MarshalAs(UnmanagedType.LPUTF8Str)] string clientData, [MarshalAs(UnmanagedType.LPUTF8Str)] string featureCode, [MarshalAs(UnmanagedType.LPUTF8Str)] string details, ref uint transactionId);

        [DllImport("ShaferFilechck.DLL", EntryPoint = "NSAFeatureStop", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl), DebuggerNonUserCode, DebuggerStepThrough]
        internal static extern int NSAFeatureStop([MarshalAs(UnmanagedType.LPUTF8Str)] string clientData, [MarshalAs(UnmanagedType.LPUTF8Str)] string featureCode, [MarshalAs(UnmanagedType.LPUTF8Str)] string details, ref uint transactionId);

        /// <summary>
        /// Takes seven strings and a transaction id; SendSystemInfo supplies six and always sends
        /// null for the seventh.
        /// </summary>
        [DllImport("ShaferFilechck.DLL", EntryPoint = "NSASysInfo", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl), DebuggerStepThrough, DebuggerNonUserCode]
        internal static extern int NSASysInfo([MarshalAs(UnmanagedType.LPUTF8Str)] string first, [MarshalAs(UnmanagedType.LPUTF8Str)] string second, [MarshalAs(UnmanagedType.LPUTF8Str)] string third, [MarshalAs(UnmanagedType.LPUTF8Str)] string fourth, [MarshalAs(UnmanagedType.LPUTF8Str)] string fifth, [MarshalAs(UnmanagedType.LPUTF8Str)] string sixth, [MarshalAs(UnmanagedType.LPUTF8Str)] string seventh, ref uint transactionId);

        [DllImport("ShaferFilechck.DLL", EntryPoint = "NSAAppStop", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl), DebuggerNonUserCode, DebuggerStepThrough]
        internal static extern int NSAAppStop([MarshalAs(UnmanagedType.LPUTF8Str)] string clientData, [MarshalAs(UnmanagedType.LPUTF8Str)] string details, ref uint transactionId);

        /// <summary>
        /// OpenLibrary calls this last, after the open, with two integers from the product
        /// settings.
        /// </summary>
        [DllImport("ShaferFilechck.DLL", EntryPoint = "NSAValidateLibrary", CallingConvention = CallingConvention.Cdecl), DebuggerStepThrough, DebuggerNonUserCode]
        internal static extern int NSAValidateLibrary(int customerId, int productId);

        [DllImport("ShaferFilechck.DLL", EntryPoint = "NSAGetPrivacy", CallingConvention = CallingConvention.Cdecl), DebuggerStepThrough, DebuggerNonUserCode]
        internal static extern int NSAGetPrivacy();

        [DllImport("ShaferFilechck.DLL", EntryPoint = "NSASetPrivacy", CallingConvention = CallingConvention.Cdecl), DebuggerStepThrough, DebuggerNonUserCode]
        internal static extern int NSASetPrivacy(short privacy);

        [DllImport("ShaferFilechck.DLL", EntryPoint = "NSASendCache", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl), DebuggerStepThrough, DebuggerNonUserCode]
        internal static extern int NSASendCache([MarshalAs(UnmanagedType.LPUTF8Str)] string clientData, ref uint transactionId);

        /// <summary>
        /// Shared decoder for every runtime string in this class. It is declared before logger,
        /// whose initializer uses it; static initializers in one declaration run in text order, so
        /// moving it below logger would leave it null when logger is built.
        /// </summary>
        private static LineFactory stringDecoder = new LineFactory();
        /// <summary>
        /// Logger created once for the class, named by a string decoded from j.gq.PrintTemplate.
        /// </summary>
        private static readonly IIdeaLogger logger = AspectType.ClonePane(stringDecoder.SortBitmap(new Func<byte[]>(StoreHelper.j.gq.PrintTemplate), 19, '\0'), LoggerCreationOptions.None);

        /// <summary>
        /// Returns decoded message text for an index. Each case builds its Func&lt;byte[]&gt; once,
        /// stores it in a field of j through the ?? assignment, and reuses it on later calls. Index
        /// 1 has no case, and it and any index above 18 return an empty string.
        /// </summary>
        [DebuggerStepThrough, DebuggerNonUserCode]
        internal static string GetMessage(uint index)
        {
            switch (index)
            {
                case 0U:
                    return stringDecoder.SortBitmap(StoreHelper.j.gr ?? (StoreHelper.j.gr = new Func<byte[]>(StoreHelper.j.gq.SortBitmap)), 5, '\0');

                case 2U:
                    return stringDecoder.SortBitmap(StoreHelper.j.gs ?? (StoreHelper.j.gs = new Func<byte[]>(StoreHelper.j.gq.ClonePane)), 5, '\0');

                case 3U:
                    return stringDecoder.SortBitmap(StoreHelper.j.gt ?? (StoreHelper.j.gt = new Func<byte[]>(StoreHelper.j.gq.ListDialog)), 5, '\0');

                case 4U:
                    return stringDecoder.SortBitmap(StoreHelper.j.gu ?? (StoreHelper.j.gu = new Func<byte[]>(StoreHelper.j.gq.UncheckPciture)), 9, '\0');

                case 5U:
                    return stringDecoder.SortBitmap(StoreHelper.j.gv ?? (StoreHelper.j.gv = new Func<byte[]>(StoreHelper.j.gq.GenerateTreeNode)), 9, '\0');

                case 6U:
                    return stringDecoder.SortBitmap(StoreHelper.j.gw ?? (StoreHelper.j.gw = new Func<byte[]>(StoreHelper.j.gq.CloseSelection)), 9, '\0');

                case 7U:
                    return stringDecoder.SortBitmap(StoreHelper.j.gx ?? (StoreHelper.j.gx = new Func<byte[]>(StoreHelper.j.gq.RegisterIcon)), 9, '\0');

                case 8U:
                    return stringDecoder.SortBitmap(StoreHelper.j.gy ?? (StoreHelper.j.gy = new Func<byte[]>(StoreHelper.j.gq.DetachStore)), 15, '\0');

                case 9U:
                    return stringDecoder.SortBitmap(StoreHelper.j.gz ?? (StoreHelper.j.gz = new Func<byte[]>(StoreHelper.j.gq.PublishDialog)), 15, '\0');

                case 10U:
                    return stringDecoder.SortBitmap(StoreHelper.j.ha ?? (StoreHelper.j.ha = new Func<byte[]>(StoreHelper.j.gq.NavigateTemplate)), 21, '\0');

                case 11U:
                    return stringDecoder.SortBitmap(StoreHelper.j.hb ?? (StoreHelper.j.hb = new Func<byte[]>(StoreHelper.j.gq.AddAssistant)), 24, '\0');

                case 12U:
                    return stringDecoder.SortBitmap(StoreHelper.j.hc ?? (StoreHelper.j.hc = new Func<byte[]>(StoreHelper.j.gq.AddAction)), 24, '\0');

                case 13U:
                    return stringDecoder.SortBitmap(StoreHelper.j.hd ?? (StoreHelper.j.hd = new Func<byte[]>(StoreHelper.j.gq.ExtractVector)), 26, '\0');

                case 14U:
                    return stringDecoder.SortBitmap(StoreHelper.j.he ?? (StoreHelper.j.he = new Func<byte[]>(StoreHelper.j.gq.SplitLine)), 26, '\0');

                case 15U:
                    return stringDecoder.SortBitmap(StoreHelper.j.hf ?? (StoreHelper.j.hf = new Func<byte[]>(StoreHelper.j.gq.NavigatePackage)), 26, '\0');

                case 16U:
                    return stringDecoder.SortBitmap(StoreHelper.j.hg ?? (StoreHelper.j.hg = new Func<byte[]>(StoreHelper.j.gq.LoadMethod)), 26, '\0');

                case 17U:
                    return stringDecoder.SortBitmap(StoreHelper.j.hh ?? (StoreHelper.j.hh = new Func<byte[]>(StoreHelper.j.gq.InsertDisk)), 28, '\0');

                case 18U:
                    return stringDecoder.SortBitmap(StoreHelper.j.hi ?? (StoreHelper.j.hi = new Func<byte[]>(StoreHelper.j.gq.ReplacePage)), 35, '\0');
            }
            return "";
        }

        /// <summary>
        /// Same lazy caching as GetMessage, for the credential messages; only indices 0 to 4
        /// produce text, and any other index returns an empty string.
        /// </summary>
        [DebuggerStepThrough, DebuggerNonUserCode]
        internal static string GetCredentialsMessage(uint index)
        {
            switch (index)
            {
                case 0U:
                    return stringDecoder.SortBitmap(StoreHelper.j.hj ?? (StoreHelper.j.hj = new Func<byte[]>(StoreHelper.j.gq.DisconnectMenu)), 36, '\0');

                case 1U:
                    return stringDecoder.SortBitmap(StoreHelper.j.hk ?? (StoreHelper.j.hk = new Func<byte[]>(StoreHelper.j.gq.SplitPath)), 36, '\0');

                case 2U:
                    return stringDecoder.SortBitmap(StoreHelper.j.hl ?? (StoreHelper.j.hl = new Func<byte[]>(StoreHelper.j.gq.ExtractConfig)), 36, '\0');

                case 3U:
                    return stringDecoder.SortBitmap(StoreHelper.j.hm ?? (StoreHelper.j.hm = new Func<byte[]>(StoreHelper.j.gq.OpenRegistry)), 36, '\0');

                case 4U:
                    return stringDecoder.SortBitmap(StoreHelper.j.hn ?? (StoreHelper.j.hn = new Func<byte[]>(StoreHelper.j.gq.SearchTemplate)), 38, '\0');
            }
            return "";
        }

        #region Extended

        /// <summary>
        /// Opens and validates the native library and must succeed before the other instance
        /// wrappers are used. It returns a negative native code when opening fails, the validation
        /// result otherwise, and the current return code when an exception is caught;
        /// badImageFormat is set to true only when BadImageFormatException is thrown. These are raw
        /// native codes, not reduced by returnCodeOffset. service may be null, in which case its
        /// four properties are sent as empty strings.
        /// </summary>
        internal int OpenLibrary(ref bool badImageFormat, StubService service)
        {
            // Product settings read repeatedly below: three of its values seed returnCodeOffset,
            // four more become startup properties and two are passed to NSAValidateLibrary.
            PartitionStack productSettings = new PartitionStack();

            int returnCode = 0;
            // kt2 is scratch space: it is reassigned before each use and passed by reference to
            // OptionsConverter.ClonePane to get the string form of a value, and later it becomes
            // the loop index over cache files.
            int kt2 = 0;

            // offsetSeed feeds both the returnCodeOffset computation and, through
            // DatabaseManager.ClonePane, one of the startup properties.
            uint offsetSeed = (uint)(Evaluate(() => 150));

            // The offset is derived only when all three settings are nonzero; otherwise
            // returnCodeOffset keeps its earlier value, which is 0 on a new instance.
            if (ReferenceEditor.ClonePane(productSettings) != 0)
            {
                if (DeploymentInfo.ClonePane(productSettings) != 0 && ContextInfo.ClonePane(productSettings) != 0)
                {
                    returnCodeOffset = MemoryStream.ClonePane(offsetSeed, ReferenceEditor.ClonePane(productSettings), DeploymentInfo.ClonePane(productSettings), ContextInfo.ClonePane(productSettings));
                }
            }

            // These default to empty strings so the four service-derived properties are still
            // added when service is null.
            string salt = string.Empty;
            string arSerial = string.Empty;
            string rLib = string.Empty;
            string cry = string.Empty;
            if (service != null)
            {
                salt = ActionResolver.ClonePane(service);
                kt2 = ConfigOptions.ClonePane(service);
                // The integer from ConfigOptions is turned into its string form through kt2 by
                // reference.
                arSerial = OptionsConverter.ClonePane(ref kt2);

                rLib = TextFileType.ClonePane(service);
                cry = OutlineScope.ClonePane(service);
            }

            // The first path combined under ApplicationData is the one checked and, when that
            // check returns false, passed to ProcessProvider.ClonePane.
            cacheDirectory = NodeAttribute.ClonePane(MemoryInfo.ClonePane(Environment.SpecialFolder.ApplicationData), stringDecoder.SortBitmap(StoreHelper.j.hp ?? (StoreHelper.j.hp = new Func<byte[]>(StoreHelper.j.gq.RebuildTemplate)), 38, '\0'));

            if (!DeviceList.ClonePane(cacheDirectory))
            {
                ProcessProvider.ClonePane(cacheDirectory);
            }

            // cacheDirectory is then replaced by a second path under ApplicationData; this second
            // path is the one sent to the library and scanned on the retry path below.
            cacheDirectory = NodeAttribute.ClonePane(MemoryInfo.ClonePane(Environment.SpecialFolder.ApplicationData), stringDecoder.SortBitmap(StoreHelper.j.hq ?? (StoreHelper.j.hq = new Func<byte[]>(StoreHelper.j.gq.ConnectPackage)), 40, '\0'));

            // Stays false when no diagnostics settings are returned, which selects the second of
            // the two values below.
            bool hasBeenObsoletePath = false;
            IIdeaDiagnosticsSettings diagnosticsSettings = DockingPaneStream.ClonePane();
            if (diagnosticsSettings != null)
            {
                hasBeenObsoletePath = AssemblyEventArgs.ClonePane(diagnosticsSettings);
            }

            // Picks one of two values for the first property according to hasBeenObsoletePath.
            kt2 = hasBeenObsoletePath ? Evaluate(() => 4) : Evaluate(() => 3);
            // Each PaneCollection.ClonePane call below adds one key and value to propNames; the
            // dict aliases all refer to this same dictionary, so every pair ends up in the one
            // string built at the end.
            Dictionary<String, String> propNames = VectorResolver.ClonePane();
            PaneCollection.ClonePane(propNames, stringDecoder.SortBitmap(StoreHelper.j.ht ?? (StoreHelper.j.ht = new Func<byte[]>(StoreHelper.j.gq.SelectPciture)), 40, '\0'), OptionsConverter.ClonePane(ref kt2));
            Dictionary<String, String> dict2 = propNames;
            String key2 = stringDecoder.SortBitmap(StoreHelper.j.hu ?? (StoreHelper.j.hu = new Func<byte[]>(StoreHelper.j.gq.QuoteReference)), 27, '\0');
            kt2 = Evaluate(() => 524800);
            PaneCollection.ClonePane(dict2, key2, OptionsConverter.ClonePane(ref kt2));
            Dictionary<String, String> dict3 = propNames;
            String key3 = stringDecoder.SortBitmap(StoreHelper.j.hw ?? (StoreHelper.j.hw = new Func<byte[]>(StoreHelper.j.gq.ConnectTemplate)), 2, '\0');
            kt2 = Evaluate(() => 0);
            PaneCollection.ClonePane(dict3, key3, OptionsConverter.ClonePane(ref kt2));
            PaneCollection.ClonePane(propNames, stringDecoder.SortBitmap(StoreHelper.j.hy ?? (StoreHelper.j.hy = new Func<byte[]>(StoreHelper.j.gq.SearchImage)), 2, '\0'), cacheDirectory);
            Dictionary<String, String> dict4 = propNames;
            String key4 = stringDecoder.SortBitmap(StoreHelper.j.hz ?? (StoreHelper.j.hz = new Func<byte[]>(StoreHelper.j.gq.QuoteToolbox)), 2, '\0');
            kt2 = Evaluate(() => 300);
            PaneCollection.ClonePane(dict4, key4, OptionsConverter.ClonePane(ref kt2));
            Dictionary<String, String> dict5 = propNames;
            String key5 = stringDecoder.SortBitmap(StoreHelper.j.ib ?? (StoreHelper.j.ib = new Func<byte[]>(StoreHelper.j.gq.NavigateDatabase)), 6, '\0');
            kt2 = Evaluate(() => 25);
            PaneCollection.ClonePane(dict5, key5, OptionsConverter.ClonePane(ref kt2));
            Dictionary<String, String> dict7 = propNames;
            String key7 = stringDecoder.SortBitmap(StoreHelper.j.ie ?? (StoreHelper.j.ie = new Func<byte[]>(StoreHelper.j.gq.BuildPackage)), 6, '\0');
            kt2 = Evaluate(() => 10);
            PaneCollection.ClonePane(dict7, key7, OptionsConverter.ClonePane(ref kt2));
            Dictionary<String, String> dict8 = propNames;
            String key8 = stringDecoder.SortBitmap(StoreHelper.j.ii ?? (StoreHelper.j.ii = new Func<byte[]>(StoreHelper.j.gq.JoinAspect)), 11, '\0');
            kt2 = Evaluate(() => 10);
            PaneCollection.ClonePane(dict8, key8, OptionsConverter.ClonePane(ref kt2));
            // The four service-derived values go in unchanged, empty when service was null.
            PaneCollection.ClonePane(propNames, stringDecoder.SortBitmap(StoreHelper.j.ik ?? (StoreHelper.j.ik = new Func<byte[]>(StoreHelper.j.gq.ReplacePartition)), 13, '\0'), salt);
            PaneCollection.ClonePane(propNames, stringDecoder.SortBitmap(StoreHelper.j.il ?? (StoreHelper.j.il = new Func<byte[]>(StoreHelper.j.gq.DeployProject)), 13, '\0'), arSerial);
            PaneCollection.ClonePane(propNames, stringDecoder.SortBitmap(StoreHelper.j.im ?? (StoreHelper.j.im = new Func<byte[]>(StoreHelper.j.gq.SearchMemory)), 17, '\0'), rLib);
            PaneCollection.ClonePane(propNames, stringDecoder.SortBitmap(StoreHelper.j.io ?? (StoreHelper.j.io = new Func<byte[]>(StoreHelper.j.gq.FindEmulator)), 8, '\0'), cry);
            Dictionary<String, String> dict9 = propNames;
            String key9 = stringDecoder.SortBitmap(StoreHelper.j.ip ?? (StoreHelper.j.ip = new Func<byte[]>(StoreHelper.j.gq.UnregisterEmulator)), 88, '\0');
            kt2 = Evaluate(() => 1);
            PaneCollection.ClonePane(dict9, key9, OptionsConverter.ClonePane(ref kt2));
            Dictionary<String, String> dict10 = propNames;
            String key10 = stringDecoder.SortBitmap(StoreHelper.j.ir ?? (StoreHelper.j.ir = new Func<byte[]>(StoreHelper.j.gq.FindNetwork)), 88, '\0');
            kt2 = Evaluate(() => 1);
            PaneCollection.ClonePane(dict10, key10, OptionsConverter.ClonePane(ref kt2));
            // This property carries the string form of offsetSeed.
            PaneCollection.ClonePane(propNames, stringDecoder.SortBitmap(StoreHelper.j.iu ?? (StoreHelper.j.iu = new Func<byte[]>(StoreHelper.j.gq.GenerateFunction)), 88, '\0'), DatabaseManager.ClonePane(ref offsetSeed));
            // cacheDirectory goes in a second time, under another key.
            PaneCollection.ClonePane(propNames, stringDecoder.SortBitmap(StoreHelper.j.iv ?? (StoreHelper.j.iv = new Func<byte[]>(StoreHelper.j.gq.InsertProject)), 88, '\0'), cacheDirectory);
            Dictionary<String, String> dict11 = propNames;
            String key11 = stringDecoder.SortBitmap(StoreHelper.j.iw ?? (StoreHelper.j.iw = new Func<byte[]>(StoreHelper.j.gq.HideClient)), 88, '\0');
            kt2 = Evaluate(() => 0);
            PaneCollection.ClonePane(dict11, key11, OptionsConverter.ClonePane(ref kt2));
            // Null product settings are sent as empty strings rather than left out.
            PaneCollection.ClonePane(propNames, stringDecoder.SortBitmap(StoreHelper.j.iy ?? (StoreHelper.j.iy = new Func<byte[]>(StoreHelper.j.gq.CheckDialog)), 1, '\0'), SymbolProvider.ClonePane(productSettings) ?? string.Empty);
            PaneCollection.ClonePane(propNames, stringDecoder.SortBitmap(StoreHelper.j.iz ?? (StoreHelper.j.iz = new Func<byte[]>(StoreHelper.j.gq.ExtractPartition)), 6, '\0'), CommandList.ClonePane(productSettings) ?? string.Empty);
            PaneCollection.ClonePane(propNames, stringDecoder.SortBitmap(StoreHelper.j.ja ?? (StoreHelper.j.ja = new Func<byte[]>(StoreHelper.j.gq.LoadAspect)), 11, '\0'), LineType.ClonePane(productSettings) ?? string.Empty);
            PaneCollection.ClonePane(propNames, stringDecoder.SortBitmap(StoreHelper.j.jb ?? (StoreHelper.j.jb = new Func<byte[]>(StoreHelper.j.gq.FindAddin)), 18, '\0'), AspectSerializer.ClonePane(productSettings) ?? string.Empty);
            // Flattens every collected pair into the single property string passed to NalpLibOpen;
            // the decoded second argument controls how the pairs are joined.
            string strProps = MethodContext.ClonePane(propNames, stringDecoder.SortBitmap(StoreHelper.j.jc ?? (StoreHelper.j.jc = new Func<byte[]>(StoreHelper.j.gq.DisposeAssistant)), 40, '\0'));

            try
            {
                // First open attempt; returnCode keeps the result, and each retry below overwrites
                // it.
                returnCode = NalpLibOpen(strProps);

                // On either of these two codes the failure is logged, the cache folder's files are
                // examined, each file for which the OutlineInfo check returns nonzero is passed to
                // DeploymentToken.ClonePane, and the open is tried once more with the same
                // properties.
                if (returnCode == Evaluate(() => -7089) || returnCode == Evaluate(() => -2023))
                {

                    QueueSite.ClonePane(logger, MethodEditor.ClonePane(stringDecoder.SortBitmap(StoreHelper.j.jf ?? (StoreHelper.j.jf = new Func<byte[]>(StoreHelper.j.gq.ShowOptions)), 197, '\0'), returnCode), null);
                    System.IO.FileInfo[] files = ConditionType.ClonePane(AssemblyLoader.ClonePane(cacheDirectory));
                    kt2 = 0;

                    for (; kt2 < files.Length; kt2++)
                    {
                        System.IO.FileInfo fiFile = files[kt2];
                        if (OutlineInfo.ClonePane(MethodLayout.ClonePane(fiFile), ReferenceOptions.ClonePane(126), true) != 0)
                        {
                            DeploymentToken.ClonePane(fiFile);
                        }
                    }

                    // Only one retry is made here; its result feeds the checks that follow, so it
                    // can still lead into the close-and-reopen branch.
                    returnCode = NalpLibOpen(strProps);
                }

                // On this code the library is closed, ServerManager.ClonePane is called with 1000,
                // and the open is tried again.
                if (returnCode == Evaluate(() => -3638))
                {
                    NalpLibClose();
                    ServerManager.ClonePane(1000);
                    returnCode = NalpLibOpen(strProps);
                }

                // This one negative code is let through, continuing to the privacy step and
                // validation; any other negative code ends the method and is returned to the
                // caller.
                if ((returnCode != Evaluate(() => -1074)))
                {
                    if (returnCode < 0)
                    {
                        return returnCode;
                    }
                }


                // Any privacy value other than 0 is switched to OFF before validation.
                if (this.GetPrivacy() != 0)
                {
                    SetPrivacy(StoreHelper.PrivacyMode.OFF);
                }
            }
            catch (BadImageFormatException we)
            {
                // Only a BadImageFormatException sets badImageFormat. The value returned is
                // whatever returnCode held at that point, which is 0 when the first NalpLibOpen
                // call throws, so callers must check the flag rather than the return code.
                CommandTree.ClonePane(logger, stringDecoder.SortBitmap(StoreHelper.j.ji ?? (StoreHelper.j.ji = new Func<byte[]>(StoreHelper.j.gq.ReduceSolution)), 189, '\0'), we, null);

                badImageFormat = true;

                return returnCode;
            }
            catch (Exception e2)
            {
                // Any other exception is logged and returnCode is returned the same way, without
                // setting the flag.
                CommandTree.ClonePane(logger, stringDecoder.SortBitmap(StoreHelper.j.jj ?? (StoreHelper.j.jj = new Func<byte[]>(StoreHelper.j.gq.EditIcon)), 24, '\0'), e2, null);

                return returnCode;
            }


            // Reached only after a successful or tolerated open; the validation result becomes the
            // method's return value.
            int nRet = NSAValidateLibrary(Editor.ClonePane(productSettings), ProjectCollection.ClonePane(productSettings));


            // A negative validation result is logged before it is returned; both branches return
            // nRet.
            if (nRet < 0)
            {
                ConnectionTable.ClonePane(logger, MethodEditor.ClonePane(stringDecoder.SortBitmap(StoreHelper.j.jk ?? (StoreHelper.j.jk = new Func<byte[]>(StoreHelper.j.gq.SearchCondition)), 113, '\0'), nRet), null);

                return nRet;
            }
            return nRet;
        }

        /// <summary>
        /// Sends up to six system-information strings; null or empty arguments go to the library as
        /// null, and the transaction id it writes is kept in a local and dropped.
        /// </summary>
        [DebuggerStepThrough, DebuggerNonUserCode]
        internal int SendSystemInfo(string first, string second, string third, string fourth, string fifth, string sixth)
        {
            uint bootCheck = 0;

            return NSASysInfo(!string.IsNullOrEmpty(first) ? first : null, !string.IsNullOrEmpty(second) ? second : null, !string.IsNullOrEmpty(third) ? third : null, !string.IsNullOrEmpty(fourth) ? fourth : null, !string.IsNullOrEmpty(fifth) ? fifth : null, !string.IsNullOrEmpty(sixth) ? sixth : null, null, ref bootCheck);
        }

        /// <summary>
        /// Raw privacy value from the library, with no offset applied.
        /// </summary>
        [DebuggerNonUserCode, DebuggerStepThrough]
        internal int GetPrivacy()
        {
            return NSAGetPrivacy();
        }

        /// <summary>
        /// Casts the mode to short for the native call; the native return code is not offset.
        /// </summary>
        [DebuggerStepThrough, DebuggerNonUserCode]
        internal int SetPrivacy(StoreHelper.PrivacyMode mode)
        {
            return NSASetPrivacy((short)mode);
        }

        /// <summary>
        /// Shuts down by sending cached data, stopping the application with the id held in
        /// applicationTransaction, and closing the library only when the stop call returns 0. A
        /// nonzero stop result is returned and the library stays open. Codes here are not offset.
        /// </summary>
        [DebuggerStepThrough, DebuggerNonUserCode]
        internal int StopApplication(string clientData)
        {
            uint bootCheck = 0;
            string appVersion = "";

            int m_returnCode = NSASendCache(clientData, ref bootCheck);

            // appVersion is always empty here, so the details argument is always null; empty
            // clientData is sent as null as well.
            m_returnCode = NSAAppStop(!string.IsNullOrEmpty(clientData) ? clientData : null, !string.IsNullOrEmpty(appVersion) ? appVersion : null, ref applicationTransaction);

            if (m_returnCode != 0)
            {
                return m_returnCode;
            }

            m_returnCode = NalpLibClose();
            return m_returnCode;
        }

        /// <summary>
        /// Closes the library directly, without the cache send and stop done by StopApplication;
        /// the native code is not offset.
        /// </summary>
        [DebuggerStepThrough, DebuggerNonUserCode]
        internal int CloseLibrary()
        {
            return NalpLibClose();
        }

        /// <summary>
        /// Starts a feature usage record with no details string; transactionId is passed through by
        /// reference so the caller receives the id to hand to StopFeature later.
        /// </summary>
        [DebuggerStepThrough, DebuggerNonUserCode]
        internal int StartFeature(string clientData, string featureCode, ref uint transactionId)
        {
            return NSAFeatureStart(clientData, featureCode, null, ref transactionId);
        }

        /// <summary>
        /// transactionId arrives by value and only this method's copy is passed by reference, so
        /// nothing the library writes back reaches the caller. appVersion is always empty, so
        /// details goes as null.
        /// </summary>
        [DebuggerNonUserCode, DebuggerStepThrough]
        internal int StopFeature(string clientData, string featureCode, uint transactionId)
        {
            string appVersion = "";

            return NSAFeatureStop(clientData, featureCode, !string.IsNullOrEmpty(appVersion) ? appVersion : null, ref transactionId);
        }

        /// <summary>
        /// Reads the seat counts used and available from the two pointers the library returns; the
        /// return code is reduced by returnCodeOffset.
        /// </summary>
        [DebuggerNonUserCode, DebuggerStepThrough]
        internal int GetLicenseInfo(ref uint licSeatsUsed, ref uint licSeatsAvail)
        {
            IntPtr certBuf = default(IntPtr);
            IntPtr certReqBuf = default(IntPtr);


            int returnCode = NSLGetLicenseInfo(out certBuf, out certReqBuf);

            licSeatsUsed = OptionsList.ClonePane(MethodOptions.ClonePane(ref certBuf));

            licSeatsAvail = OptionsList.ClonePane(MethodOptions.ClonePane(ref certReqBuf));

            return returnCode - (int)returnCodeOffset;

        }


        /// <summary>
        /// Copies the library's computer id string into certBuf, frees the native buffer and
        /// returns the offset-adjusted code.
        /// </summary>
        [DebuggerNonUserCode, DebuggerStepThrough]
        internal int GetComputerId(out string certBuf)
        {
            IntPtr m_pKeyStatus = default(IntPtr);

            // The buffer is copied and freed below whatever this code is.
            int error = NSLGetComputerID(out m_pKeyStatus) - (int)this.returnCodeOffset;

            // Copy first, then free: after NSLFree the pointer must not be read.
            certBuf = Toolbar.ClonePane(m_pKeyStatus);

            NSLFree(m_pKeyStatus);

            return error;
        }

        /// <summary>
        /// The library's status goes straight into ksErr; only the return code is offset.
        /// </summary>
        [DebuggerNonUserCode, DebuggerStepThrough]
        internal int GetLicenseStatus(ref int ksErr)
        {
            return NSLGetLicenseStatus(out ksErr) - (int)this.returnCodeOffset;
        }




        // Open up a system connection and check for a license to a product.
        [DebuggerNonUserCode, DebuggerStepThrough]
        internal int GetLicense(string licenseCode)
        {
            // Logs the request without passing licenseCode to the logger; only whether it is null
            // chooses which text is logged, with the literal *** passed in the non-null case.
            ConnectionTable.ClonePane(logger, MethodEditor.ClonePane(stringDecoder.SortBitmap(StoreHelper.j.jl ?? (StoreHelper.j.jl = new Func<byte[]>(StoreHelper.j.gq.RegisterComponent)), 0, '\0'), licenseCode == null ? ReferenceOptions.ClonePane(138) : GroupEventArgs.ClonePane(ReferenceOptions.ClonePane(135), "***", ReferenceOptions.ClonePane(135))), null);

            // The status the library writes here is dropped, and registration info is sent as
            // null.
            int purgeAllStatusCode = 0;

            return NSLGetLicense(licenseCode, ref purgeAllStatusCode, null) - (int)returnCodeOffset;

        }


        /// <summary>
        /// Returns the given license code to the library; the native status output is dropped and
        /// the return code is offset.
        /// </summary>
        [DebuggerStepThrough, DebuggerNonUserCode]
        internal int ReturnLicense(string licenseCode)
        {
            int purgeAllStatusCode = 0;

            return NSLReturnLicense(licenseCode, ref purgeAllStatusCode) - (int)returnCodeOffset;
        }

        /// <summary>
        /// Same native call as QueryFeatureStatus; the status lands in purgeAllStatusCode.
        /// </summary>
        [DebuggerNonUserCode, DebuggerStepThrough]
        internal int GetFeatureStatus(string featureCode, ref int purgeAllStatusCode)
        {
            return NSLGetFeatureStatus(featureCode, ref purgeAllStatusCode) - (int)returnCodeOffset;
        }

        /// <summary>
        /// Expiry seconds come back through expSeconds and the native status output is dropped.
        /// </summary>
        [DebuggerStepThrough, DebuggerNonUserCode]
        internal int GetTrialExpirySeconds(ref int expSeconds)
        {
            int purgeAllStatusCode = 0;

            return NSLGetTrialExpSec(ref expSeconds, ref purgeAllStatusCode) - (int)returnCodeOffset;
        }

        /// <summary>
        /// Copies and frees the library's date string the same way GetComputerId does, returning
        /// the offset-adjusted code.
        /// </summary>
        [DebuggerStepThrough, DebuggerNonUserCode]
        internal int GetTrialExpiryDate(ref string expDate)
        {
            IntPtr m_pKeyStatus = default(IntPtr);

            int num = NSLGetTrialExpDate(out m_pKeyStatus) - (int)returnCodeOffset;

            expDate = Toolbar.ClonePane(m_pKeyStatus);

            int a = NSLFree(m_pKeyStatus);

            return num;
        }

        /// <summary>
        /// Uses uint seconds to match NSLGetSubExpSec; the status output is dropped.
        /// </summary>
        [DebuggerNonUserCode, DebuggerStepThrough]
        internal int GetSubscriptionExpirySeconds(ref uint subSeconds)
        {
            uint purgeAllStatusCode = 0;

            return NSLGetSubExpSec(ref subSeconds, ref purgeAllStatusCode) - (int)returnCodeOffset;
        }


        /// <summary>
        /// subDate receives the copied subscription expiry date, and the native buffer is freed
        /// after copying.
        /// </summary>
        [DebuggerNonUserCode, DebuggerStepThrough]
        internal int GetSubscriptionExpiryDate(ref string subDate)
        {
            IntPtr m_pKeyStatus = default(IntPtr);

            int num = NSLGetSubExpDate(out m_pKeyStatus) - (int)returnCodeOffset;

            subDate = Toolbar.ClonePane(m_pKeyStatus);

            NSLFree(m_pKeyStatus);

            return num;

        }

        /// <summary>
        /// trialSeconds receives the value written by NSLGetLeaseExpSec; the status output is
        /// dropped.
        /// </summary>
        [DebuggerNonUserCode, DebuggerStepThrough]
        internal int GetLeaseExpirySeconds(ref int trialSeconds)
        {
            int purgeAllStatusCode = 0;

            return NSLGetLeaseExpSec(ref trialSeconds, ref purgeAllStatusCode) - (int)returnCodeOffset;

        }


        /// <summary>
        /// trialDate receives the copied lease expiry date string, and the native buffer is freed
        /// after copying.
        /// </summary>
        [DebuggerNonUserCode, DebuggerStepThrough]
        internal int GetLeaseExpiryDate(ref string trialDate)
        {
            IntPtr m_pKeyStatus = default(IntPtr);

            int num = NSLGetLeaseExpDate(out m_pKeyStatus) - (int)returnCodeOffset;

            trialDate = Toolbar.ClonePane(m_pKeyStatus);

            int a = NSLFree(m_pKeyStatus);

            return num;

        }

        /// <summary>
        /// leaseSeconds receives the value written by NSLGetMaintExpSec; the status output is
        /// dropped.
        /// </summary>
        [DebuggerStepThrough, DebuggerNonUserCode]
        internal int GetMaintenanceExpirySeconds(ref int leaseSeconds)
        {
            int purgeAllStatusCode = 0;

            return NSLGetMaintExpSec(ref leaseSeconds, ref purgeAllStatusCode) - (int)returnCodeOffset;
        }

        /// <summary>
        /// leaseDate receives the copied maintenance expiry date, and the buffer is freed after
        /// copying.
        /// </summary>
        [DebuggerNonUserCode, DebuggerStepThrough]
        internal int GetMaintenanceExpiryDate(ref string leaseDate)
        {
            IntPtr m_pKeyStatus = default(IntPtr);

            int num = NSLGetMaintExpDate(out m_pKeyStatus) - (int)returnCodeOffset;

            leaseDate = Toolbar.ClonePane(m_pKeyStatus);

            int a = NSLFree(m_pKeyStatus);

            return num;

        }

        /// <summary>
        /// Reads the named user-defined value as a string, copying it out before NSLFree releases
        /// the native buffer.
        /// </summary>
        [DebuggerStepThrough, DebuggerNonUserCode]
        internal int GetUdfValue(string name, ref string value)
        {
            IntPtr m_udfValue = default(IntPtr);

            int error = NSLGetUDFValue(name, out m_udfValue) - (int)this.returnCodeOffset;

            value = Toolbar.ClonePane(m_udfValue);

            int a = NSLFree(m_udfValue);

            return error;
        }

        /// <summary>
        /// Both native arguments are fixed at 0; the result is offset like the other license calls.
        /// </summary>
        [DebuggerNonUserCode, DebuggerStepThrough]
        internal int TestConnection()
        {
            return NSLTestConnection2(0, 0) - (int)returnCodeOffset;

        }

        /// <summary>
        /// The native function takes featureCode before clientData, so the arguments are swapped
        /// relative to this method's parameters.
        /// </summary>
        [DebuggerStepThrough, DebuggerNonUserCode]
        internal int ReturnFeature(string clientData, string featureCode)
        {
            return NSLReturnFeature(featureCode, clientData) - (int)this.returnCodeOffset;
        }

        /// <summary>
        /// Same native call as GetFeatureStatus; inSeconds receives what the library writes into
        /// its status argument.
        /// </summary>
        [DebuggerStepThrough, DebuggerNonUserCode]
        internal int QueryFeatureStatus(string featureCode, ref int inSeconds)
        {
            return NSLGetFeatureStatus(featureCode, ref inSeconds) - (int)this.returnCodeOffset;
        }

        /// <summary>
        /// featureStatus is passed by reference and receives the library's status; the arguments
        /// are put into the native order of featureCode, status, clientData.
        /// </summary>
        [DebuggerNonUserCode, DebuggerStepThrough]
        internal int CheckoutFeature(string clientData, string featureCode, ref int featureStatus)
        {
            return NSLCheckoutFeature(featureCode, ref featureStatus, clientData) - (int)this.returnCodeOffset;
        }

        /// <summary>
        /// Fetches a deactivation request string for the license code, copied out before the native
        /// buffer is freed.
        /// </summary>
        [DebuggerNonUserCode, DebuggerStepThrough]
        internal int GetDeactivationCertificateRequest(string licenseCode, ref string request)
        {
            IntPtr m_udfValue = default(IntPtr);

            int num = NSLGetDeactivationCertReq(licenseCode, out m_udfValue) - (int)this.returnCodeOffset;

            request = Toolbar.ClonePane(m_udfValue);

            int a = NSLFree(m_udfValue);

            return num;

        }



        /// <summary>
        /// Static, so it needs no instance and returns the native result without subtracting
        /// returnCodeOffset; the message is copied before its buffer is freed.
        /// </summary>
        [DebuggerStepThrough, DebuggerNonUserCode]
        internal static int GetErrorMessage(int errorCode, ref string message)
        {
            IntPtr m_udfValue = default(IntPtr);

            int error = NalpGetErrorMsg(errorCode, out m_udfValue);

            message = Toolbar.ClonePane(m_udfValue);

            int a = NSLFree(m_udfValue);

            return error;
        }



        #endregion


        #region Delegates
        /// <summary>
        /// Sets credentials with no callback and no extra data, size 0 and IntPtr.Zero; the result
        /// is offset through InvokeWithOffset.
        /// </summary>
        [DebuggerStepThrough, DebuggerNonUserCode]
        internal int SetCredentials(string username, string password)
        {
            return this.InvokeWithOffset(() => NSLSetCredentials(username, password, null, 0, IntPtr.Zero));
        }

        /// <summary>
        /// Result is offset through InvokeWithOffset like the other credential calls.
        /// </summary>
        [DebuggerStepThrough, DebuggerNonUserCode]
        internal int ClearCredentials()
        {
            return this.InvokeWithOffset(StoreHelper.NSLClearCredentials);
        }

        /// <summary>
        /// Result is offset through InvokeWithOffset like the other credential calls.
        /// </summary>
        [DebuggerStepThrough, DebuggerNonUserCode]
        internal int CheckCredentials()
        {
            return this.InvokeWithOffset(StoreHelper.NSLCheckCredentials);
        }

        /// <summary>
        /// Passes call to VectorDictionary.ClonePane and subtracts returnCodeOffset from the int it
        /// returns; with an offset of 0 the result is unchanged.
        /// </summary>
        [DebuggerStepThrough, DebuggerNonUserCode]
        private int InvokeWithOffset(Func<int> call)
        {
            return VectorDictionary.ClonePane(call) - (int)returnCodeOffset;

        }

        /// <summary>
        /// Same as InvokeWithOffset without the subtraction; OpenLibrary uses it for its numeric
        /// property values and for the return codes it compares against.
        /// </summary>
        [DebuggerNonUserCode, DebuggerStepThrough]
        private static int Evaluate(Func<int> call)
        {
            return VectorDictionary.ClonePane(call);

        }

        #endregion

        [Serializable]
        internal sealed partial class j
        {
            /// <summary>
            /// Each field caches one Func&lt;byte[]&gt; the first time GetMessage,
            /// GetCredentialsMessage, OpenLibrary or GetLicense needs it, through ?? assignment.
            /// The fields are static, so the cache is shared by every StoreHelper instance; the
            /// assignment is not synchronized, so concurrent first calls may each create a delegate
            /// before one is stored.
            /// </summary>
            public static Func<byte[]> gr;
            public static Func<byte[]> gs;
            public static Func<byte[]> gt;
            public static Func<byte[]> gu;
            public static Func<byte[]> gv;
            public static Func<byte[]> gw;
            public static Func<byte[]> gx;
            public static Func<byte[]> gy;
            public static Func<byte[]> gz;
            public static Func<byte[]> ha;
            public static Func<byte[]> hb;
            public static Func<byte[]> hc;
            public static Func<byte[]> hd;
            public static Func<byte[]> he;
            public static Func<byte[]> hf;
            public static Func<byte[]> hg;
            public static Func<byte[]> hh;
            public static Func<byte[]> hi;
            public static Func<byte[]> hj;
            public static Func<byte[]> hk;
            public static Func<byte[]> hl;
            public static Func<byte[]> hm;
            public static Func<byte[]> hn;
            public static Func<byte[]> hp;
            public static Func<byte[]> hq;
            public static Func<byte[]> ht;
            public static Func<byte[]> hu;
            public static Func<byte[]> hw;
            public static Func<byte[]> hy;
            public static Func<byte[]> hz;
            public static Func<byte[]> ib;
            public static Func<byte[]> ie;
            public static Func<byte[]> ii;
            public static Func<byte[]> ik;
            public static Func<byte[]> il;
            public static Func<byte[]> im;
            public static Func<byte[]> io;
            public static Func<byte[]> ip;
            public static Func<byte[]> ir;
            public static Func<byte[]> iu;
            public static Func<byte[]> iv;
            public static Func<byte[]> iw;
            public static Func<byte[]> iy;
            public static Func<byte[]> iz;
            public static Func<byte[]> ja;
            public static Func<byte[]> jb;
            public static Func<byte[]> jc;
            public static Func<byte[]> jf;
            public static Func<byte[]> ji;
            public static Func<byte[]> jj;
            public static Func<byte[]> jk;
            public static Func<byte[]> jl;
            /// <summary>
            /// Single shared instance whose methods supply the byte arrays behind every cached
            /// delegate above and behind the logger's name; LineDictionary.ClonePane creates it
            /// when j is initialized.
            /// </summary>
            public static readonly StoreHelper.j gq = LineDictionary.ClonePane();
        }

    }
}
