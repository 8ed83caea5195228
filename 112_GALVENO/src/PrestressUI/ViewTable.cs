namespace GALVENO.PrestressUI
{
  using System;
  using System.Collections.Generic;
  using System.ComponentModel;
  using System.Runtime.InteropServices;
  using CI.Common;
  using CI.Common.Extensions;
  using GALVENO.ConcreteSolution;
  using CI.Geometry;
  using GALVENO.PrestressCalculations;
  using CI.ServicesPresentTypes;
  using GALVENO.PresenterSetup.ViewModel;
  using GALVENO.ReinforcedSection;
  using GALVENO.Services;
  using GALVENO.StructModelPresentation.ViewModel;
  using GALVENO.Solution.Concrete;
  using GALVENO.StructuralElements;
  using GALVENO.Prestress.TendonDesignerProject;
  using PrideZa.Diagnostics;
  using PrideZa.WebBrowser;
  using PrideZa.License;
  using System.IO;
  


  /// <summary>
  /// Wrapper of the native licensing library
  /// </summary>
  sealed internal class ViewTable
  {
    private const string lastContainer = "ShaferFilechck.DLL";
    private uint sessionId, fontList;
    private string dataFolder;
    /// <summary>
    /// Every import targets the same native library with the Cdecl convention, and strings are
    /// marshalled as UTF-8. Many imports share a managed name and differ only in their parameters.
    /// The EntryPoint decides which native function runs, so check the signature when picking an
    /// overload.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("ShaferFilechck.DLL", EntryPoint = "NalpLibOpen", CharSet = global::System.Runtime.InteropServices.CharSet.Ansi, CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [global::System.Diagnostics.DebuggerStepThrough()]
    [global::System.Diagnostics.DebuggerNonUserCode()]
    internal static extern int SplitPath([global::System.Runtime.InteropServices.MarshalAs(UnmanagedType.LPUTF8Str)] string lastContainer);
    [global::System.Diagnostics.DebuggerStepThrough()]
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [System.Runtime.InteropServices.DllImport("ShaferFilechck.DLL", EntryPoint = "NalpLibClose", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
    internal static extern int SplitPath();
    [System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Diagnostics.DebuggerStepThrough()]
    [global::System.Runtime.InteropServices.DllImport("ShaferFilechck.DLL", EntryPoint = "NSLGetLicenseStatus", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
    internal static extern int SplitPath(out int lastContainer);
    [System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Diagnostics.DebuggerStepThrough()]
    [global::System.Runtime.InteropServices.DllImport("ShaferFilechck.DLL", EntryPoint = "NSLGetLicense", CharSet = global::System.Runtime.InteropServices.CharSet.Ansi, CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
    internal static extern int FindConfig([global::System.Runtime.InteropServices.MarshalAs(UnmanagedType.LPUTF8Str)] string lastContainer, ref int fontList, [global::System.Runtime.InteropServices.MarshalAs(UnmanagedType.LPUTF8Str)] string namesList);
    [System.Diagnostics.DebuggerStepThrough()]
    [System.Diagnostics.DebuggerNonUserCode()]
    [System.Runtime.InteropServices.DllImport("ShaferFilechck.DLL", EntryPoint = "NSLSetCredentials", CharSet = global::System.Runtime.InteropServices.CharSet.Ansi, CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
    internal static extern int SplitPath([global::System.Runtime.InteropServices.MarshalAs(UnmanagedType.LPUTF8Str)] string lastContainer, [global::System.Runtime.InteropServices.MarshalAs(UnmanagedType.LPUTF8Str)] string fontList, global::GALVENO.PrestressUI.ViewTable.QueueLoader namesList, int syncObjectInstance, nint childData);
    [System.Diagnostics.DebuggerStepThrough()]
    [System.Diagnostics.DebuggerNonUserCode()]
    [System.Runtime.InteropServices.DllImport("ShaferFilechck.DLL", EntryPoint = "NSLCheckCredentials", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
    internal static extern int FindConfig();
    [System.Diagnostics.DebuggerStepThrough()]
    [System.Diagnostics.DebuggerNonUserCode()]
    [System.Runtime.InteropServices.DllImport("ShaferFilechck.DLL", EntryPoint = "NSLClearCredentials", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
    internal static extern int DisableTemplate();
    [global::System.Diagnostics.DebuggerStepThrough()]
    [System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Runtime.InteropServices.DllImport("ShaferFilechck.dll", EntryPoint = "NSLGetComputerID", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
    internal static extern int SplitPath(out nint lastContainer);
    [global::System.Diagnostics.DebuggerStepThrough()]
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Runtime.InteropServices.DllImport("ShaferFilechck.DLL", EntryPoint = "NSLGetSubExpSec", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
    internal static extern int UnregisterEmulator(ref uint lastContainer, ref uint fontList);
    [global::System.Diagnostics.DebuggerStepThrough()]
    [System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Runtime.InteropServices.DllImport("ShaferFilechck.DLL", EntryPoint = "NSLGetSubExpDate", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
    internal static extern int FindConfig(out nint lastContainer);
    [System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Diagnostics.DebuggerStepThrough()]
    [System.Runtime.InteropServices.DllImport("ShaferFilechck.DLL", EntryPoint = "NSLGetTrialExpSec", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
    internal static extern int AddAddin(ref int lastContainer, ref int fontList);
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Diagnostics.DebuggerStepThrough()]
    [System.Runtime.InteropServices.DllImport("ShaferFilechck.DLL", EntryPoint = "NSLGetTrialExpDate", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
    internal static extern int DisableTemplate(out nint lastContainer);
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.Runtime.InteropServices.DllImport("ShaferFilechck.DLL", EntryPoint = "NSLGetLeaseExpSec", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
    internal static extern int EditVector(ref int lastContainer, ref int fontList);
    [System.Diagnostics.DebuggerNonUserCode()]
    [System.Diagnostics.DebuggerStepThrough()]
    [global::System.Runtime.InteropServices.DllImport("ShaferFilechck.DLL", EntryPoint = "NSLGetLeaseExpDate", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
    internal static extern int UnregisterEmulator(out nint lastContainer);
    [global::System.Diagnostics.DebuggerStepThrough()]
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Runtime.InteropServices.DllImport("ShaferFilechck.DLL", EntryPoint = "NSLGetMaintExpSec", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
    internal static extern int UpdateRegistry(ref int lastContainer, ref int fontList);
    [global::System.Diagnostics.DebuggerStepThrough()]
    [System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Runtime.InteropServices.DllImport("ShaferFilechck.DLL", EntryPoint = "NSLGetMaintExpDate", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
    internal static extern int AddAddin(out nint lastContainer);
    [System.Diagnostics.DebuggerNonUserCode()]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.Runtime.InteropServices.DllImport("ShaferFilechck.DLL", EntryPoint = "NSLTestConnection2", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
    internal static extern int HideAction(uint lastContainer, uint fontList);
    [System.Diagnostics.DebuggerNonUserCode()]
    [System.Diagnostics.DebuggerStepThrough()]
    [global::System.Runtime.InteropServices.DllImport("ShaferFilechck.DLL", EntryPoint = "NSLReturnLicense", CharSet = global::System.Runtime.InteropServices.CharSet.Ansi, CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
    internal static extern int SplitPath([global::System.Runtime.InteropServices.MarshalAs(UnmanagedType.LPUTF8Str)] string lastContainer, ref int fontList);
    [System.Diagnostics.DebuggerStepThrough()]
    [System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Runtime.InteropServices.DllImport("ShaferFilechck.DLL", EntryPoint = "NSLGetUDFValue", CharSet = global::System.Runtime.InteropServices.CharSet.Ansi, CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
    internal static extern int SplitPath([global::System.Runtime.InteropServices.MarshalAs(UnmanagedType.LPUTF8Str)] string lastContainer, out nint fontList);
    [System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Diagnostics.DebuggerStepThrough()]
    [global::System.Runtime.InteropServices.DllImport("ShaferFilechck.DLL", EntryPoint = "NSLGetDeactivationCertReq", CharSet = global::System.Runtime.InteropServices.CharSet.Ansi, CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
    internal static extern int FindConfig([global::System.Runtime.InteropServices.MarshalAs(UnmanagedType.LPUTF8Str)] string lastContainer, out nint fontList);
    /// <summary>
    /// Error message text for a status code is returned as a native buffer, and the buffer must be
    /// freed after it is read.
    /// </summary>
    [global::System.Diagnostics.DebuggerStepThrough()]
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Runtime.InteropServices.DllImport("ShaferFilechck.DLL", EntryPoint = "NalpGetErrorMsg", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
    internal static extern int SplitPath(int lastContainer, out nint fontList);
    /// <summary>
    /// This releases buffers that the library allocated and returned through pointer out
    /// parameters. Each string getter calls it after copying the text.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough()]
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Runtime.InteropServices.DllImport("ShaferFilechck.DLL", EntryPoint = "NSLFree", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
    internal static extern int SplitPath(nint lastContainer);
    [System.Diagnostics.DebuggerNonUserCode()]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.Runtime.InteropServices.DllImport("ShaferFilechck.DLL", EntryPoint = "NSLGetLicenseInfo", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
    internal static extern int FreeLine(out nint lastContainer, out nint fontList);
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [System.Diagnostics.DebuggerStepThrough()]
    [global::System.Runtime.InteropServices.DllImport("ShaferFilechck.DLL", EntryPoint = "NSLCheckoutFeature", CharSet = global::System.Runtime.InteropServices.CharSet.Ansi, CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
    internal static extern int DisableTemplate([global::System.Runtime.InteropServices.MarshalAs(UnmanagedType.LPUTF8Str)] string lastContainer, ref int fontList, [global::System.Runtime.InteropServices.MarshalAs(UnmanagedType.LPUTF8Str)] string namesList);
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Diagnostics.DebuggerStepThrough()]
    [global::System.Runtime.InteropServices.DllImport("ShaferFilechck.DLL", EntryPoint = "NSLReturnFeature", CharSet = global::System.Runtime.InteropServices.CharSet.Ansi, CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
    internal static extern int RegisterMethod([global::System.Runtime.InteropServices.MarshalAs(UnmanagedType.LPUTF8Str)] string lastContainer, [global::System.Runtime.InteropServices.MarshalAs(UnmanagedType.LPUTF8Str)] string fontList);
    [System.Diagnostics.DebuggerNonUserCode()]
    [System.Diagnostics.DebuggerStepThrough()]
    [global::System.Runtime.InteropServices.DllImport("ShaferFilechck.DLL", EntryPoint = "NSLGetFeatureStatus", CharSet = global::System.Runtime.InteropServices.CharSet.Ansi, CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
    internal static extern int FindConfig([global::System.Runtime.InteropServices.MarshalAs(UnmanagedType.LPUTF8Str)] string lastContainer, ref int fontList);
    /// <summary>
    /// The session id is passed by reference, and the library updates it for each start and stop.
    /// </summary>
    [global::System.Diagnostics.DebuggerStepThrough()]
    [System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Runtime.InteropServices.DllImport("ShaferFilechck.DLL", EntryPoint = "NSAFeatureStart", CharSet = global::System.Runtime.InteropServices.CharSet.Ansi, CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
    internal static extern int SplitPath([global::System.Runtime.InteropServices.MarshalAs(UnmanagedType.LPUTF8Str)] string lastContainer, [global::System.Runtime.InteropServices.MarshalAs(UnmanagedType.LPUTF8Str)] string fontList, [global::System.Runtime.InteropServices.MarshalAs(UnmanagedType.LPUTF8Str)] string namesList, ref uint syncObjectInstance);
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Diagnostics.DebuggerStepThrough()]
    [global::System.Runtime.InteropServices.DllImport("ShaferFilechck.DLL", EntryPoint = "NSAFeatureStop", CharSet = global::System.Runtime.InteropServices.CharSet.Ansi, CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
    internal static extern int FindConfig([global::System.Runtime.InteropServices.MarshalAs(UnmanagedType.LPUTF8Str)] string lastContainer, [global::System.Runtime.InteropServices.MarshalAs(UnmanagedType.LPUTF8Str)] string fontList, [global::System.Runtime.InteropServices.MarshalAs(UnmanagedType.LPUTF8Str)] string namesList, ref uint syncObjectInstance);
    [global::System.Diagnostics.DebuggerStepThrough()]
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Runtime.InteropServices.DllImport("ShaferFilechck.DLL", EntryPoint = "NSASysInfo", CharSet = global::System.Runtime.InteropServices.CharSet.Ansi, CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
    internal static extern int DisableTemplate([global::System.Runtime.InteropServices.MarshalAs(UnmanagedType.LPUTF8Str)] string lastContainer, [global::System.Runtime.InteropServices.MarshalAs(UnmanagedType.LPUTF8Str)] string fontList, [global::System.Runtime.InteropServices.MarshalAs(UnmanagedType.LPUTF8Str)] string namesList, [global::System.Runtime.InteropServices.MarshalAs(UnmanagedType.LPUTF8Str)] string syncObjectInstance, [global::System.Runtime.InteropServices.MarshalAs(UnmanagedType.LPUTF8Str)] string childData, [global::System.Runtime.InteropServices.MarshalAs(UnmanagedType.LPUTF8Str)] string firstContainer, [global::System.Runtime.InteropServices.MarshalAs(UnmanagedType.LPUTF8Str)] string nextNode, ref uint variableID);
    [System.Diagnostics.DebuggerStepThrough()]
    [System.Diagnostics.DebuggerNonUserCode()]
    [System.Runtime.InteropServices.DllImport("ShaferFilechck.DLL", EntryPoint = "NSAAppStop", CharSet = global::System.Runtime.InteropServices.CharSet.Ansi, CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
    internal static extern int SplitPath([global::System.Runtime.InteropServices.MarshalAs(UnmanagedType.LPUTF8Str)] string lastContainer, [global::System.Runtime.InteropServices.MarshalAs(UnmanagedType.LPUTF8Str)] string fontList, ref uint namesList);
    /// <summary>
    /// This is called only after a successful open, with the two values taken from the deployment.
    /// </summary>
    [global::System.Diagnostics.DebuggerStepThrough()]
    [System.Diagnostics.DebuggerNonUserCode()]
    [System.Runtime.InteropServices.DllImport("ShaferFilechck.DLL", EntryPoint = "NSAValidateLibrary", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
    internal static extern int InsertPartition(int lastContainer, int fontList);
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Diagnostics.DebuggerStepThrough()]
    [global::System.Runtime.InteropServices.DllImport("ShaferFilechck.DLL", EntryPoint = "NSAGetPrivacy", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
    internal static extern int TestDeployment();
    /// <summary>
    /// This takes the privacy setting as a 16-bit value, matching the enum's base type.
    /// </summary>
    [global::System.Diagnostics.DebuggerStepThrough()]
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Runtime.InteropServices.DllImport("ShaferFilechck.DLL", EntryPoint = "NSASetPrivacy", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
    internal static extern int SplitPath(short lastContainer);
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Diagnostics.DebuggerStepThrough()]
    [global::System.Runtime.InteropServices.DllImport("ShaferFilechck.DLL", EntryPoint = "NSASendCache", CharSet = global::System.Runtime.InteropServices.CharSet.Ansi, CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl)]
    internal static extern int UnregisterEmulator([global::System.Runtime.InteropServices.MarshalAs(UnmanagedType.LPUTF8Str)] string lastContainer, ref uint fontList);
    private static BookmarkSerializer textDecoder = new();
    /// <summary>
    /// The logger is created during static initialisation, so it is ready before any instance
    /// method logs.
    /// </summary>
    private static readonly PrideZa.Diagnostics.IIdeaLogger logger = AssistantDictionary.FindConfig(textDecoder.SplitPath(() => w.Instance.OrderDockingPane(), 19, '\0'), default(PrideZa.Diagnostics.LoggerCreationOptions));
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Diagnostics.DebuggerStepThrough()]
    internal static string SplitPath(uint lastContainer)
    {
      // Codes without a case, including 1, map to an empty string. Callers should treat an empty
      // result as "no text for this code".
      switch (lastContainer)
      {
        case 0:
          return textDecoder.SplitPath(() => w.Instance.SplitPath(), 5, '\0');
        case 2:
          return textDecoder.SplitPath(() => w.Instance.FindConfig(), 5, '\0');
        case 3:
          return textDecoder.SplitPath(() => w.Instance.DisableTemplate(), 5, '\0');
        case 4:
          return textDecoder.SplitPath(() => w.Instance.UnregisterEmulator(), 9, '\0');
        case 5:
          return textDecoder.SplitPath(() => w.Instance.AddAddin(), 9, '\0');
        case 6:
          return textDecoder.SplitPath(() => w.Instance.EditVector(), 9, '\0');
        case 7:
          return textDecoder.SplitPath(() => w.Instance.UpdateRegistry(), 9, '\0');
        case 8:
          return textDecoder.SplitPath(() => w.Instance.HideAction(), 15, '\0');
        case 9:
          return textDecoder.SplitPath(() => w.Instance.FreeLine(), 15, '\0');
        case 10:
          return textDecoder.SplitPath(() => w.Instance.RegisterMethod(), 21, '\0');
        case 11:
          return textDecoder.SplitPath(() => w.Instance.InsertPartition(), 24, '\0');
        case 12:
          return textDecoder.SplitPath(() => w.Instance.TestDeployment(), 24, '\0');
        case 13:
          return textDecoder.SplitPath(() => w.Instance.ResolveToolbox(), 26, '\0');
        case 14:
          return textDecoder.SplitPath(() => w.Instance.IncreaseDockingPane(), 26, '\0');
        case 15:
          return textDecoder.SplitPath(() => w.Instance.DisposeEditor(), 26, '\0');
        case 16:
          return textDecoder.SplitPath(() => w.Instance.SplitOutline(), 26, '\0');
        case 17:
          return textDecoder.SplitPath(() => w.Instance.BuildMemory(), 28, '\0');
        case 18:
          return textDecoder.SplitPath(() => w.Instance.IncreaseProcess(), 35, '\0');
        default:
          return "";
      }
    }
    [System.Diagnostics.DebuggerNonUserCode()]
    [System.Diagnostics.DebuggerStepThrough()]
    internal static string FindConfig(uint lastContainer)
    {
      // Only codes 0 to 4 have text, and anything else gives an empty string.
      switch (lastContainer)
      {
        case 0:
          return textDecoder.SplitPath(() => w.Instance.QuoteServer(), 36, '\0');
        case 1:
          return textDecoder.SplitPath(() => w.Instance.OrderSelection(), 36, '\0');
        case 2:
          return textDecoder.SplitPath(() => w.Instance.ReplaceForm(), 36, '\0');
        case 3:
          return textDecoder.SplitPath(() => w.Instance.DetachClient(), 36, '\0');
        case 4:
          return textDecoder.SplitPath(() => w.Instance.ToggleMethod(), 38, '\0');
        default:
          return "";
      }
    }
    [System.Diagnostics.DebuggerNonUserCode()]
    [System.Diagnostics.DebuggerStepThrough()]
    internal int SplitPath(ref bool lastContainer, SelectionCollection fontList)
    {
      DeploymentStack deployment = new();
      int result = 0;
      StubSite.FindConfig();
      // This code feeds both the offset and one of the open options further down, so both must use
      // the same value.
      uint code = (uint)FindConfig(() => 150);
      // The offset is computed only when all three deployment values are nonzero. Otherwise it
      // keeps its current value, which is zero on a new instance. Every instance method that wraps
      // a status call subtracts this offset from the native result. For example, a native result
      // of 5 with an offset of 3 reaches the caller as 2.
      if (PackageSerializer.FindConfig(deployment) != 0 && PcitureDictionary.FindConfig(deployment) != 0 && FileOptions.FindConfig(deployment) != 0)
      {
        this.fontList = ServerStack.FindConfig(code, PackageSerializer.FindConfig(deployment), PcitureDictionary.FindConfig(deployment), FileOptions.FindConfig(deployment));
      }
      string selectionInfo;
      string selectionNumber;
      string selectionDetail;
      string selectionExtra;
      selectionInfo = selectionNumber = selectionDetail = selectionExtra = string.Empty;
      int number;
      // With no selection collection, the four selection values stay empty strings. They are still
      // added to the options, so the key set does not depend on the selection.
      if (fontList != null)
      {
        selectionInfo = IconStack.FindConfig(fontList);
        number = MemoryToken.FindConfig(fontList);
        selectionNumber = DriveCollection.FindConfig(ref number);
        selectionDetail = ReferenceConverter.FindConfig(fontList);
        selectionExtra = FunctionResolver.FindConfig(fontList);
      }
      // The first path is created when it is missing. The folder is then reassigned to a second
      // path, and that second path is the one used for the options and for the cache-file cleanup.
      // The second path is not created here.
      dataFolder = RegistrySettings.FindConfig(BookmarkCollection.FindConfig(System.Environment.SpecialFolder.ApplicationData), textDecoder.SplitPath(() => w.Instance.UncheckActivity(), 38, '\0'));
      if (!ClientDictionary.FindConfig(dataFolder))
      {
        Selection.FindConfig(dataFolder);
      }
      dataFolder = RegistrySettings.FindConfig(BookmarkCollection.FindConfig(System.Environment.SpecialFolder.ApplicationData), textDecoder.SplitPath(() => w.Instance.OrderAssembly(), 40, '\0'));
      bool diagnosticsEnabled = false;
      PrideZa.Diagnostics.IIdeaDiagnosticsSettings settings = NodeManager.FindConfig();
      if (settings != null)
      {
        diagnosticsEnabled = TextFileSerializer.FindConfig(settings);
      }
      int level;
      // Diagnostics settings only pick the log level. When no settings object is available, the
      // lower level is used.
      if (diagnosticsEnabled)
      {
        level = FindConfig(() => 4);
      }
      else
      {
        level = FindConfig(() => 3);
      }
      // Each call adds one named entry, with its value already turned into a string, to the
      // options. The whole set is then formatted into the single argument string that the open
      // call takes. Any entry added after this formatting would not reach the library.
      System.Collections.Generic.Dictionary<string, string> options = DockingPaneOptions.FindConfig();
      AssemblyResolver.FindConfig(options, textDecoder.SplitPath(() => w.Instance.ChangeGroup(), 40, '\0'), DriveCollection.FindConfig(ref level));
      number = FindConfig(() => 524800);
      AssemblyResolver.FindConfig(options, textDecoder.SplitPath(() => w.Instance.UncheckTemplate(), 27, '\0'), DriveCollection.FindConfig(ref number));
      number = FindConfig(() => 0);
      AssemblyResolver.FindConfig(options, textDecoder.SplitPath(() => w.Instance.RebuildPlugin(), 2, '\0'), DriveCollection.FindConfig(ref number));
      AssemblyResolver.FindConfig(options, textDecoder.SplitPath(() => w.Instance.GenerateTreeNode(), 2, '\0'), dataFolder);
      number = FindConfig(() => 300);
      AssemblyResolver.FindConfig(options, textDecoder.SplitPath(() => w.Instance.ListConfig(), 2, '\0'), DriveCollection.FindConfig(ref number));
      number = FindConfig(() => 25);
      AssemblyResolver.FindConfig(options, textDecoder.SplitPath(() => w.Instance.ViewToolbox(), 6, '\0'), DriveCollection.FindConfig(ref number));
      number = FindConfig(() => 10);
      AssemblyResolver.FindConfig(options, textDecoder.SplitPath(() => w.Instance.SortDomain(), 6, '\0'), DriveCollection.FindConfig(ref number));
      number = FindConfig(() => 10);
      AssemblyResolver.FindConfig(options, textDecoder.SplitPath(() => w.Instance.SplitPlugin(), 11, '\0'), DriveCollection.FindConfig(ref number));
      AssemblyResolver.FindConfig(options, textDecoder.SplitPath(() => w.Instance.AllocateWindow(), 13, '\0'), selectionInfo);
      AssemblyResolver.FindConfig(options, textDecoder.SplitPath(() => w.Instance.TestProject(), 13, '\0'), selectionNumber);
      AssemblyResolver.FindConfig(options, textDecoder.SplitPath(() => w.Instance.EnableControl(), 17, '\0'), selectionDetail);
      AssemblyResolver.FindConfig(options, textDecoder.SplitPath(() => w.Instance.SortPath(), 8, '\0'), selectionExtra);
      number = FindConfig(() => 1);
      AssemblyResolver.FindConfig(options, textDecoder.SplitPath(() => w.Instance.DetachServer(), 88, '\0'), DriveCollection.FindConfig(ref number));
      number = FindConfig(() => 1);
      AssemblyResolver.FindConfig(options, textDecoder.SplitPath(() => w.Instance.DisconnectBuilder(), 88, '\0'), DriveCollection.FindConfig(ref number));
      AssemblyResolver.FindConfig(options, textDecoder.SplitPath(() => w.Instance.QuoteDialog(), 88, '\0'), MenuService.FindConfig(ref code));
      AssemblyResolver.FindConfig(options, textDecoder.SplitPath(() => w.Instance.ChangeClient(), 88, '\0'), dataFolder);
      number = FindConfig(() => 0);
      AssemblyResolver.FindConfig(options, textDecoder.SplitPath(() => w.Instance.BatchBuildAssistant(), 88, '\0'), DriveCollection.FindConfig(ref number));
      // Deployment values that come back null are passed as empty strings, so every key is always
      // present in the options.
      AssemblyResolver.FindConfig(options, textDecoder.SplitPath(() => w.Instance.ViewDomain(), 1, '\0'), FunctionHelper.FindConfig(deployment) ?? string.Empty);
      AssemblyResolver.FindConfig(options, textDecoder.SplitPath(() => w.Instance.FreeMemory(), 6, '\0'), ControlType.FindConfig(deployment) ?? string.Empty);
      AssemblyResolver.FindConfig(options, textDecoder.SplitPath(() => w.Instance.FindDatabase(), 11, '\0'), ConditionSettings.FindConfig(deployment) ?? string.Empty);
      AssemblyResolver.FindConfig(options, textDecoder.SplitPath(() => w.Instance.DeleteProcess(), 18, '\0'), QueueService.FindConfig(deployment) ?? string.Empty);
      // The same argument string is reused for every reopen attempt below. Changing options after
      // this point does not affect the retries.
      string openArguments = OutlineContext.FindConfig(options, textDecoder.SplitPath(() => w.Instance.ResolveVector(), 40, '\0'));
      try
      {
        result = SplitPath(openArguments);
        // These two codes are the start-up errors handled by clearing cached files: the failure is
        // logged, files in the data folder that pass the filter are deleted, and the library is
        // opened once more with the same arguments. Only one retry is made, and the retry's result
        // replaces the first one.
        if (result == FindConfig(() => -7089) || result == FindConfig(() => -2023))
        {
          ProjectProvider.FindConfig(logger, OptionsQueue.FindConfig(textDecoder.SplitPath(() => w.Instance.LoadLine(), 197, '\0'), (object)result), null);
          FileInfo[] files = MenuList.FindConfig(OptionsEventArgs.FindConfig(dataFolder));
          for (int index = 0; index < files.Length; index++)
          {
            FileInfo file = files[index];
            if (ProjectTable.FindConfig(GroupService.FindConfig(file), PaneFactory.FindConfig(126), true) != 0)
            {
              IconLayout.FindConfig(file);
            }
          }
          result = SplitPath(openArguments);
        }
        // For this code the library is closed, the thread waits, and the library is opened again.
        // This check runs after the cache-clearing retry, so a retry that itself returns this code
        // still gets this second recovery.
        if (result == FindConfig(() => -3638))
        {
          SplitPath();
          ContextManager.FindConfig(1000);
          result = SplitPath(openArguments);
        }
        // This one negative code counts as a usable open and the method carries on. Any other
        // negative result is returned at once, so the library validation further down is skipped.
        if (result != FindConfig(() => -1074) && result < 0)
          return result;
        // Privacy is switched off only when the library reports a nonzero privacy setting, so a
        // setting of zero is left alone.
        if (IncreaseDockingPane() != 0)
          SplitPath(FileLayout.OFF);
      }
      catch (BadImageFormatException ex)
      {
        MenuItemAttribute.FindConfig(logger, textDecoder.SplitPath(() => w.Instance.QuoteActivity(), 189, '\0'), ex, null);
        lastContainer = true;
        return result;
      }
      catch (Exception ex)
      {
        MenuItemAttribute.FindConfig(logger, textDecoder.SplitPath(() => w.Instance.DeleteIcon(), 24, '\0'), ex, null);
        return result;
      }
      // Validation runs only after a successful open. A non-negative result is returned as it is,
      // and a negative one is logged before it is returned.
      result = InsertPartition(MenuInvoker.FindConfig(deployment), GroupScope.FindConfig(deployment));
      if (result >= 0)
        return result;
      FileList.FindConfig(logger, OptionsQueue.FindConfig(textDecoder.SplitPath(() => w.Instance.QuotePane(), 113, '\0'), (object)result), null);
      return result;
    }
    [System.Diagnostics.DebuggerNonUserCode()]
    [System.Diagnostics.DebuggerStepThrough()]
    internal int ResolveToolbox(string lastContainer, string fontList, string namesList, string syncObjectInstance, string childData, string firstContainer)
    {
      uint variableId = 0;
      // Each argument that meets the builder check is passed as null instead of its own value. The
      // seventh argument is always null, and the returned id is discarded.
      return DisableTemplate(BuilderContext.FindConfig(lastContainer) ? (string)null : lastContainer, BuilderContext.FindConfig(fontList) ? (string)null : fontList, BuilderContext.FindConfig(namesList) ? (string)null : namesList, BuilderContext.FindConfig(syncObjectInstance) ? (string)null : syncObjectInstance, BuilderContext.FindConfig(childData) ? (string)null : childData, BuilderContext.FindConfig(firstContainer) ? (string)null : firstContainer, (string)null, ref variableId);
    }

    [System.Diagnostics.DebuggerNonUserCode()]
    [System.Diagnostics.DebuggerStepThrough()]
    internal int IncreaseDockingPane() => TestDeployment();

    [System.Diagnostics.DebuggerNonUserCode()]
    [System.Diagnostics.DebuggerStepThrough()]
    internal int SplitPath(FileLayout lastContainer) => SplitPath((short)lastContainer);

    [global::System.Diagnostics.DebuggerStepThrough()]
    [global::System.Diagnostics.DebuggerNonUserCode()]
    internal int FindConfig(string lastContainer)
    {
      uint cacheResult = 0;
      string empty = "";
      // The cache is sent before the app-stop call, using the same name string.
      int result = UnregisterEmulator(lastContainer, ref cacheResult);
      string name = BuilderContext.FindConfig(lastContainer) ? (string)null : lastContainer;
      string text;
      if (!BuilderContext.FindConfig(empty))
      {
        text = empty;
      }
      else
      {
        text = (string)null;
      }
      // The session id field is updated by reference here. A nonzero stop result is returned
      // without closing the library. The library is closed only after a successful stop, and in
      // that case the close result is what the method returns.
      result = SplitPath(name, text, ref sessionId);
      if (result != 0)
      {
        return result;
      }
      result = SplitPath();
      return result;
    }

    [System.Diagnostics.DebuggerNonUserCode()]
    [System.Diagnostics.DebuggerStepThrough()]
    internal int DisposeEditor() => SplitPath();

    [System.Diagnostics.DebuggerStepThrough()]
    [System.Diagnostics.DebuggerNonUserCode()]
    internal int FindConfig(string lastContainer, string fontList, ref uint namesList) => SplitPath(lastContainer, fontList, (string)null, ref namesList);

    [System.Diagnostics.DebuggerNonUserCode()]
    [System.Diagnostics.DebuggerStepThrough()]
    internal int SplitPath(string lastContainer, string fontList, uint namesList)
    {
      string empty = "";
      string name = lastContainer;
      string value = fontList;
      string text;
      if (!BuilderContext.FindConfig(empty))
      {
        text = empty;
      }
      else
      {
        text = null;
      }
      return FindConfig(name, value, text, ref namesList);
    }

    [System.Diagnostics.DebuggerNonUserCode()]
    [System.Diagnostics.DebuggerStepThrough()]
    internal int SplitOutline(ref uint lastContainer, ref uint fontList)
    {
      int result = FreeLine(out nint lastContainer2, out nint fontList2);
      lastContainer = BuilderAttribute.FindConfig(WindowResolver.FindConfig(ref lastContainer2));
      fontList = BuilderAttribute.FindConfig(WindowResolver.FindConfig(ref fontList2));
      // Both native values are converted before the offset is applied to the status result. The
      // offset applies only to the returned status, not to the two outputs.
      return result - (int)this.fontList;
    }

    [System.Diagnostics.DebuggerNonUserCode()]
    [System.Diagnostics.DebuggerStepThrough()]
    internal int SplitPath(out string lastContainer)
    {
      // The native string is copied into a managed string before the buffer is released. Reversing
      // these two steps would read memory the library has already freed. The result of the free
      // call is ignored.
      int result = SplitPath(out nint lastContainer2) - (int)fontList;
      lastContainer = DeviceConverter.FindConfig(lastContainer2);
      int _ = SplitPath(lastContainer2);
      return result;
    }

    /// <summary>
    /// The raw status comes back through the out parameter without any offset, and only the return
    /// value has the offset taken off.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough()]
    [System.Diagnostics.DebuggerNonUserCode()]
    internal int UnregisterEmulator(ref int lastContainer) => SplitPath(out lastContainer) - (int)fontList;

    [System.Diagnostics.DebuggerStepThrough()]
    [System.Diagnostics.DebuggerNonUserCode()]
    internal int DisableTemplate(string lastContainer)
    {
      // The log message changes depending on whether the feature name is null. A null name is
      // still passed on to the checkout call.
      FileList.FindConfig(logger, OptionsQueue.FindConfig(textDecoder.SplitPath(() => w.Instance.ViewPlugin(), 0, '\0'), lastContainer == null ? PaneFactory.FindConfig(138) : VectorStack.FindConfig(PaneFactory.FindConfig(135), lastContainer, PaneFactory.FindConfig(135))), null);
      int status = 0;
      // The status from the native call is discarded. Callers get only the return code, minus the
      // offset.
      return FindConfig(lastContainer, ref status, (string)null) - (int)fontList;
    }

    [System.Diagnostics.DebuggerStepThrough()]
    [System.Diagnostics.DebuggerNonUserCode()]
    internal int UnregisterEmulator(string lastContainer)
    {
      int status = 0;
      return SplitPath(lastContainer, ref status) - (int)fontList;
    }

    [System.Diagnostics.DebuggerStepThrough()]
    [System.Diagnostics.DebuggerNonUserCode()]
    internal int DisableTemplate(string lastContainer, ref int fontList) => FindConfig(lastContainer, ref fontList) - (int)this.fontList;

    [System.Diagnostics.DebuggerNonUserCode()]
    [System.Diagnostics.DebuggerStepThrough()]
    internal int AddAddin(ref int lastContainer)
    {
      int ignored = 0;
      return AddAddin(ref lastContainer, ref ignored) - (int)fontList;
    }

    [System.Diagnostics.DebuggerNonUserCode()]
    [System.Diagnostics.DebuggerStepThrough()]
    internal int FindConfig(ref string lastContainer)
    {
      // As with the other string getters, the text is copied before the native buffer is freed.
      int result = DisableTemplate(out nint lastContainer2) - (int)fontList;
      lastContainer = DeviceConverter.FindConfig(lastContainer2);
      int _ = SplitPath(lastContainer2);
      return result;
    }

    [System.Diagnostics.DebuggerStepThrough()]
    [System.Diagnostics.DebuggerNonUserCode()]
    internal int DisableTemplate(ref uint lastContainer)
    {
      // Only the first of the two native outputs reaches the caller.
      uint ignored = 0;
      return UnregisterEmulator(ref lastContainer, ref ignored) - (int)fontList;
    }

    [System.Diagnostics.DebuggerStepThrough()]
    [System.Diagnostics.DebuggerNonUserCode()]
    internal int DisableTemplate(ref string lastContainer)
    {
      int result = FindConfig(out nint lastContainer2) - (int)fontList;
      lastContainer = DeviceConverter.FindConfig(lastContainer2);
      int _ = SplitPath(lastContainer2);
      return result;
    }

    [System.Diagnostics.DebuggerNonUserCode()]
    [System.Diagnostics.DebuggerStepThrough()]
    internal int EditVector(ref int lastContainer)
    {
      int ignored = 0;
      return EditVector(ref lastContainer, ref ignored) - (int)fontList;
    }

    [global::System.Diagnostics.DebuggerStepThrough()]
    [global::System.Diagnostics.DebuggerNonUserCode()]
    internal int UnregisterEmulator(ref string lastContainer)
    {
      int result = UnregisterEmulator(out nint lastContainer2) - (int)fontList;
      lastContainer = DeviceConverter.FindConfig(lastContainer2);
      int _ = SplitPath(lastContainer2);
      return result;
    }

    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Diagnostics.DebuggerStepThrough()]
    internal int UpdateRegistry(ref int lastContainer)
    {
      int ignored = 0;
      return UpdateRegistry(ref lastContainer, ref ignored) - (int)fontList;
    }

    [System.Diagnostics.DebuggerStepThrough()]
    [System.Diagnostics.DebuggerNonUserCode()]
    internal int AddAddin(ref string lastContainer)
    {
      int result = AddAddin(out nint lastContainer2) - (int)fontList;
      lastContainer = DeviceConverter.FindConfig(lastContainer2);
      int _ = SplitPath(lastContainer2);
      return result;
    }

    [System.Diagnostics.DebuggerStepThrough()]
    [System.Diagnostics.DebuggerNonUserCode()]
    internal int SplitPath(string lastContainer, ref string fontList)
    {
      // The UDF text is copied first and the buffer is freed afterwards. The free result is not
      // checked.
      int result = SplitPath(lastContainer, out nint fontList2) - (int)this.fontList;
      fontList = DeviceConverter.FindConfig(fontList2);
      SplitPath(fontList2);
      return result;
    }

    /// <summary>
    /// Both connection parameters are always zero.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Diagnostics.DebuggerStepThrough()]
    internal int BuildMemory() => HideAction(0U, 0U) - (int)fontList;

    /// <summary>
    /// The parameters are passed in reverse order: the second argument of this method goes first to
    /// the native return-feature call.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough()]
    [System.Diagnostics.DebuggerNonUserCode()]
    internal int IncreaseProcess(string lastContainer, string fontList) => RegisterMethod(fontList, lastContainer) - (int)this.fontList;

    [System.Diagnostics.DebuggerStepThrough()]
    [System.Diagnostics.DebuggerNonUserCode()]
    internal int UnregisterEmulator(string lastContainer, ref int fontList) => FindConfig(lastContainer, ref fontList) - (int)this.fontList;

    /// <summary>
    /// The arguments are reordered here too: the second parameter becomes the feature name, and the
    /// first is passed last.
    /// </summary>
    [System.Diagnostics.DebuggerNonUserCode()]
    [System.Diagnostics.DebuggerStepThrough()]
    internal int HideAction(string lastContainer, string fontList, ref int namesList) => DisableTemplate(fontList, ref namesList, lastContainer) - (int)this.fontList;

    [System.Diagnostics.DebuggerNonUserCode()]
    [System.Diagnostics.DebuggerStepThrough()]
    internal int FindConfig(string lastContainer, ref string fontList)
    {
      // The certificate request text is copied before the native buffer is freed.
      int result = FindConfig(lastContainer, out nint fontList2) - (int)this.fontList;
      fontList = DeviceConverter.FindConfig(fontList2);
      int _ = SplitPath(fontList2);
      return result;
    }

    /// <summary>
    /// This method is static, so no offset is subtracted. The error message code is returned as the
    /// library reports it.
    /// </summary>
    [System.Diagnostics.DebuggerNonUserCode()]
    [System.Diagnostics.DebuggerStepThrough()]
    internal static int SplitPath(int lastContainer, ref string fontList)
    {
      int result = SplitPath(lastContainer, out nint fontList2);
      fontList = DeviceConverter.FindConfig(fontList2);
      SplitPath(fontList2);
      return result;
    }

    [global::System.Diagnostics.DebuggerStepThrough()]
    [global::System.Diagnostics.DebuggerNonUserCode()]
    internal int QuoteServer(string lastContainer, string fontList)
    {
      // The credentials are captured in a helper object so that the call can run through the
      // shared delegate runner below.
      ReferenceSerializer referenceSerializer = new() { username = lastContainer, password = fontList };
      // The offset is subtracted, as for the other instance status calls.
      return SplitPath(new Func<int>(referenceSerializer.SplitPath));
    }

    [System.Diagnostics.DebuggerStepThrough()]
    [System.Diagnostics.DebuggerNonUserCode()]
    internal int OrderSelection() => SplitPath(new Func<int>(ViewTable.DisableTemplate));

    [global::System.Diagnostics.DebuggerStepThrough()]
    [global::System.Diagnostics.DebuggerNonUserCode()]
    internal int ReplaceForm() => SplitPath(new Func<int>(ViewTable.FindConfig));

    /// <summary>
    /// This is the instance runner. It subtracts the offset, so it must not be used for values that
    /// have to arrive unchanged.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough()]
    [System.Diagnostics.DebuggerNonUserCode()]
    private int SplitPath(Func<int> lastContainer) => Builder.FindConfig(lastContainer) - (int)fontList;

    /// <summary>
    /// This is the static runner. It returns the delegate's value without any offset. The open
    /// routine uses it for its constants and compared codes, so those stay unaffected by the
    /// offset.
    /// </summary>
    [System.Diagnostics.DebuggerNonUserCode()]
    [System.Diagnostics.DebuggerStepThrough()]
    private static int FindConfig(Func<int> lastContainer) => Builder.FindConfig(lastContainer);

    internal sealed partial class w
    {
      /// <summary>
      /// This is a single shared instance created during type initialisation, and all string
      /// lookups in this class go through it.
      /// </summary>
      public static readonly global::GALVENO.PrestressUI.ViewTable.w Instance = XmlFileToken.FindConfig();
    }

    private sealed class ReferenceSerializer
    {
      public string username;

      public string password;

      [System.Diagnostics.DebuggerNonUserCode()]
      [System.Diagnostics.DebuggerStepThrough()]
      internal int SplitPath()
      {
        // Credentials are set with no callback, zero data size and a null pointer.
        return ViewTable.SplitPath(username, password, (ViewTable.QueueLoader)null, 0, IntPtr.Zero);
      }
    }

    /// <summary>
    /// These values must match the status codes that the native library returns, so do not renumber
    /// them. Most failure states are negative. The explicit values are what matter, and the
    /// declaration order has no effect.
    /// </summary>
    internal enum EditorDesigner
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
    /// The parameter order and types must match the native callback. If a non-null delegate is ever
    /// passed, the caller has to keep a reference to it for as long as the library may call it, or
    /// the garbage collector can reclaim it.
    /// </summary>
    internal delegate int QueueLoader(string username, string password, nint data, ref string authToken, int outDataSize, ref nint outData);

    /// <summary>
    /// These values must match the pool status codes from the native library.
    /// </summary>
    internal enum QueueScope
    {
      POOLSTATUS_EXPIRED = -5,
      POOLSTATUS_UNAUTH = -4,
      POOLSTATUS_DENIED = -3,
      POOLSTATUS_UNKNOWN = -2,
      POOLSTATUS_ERROR = -1,
      POOLSTATUS_UNSET = 0,
      POOLSTATUS_AUTH = 1
    }

    /// <summary>
    /// The short base type matches the native privacy parameter. The values convert to 0, 1 and 2
    /// in declaration order, so reordering the members changes what is sent.
    /// </summary>
    internal enum FileLayout : short
    {
      OFF,
      ON,
      NOT_SET
    }

    /// <summary>
    /// These values must match the feature status codes from the native library.
    /// </summary>
    internal enum NetworkConverter
    {
      FEATSTATUS_EXPIRED = -5,
      FEATSTATUS_UNAUTH = -4,
      FEATSTATUS_DENIED = -3,
      FEATSTATUS_UNKNOWN = -2,
      FEATSTATUS_ERROR = -1,
      FEATSTATUS_UNSET = 0,
      FEATSTATUS_AUTH = 1
    }
  }
}
