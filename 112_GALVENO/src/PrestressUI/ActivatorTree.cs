/*
 * Wraps a native licensing library, loaded from the DLL named in the dataList constant, and
 * exposes its license, feature, trial, subscription, lease, maintenance and application start/stop
 * calls as instance methods. These methods turn strings into byte arrays and turn native string
 * pointers back into managed text. A session begins with the setup method that takes a ref bool
 * and a NodeCollection: it may derive the activeHandler offset, builds a keyed parameter set,
 * opens the library with the serialized set and then validates the library. ShowAction and the
 * string-taking shutdown method share transactionId between the application start and stop calls.
 * Most instance wrappers subtract activeHandler from the native status, so with the default of 0
 * native codes pass through unchanged.
 */
namespace GALVENO.PrestressUI {
    using System;
    using System.CodeDom.Compiler;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.IO;
    using System.Windows;

    /// <summary>
    /// Provides a number of methods to manage product licenses
    /// and create Licence Module sessions.
    /// This class uses unmanaged code to activate the licensing
    /// functionality.
    /// </summary>
    internal sealed class ActivatorTree {
        
        /// <summary>
        /// Every DllImport below takes its library from this one name. The runtime loads the DLL on
        /// the first extern call. A binary of the wrong format surfaces as BadImageFormatException,
        /// which the setup method catches.
        /// </summary>
        private const string dataList = "ShaferFilechck.DLL";

        /// <summary>
        /// Written by the application start call in ShowAction and passed back by ref to the
        /// application stop call in the shutdown method. Both must therefore run on the same
        /// instance, start before stop. It begins at 0.
        /// </summary>
        uint transactionId;
        /// <summary>
        /// Offset subtracted from most native statuses before they are returned. It stays 0 unless
        /// setup finds three nonzero values, in which case ControlScope.InsertFunction derives it.
        /// With 0, a native 0 stays 0; an offset of 5 would turn a native 0 into -5. Methods with a
        /// parameter of the same name reach it as this.activeHandler.
        /// </summary>
        uint activeHandler;
        /// <summary>
        /// Set twice during setup. The second value is the one kept: it is stored under two
        /// parameter keys and is the base for the file scan when the open returns a retry code.
        /// </summary>
        private string configPath;

        /// <summary>
        /// Static and shared by all instances. Every key, path segment and text value in this class
        /// comes from its SaveOutline, called with a generator, an integer and a NUL character.
        /// </summary>
        private static DomainProvider domainProvider = new DomainProvider();

        /// <summary>
        /// Callback signature accepted by the credential-setting entry point. DriveProvider, the
        /// only caller in this class, passes null for it.
        /// </summary>
        internal delegate Int32 CommandType(string username, string password,
                                       IntPtr data, ref string authToken, 
                                       Int32 outDataSize, ref IntPtr outData);

        /// <summary>
        /// Error codes of product activation.
        /// </summary>
        internal enum PluginEditor : int {
			/// <summary>
			/// Normal LTCO 
			/// </summary>
			[DescriptionAttribute("Normal LTCO")]
			PROD_LTCO_AUTHORIZED = 51,
			/// <summary>
			/// Online concurrency LTCO 
			/// </summary>
			[DescriptionAttribute("Online concurrency LTCO")]
			PROD_LTCO_CONCURRENT = 53,
			/// <summary>
			/// NetworkMaster.
			/// </summary>
			[DescriptionAttribute("NetworkMaster")]
			  PROD_LTCO_ACCOUNT = 54,
			/// <summary>
			/// ABL concurrent LTCO 
			/// </summary>
			[DescriptionAttribute("ABL concurrent LTCO")]
			PROD_LTCO_ACCOUNT_CONCURRENT = 55,
			/// <summary>
			/// NetworkMaster.
			/// </summary>
			[DescriptionAttribute("NetworkMaster")]
			PROD_NETWORK_MASTER =         16,
			/// <summary>
			/// ActivatedNetworkLTCO.
			/// </summary>
			[DescriptionAttribute("ActivatedNetworkLTCO")]
			PROD_NETWORK_LTCO = 15,
			/// <summary>
			/// ActivatedNetwork.
			/// </summary>
			[DescriptionAttribute("ActivatedNetwork")]
			PROD_NETWORK =               14, 
			
			/// <summary>
			/// ActivatedABL.
			/// </summary>
			[DescriptionAttribute("ActivatedABL")]
			PROD_ABL =                  4,
			/// <summary>
			/// ActivatedABLConcurrent.
			/// </summary>
			[DescriptionAttribute("ActivatedABLConcurrent")]
			PROD_ABL_CONCURRENT =       5,
			/// <summary>
			/// ActivatedConcurrent.
			/// </summary>
			[DescriptionAttribute("ActivatedConcurrent")]
			PROD_CONCURRENT =           3,
			/// <summary>
			/// InTrial.
			/// </summary>
			[DescriptionAttribute("InTrial")]
			PROD_INTRIAL =              2,
			/// <summary>
			/// Authorized.
			/// </summary>
			[DescriptionAttribute("Authorized")]
			PROD_AUTHORIZED =           1,
			/// <summary>
			/// Undetermined.
			/// </summary>
			[DescriptionAttribute("Undetermined")]
			PROD_UNDETERMINED =         0,
			
			/// <summary>
			/// Product has expired.
			/// </summary>
			[DescriptionAttribute("Product has expired")]
			PROD_PRODEXPIRED =          -1,
			
			/// <summary>
			/// Backtime Counter Tripped.
			/// </summary>
			[DescriptionAttribute("Backtime Counter Tripped")]
			PROD_BTCOUNTER =            -2,
			
			/// <summary>
			/// Feature not Authorised.
			/// </summary>
			[DescriptionAttribute("Feature not Authorised")]
			PROD_FAETURESWICHEDOFF =    -3,
			
			/// <summary>
			/// Feature/Product not Found.
			/// </summary>
			[DescriptionAttribute("Feature/Product not Found")]
			PROD_PRODFEATNOTFOUND =     -4,
			
			/// <summary>
			/// License doesn't verify.
			/// </summary>
			[DescriptionAttribute("License doesn't verify")]
			PROD_LICENSE_DOESNT_VERIFY =-5,
			
			/// <summary>
			/// Returned license to server.
			/// </summary>
			[DescriptionAttribute("Returned license to server")]
			PROD_RETURNED_LICENSE =     -6,
			
			/// <summary>
			/// Date set back too far.
			/// </summary>
			[DescriptionAttribute("Date set back too far")]
			PROD_DATE_SET_BACK_TOO_FAR =-7,
			
			/// <summary>
			/// Product in Invalid State.
			/// </summary>
			[DescriptionAttribute("Product in Invalid State")]
			PROD_INVALID_STATE =        -8,
			
			/// <summary>
			/// License is a activation receipt.
			/// </summary>
			[DescriptionAttribute("License is a activation receipt")]
			PROD_OFFLINELIC_RECEIPT =   -9,
			
			/// <summary>
			/// No Available Licenses.
			/// </summary>
			[DescriptionAttribute("No Available Licenses")]
			PROD_NO_LICENSES =          -50,
			/// <summary>
			/// Daemon Failed to Verify.
			/// </summary>
			[DescriptionAttribute("Daemon Failed to Verify")]
			PROD_DAEMON_VERIFY_FAILURE =-51,
			/// <summary>
			/// Daemon System ID Failure.
			/// </summary>
			[DescriptionAttribute("Daemon System ID Failure")]
			PROD_DAEMON_SYSTEMID_FAILURE=-52,
			/// <summary>
			/// Daemon didn't find metadata.
			/// </summary>
			[DescriptionAttribute("Daemon didn't find metadata")]
			PROD_DAEMON_MISSING_META=   -53,
			/// <summary>
			/// Shafer marked Simon invalid.
			/// </summary>
			[DescriptionAttribute("Shafer marked Simon invalid")]
			PROD_SHAFER_INVALID=        -60,
			/// <summary>
			/// ABL cached credentials need validattion
			/// </summary>
			[DescriptionAttribute("ABL cached credentials need validattion")]
			PROD_SHAFER_CREDCHECK=      -70,
			
			/// <summary>
			/// Error start.
			/// </summary>
			[DescriptionAttribute("Error start")]
			PROD_SERVER_ERROR_START =   100,
			
			/// <summary>
			/// Product is Inactive.
			/// </summary>
			[DescriptionAttribute("Product is InActive")]
			PROD_PRODINACTIVE =         -110,
			
			/// <summary>
			/// Invalid Trial Period.
			/// </summary>
			[DescriptionAttribute("Invalid Trial Period")]
			PROD_INVALIDTRIAL =         -111,
			
			/// <summary>
			/// ComputerID has already been activated.
			/// </summary>
			[DescriptionAttribute("ComputerID has already been activated")]
			PROD_COMPUTERIDALREADYACTIVE=-112,
			
			/// <summary>
			/// Trial Expired.
			/// </summary>
			[DescriptionAttribute("Trial Expired")]
			PROD_EXPIRED =              -113,
			
			/// <summary>
			/// LicenseCode is inactive.
			/// </summary>
			[DescriptionAttribute("LicenseCode is inactive")]
			PROD_LCINACTIVE =           -114,
			
			/// <summary>
			/// Number of Allowed Activations Exceeded.
			/// </summary>
			[DescriptionAttribute("Number of Allowed Activations Exceeded")]
			PROD_NOT_AUTHORIZED =       -115,
			
			/// <summary>
			/// Subscription Expired.
			/// </summary>
			[DescriptionAttribute("Subscription Expired")]
			PROD_SUBSCRIPTION_EXPIRED=  -116,

			/// <summary>
			/// Duplicate Device ID.
			/// </summary>
			[DescriptionAttribute("Duplicate Device ID")]
			PROD_DUPLICATE_DEVICE =     -117,
			
			/// <summary>
			/// Too Many Heartbeats Missed (Network).
			/// </summary>
			[DescriptionAttribute("Too Many Heartbeats Missed (Network)")]
			PROD_MISSED_HEARTBEATS =    -200,
			/// <summary>
			/// Seat Revoked By Daemon.
			/// </summary>
			[DescriptionAttribute("Seat Revoked By Daemon")]
			PROD_SEAT_REVOKED =         -201,
		}

		/// <summary>
		/// Feature status return values
		/// </summary>
		internal enum MemoryStream : int {
			/// <summary>
			/// Same -5 to 1 numbering as the pool status values below. FEATSTATUS_AUTH is the only
			/// positive value, and 0 means unset.
			/// </summary>
			FEATSTATUS_EXPIRED          = -5,
			FEATSTATUS_UNAUTH           = -4,
			FEATSTATUS_DENIED           = -3,
			FEATSTATUS_UNKNOWN          = -2,
			FEATSTATUS_ERROR            = -1,
			FEATSTATUS_UNSET            = 0,
			FEATSTATUS_AUTH             = 1,
		}

		/// <summary>
		/// Pool status return values
		/// </summary>
		internal enum PageService : int {
			/// <summary>
			/// Numbered one for one like the feature status values, so equal integers mean the same
			/// state in both enums.
			/// </summary>
			POOLSTATUS_EXPIRED          = -5,
			POOLSTATUS_UNAUTH           = -4,
			POOLSTATUS_DENIED           = -3,
			POOLSTATUS_UNKNOWN          = -2,
			POOLSTATUS_ERROR            = -1,
			POOLSTATUS_UNSET            = 0,
			POOLSTATUS_AUTH             = 1,
		}

		/// <summary>
		/// Backed by short because it is forwarded with a plain cast to the short parameter of the
		/// privacy setter. OFF, ON and NOT_SET therefore arrive as 0, 1 and 2.
		/// </summary>
		internal enum XmlFileContext : short {
			OFF                         = 0,
			ON                          = 1,
			NOT_SET                     = 2,
		}

		/// <summary>
		/// The externs below reuse a few method names and differ only by parameters, so C# overload
		/// resolution decides which EntryPoint a wrapper reaches. Changing an argument's type or
		/// count can silently bind a call to another native function. This one receives the
		/// serialized parameter bytes during setup.
		/// </summary>
		[System.Runtime.InteropServices.DllImportAttribute(dataList, EntryPoint="NalpLibOpen", 
			CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
		[DebuggerNonUserCode()]
		[DebuggerStepThrough]
		internal static extern int SaveOutline(byte[] dataList) ;

		/// <summary>
		/// Called by OrderResource directly, and by the shutdown method only after the application
		/// stop has returned 0.
		/// </summary>
		[System.Runtime.InteropServices.DllImportAttribute(dataList, EntryPoint="NalpLibClose", 
			CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
		[DebuggerNonUserCode()]
		[DebuggerStepThrough]
		internal static extern int SaveOutline() ;

		/// <summary>
		/// The status arrives through the out int. QuoteOptions(ref int) applies the offset to the
		/// call's own return value, not to the out value.
		/// </summary>
		[System.Runtime.InteropServices.DllImportAttribute(dataList, EntryPoint="NSLGetLicenseStatus", 
			CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
		[DebuggerNonUserCode()]
		[DebuggerStepThrough]
		internal static extern int SaveOutline(out Int32 dataList) ;

		/// <summary>
		/// Used by RebuildView, which passes 0 by ref and discards whatever the library writes
		/// back.
		/// </summary>
		[System.Runtime.InteropServices.DllImportAttribute(dataList, EntryPoint="NSLGetLicense", 
			CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
		[DebuggerNonUserCode()]
		[DebuggerStepThrough]
		internal static extern int InsertFunction(byte[] dataList, ref Int32 activeHandler, 
															 byte[] cancelMap) ;

		/// <summary>
		/// GenerateDirectory reaches this through DriveProvider, which supplies only the two byte
		/// arrays.
		/// </summary>
		[System.Runtime.InteropServices.DllImportAttribute(dataList, EntryPoint="NSLSetCredentials", 
			CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
		[DebuggerNonUserCode()]
		[DebuggerStepThrough]
		internal static extern int SaveOutline(byte[] dataList, byte[] activeHandler, GALVENO.PrestressUI.ActivatorTree.CommandType cancelMap, 
																 System.Int32 rootUri, System.IntPtr categoryID) ;

		/// <summary>
		/// Run by ChangeContext as a Func&lt;int&gt; handed to Plugin.InsertFunction rather than
		/// called directly.
		/// </summary>
		[System.Runtime.InteropServices.DllImportAttribute(dataList, EntryPoint="NSLCheckCredentials", 
			CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
		[DebuggerNonUserCode()]
		[DebuggerStepThrough]
		internal static extern int InsertFunction() ;

		/// <summary>
		/// Run the same way by ShowTemplate.
		/// </summary>
		[System.Runtime.InteropServices.DllImportAttribute(dataList, EntryPoint="NSLClearCredentials", 
			CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
		[DebuggerNonUserCode()]
		[DebuggerStepThrough]
		internal static extern int ListOutline() ;

		/// <summary>
		/// Both counters go by ref. QuoteOptions(ref uint) returns the first to the caller and
		/// drops the second.
		/// </summary>
		[System.Runtime.InteropServices.DllImportAttribute(dataList, EntryPoint="NSLGetSubExpSec", 
			CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
		[DebuggerNonUserCode()]
		[DebuggerStepThrough]
		internal static extern int QuoteOptions(ref uint dataList, ref uint activeHandler) ;

		/// <summary>
		/// Returns text through a native pointer. InsertFunction(ref string) copies that text and
		/// then frees the pointer.
		/// </summary>
		[System.Runtime.InteropServices.DllImportAttribute(dataList, EntryPoint="NSLGetSubExpDate", 
			CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
		[DebuggerNonUserCode()]
		[DebuggerStepThrough]
		internal static extern int SaveOutline(out IntPtr dataList) ;

		/// <summary>
		/// Wrapped by BatchBuildResource(ref int), which keeps only the first counter.
		/// </summary>
		[System.Runtime.InteropServices.DllImportAttribute(dataList, EntryPoint="NSLGetTrialExpSec", 
			CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
		[DebuggerNonUserCode()]
		[DebuggerStepThrough]
		internal static extern int BatchBuildResource(ref Int32 dataList, ref Int32 activeHandler) ;

		/// <summary>
		/// Wrapped by SaveOutline(ref string).
		/// </summary>
		[System.Runtime.InteropServices.DllImportAttribute(dataList, EntryPoint="NSLGetTrialExpDate", 
			CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
		[DebuggerNonUserCode()]
		[DebuggerStepThrough]
		internal static extern int InsertFunction(out IntPtr dataList) ;

		/// <summary>
		/// Wrapped by GenerateQueue(ref int), which keeps only the first counter.
		/// </summary>
		[System.Runtime.InteropServices.DllImportAttribute(dataList, EntryPoint="NSLGetLeaseExpSec", 
			CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
		[DebuggerNonUserCode()]
		[DebuggerStepThrough]
		internal static extern int GenerateQueue(ref Int32 dataList, ref Int32 activeHandler) ;

		/// <summary>
		/// Wrapped by ListOutline(ref string).
		/// </summary>
		[System.Runtime.InteropServices.DllImportAttribute(dataList, EntryPoint="NSLGetLeaseExpDate", 
			CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
		[DebuggerNonUserCode()]
		[DebuggerStepThrough]
		internal static extern int ListOutline(out IntPtr dataList) ;

		/// <summary>
		/// Wrapped by ViewOutline(ref int), which keeps only the first counter.
		/// </summary>
		[System.Runtime.InteropServices.DllImportAttribute(dataList, EntryPoint="NSLGetMaintExpSec", 
			CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
		[DebuggerNonUserCode()]
		[DebuggerStepThrough]
		internal static extern int ViewOutline(ref Int32 dataList, ref Int32 activeHandler) ;

		/// <summary>
		/// Wrapped by QuoteOptions(ref string).
		/// </summary>
		[System.Runtime.InteropServices.DllImportAttribute(dataList, EntryPoint="NSLGetMaintExpDate", 
			CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
		[DebuggerNonUserCode()]
		[DebuggerStepThrough]
		internal static extern int QuoteOptions(out IntPtr dataList) ;

		/// <summary>
		/// ReplaceDialog calls this with both arguments 0.
		/// </summary>
		[System.Runtime.InteropServices.DllImportAttribute(dataList, EntryPoint="NSLTestConnection2", 
			CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
		[DebuggerNonUserCode()]
		[DebuggerStepThrough]
		internal static extern int SearchContext(uint dataList, uint activeHandler) ;

		/// <summary>
		/// Wrapped by InsertFunction(string), which passes 0 by ref and ignores what comes back in
		/// it.
		/// </summary>
		[System.Runtime.InteropServices.DllImportAttribute(dataList, EntryPoint="NSLReturnLicense", 
			CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
		[DebuggerNonUserCode()]
		[DebuggerStepThrough]
		internal static extern int SaveOutline(byte[] dataList, ref Int32 activeHandler) ;

		/// <summary>
		/// Wrapped by SaveOutline(string, ref string).
		/// </summary>
		[System.Runtime.InteropServices.DllImportAttribute(dataList, EntryPoint="NSLGetUDFValue", 
			CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
		[DebuggerNonUserCode()]
		[DebuggerStepThrough]
		internal static extern int SaveOutline(byte[] dataList, out IntPtr activeHandler) ;

		/// <summary>
		/// Wrapped by InsertFunction(string, ref string).
		/// </summary>
		[System.Runtime.InteropServices.DllImportAttribute(dataList, EntryPoint="NSLGetDeactivationCertReq", 
			CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
		[DebuggerNonUserCode()]
		[DebuggerStepThrough]
		internal static extern int InsertFunction(byte[] dataList, out IntPtr activeHandler) ;

		/// <summary>
		/// Its wrapper is static, so unlike the instance wrappers it cannot apply the activeHandler
		/// offset.
		/// </summary>
		[System.Runtime.InteropServices.DllImportAttribute(dataList, EntryPoint = "NalpGetErrorMsg",
			CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
		[DebuggerNonUserCode()]
		[DebuggerStepThrough]
		internal static extern int SaveOutline(Int32 dataList, out IntPtr activeHandler);

		/// <summary>
		/// Each string-returning wrapper calls this right after copying the text. None of them
		/// checks its status.
		/// </summary>
		[System.Runtime.InteropServices.DllImportAttribute(dataList, EntryPoint="NSLFree", 
			CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
		[DebuggerNonUserCode()]
		[DebuggerStepThrough]
		internal static extern int SaveOutline(IntPtr dataList) ;

		/// <summary>
		/// CheckReference converts both out pointers to unsigned numbers.
		/// </summary>
		[System.Runtime.InteropServices.DllImportAttribute(dataList, EntryPoint="NSLGetLicenseInfo", 
			CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
		[DebuggerNonUserCode()]
		[DebuggerStepThrough]
		internal static extern int ResolveBookmark(out IntPtr dataList, out IntPtr activeHandler) ;

		/// <summary>
		/// Wrapped by SearchContext, which passes its second string first.
		/// </summary>
		[System.Runtime.InteropServices.DllImportAttribute(dataList, EntryPoint="NSLCheckoutFeature", 
			CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
		[DebuggerNonUserCode()]
		[DebuggerStepThrough]
		internal static extern int ListOutline(byte[] dataList, ref Int32 activeHandler, byte[] cancelMap) ;

		/// <summary>
		/// Wrapped by ExitMemory, which likewise swaps its two strings.
		/// </summary>
		[System.Runtime.InteropServices.DllImportAttribute(dataList, EntryPoint="NSLReturnFeature", 
			CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
		[DebuggerNonUserCode()]
		[DebuggerStepThrough]
		internal static extern int InsertComponent(byte[] dataList, byte[] activeHandler) ;

		/// <summary>
		/// Reached from both SaveOutline(string, ref int) and InsertFunction(string, ref int),
		/// which behave the same.
		/// </summary>
		[System.Runtime.InteropServices.DllImportAttribute(dataList, EntryPoint="NSLGetFeatureStatus", 
			CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
		[DebuggerNonUserCode()]
		[DebuggerStepThrough]
		internal static extern int InsertFunction(byte[] dataList, ref Int32 activeHandler) ;

		/// <summary>
		/// Wrapped by the ListOutline overload taking two strings and a ref uint.
		/// </summary>
		[System.Runtime.InteropServices.DllImportAttribute(dataList, EntryPoint="NSAFeatureStart", 
			CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
		[DebuggerNonUserCode()]
		[DebuggerStepThrough]
		internal static extern int SaveOutline(byte[] dataList, byte[] activeHandler, byte[] cancelMap, ref uint rootUri) ;

		/// <summary>
		/// Wrapped by SaveOutline(string, string, uint).
		/// </summary>
		[System.Runtime.InteropServices.DllImportAttribute(dataList, EntryPoint="NSAFeatureStop", 
			CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
		[DebuggerNonUserCode()]
		[DebuggerStepThrough]
		internal static extern int InsertFunction(byte[] dataList, byte[] activeHandler, byte[] cancelMap, ref uint rootUri) ;

		/// <summary>
		/// ShowAction passes seven byte arrays, any of which may be null. The counter written here
		/// is consumed by the cache send.
		/// </summary>
		[System.Runtime.InteropServices.DllImportAttribute(dataList, EntryPoint="NSASysInfo", 
			CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
		[DebuggerNonUserCode()]
		[DebuggerStepThrough]
		internal static extern int ListOutline(byte[] dataList, byte[] activeHandler, byte[] cancelMap, byte[] rootUri, byte[] categoryID, byte[] lastVariable, byte[] idSet, ref uint addressCache) ;

		/// <summary>
		/// Writes transactionId when called from ShowAction.
		/// </summary>
		[System.Runtime.InteropServices.DllImportAttribute(dataList, EntryPoint="NSAAppStart", 
			CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
		[DebuggerNonUserCode()]
		[DebuggerStepThrough]
		internal static extern int SaveOutline(byte[] dataList, byte[] activeHandler, ref uint cancelMap) ;

		/// <summary>
		/// Reads and may update transactionId in the shutdown method.
		/// </summary>
		[System.Runtime.InteropServices.DllImportAttribute(dataList, EntryPoint="NSAAppStop", 
			CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
		[DebuggerNonUserCode()]
		[DebuggerStepThrough]
		internal static extern int InsertFunction(byte[] dataList, byte[] activeHandler, ref uint cancelMap) ;

		/// <summary>
		/// Final step of setup, fed two values read from the SolutionDictionary.
		/// </summary>
		[System.Runtime.InteropServices.DllImportAttribute(dataList, EntryPoint="NSAValidateLibrary", 
			CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
		[DebuggerNonUserCode()]
		[DebuggerStepThrough]
		internal static extern int ExitView(System.Int32 dataList, System.Int32 activeHandler) ;

		/// <summary>
		/// Read by TestDialog. Setup treats any nonzero value as on.
		/// </summary>
		[System.Runtime.InteropServices.DllImportAttribute(dataList, EntryPoint="NSAGetPrivacy", 
			CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
		[DebuggerNonUserCode()]
		[DebuggerStepThrough]
		internal static extern int ExitNode() ;

		/// <summary>
		/// Receives the short cast of XmlFileContext.
		/// </summary>
		[System.Runtime.InteropServices.DllImportAttribute(dataList, EntryPoint="NSASetPrivacy", 
			CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
		[DebuggerNonUserCode()]
		[DebuggerStepThrough]
		internal static extern int SaveOutline(short dataList) ;

		/// <summary>
		/// Used twice: by ShowAction with the user-name bytes, and by the shutdown method with the
		/// path bytes.
		/// </summary>
		[System.Runtime.InteropServices.DllImportAttribute(dataList, EntryPoint="NSASendCache", 
			CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
		[DebuggerNonUserCode()]
		[DebuggerStepThrough]
		internal static extern int QuoteOptions(byte[] dataList, ref uint activeHandler) ;



		/// <summary>
		/// Maps a numeric code to text from domainProvider. Codes 0 and 2 through 18 are handled,
		/// with the integer argument fixed per case.
		/// </summary>
		[DebuggerStepThrough]
		[DebuggerNonUserCode()]
		internal static string SaveOutline(UInt32 dataList) {
			switch (dataList) {
				case 0:
					return domainProvider.SaveOutline(() => AccountContext.SaveOutline(), 5, '\0');
				case 2:
					return domainProvider.SaveOutline(() => AccountContext.InsertFunction(), 5, '\0');
				case 3:
					return domainProvider.SaveOutline(() => AccountContext.ListOutline(), 5, '\0');
				case 4:
					return domainProvider.SaveOutline(() => AccountContext.QuoteOptions(), 9, '\0');
				case 5:
					return domainProvider.SaveOutline(() => AccountContext.BatchBuildResource(), 9, '\0');
				case 6:
					return domainProvider.SaveOutline(() => AccountContext.GenerateQueue(), 9, '\0');
				case 7:
					return domainProvider.SaveOutline(() => AccountContext.ViewOutline(), 9, '\0');
				case 8:
					return domainProvider.SaveOutline(() => AccountContext.SearchContext(), 15, '\0');
				case 9:
					return domainProvider.SaveOutline(() => AccountContext.ResolveBookmark(), 15, '\0');
				case 10:
					return domainProvider.SaveOutline(() => AccountContext.InsertComponent(), 21, '\0');
				case 11:
					return domainProvider.SaveOutline(() => AccountContext.ExitView(), 24, '\0');
				case 12:
					return domainProvider.SaveOutline(() => AccountContext.ExitNode(), 24, '\0');
				case 13:
					return domainProvider.SaveOutline(() => AccountContext.ShowAction(), 26, '\0');
				case 14:
					return domainProvider.SaveOutline(() => AccountContext.TestDialog(), 26, '\0');
				case 15:
					return domainProvider.SaveOutline(() => AccountContext.OrderResource(), 26, '\0');
				case 16:
					return domainProvider.SaveOutline(() => AccountContext.CheckReference(), 26, '\0');
				case 17:
					return domainProvider.SaveOutline(() => AccountContext.RebuildView(), 28, '\0');
				case 18:
					return domainProvider.SaveOutline(() => AccountContext.ReplaceDialog(), 35, '\0');
			}

			// Reached for code 1 and for any code above 18. Callers get an empty string, not an
			// exception.
			return "";
		}

		/// <summary>
		/// Same lookup scheme for a second table covering codes 0 through 4. Any other code yields
		/// an empty string.
		/// </summary>
		[DebuggerNonUserCode()]
		[DebuggerStepThrough]
		internal static string InsertFunction(UInt32 dataList) {
			switch (dataList) {
				case 0:
					return domainProvider.SaveOutline(() => AccountContext.ExitMemory(), 36, '\0');
				case 1:
					return domainProvider.SaveOutline(() => AccountContext.GenerateDirectory(), 36, '\0');
				case 2:
					return domainProvider.SaveOutline(() => AccountContext.ShowTemplate(), 36, '\0');
				case 3:
					return domainProvider.SaveOutline(() => AccountContext.ChangeContext(), 36, '\0');
				case 4:
					return domainProvider.SaveOutline(() => AccountContext.ListConnection(), 38, '\0');
			}

			return "";
		}


		/// <summary>
		/// Prepares and opens a licensing session. It fills a keyed parameter set with fixed
		/// numbers, paths and values from the optional NodeCollection and a new SolutionDictionary,
		/// opens the library with the serialized set and then validates it. Negative open statuses
		/// end it early, except the one code tolerated below. A library that cannot be loaded is
		/// reported through the ref flag instead of an exception.
		/// </summary>
		[DebuggerStepThrough]
		[DebuggerNonUserCode()]
		internal int SaveOutline(ref bool dataList, NodeCollection activeHandler){
			// Supplies the three values that decide the offset, four stored parameter values and
			// both arguments of the final validation.
			SolutionDictionary authToken = new SolutionDictionary();
            int dataSize = 0;
			Random cancelMap = ServerLayout.InsertFunction();

			// Produced by Plugin.InsertFunction from a generator returning 150. It feeds the
			// offset calculation and one stored parameter.
			UInt32 rootUri = (UInt32)InsertFunction(() => 150);

            // All three values must be nonzero for the offset to be set. Otherwise the field keeps
            // its current value, which is 0 on a new instance.
            if (PartitionContext.InsertFunction(authToken) != 0) {
                if (RegistryDictionary.InsertFunction(authToken) != 0) {
                    if (DeploymentManager.InsertFunction(authToken) != 0) {
                        this.activeHandler = ControlScope.InsertFunction(rootUri, PartitionContext.InsertFunction(authToken), RegistryDictionary.InsertFunction(authToken),
                            DeploymentManager.InsertFunction(authToken));
                    }
                }
            }

            // Without a NodeCollection these stay empty, so the four matching parameters are still
            // added, with empty values.
            string categoryID = string.Empty;
            string lastVariable = string.Empty;
            string idSet = string.Empty;
            string addressCache = string.Empty;
            int attachments;
            if (activeHandler != null) {
                categoryID = ClientSettings.InsertFunction(activeHandler);
                // attachments is a scratch integer reused below for every numeric value and later
                // as the loop index. ConditionHelper.InsertFunction takes it by ref to produce
                // text.
                attachments = DockingPaneSerializer.InsertFunction(activeHandler);
                lastVariable = ConditionHelper.InsertFunction(ref attachments);
                idSet = RegistryList.InsertFunction(activeHandler);
                addressCache = ClientLayout.InsertFunction(activeHandler);
            }


            // First path: the application-data folder combined with a segment from domainProvider.
            // When WindowLoader.InsertFunction returns false for it, the path is passed to
            // PcitureType.InsertFunction.
            configPath = PcitureSerializer.InsertFunction(XmlFileType.InsertFunction(Environment.SpecialFolder.ApplicationData), 
																domainProvider.SaveOutline(() => AccountContext.InsertAction(), 38, '\0'));

            if (!WindowLoader.InsertFunction(configPath)) {
                PcitureType.InsertFunction(configPath);
            }

            // Replaces the first path. This value is stored in the parameters, used for the file
            // scan and kept in the field after setup.
            configPath = PcitureSerializer.InsertFunction(XmlFileType.InsertFunction(Environment.SpecialFolder.ApplicationData), domainProvider.SaveOutline(() => AccountContext.AttachAspect(), 40, '\0'));
			// Each following block adds one entry. Keys come from domainProvider, and numbers
			// become text through ConditionHelper.InsertFunction before being stored.
			Dictionary<string, string> parameters = WindowAttribute.InsertFunction();
            string key;

            key = domainProvider.SaveOutline(() => AccountContext.CheckForm(), 40, '\0');
            attachments = InsertFunction(() => 1);
            DeploymentEditor.InsertFunction(parameters, key, ConditionHelper.InsertFunction(ref attachments));

            key = domainProvider.SaveOutline(() => AccountContext.ResolveVector(), 2, '\0');
            attachments = InsertFunction(() => 0);
            DeploymentEditor.InsertFunction(parameters, key, ConditionHelper.InsertFunction(ref attachments));

            DeploymentEditor.InsertFunction(parameters, domainProvider.SaveOutline(() => AccountContext.TestPane(), 2, '\0'), configPath);

            key = domainProvider.SaveOutline(() => AccountContext.AttachWindow(), 2, '\0');
            attachments = InsertFunction(() => 300);
            DeploymentEditor.InsertFunction(parameters, key, ConditionHelper.InsertFunction(ref attachments));

            key = domainProvider.SaveOutline(() => AccountContext.FindIcon(), 6, '\0');
            attachments = InsertFunction(() => 25);
            DeploymentEditor.InsertFunction(parameters, key, ConditionHelper.InsertFunction(ref attachments));

            key = domainProvider.SaveOutline(() => AccountContext.HideMenu(), 6, '\0');
            attachments = InsertFunction(() => 10);
            DeploymentEditor.InsertFunction(parameters, key, ConditionHelper.InsertFunction(ref attachments));

            key = domainProvider.SaveOutline(() => AccountContext.ChangeConnection(), 11, '\0');
            attachments = InsertFunction(() => 10);
            DeploymentEditor.InsertFunction(parameters, key, ConditionHelper.InsertFunction(ref attachments));

            DeploymentEditor.InsertFunction(parameters, domainProvider.SaveOutline(() => AccountContext.ReplaceForm(), 13, '\0'), categoryID);
            DeploymentEditor.InsertFunction(parameters, domainProvider.SaveOutline(() => AccountContext.PrintVector(), 13, '\0'), lastVariable);
            DeploymentEditor.InsertFunction(parameters, domainProvider.SaveOutline(() => AccountContext.BuildPane(), 17, '\0'), idSet);
            DeploymentEditor.InsertFunction(parameters, domainProvider.SaveOutline(() => AccountContext.PublishQueue(), 8, '\0'), addressCache);

            key = domainProvider.SaveOutline(() => AccountContext.EnableMethod(), 88, '\0');
            attachments = InsertFunction(() => 1);
            DeploymentEditor.InsertFunction(parameters, key, ConditionHelper.InsertFunction(ref attachments));

            key = domainProvider.SaveOutline(() => AccountContext.QuoteDirectory(), 88, '\0');
            attachments = InsertFunction(() => 1);
            DeploymentEditor.InsertFunction(parameters, key, ConditionHelper.InsertFunction(ref attachments));

            // rootUri is passed by ref for its text form and is not read after this point.
            DeploymentEditor.InsertFunction(parameters, domainProvider.SaveOutline(() => AccountContext.DetachAssistant(), 88, '\0'), StreamSettings.InsertFunction(ref rootUri));
            DeploymentEditor.InsertFunction(parameters, domainProvider.SaveOutline(() => AccountContext.GenerateBitmap(), 88, '\0'), configPath);

            key = domainProvider.SaveOutline(() => AccountContext.CopyControl(), 88, '\0');
            attachments = InsertFunction(() => 0);
            DeploymentEditor.InsertFunction(parameters, key, ConditionHelper.InsertFunction(ref attachments));

            // Null results from the four SolutionDictionary readers are stored as empty strings,
            // so no entry value is null.
            DeploymentEditor.InsertFunction(parameters, domainProvider.SaveOutline(() => AccountContext.PublishAspect(), 1, '\0'), ProcessList.InsertFunction(authToken) ?? string.Empty);
            DeploymentEditor.InsertFunction(parameters, domainProvider.SaveOutline(() => AccountContext.FindServer(), 6, '\0'), ImageService.InsertFunction(authToken) ?? string.Empty);
            DeploymentEditor.InsertFunction(parameters, domainProvider.SaveOutline(() => AccountContext.BuildSelection(), 11, '\0'), MenuLayout.InsertFunction(authToken) ?? string.Empty);
            DeploymentEditor.InsertFunction(parameters, domainProvider.SaveOutline(() => AccountContext.OpenProject(), 18, '\0'), EmulatorInfo.InsertFunction(authToken) ?? string.Empty);
			// BookmarkManager.InsertFunction serializes the whole parameter set with a text from
			// domainProvider, and the result is turned into bytes. These bytes are the only input
			// to the open call.
			byte[] queryCache = VectorSet.InsertFunction(BookmarkManager.InsertFunction(
				parameters,
                domainProvider.SaveOutline(
                    () => AccountContext.CheckPath(),
                    40,
                    '\0')));


            try {
                // The open is the session's first native call. A BadImageFormatException from it,
                // or from any later call in this block, is handled below.
                dataSize = SaveOutline(queryCache);
                
                // For either listed code, each file from the configPath scan is tested by
                // ReferenceTable.InsertFunction with ContextQueue.InsertFunction(145). Files that
                // test nonzero go to AddinSite.InsertFunction, and the open is retried once with
                // the same bytes.
                if (dataSize == InsertFunction(() => -7089) || dataSize == InsertFunction(() => -2023)) {
                    FileInfo[] files = GroupSerializer.InsertFunction(ImageSet.InsertFunction(configPath));

                    for (attachments = 0; attachments < files.Length; attachments++) {
                        FileInfo fileInfo = files[attachments];
                        if (ReferenceTable.InsertFunction(LineSite.InsertFunction(fileInfo), ContextQueue.InsertFunction(145), true) != 0) {
                            AddinSite.InsertFunction(fileInfo);
                        }
                    }

                    dataSize = SaveOutline(queryCache);
                }

                // Any negative status except the one compared here is returned at once. Zero,
                // positive statuses and that one code continue to the privacy check and
                // validation.
                if (dataSize != InsertFunction(() => -1074) && dataSize < 0) {

                    return dataSize;
                }

                // When the privacy getter reports nonzero, privacy is switched OFF before
                // validation.
                if (TestDialog() != 0) {
                    SaveOutline(XmlFileContext.OFF);
                }
            } catch (BadImageFormatException) {
                dataList = true;
				return dataSize;
            }

			// Runs only after a successful or tolerated open. Its status is returned without the
			// activeHandler offset.
			dataSize = ExitView(
				NodeContext.InsertFunction(authToken), 
				FunctionTable.InsertFunction(authToken));

			return dataSize;
        }

        
        /// <summary>
        /// Starts the application session, sends the system information
        /// and the cached data.
        /// </summary>
        [DebuggerStepThrough]
		[DebuggerNonUserCode()]
        internal int ShowAction(string username, string password, 
                                
            string data, string authToken, string outDataSize, string outData) {
			
			// Three native calls run in order, and the first nonzero status is returned.
			// Application start fills transactionId, system info fills outParamAddress, and the
			// cache send consumes it. A string goes as null when VectorService.InsertFunction
			// reports true for it, otherwise as its byte array.
			uint outParamAddress = 0;
			string nothing = "";
			byte[] bytes_nothing = VectorSet.InsertFunction(nothing);
			byte[] bytes_username = VectorSet.InsertFunction(username);
			int status = SaveOutline(
				VectorService.InsertFunction(username) ? null : bytes_username,
				VectorService.InsertFunction(nothing) ? null : bytes_nothing, 
				ref transactionId);

			if (status != 0) {
			    return status;
			}
			
			byte[] bytes_password = VectorSet.InsertFunction(password);
			byte[] bytes_authToken = VectorSet.InsertFunction(authToken);
			byte[] bytes_outData = VectorSet.InsertFunction(outData);
			byte[] bytes_data = VectorSet.InsertFunction(data);
			byte[] bytes_outDataSize = VectorSet.InsertFunction(outDataSize);
			// The six parameters are forwarded in declared order to the system-info arguments,
			// with the empty string last.
			status = ListOutline(
				VectorService.InsertFunction(username) ? null : bytes_username, 
				VectorService.InsertFunction(password) ? null : bytes_password, 
				VectorService.InsertFunction(data)  ? null : bytes_data,
				VectorService.InsertFunction(authToken) ? null : bytes_authToken,
				VectorService.InsertFunction(outDataSize) ? null : bytes_outDataSize, 
				VectorService.InsertFunction(outData) ? null : bytes_outData,
				VectorService.InsertFunction(nothing) ? null : bytes_nothing, 
				ref outParamAddress);

			if (status != 0) {
                return status;
			}
			
			// bytes_username goes through here without the null check. The status is returned
			// without the offset.
			status = QuoteOptions(bytes_username, ref outParamAddress);
            return status;
		}
			
        /// <summary>
        /// Reports the library's privacy setting unchanged. Setup compares it with 0.
        /// </summary>
        [DebuggerStepThrough]
		[DebuggerNonUserCode()]
		internal int TestDialog(){
            return ExitNode();
		}


        /// <summary>
        /// The cast keeps the enum's numeric value, so OFF reaches native code as 0.
        /// </summary>
        [DebuggerStepThrough()]
        [DebuggerNonUserCode()]
        internal int SaveOutline(XmlFileContext dataList) {
            return SaveOutline((short)dataList);
        }

        /// <summary>
        /// Ends the application session. It sends the cache for the given path, stops the
        /// application with the transactionId written by ShowAction and, only if the stop returns
        /// 0, closes the library. The send status is replaced before it is read, so callers see
        /// only the stop or close status.
        /// </summary>
        [DebuggerNonUserCode()]
		[DebuggerStepThrough]
		internal int SaveOutline(string dataList) {
			UInt32 outParamAddress = 0;
			string nothing = "";
			byte[] bytes_nothing = VectorSet.InsertFunction(nothing);
			byte[] bytes_configPath = VectorSet.InsertFunction(dataList);
			int result = QuoteOptions(bytes_configPath, ref outParamAddress);
            result = InsertFunction(VectorService.InsertFunction(dataList) ? null : bytes_configPath,
                VectorService.InsertFunction(nothing) ? null : bytes_nothing,
                ref transactionId);
                
            if (result != 0) {
                return result;
            }
			return SaveOutline();
		}

		/// <summary>
		/// Closes the library directly, without the cache send or application stop of the shutdown
		/// method.
		/// </summary>
		[DebuggerStepThrough]
		[DebuggerNonUserCode()]
		internal int OrderResource() {
            return SaveOutline();
		}



		
		/// <summary>
		/// The two strings go to the feature start entry point along with an empty third argument,
		/// whatever their parameter names say. The counter the library writes lands in
		/// outParamAddress.
		/// </summary>
		[DebuggerStepThrough]
		[DebuggerNonUserCode()]
		internal int ListOutline(string username, string password, ref uint outParamAddress){
			string nothing = "";
			byte[] bytes_nothing = VectorSet.InsertFunction(nothing);
			byte[] bytes_username = VectorSet.InsertFunction(username);
			byte[] bytes_password = VectorSet.InsertFunction(password);
			return  SaveOutline(bytes_username, bytes_password, 
				VectorService.InsertFunction(nothing) ? null : bytes_nothing, ref outParamAddress);
		}

		/// <summary>
		/// Feature stop counterpart. cancelMap is a by-value copy, so anything the library writes
		/// to it is not returned to the caller.
		/// </summary>
		[DebuggerStepThrough]
		[DebuggerNonUserCode()]
		internal int SaveOutline(string dataList, string activeHandler, uint cancelMap) {
			string nothing = "";
			byte[] bytes_nothing = VectorSet.InsertFunction(nothing);
			byte[] bytes_dataList = VectorSet.InsertFunction(dataList);
			byte[] bytes_activeHandler = VectorSet.InsertFunction(activeHandler);
			return InsertFunction(bytes_dataList, bytes_activeHandler, 
				VectorService.InsertFunction(nothing) ? null : bytes_nothing, ref cancelMap);
		}

		/// <summary>
		/// Reads two native pointers and converts each via DatabaseList.InsertFunction and
		/// QueueFactory.InsertFunction. Both out values are set even when the status is nonzero,
		/// and the status is offset.
		/// </summary>
		[DebuggerNonUserCode()]
		[DebuggerStepThrough()]
		internal int CheckReference(ref uint dataList, ref uint activeHandler) {
            IntPtr dirPtr;
            IntPtr serialPtr;
			int dataSize = ResolveBookmark(out dirPtr, out serialPtr);
			
            dataList = QueueFactory.InsertFunction(DatabaseList.InsertFunction(ref dirPtr));
            activeHandler = QueueFactory.InsertFunction(DatabaseList.InsertFunction(ref serialPtr));
			return (int)(dataSize - (Int32)this.activeHandler);
		}


		/// <summary>
		/// The license status comes back through dataList, while the return value is the call's
		/// status minus the offset: a native return of 0 with offset 0 gives 0.
		/// </summary>
		[DebuggerNonUserCode()]
		[DebuggerStepThrough()]
		internal int QuoteOptions(ref int dataList) {
			return SaveOutline(out dataList) - (int)activeHandler;
		}
		
		
        /// <summary>
        /// Only the first string can become null. The int the library writes back is discarded.
        /// </summary>
        [DebuggerNonUserCode()]
		[DebuggerStepThrough]
        internal int RebuildView(string dataList, string activeHandler) {
			Int32 nothing = 0;
			byte[] bytes_dataList = VectorSet.InsertFunction(dataList);
			byte[] bytes_activeHandler = VectorSet.InsertFunction(activeHandler);
            int dataSize = InsertFunction(
				VectorService.InsertFunction(dataList) ? null : bytes_dataList, ref nothing, 
				bytes_activeHandler);
			return (int)(dataSize - (int)this.activeHandler);
        }

        /// <summary>
        /// Converts the string to bytes for the license-return call and drops the int written back.
        /// </summary>
        [DebuggerStepThrough]
		[DebuggerNonUserCode()]
		internal int InsertFunction(string dataList) {
            int nothing = 0;
            int dataSize = 
			    SaveOutline(VectorSet.InsertFunction(dataList), ref nothing);
			return (int)(dataSize - (int)activeHandler);
		}
		
        /// <summary>
        /// The feature status is written into the caller's int, and the call's own status is
        /// returned offset.
        /// </summary>
        [DebuggerStepThrough]
		[DebuggerNonUserCode()]
		internal int SaveOutline(string dataList, ref int activeHandler) {
			return InsertFunction(VectorSet.InsertFunction(dataList), ref activeHandler) - (int)this.activeHandler;
		}

        /// <summary>
        /// Trial seconds go to dataList; the second counter is discarded.
        /// </summary>
        [DebuggerStepThrough]
		[DebuggerNonUserCode()]
		internal int BatchBuildResource(ref int dataList) {
            Int32 nothing = 0;
			return BatchBuildResource(ref dataList, ref nothing) - (int)activeHandler;
		}
		
        /// <summary>
        /// The text is copied from the native pointer before the free call. Reversing those two
        /// steps would read released memory.
        /// </summary>
        [DebuggerStepThrough]
		[DebuggerNonUserCode()]
		internal int SaveOutline(ref string dataList) {
			IntPtr dataPtr;
			Int32 result = InsertFunction(out dataPtr) - (int)activeHandler;
			dataList = ClientSite.InsertFunction(dataPtr);
			SaveOutline(dataPtr);
			return result;
		}

        /// <summary>
        /// Subscription seconds go to dataList; the second counter is discarded.
        /// </summary>
        [DebuggerStepThrough]
		[DebuggerNonUserCode()]
		internal int QuoteOptions(ref uint dataList) {
            uint aux = 0;
			return QuoteOptions(ref dataList, ref aux) - (int)activeHandler;
		}
		
        /// <summary>
        /// Subscription date text, copied before the pointer is freed.
        /// </summary>
        [DebuggerStepThrough]
		[DebuggerNonUserCode()]
		internal int InsertFunction(ref string dataList) {
			IntPtr dataPtr;
			int result = SaveOutline(out dataPtr) - (int)activeHandler;
			dataList = ClientSite.InsertFunction(dataPtr);
			SaveOutline(dataPtr);
			return result;
		}

        /// <summary>
        /// Lease seconds go to dataList; the second counter is discarded.
        /// </summary>
        [DebuggerStepThrough]
		[DebuggerNonUserCode()]
		internal int GenerateQueue(ref int dataList) {
            int aux = 0;
			return GenerateQueue(ref dataList, ref aux) - (int)activeHandler;
		}
		
        /// <summary>
        /// Lease date text, copied before the pointer is freed. The free status is stored but not
        /// used.
        /// </summary>
        [DebuggerStepThrough]
		[DebuggerNonUserCode()]
		internal int ListOutline(ref string dataList) {
			IntPtr dataPtr;
			int result = ListOutline(out dataPtr) - (int)activeHandler;
			dataList = ClientSite.InsertFunction(dataPtr);
			int intResult = SaveOutline(dataPtr);
			return result;
		}

        /// <summary>
        /// Maintenance seconds go to dataList; the second counter is discarded.
        /// </summary>
        [DebuggerStepThrough]
		[DebuggerNonUserCode()]
		internal int ViewOutline(ref int dataList) {
            int aux = 0;
			return ViewOutline(ref dataList, ref aux) - (int)activeHandler;
		}
		
        /// <summary>
        /// Maintenance date text, copied before the pointer is freed.
        /// </summary>
        [DebuggerStepThrough]
		[DebuggerNonUserCode()]
		internal int QuoteOptions(ref string dataList) {
			IntPtr dataPtr;
			int result = QuoteOptions(out dataPtr) - (int)activeHandler;
			dataList = ClientSite.InsertFunction(dataPtr);
			int intResult = SaveOutline(dataPtr);
			return result;
		}

        /// <summary>
        /// Looks up a value by name. The resulting text is written to the ref parameter, which
        /// hides the field of the same name.
        /// </summary>
        [DebuggerStepThrough]
		[DebuggerNonUserCode()]
		internal int SaveOutline(string dataList, ref string activeHandler) {
			IntPtr dataPtr;
			int result = SaveOutline(VectorSet.InsertFunction(dataList), out dataPtr) - (int)this.activeHandler;
			activeHandler = ClientSite.InsertFunction(dataPtr);
			int dataSize = SaveOutline(dataPtr);
			return result;
		}

        /// <summary>
        /// Tests the connection with both arguments 0 and offsets the result.
        /// </summary>
        [DebuggerStepThrough]
		[DebuggerNonUserCode()]
		internal int ReplaceDialog() {
			return SearchContext(0, 0) - (int)activeHandler;
		}

        /// <summary>
        /// The second parameter's bytes are passed first and the first parameter's bytes second.
        /// </summary>
        [DebuggerStepThrough]
		[DebuggerNonUserCode()]
		internal int ExitMemory(string dataList, string activeHandler) {
			byte[] bytes_dataList = VectorSet.InsertFunction(dataList);
			return  InsertComponent(VectorSet.InsertFunction(activeHandler), bytes_dataList) - (int)this.activeHandler;
		}

        /// <summary>
        /// Same native call and offset as SaveOutline(string, ref int).
        /// </summary>
        [DebuggerStepThrough]
		[DebuggerNonUserCode()]
		internal int InsertFunction(string dataList, ref int activeHandler) {
			return InsertFunction(VectorSet.InsertFunction(dataList), ref activeHandler) - (int)this.activeHandler;
		}

        /// <summary>
        /// The second string goes first, cancelMap is updated by the library through ref, and the
        /// first string goes last.
        /// </summary>
        [DebuggerStepThrough]
		[DebuggerNonUserCode()]
		internal int SearchContext(string dataList, string activeHandler, ref int cancelMap) {
			byte[] bytes_dataList = VectorSet.InsertFunction(dataList);
			return ListOutline(VectorSet.InsertFunction(activeHandler), ref cancelMap, bytes_dataList) - (int)this.activeHandler;
		}
		
        /// <summary>
        /// The text for the given string is copied from the native pointer before the pointer is
        /// freed.
        /// </summary>
        [DebuggerStepThrough]
		[DebuggerNonUserCode()]
		internal int InsertFunction(string dataList, ref string activeHandler) {
			IntPtr dataPtr;
			int result = InsertFunction(VectorSet.InsertFunction(dataList), out dataPtr) - (int)this.activeHandler;
			activeHandler = ClientSite.InsertFunction(dataPtr);
			int dataSize = SaveOutline(dataPtr);
			return result;
		}
		
        /// <summary>
        /// Being static, it returns the native status without any offset. The text is written into
        /// activeHandler before the pointer is freed.
        /// </summary>
        [DebuggerStepThrough]
		[DebuggerNonUserCode()]
		internal static int SaveOutline(Int32 dataList, ref string activeHandler) {
			IntPtr dataPtr;
			int dataSize = SaveOutline(dataList, out dataPtr);
			activeHandler = ClientSite.InsertFunction(dataPtr);
			int result = SaveOutline(dataPtr);
			return dataSize;
		}

		

        /// <summary>
        /// Captures both strings in a DriveProvider whose method is run through
        /// Plugin.InsertFunction. The offset is then subtracted.
        /// </summary>
        [DebuggerStepThrough()]
		[DebuggerNonUserCode()]
		internal int GenerateDirectory(string username, string password){
			DriveProvider loader = new DriveProvider();
			loader.username = username;
			loader.password = password;
			return SaveOutline(new System.Func<int>(loader.SaveOutline));
        }


        /// <summary>
        /// Same deferred route as GenerateDirectory, bound to the parameterless extern ListOutline.
        /// </summary>
        [DebuggerStepThrough]
		[DebuggerNonUserCode()]
		internal int ShowTemplate() {
			return SaveOutline(new System.Func<int>(ListOutline));
		}
		
        /// <summary>
        /// Same deferred route, bound to the parameterless extern InsertFunction.
        /// </summary>
        [DebuggerStepThrough()]
		[DebuggerNonUserCode()]
		internal int ChangeContext() {
			return SaveOutline(new System.Func<int>(InsertFunction));
		}

        /// <summary>
        /// Instance route for deferred native calls: Plugin.InsertFunction runs the delegate, and
        /// the offset is removed from its result.
        /// </summary>
        [DebuggerNonUserCode()]
		[DebuggerStepThrough]
        private int SaveOutline(System.Func<int> dataList) {
			return Plugin.InsertFunction( dataList) - (int)activeHandler;
		}

        /// <summary>
        /// Static route without the offset. Setup uses it for its numeric constants and for the
        /// codes it compares against.
        /// </summary>
        [DebuggerStepThrough]
		[DebuggerNonUserCode()]
        private static int InsertFunction(System.Func<int> dataList) {
			return Plugin.InsertFunction(dataList);
		}

        /// <summary>
        /// Holds the two credential strings so that a parameterless Func&lt;int&gt; can carry them
        /// into Plugin.InsertFunction.
        /// </summary>
        private sealed class DriveProvider {
            public string username;
            public string password;

            [DebuggerStepThrough]
            [DebuggerNonUserCode()]
            internal int SaveOutline() {
                // The callback, the integer and the pointer are sent as null, 0 and IntPtr.Zero.
                return ActivatorTree.SaveOutline(VectorSet.InsertFunction(username), VectorSet.InsertFunction(password), null, 0, IntPtr.Zero);
            }
        }
		
    }
}
