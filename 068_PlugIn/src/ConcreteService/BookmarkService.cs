using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using PrideZa.Diagnostics;

namespace PlugIn.ConcreteService
{
	internal sealed partial class BookmarkService
	{
		[Serializable]
		internal sealed partial class StringCache
		{
			/// <summary>
			/// Lazily created getters for the encoded texts and numbers used by BookmarkService.
			/// Each field starts null and is filled on its first use with a delegate bound to
			/// Instance. If two threads reach a field at once, each may build its own delegate and
			/// the last assignment stays.
			/// </summary>
			public static Func<byte[]> exitActionText0;

			public static Func<byte[]> exitActionText2;

			public static Func<byte[]> exitActionText3;

			public static Func<byte[]> exitActionText4;

			public static Func<byte[]> exitActionText5;

			public static Func<byte[]> exitActionText6;

			public static Func<byte[]> exitActionText7;

			public static Func<byte[]> exitActionText8;

			public static Func<byte[]> exitActionText9;

			public static Func<byte[]> exitActionText10;

			public static Func<byte[]> exitActionText11;

			public static Func<byte[]> exitActionText12;

			public static Func<byte[]> exitActionText13;

			public static Func<byte[]> exitActionText14;

			public static Func<byte[]> exitActionText15;

			public static Func<byte[]> exitActionText16;

			public static Func<byte[]> exitActionText17;

			public static Func<byte[]> exitActionText18;

			public static Func<byte[]> loadOutlineText0;

			public static Func<byte[]> loadOutlineText1;

			public static Func<byte[]> loadOutlineText2;

			public static Func<byte[]> loadOutlineText3;

			public static Func<byte[]> loadOutlineText4;

			public static Func<int> productCodeValue;

			public static Func<byte[]> dataFolderText;

			public static Func<byte[]> workFolderText;

			public static Func<int> detailedLogLevelValue;

			public static Func<int> normalLogLevelValue;

			public static Func<byte[]> logLevelKeyText;

			public static Func<byte[]> settingKey1Text;

			public static Func<int> settingValue1;

			public static Func<byte[]> settingKey2Text;

			public static Func<int> settingValue2;

			public static Func<byte[]> workFolderKeyText;

			public static Func<byte[]> settingKey3Text;

			public static Func<int> settingValue3;

			public static Func<byte[]> settingKey4Text;

			public static Func<int> settingValue4;

			public static Func<byte[]> settingKey5Text;

			public static Func<int> settingValue5;

			public static Func<byte[]> settingKey6Text;

			public static Func<int> settingValue6;

			public static Func<byte[]> clientKey1Text;

			public static Func<byte[]> clientKey2Text;

			public static Func<byte[]> clientKey3Text;

			public static Func<byte[]> clientKey4Text;

			public static Func<byte[]> settingKey7Text;

			public static Func<int> settingValue7;

			public static Func<byte[]> settingKey8Text;

			public static Func<int> settingValue8;

			public static Func<byte[]> productCodeKeyText;

			public static Func<byte[]> dataFolderKeyText;

			public static Func<byte[]> settingKey9Text;

			public static Func<int> settingValue9;

			public static Func<byte[]> machineKey1Text;

			public static Func<byte[]> machineKey2Text;

			public static Func<byte[]> machineKey3Text;

			public static Func<byte[]> machineKey4Text;

			public static Func<byte[]> rootElementText;

			public static Func<int> reopenCode1Value;

			public static Func<int> reopenCode2Value;

			public static Func<byte[]> reopenMessageText;

			public static Func<int> restartCodeValue;

			public static Func<int> tolerableCodeValue;

			public static Func<byte[]> badImageMessageText;

			public static Func<byte[]> openFailedMessageText;

			public static Func<byte[]> validateFailedMessageText;

			public static Func<byte[]> getLicenseMessageText;

			/// <summary>
			/// Set once in the static constructor. Every getter above is bound to this instance, so
			/// it must exist before any field is first filled.
			/// </summary>
			public static readonly BookmarkService.StringCache Instance;

			/// <summary>
			/// Numeric settings read through RebuildConfig. ShowLine stores several of these,
			/// turned into text, as values in the start-up settings, and compares others with the
			/// open result to choose a retry or a restart.
			/// </summary>
			internal int SelectGroup()
			{
				return 150;
			}

			internal int FindFile()
			{
				return 4;
			}

			internal int BuildStub()
			{
				return 3;
			}

			internal int SortResource()
			{
				return 524800;
			}

			internal int SortServer()
			{
				return 0;
			}

			internal int ReduceFile()
			{
				return 300;
			}

			internal int ViewFunction()
			{
				return 25;
			}

			internal int DisconnectPciture()
			{
				return 10;
			}

			internal int LoadOutline()
			{
				return 10;
			}

			internal int AttachOutline()
			{
				return 1;
			}

			internal int CheckOutline()
			{
				return 1;
			}

			internal int DetachBitmap()
			{
				return 0;
			}

			/// <summary>
			/// The next three values are compared with the result of the library open call in
			/// ShowLine. Their meaning comes only from that comparison.
			/// </summary>
			internal int JoinClient()
			{
				return -7089;
			}

			internal int CheckTreeNode()
			{
				return -2023;
			}

			internal int RebuildToolbar()
			{
				return -3638;
			}

			internal int ToggleView()
			{
				return -1074;
			}

			static StringCache()
			{
				BookmarkService.StringCache.Instance = XmlFileStream.SelectOptions();
			}
		}

		/// <summary>
		/// Keeps the user name and password so that the credential call can be passed to
		/// ConnectPciture as a parameterless Func&lt;int&gt; and run there.
		/// </summary>
		private sealed class AssistantScope
		{
			public string username;

			public string password;

			/// <summary>
			/// Passes no callback delegate, zero and IntPtr.Zero with the credentials, so only the
			/// user name and password reach the library.
			/// </summary>
			internal int CleanAspect()
			{
				return BookmarkService.CloneClient(this.username, this.password, null, 0, IntPtr.Zero);
			}
		}

		/// <summary>
		/// All imports below load this native library. One import spells the file name in lower
		/// case; on Windows both spellings resolve to the same file.
		/// </summary>
		private const string uriHandle = "ShaferFilechck.DLL";

		private uint lockEnabled;

		/// <summary>
		/// Offset subtracted from almost every native result returned by this class. It stays zero
		/// until ShowLine finds all three values it reads from PartitionHelper nonzero. Until then
		/// results pass through unchanged.
		/// </summary>
		private uint captionEnabled;

		/// <summary>
		/// ShowLine sets this twice. The final value is the work folder, and that final value is
		/// the one written into the settings and searched when files are removed before a reopen.
		/// </summary>
		private string activePath;

		/// <summary>
		/// The LPUTF8Str marshalling sends strings as UTF-8, which overrides CharSet.Ansi for these
		/// parameters.
		/// </summary>
		[DllImport("ShaferFilechck.DLL", EntryPoint = "NalpLibOpen", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
		internal static extern int CopySymbol([MarshalAs(UnmanagedType.LPUTF8Str)] string uriHandle);

		[DllImport("ShaferFilechck.DLL", EntryPoint = "NalpLibClose", CallingConvention = CallingConvention.Cdecl)]
		internal static extern int RebuildForm();

		[DllImport("ShaferFilechck.DLL", EntryPoint = "NSLGetLicenseStatus", CallingConvention = CallingConvention.Cdecl)]
		internal static extern int ProcessWindow(out int uriHandle);

		/// <summary>
		/// The next entry points return data through an out pointer. The instance wrappers read the
		/// text and then free it with BuildStub, the NSLFree import.
		/// </summary>
		[DllImport("ShaferFilechck.DLL", EntryPoint = "NSLGetLicense", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
		internal static extern int SaveVector([MarshalAs(UnmanagedType.LPUTF8Str)] string uriHandle, ref int uriID, [MarshalAs(UnmanagedType.LPUTF8Str)] string currentLine);

		[DllImport("ShaferFilechck.DLL", EntryPoint = "NSLSetCredentials", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
		internal static extern int CloneClient([MarshalAs(UnmanagedType.LPUTF8Str)] string uriHandle, [MarshalAs(UnmanagedType.LPUTF8Str)] string uriID, BookmarkService.SymbolTable currentLine, int lockEnabled, IntPtr captionEnabled);

		[DllImport("ShaferFilechck.DLL", EntryPoint = "NSLCheckCredentials", CallingConvention = CallingConvention.Cdecl)]
		internal static extern int AttachFile();

		[DllImport("ShaferFilechck.DLL", EntryPoint = "NSLClearCredentials", CallingConvention = CallingConvention.Cdecl)]
		internal static extern int DisconnectContext();

		[DllImport("ShaferFilechck.dll", EntryPoint = "NSLGetComputerID", CallingConvention = CallingConvention.Cdecl)]
		internal static extern int RebuildFile(out IntPtr uriHandle);

		[DllImport("ShaferFilechck.DLL", EntryPoint = "NSLGetSubExpSec", CallingConvention = CallingConvention.Cdecl)]
		internal static extern int ToggleProject(ref uint uriHandle, ref uint uriID);

		[DllImport("ShaferFilechck.DLL", EntryPoint = "NSLGetSubExpDate", CallingConvention = CallingConvention.Cdecl)]
		internal static extern int AddPage(out IntPtr uriHandle);

		[DllImport("ShaferFilechck.DLL", EntryPoint = "NSLGetTrialExpSec", CallingConvention = CallingConvention.Cdecl)]
		internal static extern int ChangeMenu(ref int uriHandle, ref int uriID);

		[DllImport("ShaferFilechck.DLL", EntryPoint = "NSLGetTrialExpDate", CallingConvention = CallingConvention.Cdecl)]
		internal static extern int ListPath(out IntPtr uriHandle);

		[DllImport("ShaferFilechck.DLL", EntryPoint = "NSLGetLeaseExpSec", CallingConvention = CallingConvention.Cdecl)]
		internal static extern int UnregisterDialog(ref int uriHandle, ref int uriID);

		[DllImport("ShaferFilechck.DLL", EntryPoint = "NSLGetLeaseExpDate", CallingConvention = CallingConvention.Cdecl)]
		internal static extern int ReduceBuilder(out IntPtr uriHandle);

		[DllImport("ShaferFilechck.DLL", EntryPoint = "NSLGetMaintExpSec", CallingConvention = CallingConvention.Cdecl)]
		internal static extern int ProcessCommand(ref int uriHandle, ref int uriID);

		[DllImport("ShaferFilechck.DLL", EntryPoint = "NSLGetMaintExpDate", CallingConvention = CallingConvention.Cdecl)]
		internal static extern int SplitTemplate(out IntPtr uriHandle);

		[DllImport("ShaferFilechck.DLL", EntryPoint = "NSLTestConnection2", CallingConvention = CallingConvention.Cdecl)]
		internal static extern int PrintProject(uint uriHandle, uint uriID);

		[DllImport("ShaferFilechck.DLL", EntryPoint = "NSLReturnLicense", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
		internal static extern int SelectGroup([MarshalAs(UnmanagedType.LPUTF8Str)] string uriHandle, ref int uriID);

		[DllImport("ShaferFilechck.DLL", EntryPoint = "NSLGetUDFValue", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
		internal static extern int FindCondition([MarshalAs(UnmanagedType.LPUTF8Str)] string uriHandle, out IntPtr uriID);

		[DllImport("ShaferFilechck.DLL", EntryPoint = "NSLGetDeactivationCertReq", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
		internal static extern int FreeBuilder([MarshalAs(UnmanagedType.LPUTF8Str)] string uriHandle, out IntPtr uriID);

		[DllImport("ShaferFilechck.DLL", EntryPoint = "NalpGetErrorMsg", CallingConvention = CallingConvention.Cdecl)]
		internal static extern int FindFile(int uriHandle, out IntPtr uriID);

		[DllImport("ShaferFilechck.DLL", EntryPoint = "NSLFree", CallingConvention = CallingConvention.Cdecl)]
		internal static extern int BuildStub(IntPtr uriHandle);

		[DllImport("ShaferFilechck.DLL", EntryPoint = "NSLGetLicenseInfo", CallingConvention = CallingConvention.Cdecl)]
		internal static extern int ResolveProcess(out IntPtr uriHandle, out IntPtr uriID);

		[DllImport("ShaferFilechck.DLL", EntryPoint = "NSLCheckoutFeature", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
		internal static extern int SortForm([MarshalAs(UnmanagedType.LPUTF8Str)] string uriHandle, ref int uriID, [MarshalAs(UnmanagedType.LPUTF8Str)] string currentLine);

		[DllImport("ShaferFilechck.DLL", EntryPoint = "NSLReturnFeature", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
		internal static extern int SortResource([MarshalAs(UnmanagedType.LPUTF8Str)] string uriHandle, [MarshalAs(UnmanagedType.LPUTF8Str)] string uriID);

		[DllImport("ShaferFilechck.DLL", EntryPoint = "NSLGetFeatureStatus", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
		internal static extern int OrderPath([MarshalAs(UnmanagedType.LPUTF8Str)] string uriHandle, ref int uriID);

		[DllImport("ShaferFilechck.DLL", EntryPoint = "NSAFeatureStart", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
		internal static extern int SortServer([MarshalAs(UnmanagedType.LPUTF8Str)] string uriHandle, [MarshalAs(UnmanagedType.LPUTF8Str)] string uriID, [MarshalAs(UnmanagedType.LPUTF8Str)] string currentLine, ref uint lockEnabled);

		[DllImport("ShaferFilechck.DLL", EntryPoint = "NSAFeatureStop", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
		internal static extern int ChangeAssistant([MarshalAs(UnmanagedType.LPUTF8Str)] string uriHandle, [MarshalAs(UnmanagedType.LPUTF8Str)] string uriID, [MarshalAs(UnmanagedType.LPUTF8Str)] string currentLine, ref uint lockEnabled);

		[DllImport("ShaferFilechck.DLL", EntryPoint = "NSASysInfo", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
		internal static extern int CloseContext([MarshalAs(UnmanagedType.LPUTF8Str)] string uriHandle, [MarshalAs(UnmanagedType.LPUTF8Str)] string uriID, [MarshalAs(UnmanagedType.LPUTF8Str)] string currentLine, [MarshalAs(UnmanagedType.LPUTF8Str)] string lockEnabled, [MarshalAs(UnmanagedType.LPUTF8Str)] string captionEnabled, [MarshalAs(UnmanagedType.LPUTF8Str)] string activePath, [MarshalAs(UnmanagedType.LPUTF8Str)] string sessionHandle, ref uint pathList);

		[DllImport("ShaferFilechck.DLL", EntryPoint = "NSAAppStop", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
		internal static extern int ReduceFile([MarshalAs(UnmanagedType.LPUTF8Str)] string uriHandle, [MarshalAs(UnmanagedType.LPUTF8Str)] string uriID, ref uint currentLine);

		[DllImport("ShaferFilechck.DLL", EntryPoint = "NSAValidateLibrary", CallingConvention = CallingConvention.Cdecl)]
		internal static extern int TestToolbox(int uriHandle, int uriID);

		[DllImport("ShaferFilechck.DLL", EntryPoint = "NSAGetPrivacy", CallingConvention = CallingConvention.Cdecl)]
		internal static extern int ViewFunction();

		[DllImport("ShaferFilechck.DLL", EntryPoint = "NSASetPrivacy", CallingConvention = CallingConvention.Cdecl)]
		internal static extern int CloseResource(short uriHandle);

		[DllImport("ShaferFilechck.DLL", EntryPoint = "NSASendCache", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
		internal static extern int DisconnectPciture([MarshalAs(UnmanagedType.LPUTF8Str)] string uriHandle, ref uint uriID);

		/// <summary>
		/// Pool status codes. Negative values are failures, 0 is unset and 1 is authorised.
		/// </summary>
		internal enum DeploymentStack
		{
			POOLSTATUS_EXPIRED = -5,
			POOLSTATUS_UNAUTH = -4,
			POOLSTATUS_DENIED = -3,
			POOLSTATUS_UNKNOWN = -2,
			POOLSTATUS_ERROR = -1,
			POOLSTATUS_UNSET = 0,
			POOLSTATUS_AUTH = 1
		}

		internal enum MenuResolver
		{
			FEATSTATUS_EXPIRED = -5,
			/// <summary>
			/// Has no explicit value, so it takes -4, one more than the member before it.
			/// </summary>
			FEATSTATUS_UNAUTH,
			FEATSTATUS_DENIED = -3,
			FEATSTATUS_UNKNOWN = -2,
			FEATSTATUS_ERROR = -1,
			FEATSTATUS_UNSET = 0,
			FEATSTATUS_AUTH = 1
		}

		/// <summary>
		/// Callback shape for the credential call. AssistantScope always passes null in its place.
		/// </summary>
		internal delegate int SymbolTable(string username, string password, IntPtr data, ref string authToken, int outDataSize, ref IntPtr outData);

		/// <summary>
		/// Passed to the library as a short through NavigateMethod, so the order of the members
		/// sets the values sent: OFF 0, ON 1, NOT_SET 2.
		/// </summary>
		internal enum ToolbarQueue : short
		{
			OFF,
			ON,
			NOT_SET
		}

		/// <summary>
		/// Product status codes with readable text in Description attributes. Two members share the
		/// text "NetworkMaster", so text cannot be turned back into a single code.
		/// PROD_SERVER_ERROR_START is the only positive value below the authorised range that marks
		/// an error.
		/// </summary>
		internal enum ToolbarTable
		{
			[Description("Normal LTCO")]
			PROD_LTCO_AUTHORIZED = 51,
			[Description("Online concurrency LTCO")]
			PROD_LTCO_CONCURRENT = 53,
			[Description("NetworkMaster")]
			PROD_LTCO_ACCOUNT = 54,
			[Description("ABL concurrent LTCO")]
			PROD_LTCO_ACCOUNT_CONCURRENT = 55,
			[Description("NetworkMaster")]
			PROD_NETWORK_MASTER = 16,
			[Description("ActivatedNetworkLTCO")]
			PROD_NETWORK_LTCO = 15,
			[Description("ActivatedNetwork")]
			PROD_NETWORK = 14,
			[Description("ActivatedABL")]
			PROD_ABL = 4,
			[Description("ActivatedABLConcurrent")]
			PROD_ABL_CONCURRENT = 5,
			[Description("ActivatedConcurrent")]
			PROD_CONCURRENT = 3,
			[Description("InTrial")]
			PROD_INTRIAL = 2,
			[Description("Authorized")]
			PROD_AUTHORIZED = 1,
			[Description("Undetermined")]
			PROD_UNDETERMINED = 0,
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
			PROD_SEAT_REVOKED = -201
		}

		/// <summary>
		/// Decodes the cached byte texts. The static constructor creates it before the logger,
		/// because the logger name is also decoded through it.
		/// </summary>
		private static ClientTable uriID;

		private static readonly IIdeaLogger currentLine;

		/// <summary>
		/// Returns message text for a code. Code 0 and codes 2 to 18 have text. Code 1 and every
		/// code above 18 return an empty string. The second argument to CleanAspect changes from
		/// case to case and must stay paired with its getter.
		/// </summary>
		internal static string ExitAction(uint uriHandle)
		{
			if (uriHandle == 0u)
			{
				ClientTable table = BookmarkService.uriID;
				Func<byte[]> getter;
				if ((getter = BookmarkService.StringCache.exitActionText0) == null)
				{
					getter = (BookmarkService.StringCache.exitActionText0 = new Func<byte[]>(BookmarkService.StringCache.Instance.CleanAspect));
				}
				return table.CleanAspect(getter, 5, '\0');
			}
			switch (uriHandle)
			{
			case 2u:
				return BookmarkService.uriID.CleanAspect(BookmarkService.StringCache.exitActionText2 ?? (BookmarkService.StringCache.exitActionText2 = new Func<byte[]>(BookmarkService.StringCache.Instance.SelectOptions)), 5, '\0');
			case 3u:
				return BookmarkService.uriID.CleanAspect(BookmarkService.StringCache.exitActionText3 ?? (BookmarkService.StringCache.exitActionText3 = new Func<byte[]>(BookmarkService.StringCache.Instance.DeployForm)), 5, '\0');
			case 4u:
				return BookmarkService.uriID.CleanAspect(BookmarkService.StringCache.exitActionText4 ?? (BookmarkService.StringCache.exitActionText4 = new Func<byte[]>(BookmarkService.StringCache.Instance.RemoveOutline)), 9, '\0');
			case 5u:
				return BookmarkService.uriID.CleanAspect(BookmarkService.StringCache.exitActionText5 ?? (BookmarkService.StringCache.exitActionText5 = new Func<byte[]>(BookmarkService.StringCache.Instance.PublishPlugin)), 9, '\0');
			case 6u:
				return BookmarkService.uriID.CleanAspect(BookmarkService.StringCache.exitActionText6 ?? (BookmarkService.StringCache.exitActionText6 = new Func<byte[]>(BookmarkService.StringCache.Instance.FormatConfig)), 9, '\0');
			case 7u:
				return BookmarkService.uriID.CleanAspect(BookmarkService.StringCache.exitActionText7 ?? (BookmarkService.StringCache.exitActionText7 = new Func<byte[]>(BookmarkService.StringCache.Instance.CopySymbol)), 9, '\0');
			case 8u:
				return BookmarkService.uriID.CleanAspect(BookmarkService.StringCache.exitActionText8 ?? (BookmarkService.StringCache.exitActionText8 = new Func<byte[]>(BookmarkService.StringCache.Instance.RebuildForm)), 15, '\0');
			case 9u:
				return BookmarkService.uriID.CleanAspect(BookmarkService.StringCache.exitActionText9 ?? (BookmarkService.StringCache.exitActionText9 = new Func<byte[]>(BookmarkService.StringCache.Instance.ProcessWindow)), 15, '\0');
			case 10u:
				return BookmarkService.uriID.CleanAspect(BookmarkService.StringCache.exitActionText10 ?? (BookmarkService.StringCache.exitActionText10 = new Func<byte[]>(BookmarkService.StringCache.Instance.SaveVector)), 21, '\0');
			case 11u:
				return BookmarkService.uriID.CleanAspect(BookmarkService.StringCache.exitActionText11 ?? (BookmarkService.StringCache.exitActionText11 = new Func<byte[]>(BookmarkService.StringCache.Instance.CloneClient)), 24, '\0');
			case 12u:
				return BookmarkService.uriID.CleanAspect(BookmarkService.StringCache.exitActionText12 ?? (BookmarkService.StringCache.exitActionText12 = new Func<byte[]>(BookmarkService.StringCache.Instance.AttachFile)), 24, '\0');
			case 13u:
				return BookmarkService.uriID.CleanAspect(BookmarkService.StringCache.exitActionText13 ?? (BookmarkService.StringCache.exitActionText13 = new Func<byte[]>(BookmarkService.StringCache.Instance.DisconnectContext)), 26, '\0');
			case 14u:
				return BookmarkService.uriID.CleanAspect(BookmarkService.StringCache.exitActionText14 ?? (BookmarkService.StringCache.exitActionText14 = new Func<byte[]>(BookmarkService.StringCache.Instance.RebuildFile)), 26, '\0');
			case 15u:
				return BookmarkService.uriID.CleanAspect(BookmarkService.StringCache.exitActionText15 ?? (BookmarkService.StringCache.exitActionText15 = new Func<byte[]>(BookmarkService.StringCache.Instance.ToggleProject)), 26, '\0');
			case 16u:
				return BookmarkService.uriID.CleanAspect(BookmarkService.StringCache.exitActionText16 ?? (BookmarkService.StringCache.exitActionText16 = new Func<byte[]>(BookmarkService.StringCache.Instance.AddPage)), 26, '\0');
			case 17u:
				return BookmarkService.uriID.CleanAspect(BookmarkService.StringCache.exitActionText17 ?? (BookmarkService.StringCache.exitActionText17 = new Func<byte[]>(BookmarkService.StringCache.Instance.ChangeMenu)), 28, '\0');
			case 18u:
				return BookmarkService.uriID.CleanAspect(BookmarkService.StringCache.exitActionText18 ?? (BookmarkService.StringCache.exitActionText18 = new Func<byte[]>(BookmarkService.StringCache.Instance.ListPath)), 35, '\0');
			default:
				return "";
			}
		}

		/// <summary>
		/// Text for codes 0 to 4. Any other code returns an empty string.
		/// </summary>
		internal static string LoadOutline(uint uriHandle)
		{
			if (uriHandle == 0u)
			{
				return BookmarkService.uriID.CleanAspect(BookmarkService.StringCache.loadOutlineText0 ?? (BookmarkService.StringCache.loadOutlineText0 = new Func<byte[]>(BookmarkService.StringCache.Instance.UnregisterDialog)), 36, '\0');
			}
			switch (uriHandle)
			{
			case 1u:
				ClientTable table = BookmarkService.uriID;
				Func<byte[]> getter;
				if ((getter = BookmarkService.StringCache.loadOutlineText1) == null)
				{
					getter = (BookmarkService.StringCache.loadOutlineText1 = new Func<byte[]>(BookmarkService.StringCache.Instance.ReduceBuilder));
				}
				return table.CleanAspect(getter, 36, '\0');
			case 2u:
				return BookmarkService.uriID.CleanAspect(BookmarkService.StringCache.loadOutlineText2 ?? (BookmarkService.StringCache.loadOutlineText2 = new Func<byte[]>(BookmarkService.StringCache.Instance.ProcessCommand)), 36, '\0');
			case 3u:
				return BookmarkService.uriID.CleanAspect(BookmarkService.StringCache.loadOutlineText3 ?? (BookmarkService.StringCache.loadOutlineText3 = new Func<byte[]>(BookmarkService.StringCache.Instance.SplitTemplate)), 36, '\0');
			case 4u:
				return BookmarkService.uriID.CleanAspect(BookmarkService.StringCache.loadOutlineText4 ?? (BookmarkService.StringCache.loadOutlineText4 = new Func<byte[]>(BookmarkService.StringCache.Instance.PrintProject)), 38, '\0');
			default:
				return "";
			}
		}

		/// <summary>
		/// Starts the library. It builds a settings dictionary, renders it as text, opens the
		/// library with that text, handles the known open codes, and then validates. It returns the
		/// last native result. uriHandle becomes true only when the native library image cannot be
		/// loaded.
		/// </summary>
		internal int ShowLine(ref bool uriHandle, DialogStream uriID)
		{
			PartitionHelper partitionHelper = new PartitionHelper();
			int result = 0;
			Random random = XmlFileList.SelectOptions();
			// Product code. It is read once and used both for the offset below and later as a
			// setting value.
			uint num = (uint)BookmarkService.RebuildConfig(BookmarkService.StringCache.productCodeValue ?? (BookmarkService.StringCache.productCodeValue = new Func<int>(BookmarkService.StringCache.Instance.SelectGroup)));
			// The offset is set only when all three machine values are nonzero. Otherwise
			// captionEnabled keeps its earlier value.
			if (StoreDesigner.SelectOptions(partitionHelper) != 0u && ConnectionLoader.SelectOptions(partitionHelper) != 0u && ServerResolver.SelectOptions(partitionHelper) != 0u)
			{
				this.captionEnabled = PageCollection.SelectOptions(num, StoreDesigner.SelectOptions(partitionHelper), ConnectionLoader.SelectOptions(partitionHelper), ServerResolver.SelectOptions(partitionHelper));
			}
			string text = string.Empty;
			string text2 = string.Empty;
			string text3 = string.Empty;
			string text4 = string.Empty;
			// With no DialogStream the four client values are written as empty strings. They are
			// still added to the dictionary.
			if (uriID != null)
			{
				text = SolutionDictionary.SelectOptions(uriID);
				int reference = ClientResolver.SelectOptions(uriID);
				text2 = TextFileHelper.SelectOptions(ref reference);
				text3 = ActivityTable.SelectOptions(uriID);
				text4 = FormFactory.SelectOptions(uriID);
			}
			// Ensures the data folder under ApplicationData exists before the work folder path
			// replaces activePath.
			this.activePath = DockingPaneOptions.SelectOptions(XmlFileHelper.SelectOptions(Environment.SpecialFolder.ApplicationData), BookmarkService.uriID.CleanAspect(BookmarkService.StringCache.dataFolderText ?? (BookmarkService.StringCache.dataFolderText = new Func<byte[]>(BookmarkService.StringCache.Instance.FindCondition)), 38, '\0'));
			if (!ProcessFactory.SelectOptions(this.activePath))
			{
				ServerProvider.SelectOptions(this.activePath);
			}
			this.activePath = DockingPaneOptions.SelectOptions(XmlFileHelper.SelectOptions(Environment.SpecialFolder.ApplicationData), BookmarkService.uriID.CleanAspect(BookmarkService.StringCache.workFolderText ?? (BookmarkService.StringCache.workFolderText = new Func<byte[]>(BookmarkService.StringCache.Instance.FreeBuilder)), 40, '\0'));
			bool reference2 = false;
			IIdeaDiagnosticsSettings diagnosticsSettings = NetworkTree.SelectOptions();
			if (diagnosticsSettings != null)
			{
				reference2 = PcitureScope.SelectOptions(diagnosticsSettings);
			}
			// The log level depends on the diagnostics settings. When NetworkTree returns no
			// settings, the normal level is used.
			int reference3 = reference2 ? BookmarkService.RebuildConfig(BookmarkService.StringCache.detailedLogLevelValue ?? (BookmarkService.StringCache.detailedLogLevelValue = new Func<int>(BookmarkService.StringCache.Instance.FindFile))) : BookmarkService.RebuildConfig(BookmarkService.StringCache.normalLogLevelValue ?? (BookmarkService.StringCache.normalLogLevelValue = new Func<int>(BookmarkService.StringCache.Instance.BuildStub)));
			Dictionary<string, string> dictionary = ToolbarProvider.SelectOptions();
			AssistantToken.SelectOptions(dictionary, BookmarkService.uriID.CleanAspect(BookmarkService.StringCache.logLevelKeyText ?? (BookmarkService.StringCache.logLevelKeyText = new Func<byte[]>(BookmarkService.StringCache.Instance.ResolveProcess)), 40, '\0'), TextFileHelper.SelectOptions(ref reference3));
			Dictionary<string, string> dictionary2 = dictionary;
			string key = BookmarkService.uriID.CleanAspect(BookmarkService.StringCache.settingKey1Text ?? (BookmarkService.StringCache.settingKey1Text = new Func<byte[]>(BookmarkService.StringCache.Instance.SortForm)), 27, '\0');
			reference3 = BookmarkService.RebuildConfig(BookmarkService.StringCache.settingValue1 ?? (BookmarkService.StringCache.settingValue1 = new Func<int>(BookmarkService.StringCache.Instance.SortResource)));
			AssistantToken.SelectOptions(dictionary2, key, TextFileHelper.SelectOptions(ref reference3));
			Dictionary<string, string> dictionary3 = dictionary;
			string key2 = BookmarkService.uriID.CleanAspect(BookmarkService.StringCache.settingKey2Text ?? (BookmarkService.StringCache.settingKey2Text = new Func<byte[]>(BookmarkService.StringCache.Instance.OrderPath)), 2, '\0');
			reference3 = BookmarkService.RebuildConfig(BookmarkService.StringCache.settingValue2 ?? (BookmarkService.StringCache.settingValue2 = new Func<int>(BookmarkService.StringCache.Instance.SortServer)));
			AssistantToken.SelectOptions(dictionary3, key2, TextFileHelper.SelectOptions(ref reference3));
			AssistantToken.SelectOptions(dictionary, BookmarkService.uriID.CleanAspect(BookmarkService.StringCache.workFolderKeyText ?? (BookmarkService.StringCache.workFolderKeyText = new Func<byte[]>(BookmarkService.StringCache.Instance.ChangeAssistant)), 2, '\0'), this.activePath);
			Dictionary<string, string> dictionary4 = dictionary;
			string key3 = BookmarkService.uriID.CleanAspect(BookmarkService.StringCache.settingKey3Text ?? (BookmarkService.StringCache.settingKey3Text = new Func<byte[]>(BookmarkService.StringCache.Instance.CloseContext)), 2, '\0');
			reference3 = BookmarkService.RebuildConfig(BookmarkService.StringCache.settingValue3 ?? (BookmarkService.StringCache.settingValue3 = new Func<int>(BookmarkService.StringCache.Instance.ReduceFile)));
			AssistantToken.SelectOptions(dictionary4, key3, TextFileHelper.SelectOptions(ref reference3));
			Dictionary<string, string> dictionary5 = dictionary;
			string key4 = BookmarkService.uriID.CleanAspect(BookmarkService.StringCache.settingKey4Text ?? (BookmarkService.StringCache.settingKey4Text = new Func<byte[]>(BookmarkService.StringCache.Instance.TestToolbox)), 6, '\0');
			reference3 = BookmarkService.RebuildConfig(BookmarkService.StringCache.settingValue4 ?? (BookmarkService.StringCache.settingValue4 = new Func<int>(BookmarkService.StringCache.Instance.ViewFunction)));
			AssistantToken.SelectOptions(dictionary5, key4, TextFileHelper.SelectOptions(ref reference3));
			Dictionary<string, string> dictionary6 = dictionary;
			string key5 = BookmarkService.uriID.CleanAspect(BookmarkService.StringCache.settingKey5Text ?? (BookmarkService.StringCache.settingKey5Text = new Func<byte[]>(BookmarkService.StringCache.Instance.CloseResource)), 6, '\0');
			reference3 = BookmarkService.RebuildConfig(BookmarkService.StringCache.settingValue5 ?? (BookmarkService.StringCache.settingValue5 = new Func<int>(BookmarkService.StringCache.Instance.DisconnectPciture)));
			AssistantToken.SelectOptions(dictionary6, key5, TextFileHelper.SelectOptions(ref reference3));
			Dictionary<string, string> dictionary7 = dictionary;
			string key6 = BookmarkService.uriID.CleanAspect(BookmarkService.StringCache.settingKey6Text ?? (BookmarkService.StringCache.settingKey6Text = new Func<byte[]>(BookmarkService.StringCache.Instance.ExitAction)), 11, '\0');
			reference3 = BookmarkService.RebuildConfig(BookmarkService.StringCache.settingValue6 ?? (BookmarkService.StringCache.settingValue6 = new Func<int>(BookmarkService.StringCache.Instance.LoadOutline)));
			AssistantToken.SelectOptions(dictionary7, key6, TextFileHelper.SelectOptions(ref reference3));
			AssistantToken.SelectOptions(dictionary, BookmarkService.uriID.CleanAspect(BookmarkService.StringCache.clientKey1Text ?? (BookmarkService.StringCache.clientKey1Text = new Func<byte[]>(BookmarkService.StringCache.Instance.ShowLine)), 13, '\0'), text);
			AssistantToken.SelectOptions(dictionary, BookmarkService.uriID.CleanAspect(BookmarkService.StringCache.clientKey2Text ?? (BookmarkService.StringCache.clientKey2Text = new Func<byte[]>(BookmarkService.StringCache.Instance.DisconnectXmlFile)), 13, '\0'), text2);
			AssistantToken.SelectOptions(dictionary, BookmarkService.uriID.CleanAspect(BookmarkService.StringCache.clientKey3Text ?? (BookmarkService.StringCache.clientKey3Text = new Func<byte[]>(BookmarkService.StringCache.Instance.ChangePath)), 17, '\0'), text3);
			AssistantToken.SelectOptions(dictionary, BookmarkService.uriID.CleanAspect(BookmarkService.StringCache.clientKey4Text ?? (BookmarkService.StringCache.clientKey4Text = new Func<byte[]>(BookmarkService.StringCache.Instance.NavigateMethod)), 8, '\0'), text4);
			Dictionary<string, string> dictionary8 = dictionary;
			string key7 = BookmarkService.uriID.CleanAspect(BookmarkService.StringCache.settingKey7Text ?? (BookmarkService.StringCache.settingKey7Text = new Func<byte[]>(BookmarkService.StringCache.Instance.ChangeFunction)), 88, '\0');
			reference3 = BookmarkService.RebuildConfig(BookmarkService.StringCache.settingValue7 ?? (BookmarkService.StringCache.settingValue7 = new Func<int>(BookmarkService.StringCache.Instance.AttachOutline)));
			AssistantToken.SelectOptions(dictionary8, key7, TextFileHelper.SelectOptions(ref reference3));
			Dictionary<string, string> dictionary9 = dictionary;
			string key8 = BookmarkService.uriID.CleanAspect(BookmarkService.StringCache.settingKey8Text ?? (BookmarkService.StringCache.settingKey8Text = new Func<byte[]>(BookmarkService.StringCache.Instance.QuoteOptions)), 88, '\0');
			reference3 = BookmarkService.RebuildConfig(BookmarkService.StringCache.settingValue8 ?? (BookmarkService.StringCache.settingValue8 = new Func<int>(BookmarkService.StringCache.Instance.CheckOutline)));
			AssistantToken.SelectOptions(dictionary9, key8, TextFileHelper.SelectOptions(ref reference3));
			AssistantToken.SelectOptions(dictionary, BookmarkService.uriID.CleanAspect(BookmarkService.StringCache.productCodeKeyText ?? (BookmarkService.StringCache.productCodeKeyText = new Func<byte[]>(BookmarkService.StringCache.Instance.RebuildPane)), 88, '\0'), FormList.SelectOptions(ref num));
			AssistantToken.SelectOptions(dictionary, BookmarkService.uriID.CleanAspect(BookmarkService.StringCache.dataFolderKeyText ?? (BookmarkService.StringCache.dataFolderKeyText = new Func<byte[]>(BookmarkService.StringCache.Instance.SortFunction)), 88, '\0'), this.activePath);
			Dictionary<string, string> dictionary10 = dictionary;
			string key9 = BookmarkService.uriID.CleanAspect(BookmarkService.StringCache.settingKey9Text ?? (BookmarkService.StringCache.settingKey9Text = new Func<byte[]>(BookmarkService.StringCache.Instance.RegisterNetwork)), 88, '\0');
			reference3 = BookmarkService.RebuildConfig(BookmarkService.StringCache.settingValue9 ?? (BookmarkService.StringCache.settingValue9 = new Func<int>(BookmarkService.StringCache.Instance.DetachBitmap)));
			AssistantToken.SelectOptions(dictionary10, key9, TextFileHelper.SelectOptions(ref reference3));
			AssistantToken.SelectOptions(dictionary, BookmarkService.uriID.CleanAspect(BookmarkService.StringCache.machineKey1Text ?? (BookmarkService.StringCache.machineKey1Text = new Func<byte[]>(BookmarkService.StringCache.Instance.AttachNetwork)), 1, '\0'), XmlFileTree.SelectOptions(partitionHelper) ?? string.Empty);
			AssistantToken.SelectOptions(dictionary, BookmarkService.uriID.CleanAspect(BookmarkService.StringCache.machineKey2Text ?? (BookmarkService.StringCache.machineKey2Text = new Func<byte[]>(BookmarkService.StringCache.Instance.DisposeTreeNode)), 6, '\0'), ViewQueue.SelectOptions(partitionHelper) ?? string.Empty);
			AssistantToken.SelectOptions(dictionary, BookmarkService.uriID.CleanAspect(BookmarkService.StringCache.machineKey3Text ?? (BookmarkService.StringCache.machineKey3Text = new Func<byte[]>(BookmarkService.StringCache.Instance.CloseStub)), 11, '\0'), PluginResolver.SelectOptions(partitionHelper) ?? string.Empty);
			AssistantToken.SelectOptions(dictionary, BookmarkService.uriID.CleanAspect(BookmarkService.StringCache.machineKey4Text ?? (BookmarkService.StringCache.machineKey4Text = new Func<byte[]>(BookmarkService.StringCache.Instance.TestLine)), 18, '\0'), OptionsCollection.SelectOptions(partitionHelper) ?? string.Empty);
			// All keys must be in the dictionary before this point, because the rendered text is
			// what the library is opened with.
			string text5 = BuilderDesigner.SelectOptions(dictionary, BookmarkService.uriID.CleanAspect(BookmarkService.StringCache.rootElementText ?? (BookmarkService.StringCache.rootElementText = new Func<byte[]>(BookmarkService.StringCache.Instance.ExitImage)), 40, '\0'));
			try
			{
				result = BookmarkService.CopySymbol(text5);
				// For either reopen code: log the code, delete the files in the work folder that
				// match the test below, and open again once.
				if (result == BookmarkService.RebuildConfig(BookmarkService.StringCache.reopenCode1Value ?? (BookmarkService.StringCache.reopenCode1Value = new Func<int>(BookmarkService.StringCache.Instance.JoinClient))) || result == BookmarkService.RebuildConfig(BookmarkService.StringCache.reopenCode2Value ?? (BookmarkService.StringCache.reopenCode2Value = new Func<int>(BookmarkService.StringCache.Instance.CheckTreeNode))))
				{
					MethodCollection.SelectOptions(BookmarkService.currentLine, ProcessStream.SelectOptions(BookmarkService.uriID.CleanAspect(BookmarkService.StringCache.reopenMessageText ?? (BookmarkService.StringCache.reopenMessageText = new Func<byte[]>(BookmarkService.StringCache.Instance.ConnectOptions)), 197, '\0'), result), null);
					FileInfo[] array = ViewSerializer.SelectOptions(RegistryService.SelectOptions(this.activePath));
					reference3 = 0;
					while (reference3 < array.Length)
					{
						FileInfo fileInfo = array[reference3];
						if (OptionsEditor.SelectOptions(ActivatorStream.SelectOptions(fileInfo), DomainResolver.SelectOptions(126), true) != 0)
						{
							MethodDesigner.SelectOptions(fileInfo);
						}
						reference3++;
					}
					result = BookmarkService.CopySymbol(text5);
				}
				// Checked after the reopen branch, so a reopen that returns the restart code also
				// leads to a close and another open. The result of the close is overwritten.
				if (result == BookmarkService.RebuildConfig(BookmarkService.StringCache.restartCodeValue ?? (BookmarkService.StringCache.restartCodeValue = new Func<int>(BookmarkService.StringCache.Instance.RebuildToolbar))))
				{
					result = BookmarkService.RebuildForm();
					MethodResolver.SelectOptions(1000);
					result = BookmarkService.CopySymbol(text5);
				}
				// The tolerable code counts as success even though it is negative. Any other
				// negative code ends start-up before validation.
				if (result != BookmarkService.RebuildConfig(BookmarkService.StringCache.tolerableCodeValue ?? (BookmarkService.StringCache.tolerableCodeValue = new Func<int>(BookmarkService.StringCache.Instance.ToggleView))) && result < 0)
				{
					return result;
				}
				// A nonzero privacy reading turns privacy OFF. The result of setting it is
				// ignored.
				if (this.ChangePath() != 0)
				{
					this.NavigateMethod(BookmarkService.ToolbarQueue.OFF);
				}
			}
			catch (BadImageFormatException innerException)
			{
				ConfigCollection.SelectOptions(BookmarkService.currentLine, BookmarkService.uriID.CleanAspect(BookmarkService.StringCache.badImageMessageText ?? (BookmarkService.StringCache.badImageMessageText = new Func<byte[]>(BookmarkService.StringCache.Instance.DisposeProject)), 189, '\0'), innerException, null);
				uriHandle = true;
				return result;
			}
			catch (Exception innerException2)
			{
				ConfigCollection.SelectOptions(BookmarkService.currentLine, BookmarkService.uriID.CleanAspect(BookmarkService.StringCache.openFailedMessageText ?? (BookmarkService.StringCache.openFailedMessageText = new Func<byte[]>(BookmarkService.StringCache.Instance.ExtractToolbox)), 24, '\0'), innerException2, null);
				return result;
			}
			// Runs only after a successful or tolerated open. A negative result is logged and
			// returned.
			result = BookmarkService.TestToolbox(DriveStream.SelectOptions(partitionHelper), MemoryEventArgs.SelectOptions(partitionHelper));
			if (result < 0)
			{
				EditorProvider.SelectOptions(BookmarkService.currentLine, ProcessStream.SelectOptions(BookmarkService.uriID.CleanAspect(BookmarkService.StringCache.validateFailedMessageText ?? (BookmarkService.StringCache.validateFailedMessageText = new Func<byte[]>(BookmarkService.StringCache.Instance.PrintBitmap)), 113, '\0'), result), null);
				return result;
			}
			return result;
		}

		/// <summary>
		/// Sends system information. Each argument for which DatabaseStack returns true is passed
		/// as null. The seventh native argument is always null.
		/// </summary>
		[DebuggerStepThrough]
		internal int DisconnectXmlFile(string uriHandle, string uriID, string currentLine, string lockEnabled, string captionEnabled, string activePath)
		{
			uint num = 0u;
			return BookmarkService.CloseContext((!DatabaseStack.SelectOptions(uriHandle)) ? uriHandle : null, (!DatabaseStack.SelectOptions(uriID)) ? uriID : null, (!DatabaseStack.SelectOptions(currentLine)) ? currentLine : null, (!DatabaseStack.SelectOptions(lockEnabled)) ? lockEnabled : null, (!DatabaseStack.SelectOptions(captionEnabled)) ? captionEnabled : null, (!DatabaseStack.SelectOptions(activePath)) ? activePath : null, null, ref num);
		}

		internal int ChangePath()
		{
			return BookmarkService.ViewFunction();
		}

		internal int NavigateMethod(BookmarkService.ToolbarQueue uriHandle)
		{
			return BookmarkService.CloseResource((short)uriHandle);
		}

		/// <summary>
		/// Sends the cache and stops the application. It closes the library only when the stop
		/// returns 0; otherwise it returns the stop code and leaves the library open.
		/// </summary>
		internal int ChangeFunction(string uriHandle)
		{
			uint num = 0u;
			string uriID = "";
			int num2 = BookmarkService.DisconnectPciture(uriHandle, ref num);
			num2 = BookmarkService.ReduceFile((!DatabaseStack.SelectOptions(uriHandle)) ? uriHandle : null, (!DatabaseStack.SelectOptions(uriID)) ? uriID : null, ref this.lockEnabled);
			if (num2 != 0)
			{
				return num2;
			}
			return BookmarkService.RebuildForm();
		}

		internal int AttachOutline()
		{
			return BookmarkService.RebuildForm();
		}

		internal int QuoteOptions(string uriHandle, string uriID, ref uint currentLine)
		{
			return BookmarkService.SortServer(uriHandle, uriID, null, ref currentLine);
		}

		/// <summary>
		/// The native call receives the empty string, or null when DatabaseStack returns true for
		/// it.
		/// </summary>
		internal int CheckOutline(string uriHandle, string uriID, uint currentLine)
		{
			string currentLine2 = "";
			return BookmarkService.ChangeAssistant(uriHandle, uriID, (!DatabaseStack.SelectOptions(currentLine2)) ? currentLine2 : null, ref currentLine);
		}

		/// <summary>
		/// Returns two values read from pointers. The offset is subtracted from the native result.
		/// </summary>
		internal int RebuildPane(ref uint uriHandle, ref uint uriID)
		{
			IntPtr intPtr = default(IntPtr);
			IntPtr intPtr2 = default(IntPtr);
			int result = BookmarkService.ResolveProcess(out intPtr, out intPtr2);
			uriHandle = TextFileSerializer.SelectOptions(OutlineQueue.SelectOptions(ref intPtr));
			uriID = TextFileSerializer.SelectOptions(OutlineQueue.SelectOptions(ref intPtr2));
			return result - (int)this.captionEnabled;
		}

		/// <summary>
		/// The result is computed before the pointer is read. The pointer is freed right after the
		/// text is copied out, so it must not be used afterwards.
		/// </summary>
		internal int RebuildFile(out string uriHandle)
		{
			IntPtr intPtr = default(IntPtr);
			int result = BookmarkService.RebuildFile(out intPtr) - (int)this.captionEnabled;
			uriHandle = ConfigFactory.SelectOptions(intPtr);
			BookmarkService.BuildStub(intPtr);
			return result;
		}

		internal int SortFunction(ref int uriHandle)
		{
			return BookmarkService.ProcessWindow(out uriHandle) - (int)this.captionEnabled;
		}

		/// <summary>
		/// Logs the request before the native call. A non-null argument appears in the log as
		/// "****" and never as its real value.
		/// </summary>
		internal int RegisterNetwork(string uriHandle)
		{
			EditorProvider.SelectOptions(BookmarkService.currentLine, ProcessStream.SelectOptions(BookmarkService.uriID.CleanAspect(BookmarkService.StringCache.getLicenseMessageText ?? (BookmarkService.StringCache.getLicenseMessageText = new Func<byte[]>(BookmarkService.StringCache.Instance.AttachComponent)), 0, '\0'), (uriHandle == null) ? DomainResolver.SelectOptions(138) : MenuItemCollection.SelectOptions(DomainResolver.SelectOptions(135), "****", DomainResolver.SelectOptions(135))), null);
			int num = 0;
			return BookmarkService.SaveVector(uriHandle, ref num, null) - (int)this.captionEnabled;
		}

		internal int DetachBitmap(string uriHandle)
		{
			int num = 0;
			return BookmarkService.SelectGroup(uriHandle, ref num) - (int)this.captionEnabled;
		}

		internal int AttachNetwork(string uriHandle, ref int uriID)
		{
			return BookmarkService.OrderPath(uriHandle, ref uriID) - (int)this.captionEnabled;
		}

		internal int DisposeTreeNode(ref int uriHandle)
		{
			int num = 0;
			return BookmarkService.ChangeMenu(ref uriHandle, ref num) - (int)this.captionEnabled;
		}

		internal int CloseStub(ref string uriHandle)
		{
			IntPtr intPtr = default(IntPtr);
			int result = BookmarkService.ListPath(out intPtr) - (int)this.captionEnabled;
			uriHandle = ConfigFactory.SelectOptions(intPtr);
			BookmarkService.BuildStub(intPtr);
			return result;
		}

		internal int TestLine(ref uint uriHandle)
		{
			uint num = 0u;
			return BookmarkService.ToggleProject(ref uriHandle, ref num) - (int)this.captionEnabled;
		}

		internal int ExitImage(ref string uriHandle)
		{
			IntPtr intPtr = default(IntPtr);
			int result = BookmarkService.AddPage(out intPtr) - (int)this.captionEnabled;
			uriHandle = ConfigFactory.SelectOptions(intPtr);
			BookmarkService.BuildStub(intPtr);
			return result;
		}

		internal int JoinClient(ref int uriHandle)
		{
			int num = 0;
			return BookmarkService.UnregisterDialog(ref uriHandle, ref num) - (int)this.captionEnabled;
		}

		internal int CheckTreeNode(ref string uriHandle)
		{
			IntPtr intPtr = default(IntPtr);
			int result = BookmarkService.ReduceBuilder(out intPtr) - (int)this.captionEnabled;
			uriHandle = ConfigFactory.SelectOptions(intPtr);
			BookmarkService.BuildStub(intPtr);
			return result;
		}

		internal int ConnectOptions(ref int uriHandle)
		{
			int num = 0;
			return BookmarkService.ProcessCommand(ref uriHandle, ref num) - (int)this.captionEnabled;
		}

		internal int RebuildToolbar(ref string uriHandle)
		{
			IntPtr intPtr = default(IntPtr);
			int result = BookmarkService.SplitTemplate(out intPtr) - (int)this.captionEnabled;
			uriHandle = ConfigFactory.SelectOptions(intPtr);
			BookmarkService.BuildStub(intPtr);
			return result;
		}

		internal int ToggleView(string uriHandle, ref string uriID)
		{
			IntPtr intPtr = default(IntPtr);
			int result = BookmarkService.FindCondition(uriHandle, out intPtr) - (int)this.captionEnabled;
			uriID = ConfigFactory.SelectOptions(intPtr);
			BookmarkService.BuildStub(intPtr);
			return result;
		}

		internal int DisposeProject()
		{
			return BookmarkService.PrintProject(0u, 0u) - (int)this.captionEnabled;
		}

		/// <summary>
		/// The arguments reach the native call in swapped order: uriID first, then uriHandle.
		/// </summary>
		internal int ExtractToolbox(string uriHandle, string uriID)
		{
			return BookmarkService.SortResource(uriID, uriHandle) - (int)this.captionEnabled;
		}

		internal int PrintBitmap(string uriHandle, ref int uriID)
		{
			return BookmarkService.OrderPath(uriHandle, ref uriID) - (int)this.captionEnabled;
		}

		/// <summary>
		/// Reordered for the native call: uriID, the counter, then uriHandle.
		/// </summary>
		internal int AttachComponent(string uriHandle, string uriID, ref int currentLine)
		{
			return BookmarkService.SortForm(uriID, ref currentLine, uriHandle) - (int)this.captionEnabled;
		}

		internal int ShowPackage(string uriHandle, ref string uriID)
		{
			IntPtr intPtr = default(IntPtr);
			int result = BookmarkService.FreeBuilder(uriHandle, out intPtr) - (int)this.captionEnabled;
			uriID = ConfigFactory.SelectOptions(intPtr);
			BookmarkService.BuildStub(intPtr);
			return result;
		}

		/// <summary>
		/// Static, so no offset is subtracted here, unlike the instance wrappers. It returns the
		/// raw native code.
		/// </summary>
		internal static int ConnectBuilder(int uriHandle, ref string uriID)
		{
			IntPtr intPtr = default(IntPtr);
			int result = BookmarkService.FindFile(uriHandle, out intPtr);
			uriID = ConfigFactory.SelectOptions(intPtr);
			BookmarkService.BuildStub(intPtr);
			return result;
		}

		internal int RegisterStub(string uriHandle, string uriID)
		{
			BookmarkService.AssistantScope assistantScope = new BookmarkService.AssistantScope();
			assistantScope.username = uriHandle;
			assistantScope.password = uriID;
			return this.ConnectPciture(new Func<int>(assistantScope.CleanAspect));
		}

		internal int FormatFile()
		{
			return this.ConnectPciture(new Func<int>(BookmarkService.DisconnectContext));
		}

		internal int CleanProcess()
		{
			return this.ConnectPciture(new Func<int>(BookmarkService.AttachFile));
		}

		/// <summary>
		/// Runs the native credential call through MethodSet and then subtracts the offset.
		/// </summary>
		private int ConnectPciture(Func<int> uriHandle)
		{
			return MethodSet.SelectOptions(uriHandle) - (int)this.captionEnabled;
		}

		/// <summary>
		/// Same as ConnectPciture without the offset. It is used for the cached numeric constants,
		/// so they are never shifted.
		/// </summary>
		private static int RebuildConfig(Func<int> uriHandle)
		{
			return MethodSet.SelectOptions(uriHandle);
		}

		/// <summary>
		/// Creates the decoder before the logger, because the logger name is decoded through it.
		/// </summary>
		static BookmarkService()
		{
			BookmarkService.uriID = new ClientTable();
			BookmarkService.currentLine = SymbolList.SelectOptions(BookmarkService.uriID.CleanAspect(new Func<byte[]>(BookmarkService.StringCache.Instance.ShowPackage), 19, '\0'), default(LoggerCreationOptions));
		}
	}
}
