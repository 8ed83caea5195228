/*
 * Wraps a native licensing and usage-analytics library through P/Invoke and exposes instance
 * methods for license, feature, expiry, credential and usage calls. Init must run first. It builds
 * configuration text from runtime-decoded keys, opens the library with retries on specific error
 * codes, switches privacy to OFF, registers a library through StdRegister, and may set
 * _securityOffset from configuration checksums. Most licensing wrappers then subtract
 * _securityOffset from the native return code, while the NSA-prefixed analytics calls, privacy
 * calls, ApplicationEndNSL and GetErrorMessage pass the native code through unchanged. Strings
 * that native calls return as pointers are copied by PtrToStringUtf8 and then released with
 * NSLFree.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using PrideZa.Diagnostics;
using StdCallLicense;

namespace SyneLin.LTools
{
	internal sealed partial class Shafer
	{
		/// <summary>
		/// Native library file name. Each DllImport below repeats this literal rather than
		/// referring to the constant, so renaming the library means editing every attribute as
		/// well.
		/// </summary>
		private const string shafer = "ShaferFilechck.DLL";
		/// <summary>
		/// Passed by reference to NSAAppStop in ApplicationEnd, so the native side can read and
		/// update it there.
		/// </summary>
		private uint _applicationTxnID;
		/// <summary>
		/// Subtracted from most native return codes. It is only assigned in Init, and only when all
		/// three configuration checksums are nonzero; otherwise it keeps its previous value, which
		/// is 0 on a new instance, and the subtraction changes nothing.
		/// </summary>
		private uint _securityOffset;
		/// <summary>
		/// Per-user work folder under ApplicationData, set by Init and passed twice in the library
		/// configuration. Init also clears files from it when opening the library fails with
		/// certain codes.
		/// </summary>
		private string _workDir;

		/// <summary>
		/// Every import uses the Cdecl convention and marshals string arguments as UTF-8. A null
		/// string argument reaches the native side as a null pointer, which several wrappers rely
		/// on when mapping empty values to null.
		/// </summary>
		[DllImport("ShaferFilechck.DLL", EntryPoint = "NalpLibOpen", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
		[DebuggerStepThrough]
		[DebuggerNonUserCode]
		internal static extern int NalpLibOpen([MarshalAs(UnmanagedType.LPUTF8Str)] string xmlParms);

		[DllImport("ShaferFilechck.DLL", EntryPoint = "NalpLibClose", CallingConvention = CallingConvention.Cdecl)]
		[DebuggerNonUserCode]
		[DebuggerStepThrough]
		internal static extern int NalpLibClose();

		[DllImport("ShaferFilechck.DLL", EntryPoint = "NSLGetLicenseStatus", CallingConvention = CallingConvention.Cdecl)]
		[DebuggerStepThrough]
		[DebuggerNonUserCode]
		internal static extern int NSLGetLicenseStatus(out int licenseStatus);

		/// <summary>
		/// licenseStatus is passed by reference, but GetLicense discards the value it receives
		/// here.
		/// </summary>
		[DllImport("ShaferFilechck.DLL", EntryPoint = "NSLGetLicense", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
		[DebuggerStepThrough]
		[DebuggerNonUserCode]
		internal static extern int NSLGetLicense([MarshalAs(UnmanagedType.LPUTF8Str)] string licenseCode, ref int licenseStatus, [MarshalAs(UnmanagedType.LPUTF8Str)] string regInfo);

		/// <summary>
		/// The userAuthenticator callback has the UserAuth signature. SetCredentials passes null
		/// with a zero data size and a zero data pointer, so no callback or extra data is supplied.
		/// </summary>
		[DllImport("ShaferFilechck.DLL", EntryPoint = "NSLSetCredentials", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
		[DebuggerStepThrough]
		[DebuggerNonUserCode]
		internal static extern int NSLSetCredentials([MarshalAs(UnmanagedType.LPUTF8Str)] string ursername, [MarshalAs(UnmanagedType.LPUTF8Str)] string password, UserAuth userAuthenticator, int dataSize, IntPtr data);

		[DllImport("ShaferFilechck.DLL", EntryPoint = "NSLCheckCredentials", CallingConvention = CallingConvention.Cdecl)]
		[DebuggerStepThrough]
		[DebuggerNonUserCode]
		internal static extern int NSLCheckCredentials();

		[DllImport("ShaferFilechck.DLL", EntryPoint = "NSLClearCredentials", CallingConvention = CallingConvention.Cdecl)]
		[DebuggerStepThrough]
		[DebuggerNonUserCode]
		internal static extern int NSLClearCredentials();

		/// <summary>
		/// Receives a pointer to a native string that NSLGetComputerID(out string) copies and then
		/// frees with NSLFree.
		/// </summary>
		[DllImport("ShaferFilechck.dll", EntryPoint = "NSLGetComputerID", CallingConvention = CallingConvention.Cdecl)]
		[DebuggerStepThrough]
		[DebuggerNonUserCode]
		internal static extern int NSLGetComputerID(out IntPtr computerID);

		/// <summary>
		/// The subscription pair uses uint seconds, while the trial, lease and maintenance pairs
		/// below use int, so the wrappers take matching ref types.
		/// </summary>
		[DllImport("ShaferFilechck.DLL", EntryPoint = "NSLGetSubExpSec", CallingConvention = CallingConvention.Cdecl)]
		[DebuggerStepThrough]
		[DebuggerNonUserCode]
		internal static extern int NSLGetSubExpSec(ref uint expirySecs, ref uint epochSecs);

		[DllImport("ShaferFilechck.DLL", EntryPoint = "NSLGetSubExpDate", CallingConvention = CallingConvention.Cdecl)]
		[DebuggerNonUserCode]
		[DebuggerStepThrough]
		internal static extern int NSLGetSubExpDate(out IntPtr expiryDateTime);

		[DllImport("ShaferFilechck.DLL", EntryPoint = "NSLGetTrialExpSec", CallingConvention = CallingConvention.Cdecl)]
		[DebuggerNonUserCode]
		[DebuggerStepThrough]
		internal static extern int NSLGetTrialExpSec(ref int expirySecs, ref int epochSecs);

		[DllImport("ShaferFilechck.DLL", EntryPoint = "NSLGetTrialExpDate", CallingConvention = CallingConvention.Cdecl)]
		[DebuggerNonUserCode]
		[DebuggerStepThrough]
		internal static extern int NSLGetTrialExpDate(out IntPtr expiryDateTime);

		[DllImport("ShaferFilechck.DLL", EntryPoint = "NSLGetLeaseExpSec", CallingConvention = CallingConvention.Cdecl)]
		[DebuggerStepThrough]
		[DebuggerNonUserCode]
		internal static extern int NSLGetLeaseExpSec(ref int expirySecs, ref int epochSecs);

		[DllImport("ShaferFilechck.DLL", EntryPoint = "NSLGetLeaseExpDate", CallingConvention = CallingConvention.Cdecl)]
		[DebuggerStepThrough]
		[DebuggerNonUserCode]
		internal static extern int NSLGetLeaseExpDate(out IntPtr expiryDateTime);

		[DllImport("ShaferFilechck.DLL", EntryPoint = "NSLGetMaintExpSec", CallingConvention = CallingConvention.Cdecl)]
		[DebuggerNonUserCode]
		[DebuggerStepThrough]
		internal static extern int NSLGetMaintExpSec(ref int expirySecs, ref int epochSecs);

		[DllImport("ShaferFilechck.DLL", EntryPoint = "NSLGetMaintExpDate", CallingConvention = CallingConvention.Cdecl)]
		[DebuggerNonUserCode]
		[DebuggerStepThrough]
		internal static extern int NSLGetMaintExpDate(out IntPtr expiryDateTime);

		/// <summary>
		/// NSLTestInternetConnection passes 0 for both timeouts.
		/// </summary>
		[DllImport("ShaferFilechck.DLL", EntryPoint = "NSLTestConnection2", CallingConvention = CallingConvention.Cdecl)]
		[DebuggerStepThrough]
		[DebuggerNonUserCode]
		internal static extern int NSLTestConnection2(uint connTimeOut, uint transTimeOut);

		[DllImport("ShaferFilechck.DLL", EntryPoint = "NSLReturnLicense", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
		[DebuggerStepThrough]
		[DebuggerNonUserCode]
		internal static extern int NSLReturnLicense([MarshalAs(UnmanagedType.LPUTF8Str)] string licenseCode, ref int licenseStatus);

		[DllImport("ShaferFilechck.DLL", EntryPoint = "NSLGetUDFValue", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
		[DebuggerStepThrough]
		[DebuggerNonUserCode]
		internal static extern int NSLGetUDFValue([MarshalAs(UnmanagedType.LPUTF8Str)] string fieldname, out IntPtr fieldValue);

		[DllImport("ShaferFilechck.DLL", EntryPoint = "NSLGetDeactivationCertReq", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
		[DebuggerNonUserCode]
		[DebuggerStepThrough]
		internal static extern int NSLGetDeactivationCertReq([MarshalAs(UnmanagedType.LPUTF8Str)] string licenseNumber, out IntPtr certificate);

		/// <summary>
		/// Returns an error text through a pointer. GetErrorMessage copies it and then frees it
		/// with NSLFree.
		/// </summary>
		[DllImport("ShaferFilechck.DLL", EntryPoint = "NalpGetErrorMsg", CallingConvention = CallingConvention.Cdecl)]
		[DebuggerStepThrough]
		[DebuggerNonUserCode]
		internal static extern int NalpGetErrorMsg(int errorNumber, out IntPtr errorMessage);

		/// <summary>
		/// Releases memory the library handed back through an out IntPtr. Every wrapper that reads
		/// such a string calls it right after copying, even when the pointer is zero.
		/// </summary>
		[DllImport("ShaferFilechck.DLL", EntryPoint = "NSLFree", CallingConvention = CallingConvention.Cdecl)]
		[DebuggerNonUserCode]
		[DebuggerStepThrough]
		internal static extern int NSLFree(IntPtr myVar);

		/// <summary>
		/// Both outputs are declared as pointers but are used as plain integers: GetLicenseInfo
		/// converts their values instead of reading memory through them.
		/// </summary>
		[DllImport("ShaferFilechck.DLL", EntryPoint = "NSLGetLicenseInfo", CallingConvention = CallingConvention.Cdecl)]
		[DebuggerStepThrough]
		[DebuggerNonUserCode]
		internal static extern int NSLGetLicenseInfo(out IntPtr licenseType, out IntPtr actType);

		[DllImport("ShaferFilechck.DLL", EntryPoint = "NSLCheckoutFeature", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
		[DebuggerStepThrough]
		[DebuggerNonUserCode]
		internal static extern int NSLCheckoutFeature([MarshalAs(UnmanagedType.LPUTF8Str)] string featureName, ref int featureStat, [MarshalAs(UnmanagedType.LPUTF8Str)] string licenseNo);

		[DllImport("ShaferFilechck.DLL", EntryPoint = "NSLReturnFeature", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
		[DebuggerStepThrough]
		[DebuggerNonUserCode]
		internal static extern int NSLReturnFeature([MarshalAs(UnmanagedType.LPUTF8Str)] string featureName, [MarshalAs(UnmanagedType.LPUTF8Str)] string licenseNo);

		[DllImport("ShaferFilechck.DLL", EntryPoint = "NSLGetFeatureStatus", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
		[DebuggerNonUserCode]
		[DebuggerStepThrough]
		internal static extern int NSLGetFeatureStatus([MarshalAs(UnmanagedType.LPUTF8Str)] string featureName, ref int featureStatus);

		/// <summary>
		/// txnID is passed by reference so the library can write a transaction id that the caller
		/// keeps and later hands to NSAFeatureStop.
		/// </summary>
		[DllImport("ShaferFilechck.DLL", EntryPoint = "NSAFeatureStart", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
		[DebuggerStepThrough]
		[DebuggerNonUserCode]
		internal static extern int NSAFeatureStart([MarshalAs(UnmanagedType.LPUTF8Str)] string username, [MarshalAs(UnmanagedType.LPUTF8Str)] string featureCode, [MarshalAs(UnmanagedType.LPUTF8Str)] string nsaClientData, ref uint txnID);

		[DllImport("ShaferFilechck.DLL", EntryPoint = "NSAFeatureStop", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
		[DebuggerStepThrough]
		[DebuggerNonUserCode]
		internal static extern int NSAFeatureStop([MarshalAs(UnmanagedType.LPUTF8Str)] string username, [MarshalAs(UnmanagedType.LPUTF8Str)] string featureCode, [MarshalAs(UnmanagedType.LPUTF8Str)] string nsaClientData, ref uint txnID);

		[DllImport("ShaferFilechck.DLL", EntryPoint = "NSASysInfo", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
		[DebuggerStepThrough]
		[DebuggerNonUserCode]
		internal static extern int NSASysInfo([MarshalAs(UnmanagedType.LPUTF8Str)] string username, [MarshalAs(UnmanagedType.LPUTF8Str)] string appLanguage, [MarshalAs(UnmanagedType.LPUTF8Str)] string version, [MarshalAs(UnmanagedType.LPUTF8Str)] string edition, [MarshalAs(UnmanagedType.LPUTF8Str)] string build, [MarshalAs(UnmanagedType.LPUTF8Str)] string licenseStatus, [MarshalAs(UnmanagedType.LPUTF8Str)] string nsaClientData, ref uint txnId);

		[DllImport("ShaferFilechck.DLL", EntryPoint = "NSAAppStop", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
		[DebuggerStepThrough]
		[DebuggerNonUserCode]
		internal static extern int NSAAppStop([MarshalAs(UnmanagedType.LPUTF8Str)] string username, [MarshalAs(UnmanagedType.LPUTF8Str)] string nsaClientData, ref uint txnID);

		[DllImport("ShaferFilechck.DLL", EntryPoint = "NSAValidateLibrary", CallingConvention = CallingConvention.Cdecl)]
		[DebuggerNonUserCode]
		[DebuggerStepThrough]
		internal static extern int NSAValidateLibrary(int customerID, int productID);

		[DllImport("ShaferFilechck.DLL", EntryPoint = "NSAGetPrivacy", CallingConvention = CallingConvention.Cdecl)]
		[DebuggerNonUserCode]
		[DebuggerStepThrough]
		internal static extern int NSAGetPrivacy();

		[DllImport("ShaferFilechck.DLL", EntryPoint = "NSASetPrivacy", CallingConvention = CallingConvention.Cdecl)]
		[DebuggerNonUserCode]
		[DebuggerStepThrough]
		internal static extern int NSASetPrivacy(short privSetting);

		[DllImport("ShaferFilechck.DLL", EntryPoint = "NSASendCache", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
		[DebuggerNonUserCode]
		[DebuggerStepThrough]
		internal static extern int NSASendCache([MarshalAs(UnmanagedType.LPUTF8Str)] string username, ref uint txnID);

		/// <summary>
		/// Status values mirrored from the native library. Negative values are the named failure
		/// states, 0 is unset and 1 is authorized. FEATSTATUS carries the same numbers.
		/// </summary>
		internal enum POOLSTATUS
		{
			POOLSTATUS_EXPIRED = -5,
			POOLSTATUS_UNAUTH = -4,
			POOLSTATUS_DENIED = -3,
			POOLSTATUS_UNKNOWN = -2,
			POOLSTATUS_ERROR = -1,
			POOLSTATUS_UNSET = 0,
			POOLSTATUS_AUTH = 1
		}

		internal enum FEATSTATUS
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
		/// Backed by short to match the NSASetPrivacy parameter. Init compares the raw GetPrivacy
		/// result against 0, the value of OFF.
		/// </summary>
		internal enum PrivacyValues : short
		{
			OFF = 0,
			ON = 1,
			NOT_SET = 2
		}

		/// <summary>
		/// Callback signature for NSLSetCredentials. It must stay compatible with what the library
		/// invokes, and a delegate passed there must stay referenced for as long as the library may
		/// call it.
		/// </summary>
		internal delegate int UserAuth(string username, string password, IntPtr data, ref string authToken, int outDataSize, ref IntPtr outData);

		/// <summary>
		/// Every encoded literal in this class is turned into text by this instance at runtime. It
		/// must be declared before ideaLogger, because static field initializers in one file run in
		/// textual order and ideaLogger calls enc.Decode.
		/// </summary>
		private static StringEncoder enc = new StringEncoder("<ENCODER_KEY>", "<ENCODER_IV>");

		/// <summary>
		/// Logger whose name is decoded at type initialization. A failure in that Decode surfaces
		/// as a TypeInitializationException on first use of the class.
		/// </summary>
		private static readonly IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger(enc.Decode("PLACEHOLDER_LOGGER_NAME"), LoggerCreationOptions.Default);

		[DebuggerStepThrough]
		[DebuggerNonUserCode]
		internal static string GetLicenseType(uint code)
		{
			// Maps license-type codes 0 and 2 through 18 to decoded names. Code 1 and any code
			// above 18 fall to the default and yield an empty string, so callers cannot tell an
			// unknown code from a missing one by this result.
			switch (code)
			{
				case 0u:
					return enc.Decode("4fiaOWALbcqBK6EGLDT3Pw==");
				case 2u:
					return enc.Decode("5pWghYdaL1Bg9515kdoNOQ==");
				case 3u:
					return enc.Decode("Y1PNmwudv0Iy5f4OB94idg==");
				case 4u:
					return enc.Decode("Ig9Zm7ohuWAemu+KMfBrsA==");
				case 5u:
					return enc.Decode("RVrYFwMnR4/rIHwPOp6s2A==");
				case 6u:
					return enc.Decode("tNia1yzCtYe68OuW5z9JiQ==");
				case 7u:
					return enc.Decode("2Ix0qqn2RG80kHquRPsA4g==");
				case 8u:
					return enc.Decode("QGYgpLpwQGxkBuvo7UR3BP85h51+V5IS");
				case 9u:
					return enc.Decode("32afcwHH+J9Zujdvwold0P85h51+V5IS");
				case 10u:
					return enc.Decode("8XODt82YQUHzIRfQXz4GlrrAOkwWmIyER8+sA2sWLXE=");
				case 11u:
					return enc.Decode("S8+JiGzUy1jw4cJd4tZROJy3ksB4D9agCks2kLkfPlo=");
				case 12u:
					return enc.Decode("J3IDrSjPDBJucYl0eXoWJ5y3ksB4D9agCks2kLkfPlo=");
				case 13u:
					return enc.Decode("I8Y2twbu4FhFUITvUMB0AeMVe+LP5hwo/V8Xwg==");
				case 14u:
					return enc.Decode("dmB7Cd0guS3Yu65bBhL5geMVe+LP5hwo/V8Xwg==");
				case 15u:
					return enc.Decode("dpYWpQ3PIGiNyxByvSZXx+MVe+LP5hwo/V8Xwg==");
				case 16u:
					return enc.Decode("SlmGYLSwb7VtihtzhCYDI+MVe+LP5hwo/V8Xwg==");
				case 17u:
					return enc.Decode("eNCcMsKMWGX87MQErlwp0rA7pPvF9GH2/glWyw==");
				case 18u:
					return enc.Decode("4Z1pxfnAlRONLXHuJ90WkGxwY/VMXTO1kir7mw==");
				default:
					return "";
			}
		}

		[DebuggerNonUserCode]
		[DebuggerStepThrough]
		internal static string GetActivationType(uint code)
		{
			// Maps activation-type codes 0 through 4 to decoded names. Any other code returns an
			// empty string.
			switch (code)
			{
				case 0u:
					return enc.Decode("duQIli+PXtt9X0nd1DdDQ2hfykzj56I9wrY1k5KYgxQ=");
				case 1u:
					return enc.Decode("2KumIOB8TAbOhRk8KTwABGhfykzj56I9wrY1k5KYgxQ=");
				case 2u:
					return enc.Decode("NZBERVM7jt0ODnHg+w4XyWhfykzj56I9wrY1k5KYgxQ=");
				case 3u:
					return enc.Decode("xZZny7mnE+z5e3pup11owWhfykzj56I9wrY1k5KYgxQ=");
				case 4u:
					return enc.Decode("H5aV05282ujFRgxsLSJXp2CPjKWOOwHpa6WlMuihqxM=");
				default:
					return "";
			}
		}

		[DebuggerStepThrough]
		[DebuggerNonUserCode]
		internal int Init(ref bool badImage, Proxy proxy)
		{
			NalpLibConfiguration configuration = new NalpLibConfiguration();
			int num5 = 0;
			// Base value passed both into the checksum offset calculation and, unchanged, into the
			// configuration as a setting.
			uint securityOffset = 150u;
			// The offset is computed only when all three checksums are nonzero. If any is zero,
			// _securityOffset is left as it was and the codes from later wrappers are not shifted.
			if (configuration.CallerChecksum != 0)
			{
				if (configuration.LibraryChecksum != 0)
				{
					if (configuration.WrapperChecksum != 0)
					{
						_securityOffset = XORShift.OffsetValue(securityOffset, configuration.CallerChecksum, configuration.LibraryChecksum, configuration.WrapperChecksum);
					}
				}
			}
			string userHome = string.Empty;
			string userId = string.Empty;
			string thisSessionId = string.Empty;
			string partNoTrial = string.Empty;
			// Without a proxy, the four user values stay empty strings and are still written into
			// the configuration.
			if (proxy != null)
			{
				userHome = proxy.GetUserTempDir();
				int id = proxy.GetUserId();
				userId = id.ToString();
				thisSessionId = proxy.GetThisSessionId();
				partNoTrial = proxy.GetTrialProductKey();
			}
			// The relative segment is combined onto the ApplicationData path. CreateDirectory runs
			// only when the folder is missing, so an existing folder and its files are kept.
			_workDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), ".\\.shafer");
			if (!Directory.Exists(_workDir))
			{
				DirectoryInfo directoryInfo = Directory.CreateDirectory(_workDir);
			}
			_workDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), ".\\.shafer");
			bool flag = false;
			IIdeaDiagnosticsSettings ideaDiagnosticsSettings = IdeaLogConfiguration.CreateIdeaDiagnosticSettings();
			if (ideaDiagnosticsSettings != null)
			{
				flag = ideaDiagnosticsSettings.ExposedLogEnabled;
			}
			// The first configuration value is 4 when exposed logging is enabled in the
			// diagnostics settings, otherwise 3. A null settings object counts as disabled.
			int num4 = flag ? 4 : 3;
			// Keys are decoded at runtime and must all be distinct, because Dictionary.Add throws
			// ArgumentException on a duplicate. That would happen before the try block below, so
			// the exception would propagate out of Init uncaught.
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			dictionary.Add(enc.Decode("4eUv0mF9gxmzNCL+pYSb9uUn7xvW6PO02scFyKxefho="), num4.ToString());
			dictionary.Add(enc.Decode("uvJh/iMfNucrPkP7lmiu3hf2QT9QjYzR4Q/orjk33BE="), 524800.ToString());
			dictionary.Add(enc.Decode("2yJZVzOTuHkARIQYElHqxA=="), 0.ToString());
			dictionary.Add(enc.Decode("lfZ44Iz2TXcfZYLJhLn7MA=="), _workDir);
			dictionary.Add(enc.Decode("9lmAzLhp3ulG4h8V1lDgdA=="), 300.ToString());
			dictionary.Add(enc.Decode("3XJIR5SNlFweBXKkOTqZ7w=="), 25.ToString());
			dictionary.Add(enc.Decode("f3Y5EpE9KLJHf7B98Jpojg=="), 10.ToString());
			dictionary.Add(enc.Decode("/VSPwLtX55ov12H3YK0cow=="), 10.ToString());
			dictionary.Add(enc.Decode("BAdC7egzlJWluhaG7BhHQA=="), userHome);
			dictionary.Add(enc.Decode("wwoxKmggkjCM25orhr84Bw=="), userId);
			dictionary.Add(enc.Decode("h2u3O8K2ZGhpIRy6RAJCGw=="), thisSessionId);
			dictionary.Add(enc.Decode("jsrFRWxxdC5pPhBAKt2KgA=="), partNoTrial);
			dictionary.Add(enc.Decode("gFfrMAhSiDKmhxD6cZNz2A=="), 1.ToString());
			dictionary.Add(enc.Decode("/xx64FbIsjMdIkuFv2Ons/dRdlCImFHuTNrVDGZGuGI="), 1.ToString());
			dictionary.Add(enc.Decode("JMhPe4yjkCKjeKI9Q/r6wISbbZjqFLXvP9pcx2D1ECg="), securityOffset.ToString());
			dictionary.Add(enc.Decode("GzAzD19B8n2vhFB+bTJT8A=="), _workDir);
			dictionary.Add(enc.Decode("JfjuuOZ3kAEMyAmiXyd2FA=="), 0.ToString());
			// Null configuration strings become empty strings so every key gets a value.
			dictionary.Add(enc.Decode("NdzUxFLPhJB7IAvc51IRLw=="), configuration.LicenseCode ?? string.Empty);
			dictionary.Add(enc.Decode("cCi5Ppc6WvI0pbfRrMRlTw=="), configuration.ActivationCode ?? string.Empty);
			dictionary.Add(enc.Decode("l302rhFSA5nohX/LlN/n/w=="), configuration.DeviceId ?? string.Empty);
			dictionary.Add(enc.Decode("y2TX+5pTdksNz1LIpsXkXg=="), configuration.ServerAddress ?? string.Empty);
			// The generated text is what NalpLibOpen receives. It is built once and reused by
			// every retry below.
			string text = GenerateConfigFile(dictionary, enc.Decode("GDPIfio/6ZP6ZtL7nz9feg=="));
			try
			{
				num5 = NalpLibOpen(text);
				// On either of these two codes, Init logs a warning and deletes every file in the
				// work folder except one whose name matches a decoded name case-insensitively. It
				// then retries the open once, and the retry result replaces the original code.
				if (num5 == -7089 || num5 == -2023)
				{
					ideaLogger.Warning(string.Format(enc.Decode("PLACEHOLDER_LOCKED_FILES_MESSAGE"), (object)num5), null);
					// Only top-level files are listed, so subfolders and their contents are left
					// in place.
					FileInfo[] files = new DirectoryInfo(_workDir).GetFiles();
					for (int i = 0; i < files.Length; i++)
					{
						FileInfo fileInfo = files[i];
						if (string.Compare(fileInfo.Name, enc.Decode("PLACEHOLDER_KEPT_FILE_NAME"), true) != 0)
						{
							fileInfo.Delete();
						}
					}
					num5 = NalpLibOpen(text);
				}
				// This check runs after the first retry block, so a -3638 from that retry also
				// gets a second chance. Credentials are cleared and Init waits one second before
				// opening again.
				if (num5 == -3638)
				{
					int num7 = NSLClearCredentials();
					Thread.Sleep(1000);
					num5 = NalpLibOpen(text);
				}
				// -1074 is let through like a success. Any other negative code ends Init with the
				// raw native value, with no offset subtracted and without the privacy or
				// registration steps.
				if (num5 != -1074 && num5 < 0)
				{
					return num5;
				}
				// Any privacy setting other than OFF, including NOT_SET, is switched to OFF. The
				// result of that call does not affect what Init returns.
				if (GetPrivacy() != 0)
				{
					int num9 = SetPrivacy(PrivacyValues.OFF);
				}
			}
			catch (BadImageFormatException ex)
			{
				// Reached when loading the native library fails with a format error. If the first
				// NalpLibOpen call threw, num5 is still 0, so Init returns 0; callers must check
				// badImage, not just the return code.
				ideaLogger.Error(enc.Decode("aSHMvpNY4p5boUHh1hXj6Q=="), ex, null);
				badImage = true;
				return num5;
			}
			catch (Exception ex2)
			{
				// Any other failure is logged and ends Init with the last code obtained, which is
				// also 0 if the first open threw.
				ideaLogger.Error(enc.Decode("fjGWK6FuDhTNvCJDr1hBlPT+iy9T1H/NQcTU25NYhiU="), ex2, null);
				return num5;
			}
			// Registration runs only after a successful open. Its code replaces num5 and becomes
			// the result of Init.
			num5 = StdRegister.RegisterAlpDll(configuration.LibraryName, configuration.LibraryType);
			if (num5 < 0)
			{
				// A negative registration code is logged at debug level. Both branches return the
				// same num5.
				ideaLogger.Debug(string.Format(enc.Decode("LukS17BEe+xFt3tAlmeKqJJmRncmXgPsY/KQAhW6Nvw="), (object)num5), null);
				return num5;
			}
			return num5;
		}

		[DebuggerNonUserCode]
		[DebuggerStepThrough]
		internal int ReportSystemInformation(string username, string appLanguage, string version, string edition, string build, string licenseStatus)
		{
			uint txnId = 0u;
			// Each empty or null argument is sent as a null pointer, not an empty string. The
			// transaction id starts at 0 and is not returned to the caller.
			string username2 = (!string.IsNullOrEmpty(username)) ? username : null;
			string appLanguage2 = (!string.IsNullOrEmpty(appLanguage)) ? appLanguage : null;
			string version2 = (!string.IsNullOrEmpty(version)) ? version : null;
			string edition2 = (!string.IsNullOrEmpty(edition)) ? edition : null;
			string build2 = (!string.IsNullOrEmpty(build)) ? build : null;
			string licenseStatus2 = (!string.IsNullOrEmpty(licenseStatus)) ? licenseStatus : null;
			string nsaClientData = null;
			return NSASysInfo(username2, appLanguage2, version2, edition2, build2, licenseStatus2, nsaClientData, ref txnId);
		}

		[DebuggerStepThrough]
		[DebuggerNonUserCode]
		internal int GetPrivacy()
		{
			return NSAGetPrivacy();
		}

		[DebuggerStepThrough]
		[DebuggerNonUserCode]
		internal int SetPrivacy(PrivacyValues privacy)
		{
			return NSASetPrivacy((short)privacy);
		}

		/// <summary>
		/// Ends the application session. Cached data is sent first, and that result is overwritten
		/// by the NSAAppStop result. Credentials are cleared only when the stop returns 0, and
		/// otherwise the stop code is returned. No value here has the offset subtracted.
		/// </summary>
		[DebuggerNonUserCode]
		[DebuggerStepThrough]
		internal int ApplicationEnd(string username)
		{
			uint txnID = 0u;
			string nsaClientData = "";
			int num = NSASendCache(username, ref txnID);
			// nsaClientData is the empty string, so the library always receives a null pointer for
			// it.
			num = NSAAppStop((!string.IsNullOrEmpty(username)) ? username : null, (!string.IsNullOrEmpty(nsaClientData)) ? nsaClientData : null, ref _applicationTxnID);
			if (num != 0)
			{
				return num;
			}
			num = NSLClearCredentials();
			return num;
		}

		[DebuggerStepThrough]
		[DebuggerNonUserCode]
		internal int ApplicationEndNSL()
		{
			// Unlike ClearCredentials, this returns the native code without subtracting
			// _securityOffset.
			return NSLClearCredentials();
		}

		[DebuggerNonUserCode]
		[DebuggerStepThrough]
		internal int FeatureStart(string username, string featureCode, ref uint txnID)
		{
			// No client data is sent. txnID is passed by reference so the caller receives the id
			// the library writes, to pass back into FeatureEnd.
			return NSAFeatureStart(username, featureCode, null, ref txnID);
		}

		[DebuggerStepThrough]
		[DebuggerNonUserCode]
		internal int FeatureEnd(string username, string featureCode, uint txnID)
		{
			string nsaClientData = "";
			string username2 = username;
			string featureCode2 = featureCode;
			// The empty client data always becomes null. Username and feature code are passed as
			// given, with no mapping of empty values to null.
			string nsaClientData2 = (!string.IsNullOrEmpty(nsaClientData)) ? nsaClientData : null;
			return NSAFeatureStop(username2, featureCode2, nsaClientData2, ref txnID);
		}

		[DebuggerStepThrough]
		[DebuggerNonUserCode]
		internal int GetLicenseInfo(ref uint licenseType, ref uint activationType)
		{
			IntPtr licenseType2;
			licenseType2 = default(IntPtr);
			IntPtr activationType2;
			activationType2 = default(IntPtr);
			// The two outputs are integers carried in pointer-sized slots. For example, a returned
			// value of 3 becomes licenseType 3, which GetLicenseType maps to a name. ToInt32
			// throws OverflowException in a 64-bit process when the value exceeds the int range,
			// and Convert.ToUInt32 throws on negative values.
			int num = NSLGetLicenseInfo(out licenseType2, out activationType2);
			licenseType = Convert.ToUInt32(licenseType2.ToInt32());
			activationType = Convert.ToUInt32(activationType2.ToInt32());
			return num - (int)_securityOffset;
		}

		[DebuggerNonUserCode]
		[DebuggerStepThrough]
		internal int NSLGetComputerID(out string computerId)
		{
			IntPtr computerId2;
			computerId2 = default(IntPtr);
			// This instance method overloads the extern of the same name and is chosen by the out
			// string parameter. The offset is applied before the string is read, and a zero
			// pointer gives a null computerId.
			int result = NSLGetComputerID(out computerId2) - (int)_securityOffset;
			computerId = PtrToStringUtf8(computerId2);
			int num = NSLFree(computerId2);
			return result;
		}

		[DebuggerNonUserCode]
		[DebuggerStepThrough]
		internal int GetLicenseStatus(ref int licenseStatus)
		{
			return NSLGetLicenseStatus(out licenseStatus) - (int)_securityOffset;
		}

		[DebuggerNonUserCode]
		[DebuggerStepThrough]
		internal int GetLicense(string licenseCode)
		{
			// The log line never contains the full code. Null logs a decoded placeholder; a code
			// of at most four characters shows as "****"; a longer one keeps only its last four,
			// so "ABCD-1234-WXYZ" appears as "****WXYZ" between two copies of the same decoded
			// text.
			ideaLogger.Debug(string.Format(enc.Decode("6Utp0mvLIZQaCY2Zfw1WqA=="), (licenseCode == null) ? enc.Decode("0dMRLkBHvoxHe4nS4mlk5Q==") : (enc.Decode("YZ3HlfbMETKjvFvIhY0wnA==") + ((licenseCode.Length <= 4) ? "****" : ("****" + licenseCode.Substring(licenseCode.Length - 4))) + enc.Decode("YZ3HlfbMETKjvFvIhY0wnA=="))), null);
			int licenseStatus = 0;
			// No registration info is sent, and the license status the library writes back is
			// discarded.
			return NSLGetLicense(licenseCode, ref licenseStatus, null) - (int)_securityOffset;
		}

		[DebuggerNonUserCode]
		[DebuggerStepThrough]
		internal int ReturnLicense(string licenseCode)
		{
			int licenseStatus = 0;
			return NSLReturnLicense(licenseCode, ref licenseStatus) - (int)_securityOffset;
		}

		[DebuggerNonUserCode]
		[DebuggerStepThrough]
		internal int GetFeatureStatus(string featureName, ref int featureStatus)
		{
			return NSLGetFeatureStatus(featureName, ref featureStatus) - (int)_securityOffset;
		}

		[DebuggerStepThrough]
		[DebuggerNonUserCode]
		internal int GetTrialExpirySecs(ref int seconds)
		{
			int epochSecs = 0;
			// The epoch seconds output is discarded. Only the seconds value reaches the caller.
			return NSLGetTrialExpSec(ref seconds, ref epochSecs) - (int)_securityOffset;
		}

		[DebuggerStepThrough]
		[DebuggerNonUserCode]
		internal int GetTrialExpiryDate(ref string trialExpiryDate)
		{
			IntPtr expiryDateTime;
			expiryDateTime = default(IntPtr);
			// Same pattern as the other date getters: subtract the offset, copy the native string,
			// which is null for a zero pointer, then free it.
			int result = NSLGetTrialExpDate(out expiryDateTime) - (int)_securityOffset;
			trialExpiryDate = PtrToStringUtf8(expiryDateTime);
			int num = NSLFree(expiryDateTime);
			return result;
		}

		[DebuggerNonUserCode]
		[DebuggerStepThrough]
		internal int GetSubscriptionExpirySecs(ref uint seconds)
		{
			uint epochSecs = 0u;
			return NSLGetSubExpSec(ref seconds, ref epochSecs) - (int)_securityOffset;
		}

		[DebuggerStepThrough]
		[DebuggerNonUserCode]
		internal int GetSubscriptionExpiryDate(ref string subscriptionExpiryDate)
		{
			IntPtr expiryDateTime;
			expiryDateTime = default(IntPtr);
			int result = NSLGetSubExpDate(out expiryDateTime) - (int)_securityOffset;
			subscriptionExpiryDate = PtrToStringUtf8(expiryDateTime);
			int num = NSLFree(expiryDateTime);
			return result;
		}

		[DebuggerNonUserCode]
		[DebuggerStepThrough]
		internal int GetLeaseExpirySecs(ref int seconds)
		{
			int epochSecs = 0;
			return NSLGetLeaseExpSec(ref seconds, ref epochSecs) - (int)_securityOffset;
		}

		[DebuggerStepThrough]
		[DebuggerNonUserCode]
		internal int GetLeaseExpiryDate(ref string leaseExpiryDate)
		{
			IntPtr expiryDateTime;
			expiryDateTime = default(IntPtr);
			int result = NSLGetLeaseExpDate(out expiryDateTime) - (int)_securityOffset;
			leaseExpiryDate = PtrToStringUtf8(expiryDateTime);
			int num = NSLFree(expiryDateTime);
			return result;
		}

		[DebuggerNonUserCode]
		[DebuggerStepThrough]
		internal int GetMaintenanceExpirySecs(ref int seconds)
		{
			int epochSecs = 0;
			return NSLGetMaintExpSec(ref seconds, ref epochSecs) - (int)_securityOffset;
		}

		[DebuggerStepThrough]
		[DebuggerNonUserCode]
		internal int GetMaintenanceExpiryDate(ref string maintenanceExpiryDate)
		{
			IntPtr expiryDateTime;
			expiryDateTime = default(IntPtr);
			int result = NSLGetMaintExpDate(out expiryDateTime) - (int)_securityOffset;
			maintenanceExpiryDate = PtrToStringUtf8(expiryDateTime);
			int num = NSLFree(expiryDateTime);
			return result;
		}

		[DebuggerStepThrough]
		[DebuggerNonUserCode]
		internal int GetAAFieldValue(string fieldname, ref string fieldValue)
		{
			IntPtr intPtr;
			intPtr = default(IntPtr);
			// The field name is passed through unchanged, so a null name reaches the library as a
			// null pointer.
			int result = NSLGetUDFValue(fieldname, out intPtr) - (int)_securityOffset;
			fieldValue = PtrToStringUtf8(intPtr);
			int num = NSLFree(intPtr);
			return result;
		}

		[DebuggerStepThrough]
		[DebuggerNonUserCode]
		internal int NSLTestInternetConnection()
		{
			return NSLTestConnection2(0u, 0u) - (int)_securityOffset;
		}

		[DebuggerStepThrough]
		[DebuggerNonUserCode]
		internal int CheckinFloatingFeature(string licenseCode, string featureName)
		{
			// The native call takes the feature first and the license code second, the reverse of
			// this method's parameter order.
			return NSLReturnFeature(featureName, licenseCode) - (int)_securityOffset;
		}

		[DebuggerNonUserCode]
		[DebuggerStepThrough]
		internal int CheckFloatingFeature(string featureName, ref int featureStatus)
		{
			// Calls the same native function with the same arguments as GetFeatureStatus, so the
			// two return identical results.
			return NSLGetFeatureStatus(featureName, ref featureStatus) - (int)_securityOffset;
		}

		[DebuggerNonUserCode]
		[DebuggerStepThrough]
		internal int CheckoutFloatingFeature(string licenseCode, string featureName, ref int featureStatus)
		{
			// The argument order differs from the parameter list here too: feature name, status by
			// reference, then license code.
			return NSLCheckoutFeature(featureName, ref featureStatus, licenseCode) - (int)_securityOffset;
		}

		[DebuggerNonUserCode]
		[DebuggerStepThrough]
		internal int GetDeactivationCert(string licenseCode, ref string certificate)
		{
			IntPtr intPtr;
			intPtr = default(IntPtr);
			// Produces a deactivation request for the license and returns it as a string copied
			// before the native memory is freed.
			int result = NSLGetDeactivationCertReq(licenseCode, out intPtr) - (int)_securityOffset;
			certificate = PtrToStringUtf8(intPtr);
			int num = NSLFree(intPtr);
			return result;
		}

		/// <summary>
		/// Static, so it needs no Init call and applies no offset: the returned code is exactly
		/// what the library reports.
		/// </summary>
		[DebuggerStepThrough]
		[DebuggerNonUserCode]
		internal static int GetErrorMessage(int errorCode, ref string errorMessage)
		{
			IntPtr intPtr;
			intPtr = default(IntPtr);
			int result = NalpGetErrorMsg(errorCode, out intPtr);
			errorMessage = PtrToStringUtf8(intPtr);
			int num = NSLFree(intPtr);
			return result;
		}

		[DebuggerStepThrough]
		[DebuggerNonUserCode]
		internal int SetCredentials(string username, string password)
		{
			// Routes through StdCall so the offset is subtracted like the other credential calls.
			// The lambda captures username and password until it is invoked.
			return StdCall(() => NSLSetCredentials(username, password, null, 0, IntPtr.Zero));
		}

		[DebuggerNonUserCode]
		[DebuggerStepThrough]
		internal int ClearCredentials()
		{
			return StdCall(NSLClearCredentials);
		}

		[DebuggerStepThrough]
		[DebuggerNonUserCode]
		internal int CheckCredentials()
		{
			return StdCall(NSLCheckCredentials);
		}

		[DebuggerNonUserCode]
		[DebuggerStepThrough]
		private int StdCall(Func<int> func)
		{
			// Runs the native call and shifts its code by the offset. For example, with an offset
			// of 0 a native result of -5 stays -5.
			return GetInt(func) - (int)_securityOffset;
		}

		[DebuggerStepThrough]
		[DebuggerNonUserCode]
		private static int GetInt(Func<int> source)
		{
			return source();
		}

		/// <summary>
		/// Copies a NUL-terminated UTF-8 string out of native memory. A zero pointer gives null.
		/// Otherwise bytes are counted up to the first 0, copied and decoded; for example, bytes 41
		/// 42 00 give length 2 and the text "AB", and a leading 0 gives an empty string. The memory
		/// is not freed here.
		/// </summary>
		private static string PtrToStringUtf8(IntPtr ptr)
		{
			if (ptr == IntPtr.Zero)
			{
				return null;
			}
			int length = 0;
			while (Marshal.ReadByte(ptr, length) != 0)
			{
				length++;
			}
			byte[] buffer = new byte[length];
			Marshal.Copy(ptr, buffer, 0, length);
			return Encoding.UTF8.GetString(buffer);
		}
	}
}
