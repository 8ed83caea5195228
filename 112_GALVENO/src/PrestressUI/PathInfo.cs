using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
namespace GALVENO.PrestressUI
{
  internal sealed partial class PathInfo
  {
    /// <summary>
    /// One shared decoder for the whole class. Every lookup of an EncodedTexts member goes through
    /// its ProcessSolution together with a small byte and a NUL terminator char.
    /// </summary>
    private static SolutionTree nd = new SolutionTree();
    private const string nameHandle = "ShaferFilechck.DLL";
    private uint ne;
    private uint cancelPosition;
    /// <summary>
    /// Holds a path under the ApplicationData folder. Startup first uses it for a directory check
    /// and create, then overwrites it with a second path that goes into the settings map twice.
    /// </summary>
    private string nf;
    /// <summary>
    /// The managed names in this block say nothing about which native function runs. Each
    /// declaration is bound by its EntryPoint, so overload resolution on the parameter types picks
    /// the native call. Changing a parameter type can silently move a call site onto a different
    /// export. All of them use Cdecl.
    /// </summary>
    [DllImport("ShaferFilechck.DLL", CallingConvention = CallingConvention.Cdecl, EntryPoint = "NalpLibOpen")]
    internal static extern int ProcessSolution(byte[] nameHandle);
    [DllImport("ShaferFilechck.DLL", CallingConvention = CallingConvention.Cdecl, EntryPoint = "NalpLibClose")]
    internal static extern int ProcessSolution();
    [DllImport("ShaferFilechck.DLL", CallingConvention = CallingConvention.Cdecl, EntryPoint = "NSLGetLicenseStatus")]
    internal static extern int ProcessSolution(out int nameHandle);
    [DllImport("ShaferFilechck.DLL", CallingConvention = CallingConvention.Cdecl, EntryPoint = "NSLGetLicense")]
    internal static extern int DeployResource(byte[] nameHandle, ref int cancelPosition, byte[] currentKeywords);
    [DllImport("ShaferFilechck.DLL", CallingConvention = CallingConvention.Cdecl, EntryPoint = "NSLSetCredentials")]
    internal static extern int ProcessSolution(byte[] nameHandle, byte[] cancelPosition, PathInfo.NodeHelper currentKeywords, int propStoreInstance, IntPtr wrapperToken);
    [DllImport("ShaferFilechck.DLL", CallingConvention = CallingConvention.Cdecl, EntryPoint = "NSLCheckCredentials")]
    internal static extern int DeployResource();
    [DllImport("ShaferFilechck.DLL", CallingConvention = CallingConvention.Cdecl, EntryPoint = "NSLClearCredentials")]
    internal static extern int OpenPath();
    [DllImport("ShaferFilechck.DLL", CallingConvention = CallingConvention.Cdecl, EntryPoint = "NSLGetSubExpSec")]
    internal static extern int AddStore(ref uint nameHandle, ref uint cancelPosition);
    [DllImport("ShaferFilechck.DLL", CallingConvention = CallingConvention.Cdecl, EntryPoint = "NSLGetSubExpDate")]
    internal static extern int ProcessSolution(out IntPtr nameHandle);
    [DllImport("ShaferFilechck.DLL", CallingConvention = CallingConvention.Cdecl, EntryPoint = "NSLGetTrialExpSec")]
    internal static extern int DetachTemplate(ref int nameHandle, ref int cancelPosition);
    [DllImport("ShaferFilechck.DLL", CallingConvention = CallingConvention.Cdecl, EntryPoint = "NSLGetTrialExpDate")]
    internal static extern int DeployResource(out IntPtr nameHandle);
    [DllImport("ShaferFilechck.DLL", CallingConvention = CallingConvention.Cdecl, EntryPoint = "NSLGetLeaseExpSec")]
    internal static extern int CloneDockingPane(ref int nameHandle, ref int cancelPosition);
    [DllImport("ShaferFilechck.DLL", CallingConvention = CallingConvention.Cdecl, EntryPoint = "NSLGetLeaseExpDate")]
    internal static extern int OpenPath(out IntPtr nameHandle);
    [DllImport("ShaferFilechck.DLL", CallingConvention = CallingConvention.Cdecl, EntryPoint = "NSLGetMaintExpSec")]
    internal static extern int CloneDatabase(ref int nameHandle, ref int cancelPosition);
    [DllImport("ShaferFilechck.DLL", CallingConvention = CallingConvention.Cdecl, EntryPoint = "NSLGetMaintExpDate")]
    internal static extern int AddStore(out IntPtr nameHandle);
    [DllImport("ShaferFilechck.DLL", CallingConvention = CallingConvention.Cdecl, EntryPoint = "NSLTestConnection2")]
    internal static extern int InsertPlugin(uint nameHandle, uint cancelPosition);
    [DllImport("ShaferFilechck.DLL", CallingConvention = CallingConvention.Cdecl, EntryPoint = "NSLReturnLicense")]
    internal static extern int ProcessSolution(byte[] nameHandle, ref int cancelPosition);
    [DllImport("ShaferFilechck.DLL", CallingConvention = CallingConvention.Cdecl, EntryPoint = "NSLGetUDFValue")]
    internal static extern int ProcessSolution(byte[] nameHandle, out IntPtr cancelPosition);
    [DllImport("ShaferFilechck.DLL", CallingConvention = CallingConvention.Cdecl, EntryPoint = "NSLGetDeactivationCertReq")]
    internal static extern int DeployResource(byte[] nameHandle, out IntPtr cancelPosition);
    [DllImport("ShaferFilechck.DLL", CallingConvention = CallingConvention.Cdecl, EntryPoint = "NalpGetErrorMsg")]
    internal static extern int ProcessSolution(int nameHandle, out IntPtr cancelPosition);
    [DllImport("ShaferFilechck.DLL", CallingConvention = CallingConvention.Cdecl, EntryPoint = "NSLFree")]
    internal static extern int ProcessSolution(IntPtr nameHandle);
    [DllImport("ShaferFilechck.DLL", CallingConvention = CallingConvention.Cdecl, EntryPoint = "NSLGetLicenseInfo")]
    internal static extern int EditOutline(out IntPtr nameHandle, out IntPtr cancelPosition);
    [DllImport("ShaferFilechck.DLL", CallingConvention = CallingConvention.Cdecl, EntryPoint = "NSLCheckoutFeature")]
    internal static extern int OpenPath(byte[] nameHandle, ref int cancelPosition, byte[] currentKeywords);
    [DllImport("ShaferFilechck.DLL", CallingConvention = CallingConvention.Cdecl, EntryPoint = "NSLReturnFeature")]
    internal static extern int PublishConfig(byte[] nameHandle, byte[] cancelPosition);
    [DllImport("ShaferFilechck.DLL", CallingConvention = CallingConvention.Cdecl, EntryPoint = "NSLGetFeatureStatus")]
    internal static extern int DeployResource(byte[] nameHandle, ref int cancelPosition);
    [DllImport("ShaferFilechck.DLL", CallingConvention = CallingConvention.Cdecl, EntryPoint = "NSAFeatureStart")]
    internal static extern int ProcessSolution(byte[] nameHandle, byte[] cancelPosition, byte[] currentKeywords, ref uint propStoreInstance);
    [DllImport("ShaferFilechck.DLL", CallingConvention = CallingConvention.Cdecl, EntryPoint = "NSAFeatureStop")]
    internal static extern int DeployResource(byte[] nameHandle, byte[] cancelPosition, byte[] currentKeywords, ref uint propStoreInstance);
    [DllImport("ShaferFilechck.DLL", CallingConvention = CallingConvention.Cdecl, EntryPoint = "NSASysInfo")]
    internal static extern int OpenPath(byte[] nameHandle, byte[] cancelPosition, byte[] currentKeywords
      , byte[] propStoreInstance, byte[] wrapperToken, byte[] timerSet, byte[] rootContainer, ref uint managerMap);
    [DllImport("ShaferFilechck.DLL", CallingConvention = CallingConvention.Cdecl, EntryPoint = "NSAAppStart")]
    internal static extern int ProcessSolution(byte[] nameHandle, byte[] cancelPosition, ref uint currentKeywords);
    [DllImport("ShaferFilechck.DLL", CallingConvention = CallingConvention.Cdecl, EntryPoint = "NSAAppStop")]
    internal static extern int DeployResource(byte[] nameHandle, byte[] cancelPosition, ref uint currentKeywords);
    [DllImport("ShaferFilechck.DLL", CallingConvention = CallingConvention.Cdecl, EntryPoint = "NSAValidateLibrary")]
    internal static extern int AddFile(int nameHandle, int cancelPosition);
    [DllImport("ShaferFilechck.DLL", CallingConvention = CallingConvention.Cdecl, EntryPoint = "NSAGetPrivacy")]
    internal static extern int EnablePane();
    [DllImport("ShaferFilechck.DLL", CallingConvention = CallingConvention.Cdecl, EntryPoint = "NSASetPrivacy")]
    internal static extern int ProcessSolution(short nameHandle);
    [DllImport("ShaferFilechck.DLL", CallingConvention = CallingConvention.Cdecl, EntryPoint = "NSASendCache")]
    internal static extern int AddStore(byte[] nameHandle, ref uint cancelPosition);
    /// <summary>
    /// Maps a status code to a decoded message. It handles 0 and 2 through 18 with the per-case
    /// byte shown. Code 1 and any value above 18 fall through to the empty string.
    /// </summary>
    internal static string ProcessSolution(uint nameHandle)
    {
      switch (nameHandle)
      {
        case 0:
          return nd.ProcessSolution(EncodedTexts.Instance.ProcessSolution, (byte)5, Convert.ToChar(0));
        case 2:
          return nd.ProcessSolution(EncodedTexts.Instance.DeployResource, (byte)5, Convert.ToChar(0));
        case 3:
          return nd.ProcessSolution(EncodedTexts.Instance.OpenPath, (byte)5, Convert.ToChar(0));
        case 4:
          return nd.ProcessSolution(EncodedTexts.Instance.AddStore, (byte)9, Convert.ToChar(0));
        case 5:
          return nd.ProcessSolution(EncodedTexts.Instance.DetachTemplate, (byte)9, Convert.ToChar(0));
        case 6:
          return nd.ProcessSolution(EncodedTexts.Instance.CloneDockingPane, (byte)9, Convert.ToChar(0));
        case 7:
          return nd.ProcessSolution(EncodedTexts.Instance.CloneDatabase, (byte)9, Convert.ToChar(0));
        case 8:
          return nd.ProcessSolution(EncodedTexts.Instance.InsertPlugin, (byte)15, Convert.ToChar(0));
        case 9:
          return nd.ProcessSolution(EncodedTexts.Instance.EditOutline, (byte)15, Convert.ToChar(0));
        case 10:
          return nd.ProcessSolution(EncodedTexts.Instance.PublishConfig, (byte)21, Convert.ToChar(0));
        case 11:
          return nd.ProcessSolution(EncodedTexts.Instance.AddFile, (byte)24, Convert.ToChar(0));
        case 12:
          return nd.ProcessSolution(EncodedTexts.Instance.EnablePane, (byte)24, Convert.ToChar(0));
        case 13:
          return nd.ProcessSolution(EncodedTexts.Instance.EnableSolution, (byte)26, Convert.ToChar(0));
        case 14:
          return nd.ProcessSolution(EncodedTexts.Instance.OpenBitmap, (byte)26, Convert.ToChar(0));
        case 15:
          return nd.ProcessSolution(EncodedTexts.Instance.UnregisterClient, (byte)26, Convert.ToChar(0));
        case 16:
          return nd.ProcessSolution(EncodedTexts.Instance.IncreaseDevice, (byte)26, Convert.ToChar(0));
        case 17:
          return nd.ProcessSolution(EncodedTexts.Instance.CheckToolbox, (byte)28, Convert.ToChar(0));
        case 18:
          return nd.ProcessSolution(EncodedTexts.Instance.ClearDialog, (byte)35, Convert.ToChar(0));
      }
      return "";
    }
    /// <summary>
    /// Same lookup scheme for a second set of codes, 0 through 4. Any other value returns the empty
    /// string.
    /// </summary>
    internal static string DeployResource(uint nameHandle)
    {
      switch (nameHandle)
      {
        case 0:
          return nd.ProcessSolution(EncodedTexts.Instance.QuoteMethod, (byte)36, Convert.ToChar(0));
        case 1:
          return nd.ProcessSolution(EncodedTexts.Instance.TestAction, (byte)36, Convert.ToChar(0));
        case 2:
          return nd.ProcessSolution(EncodedTexts.Instance.ReplaceLine, (byte)36, Convert.ToChar(0));
        case 3:
          return nd.ProcessSolution(EncodedTexts.Instance.FreeGroup, (byte)36, Convert.ToChar(0));
        case 4:
          return nd.ProcessSolution(EncodedTexts.Instance.HideDialog, (byte)38, Convert.ToChar(0));
      }
      return "";
    }
    /// <summary>
    /// Startup sequence. It computes the offset, builds and serializes the settings map, opens the
    /// library, and may turn privacy off. Any negative open result, other than the one
    /// ResourceFactory yields for -1074, comes back to the caller unchanged. If the open call
    /// throws BadImageFormatException, the flag is set and 0 is returned, because `num` has not
    /// been assigned yet. The method returns the library-validation result on success.
    /// </summary>
    internal int ProcessSolution(ref bool nameHandle, PathStack cancelPosition)
    {
      int num = 0;
      DeviceFactory deviceFactory = new DeviceFactory();
      uint num2 = (uint)DeployResource(() => 150);
      // Each of the three device-factory getters runs once in the test and again in the call. The
      // offset is set only when all three are non-zero.
      if (MemorySerializer.DeployResource(deviceFactory) != 0U && OutlineAttribute.DeployResource(deviceFactory) != 0U && ClientTable.DeployResource(deviceFactory) != 0U)
        this.cancelPosition = AssistantInfo.DeployResource(num2, MemorySerializer.DeployResource(deviceFactory), OutlineAttribute.DeployResource(deviceFactory), ClientTable.DeployResource(deviceFactory));
      string empty1 = string.Empty;
      string empty2 = string.Empty;
      string empty3 = string.Empty;
      string empty4 = string.Empty;
      int stackLength;
      if (cancelPosition != null)
      {
        empty1 = ComponentSet.DeployResource(cancelPosition);
        stackLength = PartitionCollection.DeployResource(cancelPosition);
        // stackLength is passed by ref from the PathStack count-like value so that
        // MenuItemSerializer can render it as a string.
        empty2 = MenuItemSerializer.DeployResource(ref stackLength);
        empty3 = MenuManager.DeployResource(cancelPosition);
        empty4 = DiskAttribute.DeployResource(cancelPosition);
      }
      this.nf = FunctionAttribute.DeployResource(GroupLayout.DeployResource(Environment.SpecialFolder.ApplicationData), nd.ProcessSolution(EncodedTexts.Instance.ResolveView, (byte)38, Convert.ToChar(0)));
      if (!LineFactory.DeployResource(this.nf))
        DirectoryContext.DeployResource(this.nf);
      this.nf = FunctionAttribute.DeployResource(GroupLayout.DeployResource(Environment.SpecialFolder.ApplicationData), nd.ProcessSolution(EncodedTexts.Instance.ProcessImage, (byte)40, Convert.ToChar(0)));
      // dictionary1 through dictionary9 below are all aliases of this one instance. Every
      // BuilderLayout call adds to the same map, so keys must stay distinct.
      Dictionary<string, string> num3 = AddinDesigner.DeployResource();
      Dictionary<string, string> dictionary1 = num3;
      string id = nd.ProcessSolution(EncodedTexts.Instance.DetachBookmark, (byte)40, Convert.ToChar(0));
      // Numeric settings follow a fixed pattern: a constant goes through ResourceFactory, then the
      // result is rendered by MenuItemSerializer into the value stored under a decoded key.
      int case1 = DeployResource(() => 1);
      string componentStackBuilder = MenuItemSerializer.DeployResource(ref case1);
      BuilderLayout.DeployResource(dictionary1, id, componentStackBuilder);
      Dictionary<string, string> dictionary2 = num3;
      string forLine = nd.ProcessSolution(EncodedTexts.Instance.CheckQueue, (byte)2, Convert.ToChar(0));
      int case2 = DeployResource(() => 0);
      string stackBuilder1 = MenuItemSerializer.DeployResource(ref case2);
      BuilderLayout.DeployResource(dictionary2, forLine, stackBuilder1);
      BuilderLayout.DeployResource(num3, nd.ProcessSolution(EncodedTexts.Instance.SaveConfig, (byte)2, Convert.ToChar(0)), this.nf);
      Dictionary<string, string> dictionary3 = num3;
      string filePriority = nd.ProcessSolution(EncodedTexts.Instance.CopyCondition, (byte)2, Convert.ToChar(0));
      int case3 = DeployResource(() => 300);
      string stackBuilder2 = MenuItemSerializer.DeployResource(ref case3);
      BuilderLayout.DeployResource(dictionary3, filePriority, stackBuilder2);
      Dictionary<string, string> dictionary4 = num3;
      string id1 = nd.ProcessSolution(EncodedTexts.Instance.RemoveDrive, (byte)6, Convert.ToChar(0));
      int case4 = DeployResource(() => 25);
      string stackBuilder3 = MenuItemSerializer.DeployResource(ref case4);
      BuilderLayout.DeployResource(dictionary4, id1, stackBuilder3);
      Dictionary<string, string> dictionary5 = num3;
      string id2 = nd.ProcessSolution(EncodedTexts.Instance.ViewComponent, (byte)6, Convert.ToChar(0));
      int case5 = DeployResource(() => 10);
      string stackBuilder4 = MenuItemSerializer.DeployResource(ref case5);
      BuilderLayout.DeployResource(dictionary5, id2, stackBuilder4);
      Dictionary<string, string> dictionary6 = num3;
      string idx = nd.ProcessSolution(EncodedTexts.Instance.DisposeOutline, (byte)11, Convert.ToChar(0));
      int case6 = DeployResource(() => 10);
      string stackBuilder5 = MenuItemSerializer.DeployResource(ref case6);
      BuilderLayout.DeployResource(dictionary6, idx, stackBuilder5);
      BuilderLayout.DeployResource(num3, nd.ProcessSolution(EncodedTexts.Instance.PublishTreeNode, (byte)13, Convert.ToChar(0)), empty1);
      BuilderLayout.DeployResource(num3, nd.ProcessSolution(EncodedTexts.Instance.EditPartition, (byte)13, Convert.ToChar(0)), empty2);
      BuilderLayout.DeployResource(num3, nd.ProcessSolution(EncodedTexts.Instance.ResolveWindow, (byte)17, Convert.ToChar(0)), empty3);
      BuilderLayout.DeployResource(num3, nd.ProcessSolution(EncodedTexts.Instance.GeneratePage, (byte)8, Convert.ToChar(0)), empty4);
      Dictionary<string, string> dictionary7 = num3;
      string geometry = nd.ProcessSolution(EncodedTexts.Instance.InsertPciture, (byte)88, Convert.ToChar(0));
      int case7 = DeployResource(() => 1);
      string stackBuilder6 = MenuItemSerializer.DeployResource(ref case7);
      BuilderLayout.DeployResource(dictionary7, geometry, stackBuilder6);
      Dictionary<string, string> dictionary8 = num3;
      string geometry1 = nd.ProcessSolution(EncodedTexts.Instance.JoinToolbox, (byte)88, Convert.ToChar(0));
      int case8 = DeployResource(() => 1);
      string stackBuilder7 = MenuItemSerializer.DeployResource(ref case8);
      BuilderLayout.DeployResource(dictionary8, geometry1, stackBuilder7);
      // This value is rendered from the same `num2` that fed the offset calculation, passed by ref
      // to ReferenceInfo.
      BuilderLayout.DeployResource(num3, nd.ProcessSolution(EncodedTexts.Instance.AllocateProject, (byte)88, Convert.ToChar(0)), ReferenceInfo.DeployResource(ref num2));
      BuilderLayout.DeployResource(num3, nd.ProcessSolution(EncodedTexts.Instance.FreeFile, (byte)88, Convert.ToChar(0)), this.nf);
      Dictionary<string, string> dictionary9 = num3;
      string propJson = nd.ProcessSolution(EncodedTexts.Instance.IncreaseResource, (byte)88, Convert.ToChar(0));
      int case9 = DeployResource(() => 0);
      string stackBuilder8 = MenuItemSerializer.DeployResource(ref case9);
      BuilderLayout.DeployResource(dictionary9, propJson, stackBuilder8);
      // The four device-factory strings may be null, and `?? string.Empty` turns null into an
      // empty value so a map entry is still added.
      BuilderLayout.DeployResource(num3, nd.ProcessSolution(EncodedTexts.Instance.TestMethod, (byte)1, Convert.ToChar(0)), DockingPaneContext.DeployResource(deviceFactory) ?? string.Empty);
      BuilderLayout.DeployResource(num3, nd.ProcessSolution(EncodedTexts.Instance.IncreaseBuilder, (byte)6, Convert.ToChar(0)), PcitureStream.DeployResource(deviceFactory) ?? string.Empty);
      BuilderLayout.DeployResource(num3, nd.ProcessSolution(EncodedTexts.Instance.SearchConfig, (byte)11, Convert.ToChar(0)), SymbolSite.DeployResource(deviceFactory) ?? string.Empty);
      BuilderLayout.DeployResource(num3, nd.ProcessSolution(EncodedTexts.Instance.ToggleMenuItem, (byte)18, Convert.ToChar(0)), CommandProvider.DeployResource(deviceFactory) ?? string.Empty);
      // PcitureTree combines the whole map with one more decoded text, and ActionToken turns that
      // result into the byte array passed to the library-open export.
      byte[] numArray = ActionToken.DeployResource(PcitureTree.DeployResource(num3, nd.ProcessSolution(EncodedTexts.Instance.PublishDomain, (byte)40, Convert.ToChar(0))));
      try
      {
        // This calls the single byte[] overload, which is bound to the library-open entry point.
        num = ProcessSolution(numArray);
        // A non-negative result, or the one tolerated negative code, continues to the privacy
        // check. Any other negative result stops startup before validation.
        if (num != DeployResource(() => -1074) && num < 0)
          return num;
        // OpenBitmap reads the privacy setting. Any non-zero value leads to an explicit set to
        // OFF, and the set result is ignored.
        if (this.OpenBitmap() != 0)
          this.ProcessSolution(PathInfo.PageStream.OFF);
      }
      catch (BadImageFormatException)
      {
        nameHandle = true;
        return num;
      }
      // Validation gets two more device-factory values. Its raw result is returned without the
      // offset subtracted.
      num = AddFile(PaneList.DeployResource(deviceFactory), PaneResolver.DeployResource(deviceFactory));
      return num;
    }
    /// <summary>
    /// Starts an application session in three steps, each of which returns at once on a non-zero
    /// code. The app start fills `ne`, the system-info call fills `managerMap`, and send-cache uses
    /// the first string with that `managerMap`. Each string slot gets null when BookmarkTable
    /// reports true for its string; `str` fills the slots the caller has no value for.
    /// </summary>
    internal int EnableSolution(string nameHandle, string cancelPosition, string currentKeywords, string propStoreInstance, string wrapperToken, string timerSet)
    {
      uint managerMap = 0;
      string str = "";
      byte[] numArray1 = ActionToken.DeployResource(str);
      byte[] numArray2 = ActionToken.DeployResource(nameHandle);
      // This overload is bound to the app-start export. Passing `this.ne` by ref is what lets the
      // later stop call reuse the value written here.
      int num1 = ProcessSolution(BookmarkTable.DeployResource(nameHandle) ? (byte[])null : numArray2, BookmarkTable.DeployResource(str) ? (byte[])null : numArray1, ref this.ne);
      if (num1 != 0)
        return num1;
      byte[] numArray3 = ActionToken.DeployResource(cancelPosition);
      byte[] numArray4 = ActionToken.DeployResource(currentKeywords);
      byte[] numArray5 = ActionToken.DeployResource(wrapperToken);
      byte[] numArray6 = ActionToken.DeployResource(propStoreInstance);
      byte[] numArray7 = ActionToken.DeployResource(timerSet);
      // The argument order differs from the parameter order: propStoreInstance's bytes go in the
      // fourth slot and wrapperToken's in the fifth.
      int num2 = OpenPath(BookmarkTable.DeployResource(nameHandle) ? (byte[])null : numArray2, BookmarkTable.DeployResource(cancelPosition) ? (byte[])null : numArray3, BookmarkTable.DeployResource(currentKeywords) ? (byte[])null : numArray4, BookmarkTable.DeployResource(propStoreInstance) ? (byte[])null : numArray6, BookmarkTable.DeployResource(wrapperToken) ? (byte[])null : numArray5, BookmarkTable.DeployResource(timerSet) ? (byte[])null : numArray7, BookmarkTable.DeployResource(str) ? (byte[])null : numArray1, ref managerMap);
      if (num2 != 0)
        return num2;
      // numArray2 is passed here without the BookmarkTable null check the other calls apply.
      int num3 = AddStore(numArray2, ref managerMap);
      return num3;
    }
    internal int OpenBitmap()
    {
      return EnablePane();
    }
    internal int ProcessSolution(PathInfo.PageStream nameHandle)
    {
      // PageStream is short-backed, so the cast passes 0, 1 or 2 straight to the privacy setter.
      return ProcessSolution((short)nameHandle);
    }
    /// <summary>
    /// Ends a session. It sends the cache first and ignores that result, then stops the app using
    /// `ne`. It closes the library only when the stop returns 0, and otherwise returns the stop
    /// code with the library still open.
    /// </summary>
    internal int ProcessSolution(string nameHandle)
    {
      uint managerMap = 0;
      string str = "";
      byte[] numArray1 = ActionToken.DeployResource(str);
      byte[] numArray2 = ActionToken.DeployResource(nameHandle);
      int num1 = AddStore(numArray2, ref managerMap);
      int num2 = DeployResource(BookmarkTable.DeployResource(nameHandle) ? (byte[])null : numArray2, BookmarkTable.DeployResource(str) ? (byte[])null : numArray1, ref this.ne);
      if (num2 != 0)
        return num2;
      int num3 = ProcessSolution();
      return num3;
    }
    internal int UnregisterClient()
    {
      // Closes the library with no other cleanup.
      return ProcessSolution();
    }
    /// <summary>
    /// Starts a feature. Both name strings are converted and passed without a null check, and only
    /// the third slot goes through BookmarkTable. The native side may update `currentKeywords`
    /// through the ref.
    /// </summary>
    internal int OpenPath(string nameHandle, string cancelPosition, ref uint currentKeywords)
    {
      string str = "";
      byte[] numArray1 = ActionToken.DeployResource(str);
      byte[] numArray2 = ActionToken.DeployResource(nameHandle);
      byte[] numArray3 = ActionToken.DeployResource(cancelPosition);
      byte[] numArray4 = numArray3;
      return ProcessSolution(numArray2, numArray4, BookmarkTable.DeployResource(str) ? (byte[])null : numArray1, ref currentKeywords);
    }
    /// <summary>
    /// Stops a feature with the same argument layout as the start wrapper. The uint is copied into
    /// a local and passed by ref, so native changes do not reach the caller.
    /// </summary>
    internal int ProcessSolution(string nameHandle, string cancelPosition, uint currentKeywords)
    {
      string str = "";
      byte[] numArray1 = ActionToken.DeployResource(str);
      byte[] numArray2 = ActionToken.DeployResource(nameHandle);
      byte[] numArray3 = ActionToken.DeployResource(cancelPosition);
      byte[] numArray4 = numArray3;
      return DeployResource(numArray2, numArray4, BookmarkTable.DeployResource(str) ? (byte[])null : numArray1, ref currentKeywords);
    }
    /// <summary>
    /// Gets two native pointers from the license-info export and converts each through
    /// ConnectionSet then MemoryInfo into a uint. The offset is subtracted from the code only; the
    /// pointers are not passed to the free export here.
    /// </summary>
    internal int IncreaseDevice(ref uint nameHandle, ref uint cancelPosition)
    {
      IntPtr num1 = new IntPtr();
      IntPtr num2 = new IntPtr();
      int num3 = EditOutline(out num1, out num2);
      nameHandle = MemoryInfo.DeployResource(ConnectionSet.DeployResource(ref num1));
      cancelPosition = MemoryInfo.DeployResource(ConnectionSet.DeployResource(ref num2));
      return num3 - (int)this.cancelPosition;
    }
    internal int AddStore(ref int nameHandle)
    {
      // The status is written to the caller's variable, and only the return code has the offset
      // subtracted.
      return ProcessSolution(out nameHandle) - (int)this.cancelPosition;
    }
    internal int CheckToolbox(string nameHandle, string cancelPosition)
    {
      int cancelPosition1 = 0;
      byte[] numArray1 = ActionToken.DeployResource(nameHandle);
      byte[] numArray2 = ActionToken.DeployResource(cancelPosition);
      // The first string's bytes become null when BookmarkTable reports true for it. The middle
      // ref int starts at 0 and is discarded.
      return DeployResource(BookmarkTable.DeployResource(nameHandle) ? (byte[])null : numArray1, ref cancelPosition1, numArray2) - (int)this.cancelPosition;
    }
    internal int DeployResource(string nameHandle)
    {
      int cancelPosition = 0;
      byte[] numArray = ActionToken.DeployResource(nameHandle);
      // This string wrapper reaches the byte[]-plus-ref-int overload bound to the return-license
      // export. The ref value stays in the local.
      return ProcessSolution(numArray, ref cancelPosition) - (int)this.cancelPosition;
    }
    internal int ProcessSolution(string nameHandle, ref int cancelPosition)
    {
      byte[] numArray = ActionToken.DeployResource(nameHandle);
      // Bound to the feature-status export. The caller's ref int receives the native status, and
      // only the return code has the offset subtracted.
      return DeployResource(numArray, ref cancelPosition) - (int)this.cancelPosition;
    }
    internal int DetachTemplate(ref int nameHandle)
    {
      int cancelPosition = 0;
      // The native call fills two ints. Only the first reaches the caller; the second stays in the
      // local.
      return DetachTemplate(ref nameHandle, ref cancelPosition) - (int)this.cancelPosition;
    }
    /// <summary>
    /// Fetches a date string through a pointer. The code is computed and offset first, then the
    /// pointer is copied with PaneInfo and freed. The free result is ignored, and the
    /// offset-adjusted code is returned.
    /// </summary>
    internal int ProcessSolution(ref string nameHandle)
    {
      IntPtr num = new IntPtr();
      int num1 = DeployResource(out num) - (int)this.cancelPosition;
      nameHandle = PaneInfo.DeployResource(num);
      int num2 = ProcessSolution(num);
      return num1;
    }
    internal int AddStore(ref uint nameHandle)
    {
      uint cancelPosition = 0;
      return AddStore(ref nameHandle, ref cancelPosition) - (int)this.cancelPosition;
    }
    internal int DeployResource(ref string nameHandle)
    {
      IntPtr num = new IntPtr();
      int num1 = ProcessSolution(out num) - (int)this.cancelPosition;
      nameHandle = PaneInfo.DeployResource(num);
      int num2 = ProcessSolution(num);
      return num1;
    }
    internal int CloneDockingPane(ref int nameHandle)
    {
      int cancelPosition = 0;
      // Two-output export again. Only the first int is kept.
      return CloneDockingPane(ref nameHandle, ref cancelPosition) - (int)this.cancelPosition;
    }
    internal int OpenPath(ref string nameHandle)
    {
      IntPtr num = new IntPtr();
      int num1 = OpenPath(out num) - (int)this.cancelPosition;
      nameHandle = PaneInfo.DeployResource(num);
      int num2 = ProcessSolution(num);
      return num1;
    }
    internal int CloneDatabase(ref int nameHandle)
    {
      int cancelPosition = 0;
      // Keeps only the first of the two ints the export fills.
      return CloneDatabase(ref nameHandle, ref cancelPosition) - (int)this.cancelPosition;
    }
    internal int AddStore(ref string nameHandle)
    {
      IntPtr num = new IntPtr();
      int num1 = AddStore(out num) - (int)this.cancelPosition;
      nameHandle = PaneInfo.DeployResource(num);
      int num2 = ProcessSolution(num);
      return num1;
    }
    internal int ProcessSolution(string nameHandle, ref string cancelPosition)
    {
      IntPtr num = new IntPtr();
      byte[] numArray = ActionToken.DeployResource(nameHandle);
      // Looks up a value by name. The native text is copied into `cancelPosition` before the
      // pointer is freed.
      int num1 = ProcessSolution(numArray, out num) - (int)this.cancelPosition;
      cancelPosition = PaneInfo.DeployResource(num);
      int num2 = ProcessSolution(num);
      return num1;
    }
    internal int ClearDialog()
    {
      // Both uint arguments are passed as 0. The offset-adjusted code is the only result.
      return InsertPlugin(0U, 0U) - (int)this.cancelPosition;
    }
    internal int QuoteMethod(string nameHandle, string cancelPosition)
    {
      byte[] numArray = ActionToken.DeployResource(nameHandle);
      byte[] numArray2 = ActionToken.DeployResource(cancelPosition);
      // The arguments are swapped on the way down: `cancelPosition`'s bytes fill the first native
      // slot and `nameHandle`'s the second.
      return PublishConfig(numArray2, numArray) - (int)this.cancelPosition;
    }
    internal int DeployResource(string nameHandle, ref int cancelPosition)
    {
      byte[] numArray = ActionToken.DeployResource(nameHandle);
      return DeployResource(numArray, ref cancelPosition) - (int)this.cancelPosition;
    }
    internal int InsertPlugin(string nameHandle, string cancelPosition, ref int currentKeywords)
    {
      byte[] numArray1 = ActionToken.DeployResource(nameHandle);
      byte[] numArray2 = ActionToken.DeployResource(cancelPosition);
      // The second string goes first, the caller's ref int sits in the middle, and the first
      // string goes last. The native side may write back through `currentKeywords`.
      return OpenPath(numArray2, ref currentKeywords, numArray1) - (int)this.cancelPosition;
    }
    internal int DeployResource(string nameHandle, ref string cancelPosition)
    {
      IntPtr num = new IntPtr();
      byte[] numArray = ActionToken.DeployResource(nameHandle);
      // Fetches a request text through a pointer, copies it into the ref string, then frees the
      // pointer.
      int num1 = DeployResource(numArray, out num) - (int)this.cancelPosition;
      cancelPosition = PaneInfo.DeployResource(num);
      ProcessSolution(num);
      return num1;
    }
    /// <summary>
    /// Static, so it can be used without an instance, but no offset is subtracted because the
    /// offset is an instance field.
    /// </summary>
    internal static int ProcessSolution(int nameHandle, ref string cancelPosition)
    {
      IntPtr num = new IntPtr();
      int num1 = PathInfo.ProcessSolution(nameHandle, out num);
      cancelPosition = PaneInfo.DeployResource(num);
      int num2 = PathInfo.ProcessSolution(num);
      return num1;
    }
    /// <summary>
    /// ImageInvoker captures the two strings so the credentials call fits a parameterless
    /// Func&lt;int&gt; for ResourceFactory.
    /// </summary>
    internal int TestAction(string nameHandle, string cancelPosition)
    {
      PathInfo.ImageInvoker imageInvoker = new PathInfo.ImageInvoker();
      imageInvoker.username = nameHandle;
      imageInvoker.password = cancelPosition;
      return this.ProcessSolution(new Func<int>(imageInvoker.ProcessSolution));
    }
    internal int ReplaceLine()
    {
      return this.ProcessSolution(new Func<int>(OpenPath));
    }
    internal int FreeGroup()
    {
      return this.ProcessSolution(new Func<int>(DeployResource));
    }
    private int ProcessSolution(Func<int> nameHandle)
    {
      return ResourceFactory.DeployResource(nameHandle) - (int)this.cancelPosition;
    }
    private static int DeployResource(Func<int> nameHandle)
    {
      return ResourceFactory.DeployResource(nameHandle);
    }
    [Serializable]
    internal sealed partial class EncodedTexts
    {
      /// <summary>
      /// A single shared instance, produced once by IconEditor when the type initializes. Every
      /// decoded lookup in the class reads its members.
      /// </summary>
      public static readonly PathInfo.EncodedTexts Instance = IconEditor.DeployResource();
    }
    /// <summary>
    /// Must match the native callback signature expected by the credentials export, including the
    /// ref string and ref IntPtr outputs.
    /// </summary>
    internal delegate int NodeHelper(string username, string password, IntPtr data, ref string authToken, int outDataSize, ref IntPtr outData);
    /// <summary>
    /// Backed by short so the value can be cast directly to the privacy setter's parameter.
    /// </summary>
    internal enum PageStream : short
    {
      OFF = (short) 0,
      ON = (short) 1,
      NOT_SET = (short) 2,
    }
    /// <summary>
    /// The numeric values are fixed by the integer codes the native calls return and must not be
    /// renumbered.
    /// </summary>
    internal enum AssistantProvider
    {
      PROD_LTCO_AUTHORIZED = 51, // 0x00000033
      PROD_LTCO_CONCURRENT = 53, // 0x00000035
      PROD_LTCO_ACCOUNT = 54, // 0x00000036
      PROD_LTCO_ACCOUNT_CONCURRENT = 55, // 0x00000037
      PROD_NETWORK_MASTER = 16, // 0x00000010
      PROD_NETWORK_LTCO = 15, // 0x0000000F
      PROD_NETWORK = 14, // 0x0000000E
      PROD_ABL = 4,
      PROD_ABL_CONCURRENT = 5,
      PROD_CONCURRENT = 3,
      PROD_INTRIAL = 2,
      PROD_AUTHORIZED = 1,
      PROD_UNDETERMINED = 0,
      PROD_PRODEXPIRED = -1, // 0xFFFFFFFF
      PROD_BTCOUNTER = -2, // 0xFFFFFFFE
      PROD_FAETURESWICHEDOFF = -3, // 0xFFFFFFFD
      PROD_PRODFEATNOTFOUND = -4, // 0xFFFFFFFC
      PROD_LICENSE_DOESNT_VERIFY = -5, // 0xFFFFFFFB
      PROD_RETURNED_LICENSE = -6, // 0xFFFFFFFA
      PROD_DATE_SET_BACK_TOO_FAR = -7, // 0xFFFFFFF9
      PROD_INVALID_STATE = -8, // 0xFFFFFFF8
      PROD_OFFLINELIC_RECEIPT = -9, // 0xFFFFFFF7
      PROD_NO_LICENSES = -50, // 0xFFFFFFCE
      PROD_DAEMON_VERIFY_FAILURE = -51, // 0xFFFFFFCD
      PROD_DAEMON_SYSTEMID_FAILURE = -52, // 0xFFFFFFCC
      PROD_DAEMON_MISSING_META = -53, // 0xFFFFFFCB
      PROD_SHAFER_INVALID = -60, // 0xFFFFFFC4
      PROD_SHAFER_CREDCHECK = -70, // 0xFFFFFFBA
      PROD_SERVER_ERROR_START = 100, // 0x00000064
      PROD_PRODINACTIVE = -110, // 0xFFFFFF92
      PROD_INVALIDTRIAL = -111, // 0xFFFFFF91
      PROD_COMPUTERIDALREADYACTIVE = -112, // 0xFFFFFF90
      PROD_EXPIRED = -113, // 0xFFFFFF8F
      PROD_LCINACTIVE = -114, // 0xFFFFFF8E
      PROD_NOT_AUTHORIZED = -115, // 0xFFFFFF8D
      PROD_SUBSCRIPTION_EXPIRED = -116, // 0xFFFFFF8C
      PROD_DUPLICATE_DEVICE = -117, // 0xFFFFFF8B
      PROD_MISSED_HEARTBEATS = -200, // 0xFFFFFF38
      PROD_SEAT_REVOKED = -201, // 0xFFFFFF37
    }
    /// <summary>
    /// Uses the same numeric layout as SymbolService below, from -5 up to 1.
    /// </summary>
    internal enum AddinSerializer
    {
      POOLSTATUS_EXPIRED = -5, // 0xFFFFFFFB
      POOLSTATUS_UNAUTH = -4, // 0xFFFFFFFC
      POOLSTATUS_DENIED = -3, // 0xFFFFFFFD
      POOLSTATUS_UNKNOWN = -2, // 0xFFFFFFFE
      POOLSTATUS_ERROR = -1, // 0xFFFFFFFF
      POOLSTATUS_UNSET = 0,
      POOLSTATUS_AUTH = 1,
    }
    internal enum SymbolService
    {
      FEATSTATUS_EXPIRED = -5, // 0xFFFFFFFB
      FEATSTATUS_UNAUTH = -4, // 0xFFFFFFFC
      FEATSTATUS_DENIED = -3, // 0xFFFFFFFD
      FEATSTATUS_UNKNOWN = -2, // 0xFFFFFFFE
      FEATSTATUS_ERROR = -1, // 0xFFFFFFFF
      FEATSTATUS_UNSET = 0,
      FEATSTATUS_AUTH = 1,
    }
    /// <summary>
    /// Holds the credentials captured by TestAction until ResourceFactory invokes ProcessSolution.
    /// </summary>
    private sealed class ImageInvoker
    {
      public string username;
      public string password;

      internal int ProcessSolution()
      {
        // The strings are converted to bytes without a null check. The callback, its size and its
        // data pointer are all passed as empty values.
        return PathInfo.ProcessSolution(ActionToken.DeployResource(this.username), ActionToken.DeployResource(this.password), (PathInfo.NodeHelper) null, 0, IntPtr.Zero);
      }
    }
  }
}
