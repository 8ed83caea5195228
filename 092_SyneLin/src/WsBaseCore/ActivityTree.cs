/*
 * Wraps a native licensing library through P/Invoke and sets up and tears down a licensing session
 * on top of it. The instance method at the top builds a settings dictionary from decoded texts,
 * fixed numbers, machine values and an optional loader, opens the library with the string made
 * from it, retries on some codes, then validates the library. The many short wrappers each make
 * one native call, turn any returned native string into a managed one and release the buffer. Many
 * of them also subtract the childLine field, which the opening method may set. Native strings go
 * over as UTF-8.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Runtime.InteropServices;
using PrideZa.Diagnostics;

namespace SyneLin.WsBaseCore; 

internal sealed partial class ActivityTree
{
		/// <summary>
		/// Library file name shared by every import in this class except the one that spells the
		/// name out in full.
		/// </summary>
		private const string LicenseLibrary = "ShaferFilechck.DLL";

		/// <summary>
		/// Passed by reference to the app-stop entry point in DeployProcess(string), so whatever
		/// the native side writes there stays on the instance and goes back in on the next call.
		/// </summary>
		private uint appStopTransaction;

		/// <summary>
		/// Offset that many wrappers subtract from each native result. It keeps its default of 0
		/// unless the opening method finds all three SymbolDesigner values nonzero. Example: a
		/// native result of -4 comes back as -4 when this is 0 and as -9 when it is 5. The (int)
		/// cast wraps in an unchecked context, so 4294967295 becomes -1 and subtracting it adds 1.
		/// </summary>
		private uint childLine;

		/// <summary>
		/// Set by the opening method to the second of two application-data paths; that path goes
		/// into the settings and is the folder whose files are scanned before a reopen.
		/// </summary>
		private string dataFolder;

		/// <summary>
		/// The C# names do not follow the entry points: ShowAction, DeployProcess and others are
		/// overloaded across unrelated native functions and told apart only by parameter lists.
		/// Changing a parameter type here can quietly move a caller to another entry point.
		/// MarshalAs LPUTF8Str overrides CharSet.Ansi, so these strings are sent as UTF-8.
		/// </summary>
		[DllImport(LicenseLibrary, EntryPoint = "NalpLibOpen", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
		[System.Diagnostics.DebuggerNonUserCode]
		[System.Diagnostics.DebuggerStepThrough]
		internal static extern int ShowAction([MarshalAs(UnmanagedType.LPUTF8Str)] string uriSet);

		/// <summary>
		/// Parameterless close; called by DetachStore, by DeployProcess(string) after a successful
		/// app stop, and by the opening method before one of its retries.
		/// </summary>
		[DllImport(LicenseLibrary, EntryPoint = "NalpLibClose", CallingConvention = CallingConvention.Cdecl)]
		[System.Diagnostics.DebuggerNonUserCode]
		[System.Diagnostics.DebuggerStepThrough]
		internal static extern int ShowAction();

		/// <summary>
		/// Writes the status into the out int; RegisterNetwork(ref int) returns this call's result
		/// minus childLine.
		/// </summary>
		[DllImport(LicenseLibrary, EntryPoint = "NSLGetLicenseStatus", CallingConvention = CallingConvention.Cdecl)]
		[System.Diagnostics.DebuggerNonUserCode]
		[System.Diagnostics.DebuggerStepThrough]
		internal static extern int ShowAction(out int uriSet);

		/// <summary>
		/// Third argument is always null from PrintPackage(string), and the ref int status there is
		/// a discarded local.
		/// </summary>
		[DllImport(LicenseLibrary, EntryPoint = "NSLGetLicense", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
		[System.Diagnostics.DebuggerNonUserCode]
		[System.Diagnostics.DebuggerStepThrough]
		internal static extern int DeployProcess([MarshalAs(UnmanagedType.LPUTF8Str)] string uriSet, ref int childLine, [MarshalAs(UnmanagedType.LPUTF8Str)] string parentLock);

		/// <summary>
		/// The delegate argument can carry a callback of the Domain shape; CommandDictionary passes
		/// null with zero size and a null pointer.
		/// </summary>
		[DllImport(LicenseLibrary, EntryPoint = "NSLSetCredentials", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
		[System.Diagnostics.DebuggerNonUserCode]
		[System.Diagnostics.DebuggerStepThrough]
		internal static extern int ShowAction([MarshalAs(UnmanagedType.LPUTF8Str)] string uriSet, [MarshalAs(UnmanagedType.LPUTF8Str)] string childLine, Domain parentLock, int nextOptions, nint firstLog);

		[DllImport(LicenseLibrary, EntryPoint = "NSLCheckCredentials", CallingConvention = CallingConvention.Cdecl)]
		[System.Diagnostics.DebuggerNonUserCode]
		[System.Diagnostics.DebuggerStepThrough]
		internal static extern int DeployProcess();

		[DllImport(LicenseLibrary, EntryPoint = "NSLClearCredentials", CallingConvention = CallingConvention.Cdecl)]
		[System.Diagnostics.DebuggerNonUserCode]
		[System.Diagnostics.DebuggerStepThrough]
		internal static extern int PrintPackage();

		/// <summary>
		/// Uses the file name as a literal instead of LicenseLibrary, so renaming the constant does
		/// not change this import.
		/// </summary>
		[DllImport("ShaferFilechck.dll", EntryPoint = "NSLGetComputerID", CallingConvention = CallingConvention.Cdecl)]
		[System.Diagnostics.DebuggerStepThrough]
		[System.Diagnostics.DebuggerNonUserCode]
		internal static extern int ShowAction(out nint uriSet);

		/// <summary>
		/// Fills two uints; PrintPackage(ref uint) keeps the first and drops the second.
		/// </summary>
		[DllImport(LicenseLibrary, EntryPoint = "NSLGetSubExpSec", CallingConvention = CallingConvention.Cdecl)]
		[System.Diagnostics.DebuggerNonUserCode]
		[System.Diagnostics.DebuggerStepThrough]
		internal static extern int RegisterNetwork(ref uint uriSet, ref uint childLine);

		[DllImport(LicenseLibrary, EntryPoint = "NSLGetSubExpDate", CallingConvention = CallingConvention.Cdecl)]
		[System.Diagnostics.DebuggerStepThrough]
		[System.Diagnostics.DebuggerNonUserCode]
		internal static extern int DeployProcess(out nint uriSet);

		[DllImport(LicenseLibrary, EntryPoint = "NSLGetTrialExpSec", CallingConvention = CallingConvention.Cdecl)]
		[System.Diagnostics.DebuggerStepThrough]
		[System.Diagnostics.DebuggerNonUserCode]
		internal static extern int ToggleLine(ref int uriSet, ref int childLine);

		[DllImport(LicenseLibrary, EntryPoint = "NSLGetTrialExpDate", CallingConvention = CallingConvention.Cdecl)]
		[System.Diagnostics.DebuggerNonUserCode]
		[System.Diagnostics.DebuggerStepThrough]
		internal static extern int PrintPackage(out nint uriSet);

		[DllImport(LicenseLibrary, EntryPoint = "NSLGetLeaseExpSec", CallingConvention = CallingConvention.Cdecl)]
		[System.Diagnostics.DebuggerNonUserCode]
		[System.Diagnostics.DebuggerStepThrough]
		internal static extern int RemovePage(ref int uriSet, ref int childLine);

		[DllImport(LicenseLibrary, EntryPoint = "NSLGetLeaseExpDate", CallingConvention = CallingConvention.Cdecl)]
		[System.Diagnostics.DebuggerNonUserCode]
		[System.Diagnostics.DebuggerStepThrough]
		internal static extern int RegisterNetwork(out nint uriSet);

		[DllImport(LicenseLibrary, EntryPoint = "NSLGetMaintExpSec", CallingConvention = CallingConvention.Cdecl)]
		[System.Diagnostics.DebuggerNonUserCode]
		[System.Diagnostics.DebuggerStepThrough]
		internal static extern int QuoteVector(ref int uriSet, ref int childLine);

		[DllImport(LicenseLibrary, EntryPoint = "NSLGetMaintExpDate", CallingConvention = CallingConvention.Cdecl)]
		[System.Diagnostics.DebuggerStepThrough]
		[System.Diagnostics.DebuggerNonUserCode]
		internal static extern int ToggleLine(out nint uriSet);

		/// <summary>
		/// Only called from UncheckRegistry, with both arguments zero.
		/// </summary>
		[DllImport(LicenseLibrary, EntryPoint = "NSLTestConnection2", CallingConvention = CallingConvention.Cdecl)]
		[System.Diagnostics.DebuggerStepThrough]
		[System.Diagnostics.DebuggerNonUserCode]
		internal static extern int BatchBuildStream(uint uriSet, uint childLine);

		[DllImport(LicenseLibrary, EntryPoint = "NSLReturnLicense", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
		[System.Diagnostics.DebuggerStepThrough]
		[System.Diagnostics.DebuggerNonUserCode]
		internal static extern int ShowAction([MarshalAs(UnmanagedType.LPUTF8Str)] string uriSet, ref int childLine);

		/// <summary>
		/// Returns a native string pointer; ShowAction(string, ref string) converts it and then
		/// hands it to NSLFree.
		/// </summary>
		[DllImport(LicenseLibrary, EntryPoint = "NSLGetUDFValue", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
		[System.Diagnostics.DebuggerNonUserCode]
		[System.Diagnostics.DebuggerStepThrough]
		internal static extern int ShowAction([MarshalAs(UnmanagedType.LPUTF8Str)] string uriSet, out nint childLine);

		[DllImport(LicenseLibrary, EntryPoint = "NSLGetDeactivationCertReq", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
		[System.Diagnostics.DebuggerNonUserCode]
		[System.Diagnostics.DebuggerStepThrough]
		internal static extern int DeployProcess([MarshalAs(UnmanagedType.LPUTF8Str)] string uriSet, out nint childLine);

		/// <summary>
		/// Static because the static ShowAction(int, ref string) uses it; that wrapper does not
		/// subtract childLine.
		/// </summary>
		[DllImport(LicenseLibrary, EntryPoint = "NalpGetErrorMsg", CallingConvention = CallingConvention.Cdecl)]
		[System.Diagnostics.DebuggerStepThrough]
		[System.Diagnostics.DebuggerNonUserCode]
		internal static extern int ShowAction(int uriSet, out nint childLine);

		/// <summary>
		/// Releases pointers that other entry points return; each wrapper that reads a returned
		/// string calls this after converting it and ignores its result.
		/// </summary>
		[DllImport(LicenseLibrary, EntryPoint = "NSLFree", CallingConvention = CallingConvention.Cdecl)]
		[System.Diagnostics.DebuggerStepThrough]
		[System.Diagnostics.DebuggerNonUserCode]
		internal static extern int ShowAction(nint uriSet);

		/// <summary>
		/// Returns two pointers that DeleteXmlFile converts to uints through AspectDesigner and
		/// StreamStream; they are not sent to NSLFree there.
		/// </summary>
		[DllImport(LicenseLibrary, EntryPoint = "NSLGetLicenseInfo", CallingConvention = CallingConvention.Cdecl)]
		[System.Diagnostics.DebuggerNonUserCode]
		[System.Diagnostics.DebuggerStepThrough]
		internal static extern int ReduceSelection(out nint uriSet, out nint childLine);

		[DllImport(LicenseLibrary, EntryPoint = "NSLCheckoutFeature", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
		[System.Diagnostics.DebuggerStepThrough]
		[System.Diagnostics.DebuggerNonUserCode]
		internal static extern int PrintPackage([MarshalAs(UnmanagedType.LPUTF8Str)] string uriSet, ref int childLine, [MarshalAs(UnmanagedType.LPUTF8Str)] string parentLock);

		/// <summary>
		/// AddBitmap swaps its two arguments before calling this, so its second parameter becomes
		/// the first native argument.
		/// </summary>
		[DllImport(LicenseLibrary, EntryPoint = "NSLReturnFeature", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
		[System.Diagnostics.DebuggerNonUserCode]
		[System.Diagnostics.DebuggerStepThrough]
		internal static extern int RebuildPartition([MarshalAs(UnmanagedType.LPUTF8Str)] string uriSet, [MarshalAs(UnmanagedType.LPUTF8Str)] string childLine);

		[DllImport(LicenseLibrary, EntryPoint = "NSLGetFeatureStatus", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
		[System.Diagnostics.DebuggerStepThrough]
		[System.Diagnostics.DebuggerNonUserCode]
		internal static extern int DeployProcess([MarshalAs(UnmanagedType.LPUTF8Str)] string uriSet, ref int childLine);

		/// <summary>
		/// NSAFeatureStart and NSAFeatureStop share a shape: three strings and a by-reference uint
		/// that the native side may update.
		/// </summary>
		[DllImport(LicenseLibrary, EntryPoint = "NSAFeatureStart", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
		[System.Diagnostics.DebuggerStepThrough]
		[System.Diagnostics.DebuggerNonUserCode]
		internal static extern int ShowAction([MarshalAs(UnmanagedType.LPUTF8Str)] string uriSet, [MarshalAs(UnmanagedType.LPUTF8Str)] string childLine, [MarshalAs(UnmanagedType.LPUTF8Str)] string parentLock, ref uint nextOptions);

		[DllImport(LicenseLibrary, EntryPoint = "NSAFeatureStop", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
		[System.Diagnostics.DebuggerStepThrough]
		[System.Diagnostics.DebuggerNonUserCode]
		internal static extern int DeployProcess([MarshalAs(UnmanagedType.LPUTF8Str)] string uriSet, [MarshalAs(UnmanagedType.LPUTF8Str)] string childLine, [MarshalAs(UnmanagedType.LPUTF8Str)] string parentLock, ref uint nextOptions);

		/// <summary>
		/// Takes seven strings and a status uint; UnregisterPackage always sends null as the
		/// seventh and drops the status.
		/// </summary>
		[DllImport(LicenseLibrary, EntryPoint = "NSASysInfo", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
		[System.Diagnostics.DebuggerStepThrough]
		[System.Diagnostics.DebuggerNonUserCode]
		internal static extern int PrintPackage([MarshalAs(UnmanagedType.LPUTF8Str)] string uriSet, [MarshalAs(UnmanagedType.LPUTF8Str)] string childLine, [MarshalAs(UnmanagedType.LPUTF8Str)] string parentLock, [MarshalAs(UnmanagedType.LPUTF8Str)] string nextOptions, [MarshalAs(UnmanagedType.LPUTF8Str)] string firstLog, [MarshalAs(UnmanagedType.LPUTF8Str)] string captionAvailable, [MarshalAs(UnmanagedType.LPUTF8Str)] string currentNode, ref uint currentKeywords);

		[DllImport(LicenseLibrary, EntryPoint = "NSAAppStop", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
		[System.Diagnostics.DebuggerNonUserCode]
		[System.Diagnostics.DebuggerStepThrough]
		internal static extern int ShowAction([MarshalAs(UnmanagedType.LPUTF8Str)] string uriSet, [MarshalAs(UnmanagedType.LPUTF8Str)] string childLine, ref uint parentLock);

		[DllImport(LicenseLibrary, EntryPoint = "NSAValidateLibrary", CallingConvention = CallingConvention.Cdecl)]
		[System.Diagnostics.DebuggerStepThrough]
		[System.Diagnostics.DebuggerNonUserCode]
		internal static extern int RemoveContext(int uriSet, int childLine);

		[DllImport(LicenseLibrary, EntryPoint = "NSAGetPrivacy", CallingConvention = CallingConvention.Cdecl)]
		[System.Diagnostics.DebuggerStepThrough]
		[System.Diagnostics.DebuggerNonUserCode]
		internal static extern int ChangeWindow();

		[DllImport(LicenseLibrary, EntryPoint = "NSASetPrivacy", CallingConvention = CallingConvention.Cdecl)]
		[System.Diagnostics.DebuggerStepThrough]
		[System.Diagnostics.DebuggerNonUserCode]
		internal static extern int ShowAction(short uriSet);

		/// <summary>
		/// Called by DeployProcess(string) with a local status that is never read, and its return
		/// value is ignored.
		/// </summary>
		[DllImport(LicenseLibrary, EntryPoint = "NSASendCache", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
		[System.Diagnostics.DebuggerStepThrough]
		[System.Diagnostics.DebuggerNonUserCode]
		internal static extern int RegisterNetwork([MarshalAs(UnmanagedType.LPUTF8Str)] string uriSet, ref uint childLine);

		/// <summary>
		/// Decodes every text this class uses from EncodedTexts entries with a byte argument. It is
		/// declared before log because static initializers run in textual order, and log's
		/// initializer already calls it.
		/// </summary>
		private static NodeLayout textDecoder = new NodeLayout();

		/// <summary>
		/// Logger named by a decoded text and built with default LoggerCreationOptions once per
		/// process.
		/// </summary>
		private static readonly IIdeaLogger log = ProcessSet.DeployProcess(textDecoder.ShowAction(EncodedTexts.Instance.IncreaseBookmark, (byte)19, '\0'), default(LoggerCreationOptions));

		/// <summary>
		/// Opens the session and returns the first failing native code or the validation result.
		/// uriSet is set to true only when loading the library raises BadImageFormatException, so a
		/// caller can tell that case from a normal failure. childLine may be null, in which case
		/// four settings get empty strings. Every numeric constant is first passed through
		/// Connection.DeployProcess, and the comparisons below use what it returns.
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough]
		[System.Diagnostics.DebuggerNonUserCode]
		internal int ShowAction(ref bool uriSet, TreeNodeLoader childLine)
		{
			// One SymbolDesigner supplies the machine values used for the childLine offset, the
			// four string settings and the final validation.
			SymbolDesigner symbolDesigner = new SymbolDesigner();
			int result = 0;
			FunctionDictionary.DeployProcess();
			uint seed = (uint)DeployProcess(() => 150);
			// The offset is recomputed only when all three values are nonzero; otherwise the field
			// keeps its earlier value, which is 0 on a fresh instance.
			if (BuilderInvoker.DeployProcess(symbolDesigner) != 0u && TreeNodeType.DeployProcess(symbolDesigner) != 0u && XmlFileType.DeployProcess(symbolDesigner) != 0u)
			{
				this.childLine = WindowQueue.DeployProcess(seed, BuilderInvoker.DeployProcess(symbolDesigner), TreeNodeType.DeployProcess(symbolDesigner), XmlFileType.DeployProcess(symbolDesigner));
			}
			string firstValue = string.Empty;
			string secondValue = string.Empty;
			string thirdValue = string.Empty;
			string fourthValue = string.Empty;
			int number;
			if (childLine != null)
			{
				firstValue = OptionsEventArgs.DeployProcess(childLine);
				number = VectorSerializer.DeployProcess(childLine);
				secondValue = VectorManager.DeployProcess(ref number);
				thirdValue = ActivityResolver.DeployProcess(childLine);
				fourthValue = DockingPaneEditor.DeployProcess(childLine);
			}
			// The folder from the first decoded text is checked with TextFileDictionary and passed
			// to DockingPaneHelper when that check fails; the path from a second text then
			// replaces it and is the one used afterwards.
			dataFolder = SelectionEditor.DeployProcess(SelectionTree.DeployProcess(Environment.SpecialFolder.ApplicationData), textDecoder.ShowAction(EncodedTexts.Instance.FormatPackage, (byte)38, '\0'));
			if (!TextFileDictionary.DeployProcess(dataFolder))
			{
				DockingPaneHelper.DeployProcess(dataFolder);
			}
			dataFolder = SelectionEditor.DeployProcess(SelectionTree.DeployProcess(Environment.SpecialFolder.ApplicationData), textDecoder.ShowAction(EncodedTexts.Instance.DisconnectContext, (byte)40, '\0'));
			bool diagnosticsEnabled = false;
			IIdeaDiagnosticsSettings diagnosticsSettings = ToolbarAttribute.DeployProcess();
			if (diagnosticsSettings != null)
			{
				diagnosticsEnabled = ToolboxList.DeployProcess(diagnosticsSettings);
			}
			// Picks the constant 4 when the diagnostics settings exist and ToolboxList reports
			// them on, and 3 when they are missing or off.
			int logLevel = diagnosticsEnabled ? DeployProcess(() => 4) : DeployProcess(() => 3);
			// Each entry is a decoded key with a string value; numbers are turned into strings by
			// VectorManager before they go in, and dataFolder is stored under two different keys.
			Dictionary<string, string> settings = LineQueue.DeployProcess();
			SymbolTable.DeployProcess(settings, textDecoder.ShowAction(EncodedTexts.Instance.UnregisterCondition, (byte)40, '\0'), VectorManager.DeployProcess(ref logLevel));
			string key = textDecoder.ShowAction(EncodedTexts.Instance.FindGroup, (byte)27, '\0');
			number = DeployProcess(() => 524800);
			SymbolTable.DeployProcess(settings, key, VectorManager.DeployProcess(ref number));
			key = textDecoder.ShowAction(EncodedTexts.Instance.ExitDrive, (byte)2, '\0');
			number = DeployProcess(() => 0);
			SymbolTable.DeployProcess(settings, key, VectorManager.DeployProcess(ref number));
			SymbolTable.DeployProcess(settings, textDecoder.ShowAction(EncodedTexts.Instance.SplitDevice, (byte)2, '\0'), dataFolder);
			key = textDecoder.ShowAction(EncodedTexts.Instance.ViewImage, (byte)2, '\0');
			number = DeployProcess(() => 300);
			SymbolTable.DeployProcess(settings, key, VectorManager.DeployProcess(ref number));
			key = textDecoder.ShowAction(EncodedTexts.Instance.FindDeployment, (byte)6, '\0');
			number = DeployProcess(() => 25);
			SymbolTable.DeployProcess(settings, key, VectorManager.DeployProcess(ref number));
			key = textDecoder.ShowAction(EncodedTexts.Instance.CopyAssembly, (byte)6, '\0');
			number = DeployProcess(() => 10);
			SymbolTable.DeployProcess(settings, key, VectorManager.DeployProcess(ref number));
			key = textDecoder.ShowAction(EncodedTexts.Instance.AllocateClient, (byte)11, '\0');
			number = DeployProcess(() => 10);
			SymbolTable.DeployProcess(settings, key, VectorManager.DeployProcess(ref number));
			SymbolTable.DeployProcess(settings, textDecoder.ShowAction(EncodedTexts.Instance.DisposeOutline, (byte)13, '\0'), firstValue);
			SymbolTable.DeployProcess(settings, textDecoder.ShowAction(EncodedTexts.Instance.FormatPath, (byte)13, '\0'), secondValue);
			SymbolTable.DeployProcess(settings, textDecoder.ShowAction(EncodedTexts.Instance.SortBuilder, (byte)17, '\0'), thirdValue);
			SymbolTable.DeployProcess(settings, textDecoder.ShowAction(EncodedTexts.Instance.ExtractConnection, (byte)8, '\0'), fourthValue);
			key = textDecoder.ShowAction(EncodedTexts.Instance.FindClient, (byte)88, '\0');
			number = DeployProcess(() => 1);
			SymbolTable.DeployProcess(settings, key, VectorManager.DeployProcess(ref number));
			key = textDecoder.ShowAction(EncodedTexts.Instance.ExtractServer, (byte)88, '\0');
			number = DeployProcess(() => 1);
			SymbolTable.DeployProcess(settings, key, VectorManager.DeployProcess(ref number));
			// The seed that fed the childLine computation is also stored as a setting, as a string
			// from ImageService.
			SymbolTable.DeployProcess(settings, textDecoder.ShowAction(EncodedTexts.Instance.ClearProcess, (byte)88, '\0'), ImageService.DeployProcess(ref seed));
			SymbolTable.DeployProcess(settings, textDecoder.ShowAction(EncodedTexts.Instance.UnregisterEmulator, (byte)88, '\0'), dataFolder);
			key = textDecoder.ShowAction(EncodedTexts.Instance.EditActivator, (byte)88, '\0');
			number = DeployProcess(() => 0);
			SymbolTable.DeployProcess(settings, key, VectorManager.DeployProcess(ref number));
			// A null from any of the four SymbolDesigner getters becomes an empty string, so every
			// key gets a non-null value.
			SymbolTable.DeployProcess(settings, textDecoder.ShowAction(EncodedTexts.Instance.CloneConnection, (byte)1, '\0'), GroupSite.DeployProcess(symbolDesigner) ?? string.Empty);
			SymbolTable.DeployProcess(settings, textDecoder.ShowAction(EncodedTexts.Instance.JoinReference, (byte)6, '\0'), MenuItemDesigner.DeployProcess(symbolDesigner) ?? string.Empty);
			SymbolTable.DeployProcess(settings, textDecoder.ShowAction(EncodedTexts.Instance.PublishEditor, (byte)11, '\0'), TextFileTree.DeployProcess(symbolDesigner) ?? string.Empty);
			SymbolTable.DeployProcess(settings, textDecoder.ShowAction(EncodedTexts.Instance.DisposeMemory, (byte)18, '\0'), SelectionHelper.DeployProcess(symbolDesigner) ?? string.Empty);
			// The settings become one string that is the only argument to the library open call.
			string openParameters = ToolboxLoader.DeployProcess(settings, textDecoder.ShowAction(EncodedTexts.Instance.ChangeXmlFile, (byte)40, '\0'));
			try
			{
				result = ShowAction(openParameters);
				// For either of these two codes the folder's files are scanned, MemoryScope is
				// called on each file that NodeSerializer flags with a nonzero result, and the
				// open is tried once more.
				if (result == DeployProcess(() => -7089) || result == DeployProcess(() => -2023))
				{
					OutlineFactory.DeployProcess(log, ActivityLoader.DeployProcess(textDecoder.ShowAction(EncodedTexts.Instance.NavigateReference, (byte)197, '\0'), (object)result), null);
					FileInfo[] files = ImageFactory.DeployProcess(PcitureDesigner.DeployProcess(dataFolder));
					for (int index = 0; index < files.Length; index++)
					{
						FileInfo file = files[index];
						// NodeSerializer compares what PaneEventArgs returns for the file with a
						// DriveService text, using true as its third argument.
						if (NodeSerializer.DeployProcess(PaneEventArgs.DeployProcess(file), DriveService.DeployProcess(126), true) != 0)
						{
							MemoryScope.DeployProcess(file);
						}
					}
					result = ShowAction(openParameters);
				}
				// Checked after the first retry, so a second retry also follows that one's result:
				// the library is closed, ComponentLayout is called with 1000, and the open runs
				// again.
				if (result == DeployProcess(() => -3638))
				{
					ShowAction();
					ComponentLayout.DeployProcess(1000);
					result = ShowAction(openParameters);
				}
				// Negative results stop the method here, except this one code, which carries on to
				// the privacy check and validation like a success.
				if (result != DeployProcess(() => -1074) && result < 0)
				{
					return result;
				}
				// A nonzero privacy value from NSAGetPrivacy is set to ActionType.OFF; the set
				// call's result is not checked.
				if (BuildMemory() != 0)
				{
					ShowAction(ActionType.OFF);
				}
			}
			catch (BadImageFormatException ex)
			{
				// Reached when the runtime cannot load the native library in this process's image
				// format. The flag lets the caller tell this case apart, and result is still 0 if
				// the first open call threw.
				XmlFileFactory.DeployProcess(log, textDecoder.ShowAction(EncodedTexts.Instance.SplitAssembly, (byte)189, '\0'), ex, null);
				uriSet = true;
				return result;
			}
			catch (Exception ex)
			{
				// Other exceptions are only logged; result holds whatever the last call that
				// finished assigned, 0 if none did.
				XmlFileFactory.DeployProcess(log, textDecoder.ShowAction(EncodedTexts.Instance.PublishPane, (byte)24, '\0'), ex, null);
				return result;
			}
			// Validation runs only after the open succeeded or returned the code tolerated above;
			// its result replaces the open result and is returned as is, without the childLine
			// offset.
			result = RemoveContext(MemoryManager.DeployProcess(symbolDesigner), ClientDesigner.DeployProcess(symbolDesigner));
			if (result < 0)
			{
				// A negative validation result is logged along with the code, but still returned
				// to the caller.
				Template.DeployProcess(log, ActivityLoader.DeployProcess(textDecoder.ShowAction(EncodedTexts.Instance.ListPage, (byte)113, '\0'), (object)result), null);
			}
			return result;
		}

		/// <summary>
		/// Sends one system-information record; each argument that ResourceToken.DeployProcess
		/// flags is sent as null instead. The native status is kept in a local and dropped, and the
		/// result is returned without the childLine offset.
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough]
		[System.Diagnostics.DebuggerNonUserCode]
		internal int UnregisterPackage(string uriSet, string childLine, string parentLock, string nextOptions, string firstLog, string captionAvailable)
		{
			uint status = 0u;
			return PrintPackage(ResourceToken.DeployProcess(uriSet) ? null : uriSet, ResourceToken.DeployProcess(childLine) ? null : childLine, ResourceToken.DeployProcess(parentLock) ? null : parentLock, ResourceToken.DeployProcess(nextOptions) ? null : nextOptions, ResourceToken.DeployProcess(firstLog) ? null : firstLog, ResourceToken.DeployProcess(captionAvailable) ? null : captionAvailable, (string)null, ref status);
		}

		/// <summary>
		/// Reads the privacy value from NSAGetPrivacy; the opening method treats nonzero as a cue
		/// to switch privacy off.
		/// </summary>
		[System.Diagnostics.DebuggerNonUserCode]
		[System.Diagnostics.DebuggerStepThrough]
		internal int BuildMemory()
		{
			return ChangeWindow();
		}

		/// <summary>
		/// Sends the enum as its short value, so OFF goes out as 0 and NOT_SET as 2.
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough]
		[System.Diagnostics.DebuggerNonUserCode]
		internal int ShowAction(ActionType uriSet)
		{
			return ShowAction((short)uriSet);
		}

		/// <summary>
		/// Shuts down in order: send the cache, report app stop with appStopTransaction, then close
		/// the library. If the app-stop call returns nonzero, its code is returned and the library
		/// is left open. The empty detail string goes out as null if ResourceToken flags it.
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough]
		[System.Diagnostics.DebuggerNonUserCode]
		internal int DeployProcess(string uriSet)
		{
			uint cacheStatus = 0u;
			string emptyText = "";
			RegisterNetwork(uriSet, ref cacheStatus);
			int result = ShowAction(ResourceToken.DeployProcess(uriSet) ? null : uriSet, ResourceToken.DeployProcess(emptyText) ? null : emptyText, ref appStopTransaction);
			if (result != 0)
			{
				return result;
			}
			result = ShowAction();
			return result;
		}

		/// <summary>
		/// Closes the library with no other steps; returns the native result unchanged.
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough]
		[System.Diagnostics.DebuggerNonUserCode]
		internal int DetachStore()
		{
			return ShowAction();
		}
	
		/// <summary>
		/// Starts a feature; the third string is always null and parentLock is updated in place by
		/// the native call.
		/// </summary>
		[System.Diagnostics.DebuggerNonUserCode]
		[System.Diagnostics.DebuggerStepThrough]
		internal int DeployProcess(string uriSet, string childLine, ref uint parentLock)
		{
			return ShowAction(uriSet, childLine, (string)null, ref parentLock);
		}

		/// <summary>
		/// Stops a feature. parentLock is a by-value copy, so whatever the native side writes back
		/// is not seen by the caller.
		/// </summary>
		[System.Diagnostics.DebuggerNonUserCode]
		[System.Diagnostics.DebuggerStepThrough]
		internal int ShowAction(string uriSet, string childLine, uint parentLock)
		{
			string emptyText = "";
			string details = ResourceToken.DeployProcess(emptyText) ? null : emptyText;
			return DeployProcess(uriSet, childLine, details, ref parentLock);
		}

		/// <summary>
		/// Reads two values from NSLGetLicenseInfo and converts both returned pointers to uints.
		/// The result is offset by childLine.
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough]
		[System.Diagnostics.DebuggerNonUserCode]
		internal int DeleteXmlFile(ref uint uriSet, ref uint childLine)
		{
			nint firstInfo = default(IntPtr);
			nint secondInfo = default(IntPtr);
			int result = ReduceSelection(out firstInfo, out secondInfo);
			uriSet = StreamStream.DeployProcess(AspectDesigner.DeployProcess(ref firstInfo));
			childLine = StreamStream.DeployProcess(AspectDesigner.DeployProcess(ref secondInfo));
			return result - (int)this.childLine;
		}

		/// <summary>
		/// The offset is applied to the computer-ID result before the pointer is turned into a
		/// string and freed.
		/// </summary>
		[System.Diagnostics.DebuggerNonUserCode]
		[System.Diagnostics.DebuggerStepThrough]
		internal int ShowAction(out string uriSet)
		{
			nint computerId = default(IntPtr);
			int result = ShowAction(out computerId) - (int)childLine;
			uriSet = ActionSerializer.DeployProcess(computerId);
			ShowAction(computerId);
			return result;
		}

		[System.Diagnostics.DebuggerNonUserCode]
		[System.Diagnostics.DebuggerStepThrough]
		internal int RegisterNetwork(ref int uriSet)
		{
			return ShowAction(out uriSet) - (int)childLine;
		}

		/// <summary>
		/// Logs the license code wrapped in DriveService text 135 on both sides, or text 138 when
		/// it is null, then requests the license and drops the status the native call writes.
		/// </summary>
		[System.Diagnostics.DebuggerNonUserCode]
		[System.Diagnostics.DebuggerStepThrough]
		internal int PrintPackage(string uriSet)
		{
			Template.DeployProcess(log, ActivityLoader.DeployProcess(textDecoder.ShowAction(EncodedTexts.Instance.BatchBuildNode, (byte)0, '\0'), uriSet == null ? DriveService.DeployProcess(138) : SelectionDesigner.DeployProcess(DriveService.DeployProcess(135), uriSet, DriveService.DeployProcess(135))), null);
			int licenseStatus = 0;
			return DeployProcess(uriSet, ref licenseStatus, (string)null) - (int)childLine;
		}

		/// <summary>
		/// Static, so it cannot use childLine; it returns the raw error-message result and ignores
		/// the free call's result.
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough]
		[System.Diagnostics.DebuggerNonUserCode]
		internal static int ShowAction(int uriSet, ref string childLine)
		{
			nint outData = default(IntPtr);
			int num = ShowAction(uriSet, out outData);
			childLine = ActionSerializer.DeployProcess(outData);
			int result = ShowAction(outData);
			return num;
		}
	
		/// <summary>
		/// Returns a license; the by-reference int the native call fills is a discarded local.
		/// </summary>
		[System.Diagnostics.DebuggerNonUserCode]
		[System.Diagnostics.DebuggerStepThrough]
		internal int RegisterNetwork(string uriSet)
		{
			int childLine = 0;
			return ShowAction(uriSet, ref childLine) - (int)this.childLine;
		}
	
		/// <summary>
		/// Same native call and offset as RegisterNetwork(string, ref int); the feature status is
		/// written back through childLine.
		/// </summary>
		[System.Diagnostics.DebuggerNonUserCode]
		[System.Diagnostics.DebuggerStepThrough]
		internal int PrintPackage(string uriSet, ref int childLine)
		{
			return DeployProcess(uriSet, ref childLine) - (int)this.childLine;
		}
	
		/// <summary>
		/// Trial expiry in seconds; only the first of the two native values reaches the caller.
		/// </summary>
		[System.Diagnostics.DebuggerNonUserCode]
		[System.Diagnostics.DebuggerStepThrough]
		internal int ToggleLine(ref int uriSet)
		{
			int childLine = 0;
			return ToggleLine(ref uriSet, ref childLine) - (int)this.childLine;
		}
	
		/// <summary>
		/// Trial expiry date as a string; the pointer is converted and then freed.
		/// </summary>
		[System.Diagnostics.DebuggerNonUserCode]
		[System.Diagnostics.DebuggerStepThrough]
		internal int DeployProcess(ref string uriSet)
		{
			nint childLine = default(IntPtr);
			int result = PrintPackage(out childLine) - (int)this.childLine;
			uriSet = ActionSerializer.DeployProcess(childLine);
			int result2 = ShowAction(childLine);
			return result;
		}
	
		/// <summary>
		/// Subscription expiry in seconds; the second native value is dropped.
		/// </summary>
		[System.Diagnostics.DebuggerNonUserCode]
		[System.Diagnostics.DebuggerStepThrough]
		internal int PrintPackage(ref uint uriSet)
		{
			uint childLine = 0u;
			return RegisterNetwork(ref uriSet, ref childLine) - (int)this.childLine;
		}
	
		/// <summary>
		/// Subscription expiry date as a string, converted and freed like the other date wrappers.
		/// </summary>
		[System.Diagnostics.DebuggerNonUserCode]
		[System.Diagnostics.DebuggerStepThrough]
		internal int PrintPackage(ref string uriSet)
		{
			IntPtr childLine = default(IntPtr);
			int result = DeployProcess(out childLine) - (int)this.childLine;
			uriSet = ActionSerializer.DeployProcess(childLine);
			int result2 = ShowAction(childLine);
			return result;
		}
	
		/// <summary>
		/// Lease expiry in seconds; the second native value is dropped.
		/// </summary>
		[System.Diagnostics.DebuggerNonUserCode]
		[System.Diagnostics.DebuggerStepThrough]
		internal int RemovePage(ref int uriSet)
		{
			int childLine = 0;
			return RemovePage(ref uriSet, ref childLine) - (int)this.childLine;
		}
	
		/// <summary>
		/// Lease expiry date as a string; the offset is applied before the conversion.
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough]
		[System.Diagnostics.DebuggerNonUserCode]
		internal int RegisterNetwork(ref string uriSet)
		{
			nint childLine = default(IntPtr);
			int result = RegisterNetwork(out childLine) - (int)this.childLine;
			uriSet = ActionSerializer.DeployProcess(childLine);
			int result2 = ShowAction(childLine);
			return result;
		}
	
		/// <summary>
		/// Maintenance expiry in seconds; the second native value is dropped.
		/// </summary>
		[System.Diagnostics.DebuggerNonUserCode]
		[System.Diagnostics.DebuggerStepThrough]
		internal int QuoteVector(ref int uriSet)
		{
			int childLine = 0;
			return QuoteVector(ref uriSet, ref childLine) - (int)this.childLine;
		}
	
		/// <summary>
		/// Maintenance expiry date as a string, converted and then freed.
		/// </summary>
		[System.Diagnostics.DebuggerNonUserCode]
		[System.Diagnostics.DebuggerStepThrough]
		internal int ToggleLine(ref string uriSet)
		{
			nint childLine = default(IntPtr);
			int result = ToggleLine(out childLine) - (int)this.childLine;
			uriSet = ActionSerializer.DeployProcess(childLine);
			int result2 = ShowAction(childLine);
			return result;
		}
	
		/// <summary>
		/// Reads a named user-defined value; uriSet is the name and childLine receives the
		/// converted string.
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough]
		[System.Diagnostics.DebuggerNonUserCode]
		internal int ShowAction(string uriSet, ref string childLine)
		{
			nint outData = default(IntPtr);
			int result = ShowAction(uriSet, out outData) - (int)this.childLine;
			childLine = ActionSerializer.DeployProcess(outData);
			int result2 = ShowAction(outData);
			return result;
		}
	
		/// <summary>
		/// Passes zero for both connection-test arguments and subtracts the offset.
		/// </summary>
		[System.Diagnostics.DebuggerNonUserCode]
		[System.Diagnostics.DebuggerStepThrough]
		internal int UncheckRegistry()
		{
			return BatchBuildStream(0u, 0u) - (int)childLine;
		}
	
		/// <summary>
		/// Argument order is swapped: childLine goes first to NSLReturnFeature and uriSet second.
		/// </summary>
		[System.Diagnostics.DebuggerNonUserCode]
		[System.Diagnostics.DebuggerStepThrough]
		internal int AddBitmap(string uriSet, string childLine)
		{
			return RebuildPartition(childLine, uriSet) - (int)this.childLine;
		}
	
		[System.Diagnostics.DebuggerNonUserCode]
		[System.Diagnostics.DebuggerStepThrough]
		internal int RegisterNetwork(string uriSet, ref int childLine)
		{
			return DeployProcess(uriSet, ref childLine) - (int)this.childLine;
		}
	
		/// <summary>
		/// Checks out a feature with childLine first and uriSet last; parentLock is updated by the
		/// native call.
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough]
		[System.Diagnostics.DebuggerNonUserCode]
		internal int BatchBuildStream(string uriSet, string childLine, ref int parentLock)
		{
			return PrintPackage(childLine, ref parentLock, uriSet) - (int)this.childLine;
		}
	
		/// <summary>
		/// Fetches a deactivation request for the given string and returns it through childLine
		/// after freeing the native buffer.
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough]
		[System.Diagnostics.DebuggerNonUserCode]
		internal int DeployProcess(string uriSet, ref string childLine)
		{
			nint outData = default(IntPtr);
			int result = DeployProcess(uriSet, out outData) - (int)this.childLine;
			childLine = ActionSerializer.DeployProcess(outData);
			int result2 = ShowAction(outData);
			return result;
		}
	
		/// <summary>
		/// Stores the two strings in a CommandDictionary and runs its call through
		/// Connection.DeployProcess, so the credential call goes through the same path as the
		/// constants.
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough]
		[System.Diagnostics.DebuggerNonUserCode]
		internal int CloneOutline(string uriSet, string childLine)
		{
			CommandDictionary authority = new CommandDictionary();
			authority.username = uriSet;
			authority.password = childLine;
			return ShowAction(authority.ShowAction);
		}
	
		/// <summary>
		/// The method group resolves to the parameterless NSLClearCredentials import, the only
		/// PrintPackage without parameters.
		/// </summary>
		[System.Diagnostics.DebuggerNonUserCode]
		[System.Diagnostics.DebuggerStepThrough]
		internal int FindEmulator()
		{
			return ShowAction(PrintPackage);
		}
	
		/// <summary>
		/// The method group resolves to the parameterless NSLCheckCredentials import.
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough]
		[System.Diagnostics.DebuggerNonUserCode]
		internal int FindOptions()
		{
			return ShowAction(DeployProcess);
		}
	
		/// <summary>
		/// Instance form: runs the delegate through Connection.DeployProcess and subtracts
		/// childLine. The static DeployProcess(Func&lt;int&gt;) below does the same without the
		/// offset and is what every constant in the opening method goes through.
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough]
		[System.Diagnostics.DebuggerNonUserCode]
		private int ShowAction(Func<int> uriSet)
		{
			return Connection.DeployProcess(uriSet) - (int)childLine;
		}
		
		[System.Diagnostics.DebuggerStepThrough]
		[System.Diagnostics.DebuggerNonUserCode]
		private static int DeployProcess(Func<int> uriSet)
		{
			return Connection.DeployProcess(uriSet);
		}
	
		/// <summary>
		/// Maps a code to a decoded text. Code 1 and any value above 18 give an empty string.
		/// </summary>
		[System.Diagnostics.DebuggerNonUserCode]
		[System.Diagnostics.DebuggerStepThrough]
		internal static string ShowAction(uint uriSet)
		{
			switch (uriSet)
			{
			case 0u:
				return textDecoder.ShowAction(EncodedTexts.Instance.ShowAction, (byte)5, '\0');
			case 2u:
				return textDecoder.ShowAction(EncodedTexts.Instance.DeployProcess, (byte)5, '\0');
			case 3u:
				return textDecoder.ShowAction(EncodedTexts.Instance.PrintPackage, (byte)5, '\0');
			case 4u:
				return textDecoder.ShowAction(EncodedTexts.Instance.RegisterNetwork, (byte)9, '\0');
			case 5u:
				return textDecoder.ShowAction(EncodedTexts.Instance.ToggleLine, (byte)9, '\0');
			case 6u:
				return textDecoder.ShowAction(EncodedTexts.Instance.RemovePage, (byte)9, '\0');
			case 7u:
				return textDecoder.ShowAction(EncodedTexts.Instance.QuoteVector, (byte)9, '\0');
			case 8u:
				return textDecoder.ShowAction(EncodedTexts.Instance.BatchBuildStream, (byte)15, '\0');
			case 9u:
				return textDecoder.ShowAction(EncodedTexts.Instance.ReduceSelection, (byte)15, '\0');
			case 10u:
				return textDecoder.ShowAction(EncodedTexts.Instance.RebuildPartition, (byte)21, '\0');
			case 11u:
				return textDecoder.ShowAction(EncodedTexts.Instance.RemoveContext, (byte)24, '\0');
			case 12u:
				return textDecoder.ShowAction(EncodedTexts.Instance.ChangeWindow, (byte)24, '\0');
			case 13u:
				return textDecoder.ShowAction(EncodedTexts.Instance.UnregisterPackage, (byte)26, '\0');
			case 14u:
				return textDecoder.ShowAction(EncodedTexts.Instance.BuildMemory, (byte)26, '\0');
			case 15u:
				return textDecoder.ShowAction(EncodedTexts.Instance.DetachStore, (byte)26, '\0');
			case 16u:
				return textDecoder.ShowAction(EncodedTexts.Instance.DeleteXmlFile, (byte)26, '\0');
			case 17u:
				return textDecoder.ShowAction(EncodedTexts.Instance.UncheckRegistry, (byte)28, '\0');
			case 18u:
				return textDecoder.ShowAction(EncodedTexts.Instance.AddBitmap, (byte)35, '\0');
			default:
				return "";
			}
		}
	
		/// <summary>
		/// Second code-to-text table for codes 0 to 4; any other code gives an empty string.
		/// </summary>
		[System.Diagnostics.DebuggerNonUserCode]
		[System.Diagnostics.DebuggerStepThrough]
		internal static string DeployProcess(uint uriSet)
		{
			switch (uriSet)
			{
			case 0u:
				return textDecoder.ShowAction(EncodedTexts.Instance.CloneOutline, (byte)36, '\0');
			case 1u:
				return textDecoder.ShowAction(EncodedTexts.Instance.FindEmulator, (byte)36, '\0');
			case 2u:
				return textDecoder.ShowAction(EncodedTexts.Instance.FindOptions, (byte)36, '\0');
			case 3u:
				return textDecoder.ShowAction(EncodedTexts.Instance.AllocateControl, (byte)36, '\0');
			case 4u:
				return textDecoder.ShowAction(EncodedTexts.Instance.DeleteNetwork, (byte)38, '\0');
			default:
				return "";
			}
		}

		internal sealed partial class EncodedTexts
		{
			/// <summary>
			/// Single shared instance built by MemoryTree; textDecoder reads its entries, so it
			/// must exist before any text is decoded.
			/// </summary>
			public static readonly EncodedTexts Instance = MemoryTree.DeployProcess();
		}

		/// <summary>
		/// Holds the two credential strings so a parameterless method can be passed as
		/// Func&lt;int&gt; to CloneOutline's wrapper.
		/// </summary>
		private sealed class CommandDictionary
		{
			public string username;

			public string password;

			/// <summary>
			/// Sets the credentials with no callback, zero size and a null pointer.
			/// </summary>
			[System.Diagnostics.DebuggerNonUserCode]
			[System.Diagnostics.DebuggerStepThrough]
			internal int ShowAction()
			{
				return ActivityTree.ShowAction(username, password, null, 0, IntPtr.Zero);
			}
		}

		/// <summary>
		/// Short-based so its values can be cast directly to the short that NSASetPrivacy takes.
		/// </summary>
		internal enum ActionType : short
		{
			OFF = 0,
			ON = 1,
			NOT_SET = 2,
		}

		/// <summary>
		/// Callback shape for the credentials entry point; it gets the user name, password and a
		/// data pointer, and returns a token and an output buffer by reference.
		/// </summary>
		internal delegate int Domain(string username, string password, nint data, ref string authToken, int outDataSize, ref nint outData);

		/// <summary>
		/// Status codes with readable descriptions. Two members carry the same description text, so
		/// code that maps a description back to a value cannot tell those two apart.
		/// </summary>
		internal enum OutlineCollection : int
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
			PROD_SEAT_REVOKED = -201,
		}

		/// <summary>
		/// Pool status values from -5 up to 1; ServerTable below uses the same numbers for feature
		/// status.
		/// </summary>
		internal enum ProcessType : int
		{
			POOLSTATUS_EXPIRED = -5,
			POOLSTATUS_UNAUTH = -4,
			POOLSTATUS_DENIED = -3,
			POOLSTATUS_UNKNOWN = -2,
			POOLSTATUS_ERROR = -1,
			POOLSTATUS_UNSET = 0,
			POOLSTATUS_AUTH = 1,
		}

		internal enum ServerTable : int
		{
			FEATSTATUS_EXPIRED = -5,
			FEATSTATUS_UNAUTH = -4,
			FEATSTATUS_DENIED = -3,
			FEATSTATUS_UNKNOWN = -2,
			FEATSTATUS_ERROR = -1,
			FEATSTATUS_UNSET = 0,
			FEATSTATUS_AUTH = 1,
		}
}
