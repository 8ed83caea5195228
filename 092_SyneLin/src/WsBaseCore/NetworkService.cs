/*
 * Binds exports of a native library through P/Invoke and wraps them in managed methods. The
 * wrappers turn strings into byte arrays, call an export, and for pointer results copy the text
 * out and then hand the pointer back to the library's free export. The instance open method runs
 * first. It sets resultOffset and cacheDirectory, builds a key/value configuration, opens the
 * library, and retries once on two specific codes. Many later wrappers subtract resultOffset from
 * the native return value. The two static lookups turn numeric codes into text by decoding bytes
 * from delegates cached on the nested class u through one shared decoder.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;

namespace SyneLin.WsBaseCore
{
	internal sealed partial class NetworkService
	{
		private const string LibraryName = "ShaferFilechck.DLL";

		/// <summary>
		/// Passed by ref to both the NSAAppStart call in UncheckContext and the NSAAppStop call in
		/// ReduceBuilder(string). Whatever value the start call leaves here is therefore the value
		/// the stop call receives, so the two calls must use the same NetworkService instance.
		/// </summary>
		private uint transactionId;

		/// <summary>
		/// Set only by the open method, and only when all three system-info values are nonzero.
		/// Until then it stays 0, so the subtraction in the wrappers changes nothing. For example,
		/// with an offset of 5, a native return of 0 reaches callers as -5.
		/// </summary>
		private uint resultOffset;

		/// <summary>
		/// Assigned twice in the open method. The path that ends up stored is the second one, and
		/// that second path is not created here. It is written into the configuration twice and is
		/// the folder scanned when the open is retried.
		/// </summary>
		private string cacheDirectory;

		/// <summary>
		/// Open export; receives the joined configuration string as bytes from the open method,
		/// which may call it twice.
		/// </summary>
		[DllImport("ShaferFilechck.DLL", CallingConvention = CallingConvention.Cdecl, EntryPoint = "NalpLibOpen")]
		[DebuggerStepThrough]
		[DebuggerNonUserCode]
		internal static extern int ReduceBuilder(byte[] logEnabled);

		/// <summary>
		/// Close export with no arguments; called after the app-stop call in ReduceBuilder(string)
		/// and directly by HideConnection.
		/// </summary>
		[DllImport("ShaferFilechck.DLL", CallingConvention = CallingConvention.Cdecl, EntryPoint = "NalpLibClose")]
		[DebuggerStepThrough]
		[DebuggerNonUserCode]
		internal static extern int ReduceBuilder();

		/// <summary>
		/// Writes a status integer through the out parameter; AttachPath(ref int) wraps it and
		/// subtracts resultOffset from the return code.
		/// </summary>
		[DllImport("ShaferFilechck.DLL", CallingConvention = CallingConvention.Cdecl, EntryPoint = "NSLGetLicenseStatus")]
		[DebuggerNonUserCode]
		[DebuggerStepThrough]
		internal static extern int ReduceBuilder(out int logEnabled);

		/// <summary>
		/// Wrapped by LoadDevice, which passes a local for the ref int and so discards whatever the
		/// export writes there.
		/// </summary>
		[DllImport("ShaferFilechck.DLL", CallingConvention = CallingConvention.Cdecl, EntryPoint = "NSLGetLicense")]
		[DebuggerStepThrough]
		[DebuggerNonUserCode]
		internal static extern int JoinAssistant(byte[] logEnabled, ref int logHandle, byte[] captionInitialized);

		/// <summary>
		/// Takes a PathFactory callback, a size and a pointer; the only shown caller,
		/// StoreSettings.ReduceBuilder, passes null, 0 and IntPtr.Zero for these.
		/// </summary>
		[DllImport("ShaferFilechck.DLL", CallingConvention = CallingConvention.Cdecl, EntryPoint = "NSLSetCredentials")]
		[DebuggerStepThrough]
		[DebuggerNonUserCode]
		internal static extern int ReduceBuilder(byte[] logEnabled, byte[] logHandle, PathFactory captionInitialized, int versionInitialized, IntPtr syncObjectToken);

		/// <summary>
		/// Has no managed wrapper of its own; DisposeView passes it as a Func&lt;int&gt; delegate.
		/// </summary>
		[DllImport("ShaferFilechck.DLL", CallingConvention = CallingConvention.Cdecl, EntryPoint = "NSLCheckCredentials")]
		[DebuggerStepThrough]
		[DebuggerNonUserCode]
		internal static extern int JoinAssistant();

		/// <summary>
		/// Has no managed wrapper of its own; EditPackage passes it as a Func&lt;int&gt; delegate.
		/// </summary>
		[DllImport("ShaferFilechck.DLL", CallingConvention = CallingConvention.Cdecl, EntryPoint = "NSLClearCredentials")]
		[DebuggerNonUserCode]
		[DebuggerStepThrough]
		internal static extern int FindToolbox();

		/// <summary>
		/// AttachPath(ref uint) wraps this and keeps only the first ref value, passing a throwaway
		/// local for the second.
		/// </summary>
		[DebuggerNonUserCode]
		[DebuggerStepThrough]
		[DllImport("ShaferFilechck.DLL", CallingConvention = CallingConvention.Cdecl, EntryPoint = "NSLGetSubExpSec")]
		internal static extern int AttachPath(ref uint logEnabled, ref uint logHandle);

		/// <summary>
		/// Returns a native string pointer; JoinAssistant(ref string) reads it and then frees it
		/// through NSLFree.
		/// </summary>
		[DllImport("ShaferFilechck.DLL", CallingConvention = CallingConvention.Cdecl, EntryPoint = "NSLGetSubExpDate")]
		[DebuggerNonUserCode]
		[DebuggerStepThrough]
		internal static extern int ReduceBuilder(out IntPtr logEnabled);

		/// <summary>
		/// ResolvePackage(ref int) wraps this and keeps only the first value.
		/// </summary>
		[DllImport("ShaferFilechck.DLL", CallingConvention = CallingConvention.Cdecl, EntryPoint = "NSLGetTrialExpSec")]
		[DebuggerNonUserCode]
		[DebuggerStepThrough]
		internal static extern int ResolvePackage(ref int logEnabled, ref int logHandle);

		/// <summary>
		/// Returns a native string pointer; ReduceBuilder(ref string) reads it and then frees it.
		/// </summary>
		[DebuggerNonUserCode]
		[DebuggerStepThrough]
		[DllImport("ShaferFilechck.DLL", CallingConvention = CallingConvention.Cdecl, EntryPoint = "NSLGetTrialExpDate")]
		internal static extern int JoinAssistant(out IntPtr logEnabled);

		/// <summary>
		/// AttachDisk(ref int) wraps this and keeps only the first value.
		/// </summary>
		[DllImport("ShaferFilechck.DLL", CallingConvention = CallingConvention.Cdecl, EntryPoint = "NSLGetLeaseExpSec")]
		[DebuggerStepThrough]
		[DebuggerNonUserCode]
		internal static extern int AttachDisk(ref int logEnabled, ref int logHandle);

		/// <summary>
		/// Returns a native string pointer; FindToolbox(ref string) reads it and then frees it.
		/// </summary>
		[DllImport("ShaferFilechck.DLL", CallingConvention = CallingConvention.Cdecl, EntryPoint = "NSLGetLeaseExpDate")]
		[DebuggerStepThrough]
		[DebuggerNonUserCode]
		internal static extern int FindToolbox(out IntPtr logEnabled);

		/// <summary>
		/// SortToolbox(ref int) wraps this and keeps only the first value.
		/// </summary>
		[DebuggerNonUserCode]
		[DebuggerStepThrough]
		[DllImport("ShaferFilechck.DLL", CallingConvention = CallingConvention.Cdecl, EntryPoint = "NSLGetMaintExpSec")]
		internal static extern int SortToolbox(ref int logEnabled, ref int logHandle);

		/// <summary>
		/// Returns a native string pointer; AttachPath(ref string) reads it and then frees it.
		/// </summary>
		[DebuggerNonUserCode]
		[DllImport("ShaferFilechck.DLL", CallingConvention = CallingConvention.Cdecl, EntryPoint = "NSLGetMaintExpDate")]
		[DebuggerStepThrough]
		internal static extern int AttachPath(out IntPtr logEnabled);

		/// <summary>
		/// AddRegistry calls this with both arguments 0.
		/// </summary>
		[DllImport("ShaferFilechck.DLL", CallingConvention = CallingConvention.Cdecl, EntryPoint = "NSLTestConnection2")]
		[DebuggerStepThrough]
		[DebuggerNonUserCode]
		internal static extern int JoinAssembly(uint logEnabled, uint logHandle);

		/// <summary>
		/// JoinAssistant(string) wraps this; the ref int it writes is discarded.
		/// </summary>
		[DllImport("ShaferFilechck.DLL", CallingConvention = CallingConvention.Cdecl, EntryPoint = "NSLReturnLicense")]
		[DebuggerStepThrough]
		[DebuggerNonUserCode]
		internal static extern int ReduceBuilder(byte[] logEnabled, ref int logHandle);

		/// <summary>
		/// ReduceBuilder(string, ref string) wraps this, converting the output pointer to text and
		/// then freeing it.
		/// </summary>
		[DebuggerStepThrough]
		[DebuggerNonUserCode]
		[DllImport("ShaferFilechck.DLL", CallingConvention = CallingConvention.Cdecl, EntryPoint = "NSLGetUDFValue")]
		internal static extern int ReduceBuilder(byte[] logEnabled, out IntPtr logHandle);

		/// <summary>
		/// JoinAssistant(string, ref string) wraps this, converting the output pointer to text and
		/// then freeing it.
		/// </summary>
		[DllImport("ShaferFilechck.DLL", CallingConvention = CallingConvention.Cdecl, EntryPoint = "NSLGetDeactivationCertReq")]
		[DebuggerStepThrough]
		[DebuggerNonUserCode]
		internal static extern int JoinAssistant(byte[] logEnabled, out IntPtr logHandle);

		/// <summary>
		/// Error-text export. It is wrapped by the static ReduceBuilder(int, ref string), the only
		/// shown pointer wrapper that does not subtract resultOffset.
		/// </summary>
		[DebuggerNonUserCode]
		[DebuggerStepThrough]
		[DllImport("ShaferFilechck.DLL", CallingConvention = CallingConvention.Cdecl, EntryPoint = "NalpGetErrorMsg")]
		internal static extern int ReduceBuilder(int logEnabled, out IntPtr logHandle);

		/// <summary>
		/// Frees pointers returned by the other exports. Every string wrapper calls it after
		/// copying the text, because the pointer must not be read after it is freed.
		/// </summary>
		[DebuggerStepThrough]
		[DllImport("ShaferFilechck.DLL", CallingConvention = CallingConvention.Cdecl, EntryPoint = "NSLFree")]
		[DebuggerNonUserCode]
		internal static extern int ReduceBuilder(IntPtr logEnabled);

		/// <summary>
		/// QuoteActivator wraps this. It converts both pointers to uint values and does not pass
		/// them to NSLFree.
		/// </summary>
		[DebuggerNonUserCode]
		[DebuggerStepThrough]
		[DllImport("ShaferFilechck.DLL", CallingConvention = CallingConvention.Cdecl, EntryPoint = "NSLGetLicenseInfo")]
		internal static extern int DeployDomain(out IntPtr logEnabled, out IntPtr logHandle);

		/// <summary>
		/// JoinAssembly(string, string, ref int) wraps this, passing its second string as the first
		/// byte array and its first string as the last.
		/// </summary>
		[DebuggerNonUserCode]
		[DebuggerStepThrough]
		[DllImport("ShaferFilechck.DLL", CallingConvention = CallingConvention.Cdecl, EntryPoint = "NSLCheckoutFeature")]
		internal static extern int FindToolbox(byte[] logEnabled, ref int logHandle, byte[] captionInitialized);

		/// <summary>
		/// ShowTreeNode wraps this with its arguments swapped, so logHandle's bytes go first and
		/// logEnabled's go second.
		/// </summary>
		[DllImport("ShaferFilechck.DLL", CallingConvention = CallingConvention.Cdecl, EntryPoint = "NSLReturnFeature")]
		[DebuggerStepThrough]
		[DebuggerNonUserCode]
		internal static extern int QuoteProject(byte[] logEnabled, byte[] logHandle);

		/// <summary>
		/// Both ReduceBuilder(string, ref int) and JoinAssistant(string, ref int) wrap this same
		/// export in the same way.
		/// </summary>
		[DebuggerStepThrough]
		[DebuggerNonUserCode]
		[DllImport("ShaferFilechck.DLL", CallingConvention = CallingConvention.Cdecl, EntryPoint = "NSLGetFeatureStatus")]
		internal static extern int JoinAssistant(byte[] logEnabled, ref int logHandle);

		/// <summary>
		/// FindToolbox(string, string, ref uint) wraps this, and the uint written by the export
		/// flows back to that method's caller.
		/// </summary>
		[DebuggerNonUserCode]
		[DebuggerStepThrough]
		[DllImport("ShaferFilechck.DLL", CallingConvention = CallingConvention.Cdecl, EntryPoint = "NSAFeatureStart")]
		internal static extern int ReduceBuilder(byte[] logEnabled, byte[] logHandle, byte[] captionInitialized, ref uint versionInitialized);

		/// <summary>
		/// ReduceBuilder(string, string, uint) wraps this. Because that wrapper takes the uint by
		/// value, anything the export writes through ref stays local.
		/// </summary>
		[DebuggerStepThrough]
		[DebuggerNonUserCode]
		[DllImport("ShaferFilechck.DLL", CallingConvention = CallingConvention.Cdecl, EntryPoint = "NSAFeatureStop")]
		internal static extern int JoinAssistant(byte[] logEnabled, byte[] logHandle, byte[] captionInitialized, ref uint versionInitialized);

		/// <summary>
		/// Called only from UncheckContext with seven byte arrays; the ref uint it fills is then
		/// handed to NSASendCache.
		/// </summary>
		[DebuggerNonUserCode]
		[DebuggerStepThrough]
		[DllImport("ShaferFilechck.DLL", CallingConvention = CallingConvention.Cdecl, EntryPoint = "NSASysInfo")]
		internal static extern int FindToolbox(byte[] logEnabled, byte[] logHandle, byte[] captionInitialized, byte[] versionInitialized, byte[] syncObjectToken, byte[] lastId, byte[] namesSet, ref uint addressID);

		/// <summary>
		/// Called from UncheckContext with transactionId by ref, as the first of its three steps.
		/// </summary>
		[DebuggerNonUserCode]
		[DebuggerStepThrough]
		[DllImport("ShaferFilechck.DLL", CallingConvention = CallingConvention.Cdecl, EntryPoint = "NSAAppStart")]
		internal static extern int ReduceBuilder(byte[] logEnabled, byte[] logHandle, ref uint captionInitialized);

		/// <summary>
		/// Called from ReduceBuilder(string) with the same transactionId field that NSAAppStart
		/// received.
		/// </summary>
		[DebuggerStepThrough]
		[DebuggerNonUserCode]
		[DllImport("ShaferFilechck.DLL", CallingConvention = CallingConvention.Cdecl, EntryPoint = "NSAAppStop")]
		internal static extern int JoinAssistant(byte[] logEnabled, byte[] logHandle, ref uint captionInitialized);

		/// <summary>
		/// Called once at the end of a successful open with two integers taken from system info;
		/// its result replaces the open status.
		/// </summary>
		[DllImport("ShaferFilechck.DLL", CallingConvention = CallingConvention.Cdecl, EntryPoint = "NSAValidateLibrary")]
		[DebuggerStepThrough]
		[DebuggerNonUserCode]
		internal static extern int OrderXmlFile(int logEnabled, int logHandle);

		/// <summary>
		/// Wrapped by ListMenuItem; the open method turns privacy OFF whenever this returns
		/// nonzero.
		/// </summary>
		[DllImport("ShaferFilechck.DLL", CallingConvention = CallingConvention.Cdecl, EntryPoint = "NSAGetPrivacy")]
		[DebuggerStepThrough]
		[DebuggerNonUserCode]
		internal static extern int CheckDeployment();

		/// <summary>
		/// Receives the ActivatorEventArgs value cast to short, so OFF is 0, ON is 1 and NOT_SET is
		/// 2.
		/// </summary>
		[DebuggerNonUserCode]
		[DllImport("ShaferFilechck.DLL", CallingConvention = CallingConvention.Cdecl, EntryPoint = "NSASetPrivacy")]
		[DebuggerStepThrough]
		internal static extern int ReduceBuilder(short logEnabled);

		/// <summary>
		/// Used by UncheckContext as its last step and by ReduceBuilder(string) as its first.
		/// </summary>
		[DllImport("ShaferFilechck.DLL", CallingConvention = CallingConvention.Cdecl, EntryPoint = "NSASendCache")]
		[DebuggerStepThrough]
		[DebuggerNonUserCode]
		internal static extern int AttachPath(byte[] logEnabled, ref uint logHandle);

		/// <summary>
		/// Maps a status code to text. Each supported code selects its own lazily created delegate,
		/// caches it in a static field on u, and passes its bytes, a number and '\0' to the shared
		/// decoder. For example, code 4 uses StatusText4 with 9. Codes 0 and 2 through 18 are
		/// handled.
		/// </summary>
		[DebuggerStepThrough]
		[DebuggerNonUserCode]
		internal static string ReduceBuilder(uint logEnabled)
		{
			if (logEnabled == 0)
			{
				return textDecoder.ReduceBuilder(u.StatusText0 ?? (u.StatusText0 = new Func<byte[]>(u.Instance.ReduceBuilder)), 5, '\0');
			}
			if (logEnabled == 2)
			{
				return textDecoder.ReduceBuilder(u.StatusText2 ?? (u.StatusText2 = new Func<byte[]>(u.Instance.JoinAssistant)), 5, '\0');
			}
			if (logEnabled == 3)
			{
				return textDecoder.ReduceBuilder(u.StatusText3 ?? (u.StatusText3 = new Func<byte[]>(u.Instance.FindToolbox)), 5, '\0');
			}
			if (logEnabled == 4)
			{
				return textDecoder.ReduceBuilder(u.StatusText4 ?? (u.StatusText4 = new Func<byte[]>(u.Instance.AttachPath)), 9, '\0');
			}
			if (logEnabled == 5)
			{
				return textDecoder.ReduceBuilder(u.StatusText5 ?? (u.StatusText5 = new Func<byte[]>(u.Instance.ResolvePackage)), 9, '\0');
			}
			if (logEnabled == 6)
			{
				return textDecoder.ReduceBuilder(u.StatusText6 ?? (u.StatusText6 = new Func<byte[]>(u.Instance.AttachDisk)), 9, '\0');
			}
			if (logEnabled == 7)
			{
				return textDecoder.ReduceBuilder(u.StatusText7 ?? (u.StatusText7 = new Func<byte[]>(u.Instance.SortToolbox)), 9, '\0');
			}
			if (logEnabled == 8)
			{
				return textDecoder.ReduceBuilder(u.StatusText8 ?? (u.StatusText8 = new Func<byte[]>(u.Instance.JoinAssembly)), 15, '\0');
			}
			if (logEnabled == 9)
			{
				return textDecoder.ReduceBuilder(u.StatusText9 ?? (u.StatusText9 = new Func<byte[]>(u.Instance.DeployDomain)), 15, '\0');
			}
			if (logEnabled == 10)
			{
				return textDecoder.ReduceBuilder(u.StatusText10 ?? (u.StatusText10 = new Func<byte[]>(u.Instance.QuoteProject)), 21, '\0');
			}
			if (logEnabled == 11)
			{
				return textDecoder.ReduceBuilder(u.StatusText11 ?? (u.StatusText11 = new Func<byte[]>(u.Instance.OrderXmlFile)), 24, '\0');
			}
			if (logEnabled == 12)
			{
				return textDecoder.ReduceBuilder(u.StatusText12 ?? (u.StatusText12 = new Func<byte[]>(u.Instance.CheckDeployment)), 24, '\0');
			}
			if (logEnabled == 13)
			{
				return textDecoder.ReduceBuilder(u.StatusText13 ?? (u.StatusText13 = new Func<byte[]>(u.Instance.UncheckContext)), 26, '\0');
			}
			if (logEnabled == 14)
			{
				return textDecoder.ReduceBuilder(u.StatusText14 ?? (u.StatusText14 = new Func<byte[]>(u.Instance.ListMenuItem)), 26, '\0');
			}
			if (logEnabled == 15)
			{
				return textDecoder.ReduceBuilder(u.StatusText15 ?? (u.StatusText15 = new Func<byte[]>(u.Instance.HideConnection)), 26, '\0');
			}
			if (logEnabled == 16)
			{
				return textDecoder.ReduceBuilder(u.StatusText16 ?? (u.StatusText16 = new Func<byte[]>(u.Instance.QuoteActivator)), 26, '\0');
			}
			if (logEnabled == 17)
			{
				return textDecoder.ReduceBuilder(u.StatusText17 ?? (u.StatusText17 = new Func<byte[]>(u.Instance.LoadDevice)), 28, '\0');
			}
			// Code 1 and every code above 18 reach this branch and yield an empty string rather
			// than an exception.
			if (logEnabled != 18)
			{
				return "";
			}
			return textDecoder.ReduceBuilder(u.StatusText18 ?? (u.StatusText18 = new Func<byte[]>(u.Instance.AddRegistry)), 35, '\0');
		}

		/// <summary>
		/// Works like the status lookup but for codes 0 to 4. Each code has its own cached
		/// delegate, and codes 0 to 3 pass 36 to the decoder while code 4 passes 38.
		/// </summary>
		[DebuggerStepThrough]
		[DebuggerNonUserCode]
		internal static string JoinAssistant(uint logEnabled)
		{
			if (logEnabled == 0)
			{
				return textDecoder.ReduceBuilder(u.FeatureText0 ?? (u.FeatureText0 = new Func<byte[]>(u.Instance.ShowTreeNode)), 36, '\0');
			}
			if (logEnabled == 1)
			{
				return textDecoder.ReduceBuilder(u.FeatureText1 ?? (u.FeatureText1 = new Func<byte[]>(u.Instance.ViewStream)), 36, '\0');
			}
			if (logEnabled == 2)
			{
				return textDecoder.ReduceBuilder(u.FeatureText2 ?? (u.FeatureText2 = new Func<byte[]>(u.Instance.EditPackage)), 36, '\0');
			}
			if (logEnabled == 3)
			{
				return textDecoder.ReduceBuilder(u.FeatureText3 ?? (u.FeatureText3 = new Func<byte[]>(u.Instance.DisposeView)), 36, '\0');
			}
			// Any code above 4 gets an empty string.
			if (logEnabled != 4)
			{
				return "";
			}
			return textDecoder.ReduceBuilder(u.FeatureText4 ?? (u.FeatureText4 = new Func<byte[]>(u.Instance.ReplacePciture)), 38, '\0');
		}

		/// <summary>
		/// Opens the library. It first derives resultOffset, prepares the cache folder, and builds
		/// a key/value configuration from constants, the optional logHandle details and system-info
		/// strings. That configuration is joined with a decoded separator into bytes and passed to
		/// the open export. Two specific failure codes trigger a cache cleanup and one retry. On
		/// success the method may switch privacy off and then returns the validation export's
		/// result. logEnabled is set to true only when a BadImageFormatException is caught.
		/// </summary>
		[DebuggerNonUserCode]
		[DebuggerStepThrough]
		internal int ReduceBuilder(ref bool logEnabled, PathConverter logHandle)
		{
			// systemInfo supplies the three offset inputs, four configuration strings and the two
			// validation integers below.
			ComponentDesigner systemInfo = new ComponentDesigner();
			int status = 0;
			Random random = AddinCollection.JoinAssistant();
			// The delegate's method returns 150, and the value that comes back through
			// SelectionToken.JoinAssistant is stored as a uint. It also feeds the offset
			// calculation and a configuration entry later on.
			uint securityValue = (uint)JoinAssistant(u.SecurityBase ?? (u.SecurityBase = new Func<int>(u.Instance.SecurityBaseValue)));
			// Each getter is called here and then again inside the assignment. If any one returns
			// 0, resultOffset keeps its previous value.
			if (ComponentProvider.JoinAssistant(systemInfo) != 0u && ConfigDesigner.JoinAssistant(systemInfo) != 0u && PcitureAttribute.JoinAssistant(systemInfo) != 0u)
			{
				resultOffset = SelectionSettings.JoinAssistant(securityValue, ComponentProvider.JoinAssistant(systemInfo), ConfigDesigner.JoinAssistant(systemInfo), PcitureAttribute.JoinAssistant(systemInfo));
			}
			string detail1 = string.Empty;
			string detail2 = string.Empty;
			string detail3 = string.Empty;
			string detail4 = string.Empty;
			int value;
			// With a null logHandle the four detail strings stay empty, so their configuration
			// entries are still added but with empty values.
			if (logHandle != null)
			{
				detail1 = EditorLoader.JoinAssistant(logHandle);
				value = ClientConverter.JoinAssistant(logHandle);
				detail2 = ReferenceCollection.JoinAssistant(ref value);
				detail3 = StoreList.JoinAssistant(logHandle);
				detail4 = global::SyneLin.WsBaseCore.ViewStream.JoinAssistant(logHandle);
			}
			// The first folder path is created if the existence check fails; this variable is then
			// overwritten by a second path on the next statements.
			cacheDirectory = LineTree.JoinAssistant(GroupConverter.JoinAssistant(Environment.SpecialFolder.ApplicationData), textDecoder.ReduceBuilder(u.CacheFolderText ?? (u.CacheFolderText = new Func<byte[]>(u.Instance.SplitComponent)), 38, '\0'));
			if (!ActivityService.JoinAssistant(cacheDirectory))
			{
				AspectResolver.JoinAssistant(cacheDirectory);
			}
			// This second path is the one stored for later use, appearing twice in the
			// configuration and scanned during the retry below.
			cacheDirectory = LineTree.JoinAssistant(GroupConverter.JoinAssistant(Environment.SpecialFolder.ApplicationData), textDecoder.ReduceBuilder(u.CacheSubfolderText ?? (u.CacheSubfolderText = new Func<byte[]>(u.Instance.InsertToolbar)), 40, '\0'));
			// Entries are added in a fixed sequence. Values from the ValueSource delegates, whose
			// methods return 1, 0, 300, 25, 10, 10, 1, 1 and 0, are converted to strings through
			// ReferenceCollection.JoinAssistant before being stored.
			Dictionary<string, string> dictionary = ProcessEventArgs.JoinAssistant();
			// value is reused for every numeric entry; each conversion reads it right after it is
			// reassigned.
			string key = textDecoder.ReduceBuilder(u.KeyText1 ?? (u.KeyText1 = new Func<byte[]>(u.Instance.CloneActivity)), 40, '\0');
			value = JoinAssistant(u.ValueSource1 ?? (u.ValueSource1 = new Func<int>(u.Instance.OptionValue1)));
			PackageLayout.JoinAssistant(dictionary, key, ReferenceCollection.JoinAssistant(ref value));
			key = textDecoder.ReduceBuilder(u.KeyText2 ?? (u.KeyText2 = new Func<byte[]>(u.Instance.DeployProject)), 2, '\0');
			value = JoinAssistant(u.ValueSource2 ?? (u.ValueSource2 = new Func<int>(u.Instance.OptionValue2)));
			PackageLayout.JoinAssistant(dictionary, key, ReferenceCollection.JoinAssistant(ref value));
			PackageLayout.JoinAssistant(dictionary, textDecoder.ReduceBuilder(u.KeyText3 ?? (u.KeyText3 = new Func<byte[]>(u.Instance.RemoveRegistry)), 2, '\0'), cacheDirectory);
			key = textDecoder.ReduceBuilder(u.KeyText4 ?? (u.KeyText4 = new Func<byte[]>(u.Instance.CloneAspect)), 2, '\0');
			value = JoinAssistant(u.ValueSource4 ?? (u.ValueSource4 = new Func<int>(u.Instance.OptionValue4)));
			PackageLayout.JoinAssistant(dictionary, key, ReferenceCollection.JoinAssistant(ref value));
			key = textDecoder.ReduceBuilder(u.KeyText5 ?? (u.KeyText5 = new Func<byte[]>(u.Instance.OrderBitmap)), 6, '\0');
			value = JoinAssistant(u.ValueSource5 ?? (u.ValueSource5 = new Func<int>(u.Instance.OptionValue5)));
			PackageLayout.JoinAssistant(dictionary, key, ReferenceCollection.JoinAssistant(ref value));
			key = textDecoder.ReduceBuilder(u.KeyText6 ?? (u.KeyText6 = new Func<byte[]>(u.Instance.SelectContext)), 6, '\0');
			value = JoinAssistant(u.ValueSource6 ?? (u.ValueSource6 = new Func<int>(u.Instance.OptionValue6)));
			PackageLayout.JoinAssistant(dictionary, key, ReferenceCollection.JoinAssistant(ref value));
			key = textDecoder.ReduceBuilder(u.KeyText7 ?? (u.KeyText7 = new Func<byte[]>(u.Instance.DisableContext)), 11, '\0');
			value = JoinAssistant(u.ValueSource7 ?? (u.ValueSource7 = new Func<int>(u.Instance.OptionValue7)));
			PackageLayout.JoinAssistant(dictionary, key, ReferenceCollection.JoinAssistant(ref value));
			PackageLayout.JoinAssistant(dictionary, textDecoder.ReduceBuilder(u.KeyText8 ?? (u.KeyText8 = new Func<byte[]>(u.Instance.DeployToolbar)), 13, '\0'), detail1);
			PackageLayout.JoinAssistant(dictionary, textDecoder.ReduceBuilder(u.KeyText9 ?? (u.KeyText9 = new Func<byte[]>(u.Instance.CloseDisk)), 13, '\0'), detail2);
			PackageLayout.JoinAssistant(dictionary, textDecoder.ReduceBuilder(u.KeyText10 ?? (u.KeyText10 = new Func<byte[]>(u.Instance.UnregisterQueue)), 17, '\0'), detail3);
			PackageLayout.JoinAssistant(dictionary, textDecoder.ReduceBuilder(u.KeyText11 ?? (u.KeyText11 = new Func<byte[]>(u.Instance.BuildActivator)), 8, '\0'), detail4);
			key = textDecoder.ReduceBuilder(u.KeyText12 ?? (u.KeyText12 = new Func<byte[]>(u.Instance.PrintTextFile)), 88, '\0');
			value = JoinAssistant(u.ValueSource12 ?? (u.ValueSource12 = new Func<int>(u.Instance.OptionValue12)));
			PackageLayout.JoinAssistant(dictionary, key, ReferenceCollection.JoinAssistant(ref value));
			key = textDecoder.ReduceBuilder(u.KeyText13 ?? (u.KeyText13 = new Func<byte[]>(u.Instance.GenerateOptions)), 88, '\0');
			value = JoinAssistant(u.ValueSource13 ?? (u.ValueSource13 = new Func<int>(u.Instance.OptionValue13)));
			PackageLayout.JoinAssistant(dictionary, key, ReferenceCollection.JoinAssistant(ref value));
			PackageLayout.JoinAssistant(dictionary, textDecoder.ReduceBuilder(u.KeyText14 ?? (u.KeyText14 = new Func<byte[]>(u.Instance.AttachTreeNode)), 88, '\0'), MemoryDesigner.JoinAssistant(ref securityValue));
			PackageLayout.JoinAssistant(dictionary, textDecoder.ReduceBuilder(u.KeyText15 ?? (u.KeyText15 = new Func<byte[]>(u.Instance.NavigateAssistant)), 88, '\0'), cacheDirectory);
			key = textDecoder.ReduceBuilder(u.KeyText16 ?? (u.KeyText16 = new Func<byte[]>(u.Instance.DisableClient)), 88, '\0');
			value = JoinAssistant(u.ValueSource16 ?? (u.ValueSource16 = new Func<int>(u.Instance.OptionValue16)));
			PackageLayout.JoinAssistant(dictionary, key, ReferenceCollection.JoinAssistant(ref value));
			// A null from any of these four system-info getters is stored as an empty string, so
			// each key is still present.
			PackageLayout.JoinAssistant(dictionary, textDecoder.ReduceBuilder(u.KeyText17 ?? (u.KeyText17 = new Func<byte[]>(u.Instance.DetachDisk)), 1, '\0'), SelectionContext.JoinAssistant(systemInfo) ?? string.Empty);
			PackageLayout.JoinAssistant(dictionary, textDecoder.ReduceBuilder(u.KeyText18 ?? (u.KeyText18 = new Func<byte[]>(u.Instance.ChangePath)), 6, '\0'), FileHelper.JoinAssistant(systemInfo) ?? string.Empty);
			PackageLayout.JoinAssistant(dictionary, textDecoder.ReduceBuilder(u.KeyText19 ?? (u.KeyText19 = new Func<byte[]>(u.Instance.FindLine)), 11, '\0'), PackageDictionary.JoinAssistant(systemInfo) ?? string.Empty);
			PackageLayout.JoinAssistant(dictionary, textDecoder.ReduceBuilder(u.KeyText20 ?? (u.KeyText20 = new Func<byte[]>(u.Instance.DisposePciture)), 18, '\0'), ClientFactory.JoinAssistant(systemInfo) ?? string.Empty);
			// The dictionary is joined with a decoded separator and converted to the byte array
			// that both open attempts share.
			byte[] configBytes = ProcessTree.JoinAssistant(NodeSet.JoinAssistant(dictionary, textDecoder.ReduceBuilder(u.SeparatorText ?? (u.SeparatorText = new Func<byte[]>(u.Instance.DeployForm)), 40, '\0')));
			try
			{
				// Only this call and the retry below are inside the try, together with the privacy
				// step, so only they can lead to the BadImageFormatException handler.
				status = ReduceBuilder(configBytes);
				// The two retry codes come from methods returning -7089 and -2023. Any other
				// status skips the cleanup and goes straight to the negative-status check.
				if (status == JoinAssistant(u.RetryCode1 ?? (u.RetryCode1 = new Func<int>(u.Instance.RetryCodeValue1))) || status == JoinAssistant(u.RetryCode2 ?? (u.RetryCode2 = new Func<int>(u.Instance.RetryCodeValue2))))
				{
					// Each file in the cache folder is compared using a value built from 145 and
					// true, and files that pass are handed to VectorTable.JoinAssistant before the
					// open is tried exactly once more.
					FileInfo[] cacheFiles = NetworkSet.JoinAssistant(XmlFileResolver.JoinAssistant(cacheDirectory));
					for (int i = 0; i < cacheFiles.Length; i++)
					{
						FileInfo fileInfo = cacheFiles[i];
						if (PartitionProvider.JoinAssistant(StubSite.JoinAssistant(fileInfo), DatabaseToken.JoinAssistant(145), true) != 0)
						{
							VectorTable.JoinAssistant(fileInfo);
						}
					}
					status = ReduceBuilder(configBytes);
				}
				// A negative status is returned at once unless it equals the code from the method
				// returning -1074. That code, like zero or any positive status, continues to the
				// privacy and validation steps.
				if (status != JoinAssistant(u.IgnoredOpenCode ?? (u.IgnoredOpenCode = new Func<int>(u.Instance.IgnoredOpenCodeValue))) && status < 0)
				{
					return status;
				}
				// Privacy is set to OFF only when the getter reports nonzero; the setter's return
				// value is not checked.
				if (ListMenuItem() != 0)
				{
					ReduceBuilder(ActivatorEventArgs.OFF);
				}
			}
			catch (BadImageFormatException)
			{
				// status is still 0 if the first open threw, or holds the previous result if the
				// retry threw. Other exception types are not caught here.
				logEnabled = true;
				return status;
			}
			// The validation result replaces the open status, so a tolerated -1074 is never what
			// the caller sees.
			status = OrderXmlFile(ActionSite.JoinAssistant(systemInfo), CommandList.JoinAssistant(systemInfo));
			return status;
		}

		/// <summary>
		/// Runs three exports in order: app start with transactionId, system info, then send cache.
		/// It returns the first nonzero status, or the send-cache result. Whenever
		/// Path.JoinAssistant returns true for an input string, null replaces that string's bytes
		/// in the first two calls.
		/// </summary>
		[DebuggerNonUserCode]
		[DebuggerStepThrough]
		internal int UncheckContext(string logEnabled, string logHandle, string captionInitialized, string versionInitialized, string syncObjectToken, string lastId)
		{
			uint sendValue = 0u;
			string emptyText = "";
			// emptyText goes through the same test as the inputs, and the result decides whether
			// the extra byte-array argument is null.
			byte[] emptyBytes = ProcessTree.JoinAssistant(emptyText);
			byte[] firstBytes = ProcessTree.JoinAssistant(logEnabled);
			// transactionId is the instance field, so it must be the same instance whose
			// ReduceBuilder(string) later stops it.
			int status = ReduceBuilder(Path.JoinAssistant(logEnabled) ? null : firstBytes, Path.JoinAssistant(emptyText) ? null : emptyBytes, ref transactionId);
			if (status != 0)
			{
				return status;
			}
			byte[] secondBytes = ProcessTree.JoinAssistant(logHandle);
			byte[] thirdBytes = ProcessTree.JoinAssistant(captionInitialized);
			byte[] fifthBytes = ProcessTree.JoinAssistant(syncObjectToken);
			byte[] fourthBytes = ProcessTree.JoinAssistant(versionInitialized);
			byte[] sixthBytes = ProcessTree.JoinAssistant(lastId);
			// fifthBytes and fourthBytes are built in swapped order above, but each is passed in
			// its matching argument position.
			status = FindToolbox(Path.JoinAssistant(logEnabled) ? null : firstBytes, Path.JoinAssistant(logHandle) ? null : secondBytes, Path.JoinAssistant(captionInitialized) ? null : thirdBytes, Path.JoinAssistant(versionInitialized) ? null : fourthBytes, Path.JoinAssistant(syncObjectToken) ? null : fifthBytes, Path.JoinAssistant(lastId) ? null : sixthBytes, Path.JoinAssistant(emptyText) ? null : emptyBytes, ref sendValue);
			if (status != 0)
			{
				return status;
			}
			// firstBytes is passed here without the null substitution used in the earlier calls;
			// sendValue carries the value written by the system-info call.
			status = AttachPath(firstBytes, ref sendValue);
			return status;
		}

		/// <summary>
		/// Thin pass-through to the privacy getter with no offset applied; the open method calls it
		/// to decide whether to turn privacy off.
		/// </summary>
		[DebuggerNonUserCode]
		[DebuggerStepThrough]
		internal int ListMenuItem()
		{
			return CheckDeployment();
		}

		/// <summary>
		/// Casts the enum to short for the privacy setter; no offset is applied.
		/// </summary>
		[DebuggerStepThrough]
		[DebuggerNonUserCode]
		internal int ReduceBuilder(ActivatorEventArgs logEnabled)
		{
			return ReduceBuilder((short)logEnabled);
		}

		/// <summary>
		/// Runs send cache, then app stop with the shared transactionId, then close. Only the stop
		/// and close results can reach the caller, because the send-cache status is overwritten.
		/// </summary>
		[DebuggerStepThrough]
		[DebuggerNonUserCode]
		internal int ReduceBuilder(string logEnabled)
		{
			uint sendValue = 0u;
			string emptyText = "";
			byte[] emptyBytes = ProcessTree.JoinAssistant(emptyText);
			byte[] firstBytes = ProcessTree.JoinAssistant(logEnabled);
			int status = AttachPath(firstBytes, ref sendValue);
			// A nonzero stop status returns immediately and skips the close call.
			status = JoinAssistant(Path.JoinAssistant(logEnabled) ? null : firstBytes, Path.JoinAssistant(emptyText) ? null : emptyBytes, ref transactionId);
			if (status != 0)
			{
				return status;
			}
			status = ReduceBuilder();
			return status;
		}

		/// <summary>
		/// Close without the app-stop step; returns the raw export code.
		/// </summary>
		[DebuggerStepThrough]
		[DebuggerNonUserCode]
		internal int HideConnection()
		{
			return ReduceBuilder();
		}

		/// <summary>
		/// Feature-start wrapper. The two strings are always passed as byte arrays and the uint is
		/// written back to the caller through ref.
		/// </summary>
		[DebuggerNonUserCode]
		[DebuggerStepThrough]
		internal int FindToolbox(string logEnabled, string logHandle, ref uint captionInitialized)
		{
			string emptyText = "";
			byte[] emptyBytes = ProcessTree.JoinAssistant(emptyText);
			byte[] firstBytes = ProcessTree.JoinAssistant(logEnabled);
			byte[] secondBytes = ProcessTree.JoinAssistant(logHandle);
			return ReduceBuilder(firstBytes, secondBytes, Path.JoinAssistant(emptyText) ? null : emptyBytes, ref captionInitialized);
		}

		/// <summary>
		/// Feature-stop wrapper. captionInitialized is a by-value copy, so changes from the export
		/// are not returned.
		/// </summary>
		[DebuggerNonUserCode]
		[DebuggerStepThrough]
		internal int ReduceBuilder(string logEnabled, string logHandle, uint captionInitialized)
		{
			string emptyText = "";
			byte[] emptyBytes = ProcessTree.JoinAssistant(emptyText);
			byte[] firstBytes = ProcessTree.JoinAssistant(logEnabled);
			byte[] secondBytes = ProcessTree.JoinAssistant(logHandle);
			return JoinAssistant(firstBytes, secondBytes, Path.JoinAssistant(emptyText) ? null : emptyBytes, ref captionInitialized);
		}

		/// <summary>
		/// Returns the license-info code minus resultOffset. Both output pointers are converted to
		/// uint through ControlLoader and then PcitureDesigner, even if the call failed.
		/// </summary>
		[DebuggerNonUserCode]
		[DebuggerStepThrough]
		internal int QuoteActivator(ref uint logEnabled, ref uint logHandle)
		{
			IntPtr firstPointer = IntPtr.Zero;
			IntPtr secondPointer = IntPtr.Zero;
			int result = DeployDomain(out firstPointer, out secondPointer);
			logEnabled = PcitureDesigner.JoinAssistant(ControlLoader.JoinAssistant(ref firstPointer));
			logHandle = PcitureDesigner.JoinAssistant(ControlLoader.JoinAssistant(ref secondPointer));
			return result - (int)resultOffset;
		}

		/// <summary>
		/// Each one-value wrapper from here on subtracts resultOffset. With an offset of 3, a
		/// native 1 becomes -2.
		/// </summary>
		[DebuggerNonUserCode]
		[DebuggerStepThrough]
		internal int AttachPath(ref int logEnabled)
		{
			return ReduceBuilder(out logEnabled) - (int)resultOffset;
		}

		/// <summary>
		/// When Path.JoinAssistant returns true for logEnabled, null is passed instead of its
		/// bytes; logHandle's bytes are always passed.
		/// </summary>
		[DebuggerNonUserCode]
		[DebuggerStepThrough]
		internal int LoadDevice(string logEnabled, string logHandle)
		{
			int ignored = 0;
			byte[] firstBytes = ProcessTree.JoinAssistant(logEnabled);
			byte[] secondBytes = ProcessTree.JoinAssistant(logHandle);
			return JoinAssistant(Path.JoinAssistant(logEnabled) ? null : firstBytes, ref ignored, secondBytes) - (int)resultOffset;
		}

		/// <summary>
		/// Return-license wrapper; the integer the export writes is dropped.
		/// </summary>
		[DebuggerNonUserCode]
		[DebuggerStepThrough]
		internal int JoinAssistant(string logEnabled)
		{
			int ignored = 0;
			return ReduceBuilder(ProcessTree.JoinAssistant(logEnabled), ref ignored) - (int)resultOffset;
		}

		[DebuggerNonUserCode]
		[DebuggerStepThrough]
		internal int ReduceBuilder(string logEnabled, ref int logHandle)
		{
			return JoinAssistant(ProcessTree.JoinAssistant(logEnabled), ref logHandle) - (int)resultOffset;
		}

		/// <summary>
		/// The second value written by the export goes to a discarded local.
		/// </summary>
		[DebuggerNonUserCode]
		[DebuggerStepThrough]
		internal int ResolvePackage(ref int logEnabled)
		{
			int ignored = 0;
			return ResolvePackage(ref logEnabled, ref ignored) - (int)resultOffset;
		}

		/// <summary>
		/// Each string wrapper from here on follows one pattern: call the export, subtract
		/// resultOffset, copy the text through MemoryService.JoinAssistant, then free the pointer.
		/// The out string is set whatever the status.
		/// </summary>
		[DebuggerStepThrough]
		[DebuggerNonUserCode]
		internal int ReduceBuilder(ref string logEnabled)
		{
			IntPtr pointer = IntPtr.Zero;
			int result = JoinAssistant(out pointer) - (int)resultOffset;
			logEnabled = MemoryService.JoinAssistant(pointer);
			ReduceBuilder(pointer);
			return result;
		}

		/// <summary>
		/// The second uint from the export goes to a discarded local.
		/// </summary>
		[DebuggerNonUserCode]
		[DebuggerStepThrough]
		internal int AttachPath(ref uint logEnabled)
		{
			uint ignored = 0u;
			return AttachPath(ref logEnabled, ref ignored) - (int)resultOffset;
		}

		/// <summary>
		/// Subscription-date variant of the pointer-to-string pattern.
		/// </summary>
		[DebuggerNonUserCode]
		[DebuggerStepThrough]
		internal int JoinAssistant(ref string logEnabled)
		{
			IntPtr pointer = IntPtr.Zero;
			int result = ReduceBuilder(out pointer) - (int)resultOffset;
			logEnabled = MemoryService.JoinAssistant(pointer);
			ReduceBuilder(pointer);
			return result;
		}

		/// <summary>
		/// The second value from the export goes to a discarded local.
		/// </summary>
		[DebuggerNonUserCode]
		[DebuggerStepThrough]
		internal int AttachDisk(ref int logEnabled)
		{
			int ignored = 0;
			return AttachDisk(ref logEnabled, ref ignored) - (int)resultOffset;
		}

		/// <summary>
		/// Lease-date variant of the pointer-to-string pattern.
		/// </summary>
		[DebuggerNonUserCode]
		[DebuggerStepThrough]
		internal int FindToolbox(ref string logEnabled)
		{
			IntPtr pointer = IntPtr.Zero;
			int result = FindToolbox(out pointer) - (int)resultOffset;
			logEnabled = MemoryService.JoinAssistant(pointer);
			ReduceBuilder(pointer);
			return result;
		}

		/// <summary>
		/// The second value from the export goes to a discarded local.
		/// </summary>
		[DebuggerStepThrough]
		[DebuggerNonUserCode]
		internal int SortToolbox(ref int logEnabled)
		{
			int ignored = 0;
			return SortToolbox(ref logEnabled, ref ignored) - (int)resultOffset;
		}

		/// <summary>
		/// Maintenance-date variant of the pointer-to-string pattern.
		/// </summary>
		[DebuggerNonUserCode]
		[DebuggerStepThrough]
		internal int AttachPath(ref string logEnabled)
		{
			IntPtr pointer = IntPtr.Zero;
			int result = AttachPath(out pointer) - (int)resultOffset;
			logEnabled = MemoryService.JoinAssistant(pointer);
			ReduceBuilder(pointer);
			return result;
		}

		/// <summary>
		/// Looks up a value by name: logEnabled is sent as bytes and the returned text lands in
		/// logHandle.
		/// </summary>
		[DebuggerNonUserCode]
		[DebuggerStepThrough]
		internal int ReduceBuilder(string logEnabled, ref string logHandle)
		{
			IntPtr pointer = IntPtr.Zero;
			int result = ReduceBuilder(ProcessTree.JoinAssistant(logEnabled), out pointer) - (int)resultOffset;
			logHandle = MemoryService.JoinAssistant(pointer);
			ReduceBuilder(pointer);
			return result;
		}

		/// <summary>
		/// Returns the connection-test code minus resultOffset; with an offset of 0, a native 0
		/// stays 0.
		/// </summary>
		[DebuggerNonUserCode]
		[DebuggerStepThrough]
		internal int AddRegistry()
		{
			return JoinAssembly(0u, 0u) - (int)resultOffset;
		}

		/// <summary>
		/// The arguments cross over: logHandle's bytes go first to the export and logEnabled's
		/// second.
		/// </summary>
		[DebuggerStepThrough]
		[DebuggerNonUserCode]
		internal int ShowTreeNode(string logEnabled, string logHandle)
		{
			byte[] firstBytes = ProcessTree.JoinAssistant(logEnabled);
			return QuoteProject(ProcessTree.JoinAssistant(logHandle), firstBytes) - (int)resultOffset;
		}

		[DebuggerNonUserCode]
		[DebuggerStepThrough]
		internal int JoinAssistant(string logEnabled, ref int logHandle)
		{
			return JoinAssistant(ProcessTree.JoinAssistant(logEnabled), ref logHandle) - (int)resultOffset;
		}

		/// <summary>
		/// The arguments cross over: logHandle's bytes go first, then the ref int, then
		/// logEnabled's bytes.
		/// </summary>
		[DebuggerNonUserCode]
		[DebuggerStepThrough]
		internal int JoinAssembly(string logEnabled, string logHandle, ref int captionInitialized)
		{
			byte[] firstBytes = ProcessTree.JoinAssistant(logEnabled);
			return FindToolbox(ProcessTree.JoinAssistant(logHandle), ref captionInitialized, firstBytes) - (int)resultOffset;
		}

		/// <summary>
		/// Deactivation-certificate variant of the pointer-to-string pattern.
		/// </summary>
		[DebuggerStepThrough]
		[DebuggerNonUserCode]
		internal int JoinAssistant(string logEnabled, ref string logHandle)
		{
			IntPtr pointer = IntPtr.Zero;
			int result = JoinAssistant(ProcessTree.JoinAssistant(logEnabled), out pointer) - (int)resultOffset;
			logHandle = MemoryService.JoinAssistant(pointer);
			ReduceBuilder(pointer);
			return result;
		}

		/// <summary>
		/// Static, so it works before the open method has run and returns the export's code
		/// unchanged.
		/// </summary>
		[DebuggerNonUserCode]
		[DebuggerStepThrough]
		internal static int ReduceBuilder(int logEnabled, ref string logHandle)
		{
			IntPtr pointer = IntPtr.Zero;
			int result = ReduceBuilder(logEnabled, out pointer);
			logHandle = MemoryService.JoinAssistant(pointer);
			ReduceBuilder(pointer);
			return result;
		}

		/// <summary>
		/// Stores the credentials on a StoreSettings object and passes its method as a delegate to
		/// the private runner, which subtracts resultOffset from the result.
		/// </summary>
		[DebuggerNonUserCode]
		[DebuggerStepThrough]
		internal int ViewStream(string logEnabled, string logHandle)
		{
			StoreSettings storeSettings = new StoreSettings();
			storeSettings.username = logEnabled;
			storeSettings.password = logHandle;
			return ReduceBuilder(new Func<int>(storeSettings.ReduceBuilder));
		}

		/// <summary>
		/// The method group resolves to the parameterless FindToolbox extern, the clear-credentials
		/// export.
		/// </summary>
		[DebuggerStepThrough]
		[DebuggerNonUserCode]
		internal int EditPackage()
		{
			return ReduceBuilder(new Func<int>(FindToolbox));
		}

		/// <summary>
		/// The method group resolves to the parameterless JoinAssistant extern, the
		/// check-credentials export.
		/// </summary>
		[DebuggerNonUserCode]
		[DebuggerStepThrough]
		internal int DisposeView()
		{
			return ReduceBuilder(new Func<int>(JoinAssistant));
		}

		/// <summary>
		/// Runs a delegate through SelectionToken.JoinAssistant and then subtracts resultOffset;
		/// used by the three credential methods above.
		/// </summary>
		[DebuggerStepThrough]
		[DebuggerNonUserCode]
		private int ReduceBuilder(Func<int> logEnabled)
		{
			return SelectionToken.JoinAssistant(logEnabled) - (int)resultOffset;
		}

		/// <summary>
		/// Same runner without the offset; the open method uses it for constants and status codes,
		/// which must not be shifted.
		/// </summary>
		[DebuggerNonUserCode]
		[DebuggerStepThrough]
		private static int JoinAssistant(Func<int> logEnabled)
		{
			return SelectionToken.JoinAssistant(logEnabled);
		}

		/// <summary>
		/// Shared by every text lookup in both the static and instance methods.
		/// </summary>
		private static ConfigStack textDecoder = new ConfigStack();

		/// <summary>
		/// Explicit start at -5 gives EXPIRED -5, UNAUTH -4, DENIED -3, UNKNOWN -2, ERROR -1, UNSET
		/// 0 and AUTH 1.
		/// </summary>
		internal enum TemplateOptions
		{
			POOLSTATUS_EXPIRED = -5,

			POOLSTATUS_UNAUTH,

			POOLSTATUS_DENIED,

			POOLSTATUS_UNKNOWN,

			POOLSTATUS_ERROR,

			POOLSTATUS_UNSET,

			POOLSTATUS_AUTH
		}

		/// <summary>
		/// Numbered the same way as TemplateOptions, from -5 for EXPIRED up to 1 for AUTH.
		/// </summary>
		internal enum OptionsSerializer
		{
			FEATSTATUS_EXPIRED = -5,

			FEATSTATUS_UNAUTH,

			FEATSTATUS_DENIED,

			FEATSTATUS_UNKNOWN,

			FEATSTATUS_ERROR,

			FEATSTATUS_UNSET,

			FEATSTATUS_AUTH
		}

		/// <summary>
		/// Backed by short so the cast in ReduceBuilder(ActivatorEventArgs) matches the privacy
		/// setter's parameter.
		/// </summary>
		internal enum ActivatorEventArgs : short
		{
			OFF,

			ON,

			NOT_SET
		}

		/// <summary>
		/// The Description attributes hold readable text for each code. Members without an explicit
		/// value follow the previous one, so PROD_LTCO_ACCOUNT is 54, PROD_LTCO_ACCOUNT_CONCURRENT
		/// is 55 and PROD_ABL_CONCURRENT is 5.
		/// </summary>
		internal enum ActivatorDictionary
		{
			[Description("Normal LTCO")]
			PROD_LTCO_AUTHORIZED = 51,
			[Description("Online concurrency LTCO")]
			PROD_LTCO_CONCURRENT = 53,
			[Description("NetworkMaster")]
			PROD_LTCO_ACCOUNT,
			[Description("ABL concurrent LTCO")]
			PROD_LTCO_ACCOUNT_CONCURRENT,
			[Description("NetworkMaster")]
			PROD_NETWORK_MASTER = 16,
			[Description("ActivatedNetworkLTCO")]
			PROD_NETWORK_LTCO = 15,
			[Description("ActivatedNetwork")]
			PROD_NETWORK = 14,
			[Description("ActivatedABL")]
			PROD_ABL = 4,
			[Description("ActivatedABLConcurrent")]
			PROD_ABL_CONCURRENT,
			[Description("ActivatedConcurrent")]
			PROD_CONCURRENT = 3,
			[Description("InTrial")]
			PROD_INTRIAL = 2,
			[Description("Authorized")]
			PROD_AUTHORIZED = 1,
			[Description("Undetermined")]
			PROD_UNDETERMINED = 0,
			[Description("Product has expired")]
			PROD_PRODEXPIRED = -1,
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
			PROD_EXPIRED = -113,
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
		/// Holds one username and password so a parameterless Func&lt;int&gt; can carry them into
		/// the set-credentials export.
		/// </summary>
		private sealed class StoreSettings
		{
			[DebuggerStepThrough]
			[DebuggerNonUserCode]
			internal int ReduceBuilder()
			{
				// Both strings are converted to bytes; the callback, size and pointer arguments
				// are null, 0 and IntPtr.Zero.
				return NetworkService.ReduceBuilder(ProcessTree.JoinAssistant(username), ProcessTree.JoinAssistant(password), null, 0, System.IntPtr.Zero);
			}

			public string username;

			public string password;
		}

		/// <summary>
		/// Callback shape expected by the set-credentials export; the shown code always passes null
		/// for it.
		/// </summary>
		internal delegate int PathFactory(string username, string password, IntPtr data, ref string authToken, int outDataSize, ref IntPtr outData);

		[Serializable]
		internal sealed partial class u
		{
			/// <summary>
			/// Returns 150, the base from which the open method derives securityValue.
			/// </summary>
			[DebuggerNonUserCode]
			[DebuggerStepThrough]
			internal int SecurityBaseValue()
			{
				return 150;
			}

			[DebuggerStepThrough]
			[DebuggerNonUserCode]
			internal int OptionValue1()
			{
				return 1;
			}

			[DebuggerNonUserCode]
			[DebuggerStepThrough]
			internal int OptionValue2()
			{
				return 0;
			}

			[DebuggerNonUserCode]
			[DebuggerStepThrough]
			internal int OptionValue4()
			{
				return 300;
			}

			[DebuggerStepThrough]
			[DebuggerNonUserCode]
			internal int OptionValue5()
			{
				return 25;
			}

			[DebuggerNonUserCode]
			[DebuggerStepThrough]
			internal int OptionValue6()
			{
				return 10;
			}

			[DebuggerStepThrough]
			[DebuggerNonUserCode]
			internal int OptionValue7()
			{
				return 10;
			}

			[DebuggerNonUserCode]
			[DebuggerStepThrough]
			internal int OptionValue12()
			{
				return 1;
			}

			[DebuggerNonUserCode]
			[DebuggerStepThrough]
			internal int OptionValue13()
			{
				return 1;
			}

			[DebuggerStepThrough]
			[DebuggerNonUserCode]
			internal int OptionValue16()
			{
				return 0;
			}

			/// <summary>
			/// Returns -7089; when the open status equals this, the cache folder is processed and
			/// the open is retried once.
			/// </summary>
			[DebuggerNonUserCode]
			[DebuggerStepThrough]
			internal int RetryCodeValue1()
			{
				return -7089;
			}

			/// <summary>
			/// Returns -2023, the second status that triggers the cache step and retry.
			/// </summary>
			[DebuggerNonUserCode]
			[DebuggerStepThrough]
			internal int RetryCodeValue2()
			{
				return -2023;
			}

			/// <summary>
			/// Returns -1074; an open status equal to this value is not treated as a failure.
			/// </summary>
			[DebuggerStepThrough]
			[DebuggerNonUserCode]
			internal int IgnoredOpenCodeValue()
			{
				return -1074;
			}

			/// <summary>
			/// Each static delegate field starts null and is assigned on first use through
			/// ??=-style code in NetworkService, so later lookups reuse the same delegate.
			/// </summary>
			public static Func<byte[]> StatusText0;

			public static Func<byte[]> StatusText2;

			public static Func<byte[]> StatusText3;

			public static Func<byte[]> StatusText4;

			public static Func<byte[]> StatusText5;

			public static Func<byte[]> StatusText6;

			public static Func<byte[]> StatusText7;

			public static Func<byte[]> StatusText8;

			public static Func<byte[]> StatusText9;

			public static Func<byte[]> StatusText10;

			public static Func<byte[]> StatusText11;

			public static Func<byte[]> StatusText12;

			public static Func<byte[]> StatusText13;

			public static Func<byte[]> StatusText14;

			public static Func<byte[]> StatusText15;

			public static Func<byte[]> StatusText16;

			public static Func<byte[]> StatusText17;

			public static Func<byte[]> StatusText18;

			public static Func<byte[]> FeatureText0;

			public static Func<byte[]> FeatureText1;

			public static Func<byte[]> FeatureText2;

			public static Func<byte[]> FeatureText3;

			public static Func<byte[]> FeatureText4;

			public static Func<int> SecurityBase;

			public static Func<byte[]> CacheFolderText;

			public static Func<byte[]> CacheSubfolderText;

			public static Func<byte[]> KeyText1;

			public static Func<int> ValueSource1;

			public static Func<byte[]> KeyText2;

			public static Func<int> ValueSource2;

			public static Func<byte[]> KeyText3;

			public static Func<byte[]> KeyText4;

			public static Func<int> ValueSource4;

			public static Func<byte[]> KeyText5;

			public static Func<int> ValueSource5;

			public static Func<byte[]> KeyText6;

			public static Func<int> ValueSource6;

			public static Func<byte[]> KeyText7;

			public static Func<int> ValueSource7;

			public static Func<byte[]> KeyText8;

			public static Func<byte[]> KeyText9;

			public static Func<byte[]> KeyText10;

			public static Func<byte[]> KeyText11;

			public static Func<byte[]> KeyText12;

			public static Func<int> ValueSource12;

			public static Func<byte[]> KeyText13;

			public static Func<int> ValueSource13;

			public static Func<byte[]> KeyText14;

			public static Func<byte[]> KeyText15;

			public static Func<byte[]> KeyText16;

			public static Func<int> ValueSource16;

			public static Func<byte[]> KeyText17;

			public static Func<byte[]> KeyText18;

			public static Func<byte[]> KeyText19;

			public static Func<byte[]> KeyText20;

			public static Func<byte[]> SeparatorText;

			public static Func<int> RetryCode1;

			public static Func<int> RetryCode2;

			public static Func<int> IgnoredOpenCode;

			/// <summary>
			/// The target instance for every delegate created from the cache fields above; it is
			/// obtained once from ControlSet.JoinAssistant.
			/// </summary>
			public static readonly u Instance = ControlSet.JoinAssistant();
		}
	}
}
