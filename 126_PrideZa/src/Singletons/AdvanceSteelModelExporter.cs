/*
 * Turns a selection in an Advance Steel model into a connection data contract. The constructor
 * stores the design code and, if needed, creates a WPF application with a hidden host window. It
 * also registers an assembly-resolve handler, which Dispose removes, so instances should be
 * disposed. GetConnectionData calls GetSelection, which must pass a license check before any
 * tracking setup or selection happens, and converts any non-null result. CollectConnectionData
 * instead adds the beams of a given selection before the same conversion. The tracking object and
 * the install directory are static and shared by every instance.
 */
namespace Singletons
{
  internal partial class AdvanceSteelModelExporter : System.IDisposable
  {
    /// <summary>
    /// Set by the first Dispose(bool) call, so the resolve handler is unhooked at most once.
    /// </summary>
    private bool disposed;
    /// <summary>
    /// Created by the first GetSelection call that passes the license check, then reused by every
    /// later call and instance.
    /// </summary>
    private static SyneLin.WsBase.ApplicationTracking applicationTracking;
    private SyneLin.WsLibCssService.CodeType designCode;
    private static string ideaInstallDir;
    private PrideZa.Diagnostics.IIdeaLogger logger = SingletonHolder0823.Invoke(ResourceStrings.GetString(253), default(PrideZa.Diagnostics.LoggerCreationOptions));
    [System.Serializable]
    internal sealed partial class DelegateCache
    {
      public static readonly DelegateCache Instance = InstanceHolder1375.Invoke();
      /// <summary>
      /// Both loaders start null and are filled on first use in GetSelection through the
      /// null-coalescing assignment, so later calls reuse the same delegate.
      /// </summary>
      public static System.Func<byte[]> PayloadLoader;
      public static System.Func<byte[]> FallbackLoader;
    }
    internal AdvanceSteelModelExporter(SyneLin.WsLibCssService.CodeType code)
    {
      InstanceHolder001.Invoke(this, code);
      // The setup below runs only when this call returns null, so an existing application is left
      // untouched.
      if (InstanceHolder0283.Invoke() == null)
      {
        // The new Application is not held in a variable; the next line reads it back through the
        // same call that returned null just before.
        new System.Windows.Application();
        System.Windows.Application application = InstanceHolder0283.Invoke();
        // The host window gets WindowStyle.None, two settings of 0.0 and three boolean settings,
        // and is then handed to the application.
        System.Windows.Window hostWindow = new System.Windows.Window();
        SingletonHolder1023.Call(hostWindow, 0.0d);
        InstanceHolder0802.Call(hostWindow, 0.0d);
        InstanceHolder85.Call(hostWindow, false);
        StaticHolder012.Call(hostWindow, System.Windows.WindowStyle.None);
        StaticHolder088.Call(hostWindow, false);
        InstanceHolder0953.Call(hostWindow, true);
        InstanceHolder094.Call(application, hostWindow);
      }
      InstanceHolder100.Invoke(InstanceHolder066.Invoke(FileLocator.Call(InstanceHolder116.Invoke())));
      // Dispose unhooks this with a new delegate over the same static method, which delegate
      // equality matches.
      SingletonHolder0552.Call(InstanceHolder0723.Invoke(), new System.ResolveEventHandler(OnAssemblyResolve));
    }
    internal SyneLin.WsLibCssService.CodeType DesignCode { get { return designCode; } set { designCode = value; } }
    /// <summary>
    /// The same key is used to set up tracking and in the log entry written by every successful
    /// GetSelection.
    /// </summary>
    internal static string GetTrackingKey()
    {
      return ResourceStrings.GetString(109);
    }
    internal static string GetLocalDataDirectory()
    {
      return StaticHolder100.Invoke(InstanceHolder109.Invoke(System.Environment.SpecialFolder.LocalApplicationData), ResourceStrings.GetString(122));
    }
    internal static string GetSessionDataDirectory()
    {
      // The session directory is nested under the local data directory and named by a value's
      // ToString text.
      return StaticHolder100.Invoke(GetLocalDataDirectory(), InstanceHolder071.Invoke().ToString());
    }
    public string GetDesignCodeName()
    {
      return InstanceHolder1273.Call(MenuBuilder.Call(StaticHolder061.Invoke()));
    }
    /// <summary>
    /// Both flags are passed unchanged to the final GetSelection call.
    /// </summary>
    internal PrideZa.CADCommon.SelectionDescriptor GetSelection(bool firstFlag = false, bool secondFlag = false)
    {
      // Filled by ref in the license query; it stays null if the query does not set it.
      object licenseState = null;
      InstanceHolder94.Call(logger, ResourceStrings.GetString(137), null);
      ByteArrayDecoder decoder = new ByteArrayDecoder();
      try
      {
        SingletonHolder0953.Invoke(PrideZa.License.Tools.LicenseObjectFactory.CreateInstance<PrideZa.License.Seat.ISeatStatusProvider>(), null);
        StaticHolder110.Call(InstanceHolder542.Call(InstanceHolder772.Invoke()), 1034, ref licenseState);
        // A null or zero state counts as unlicensed. The exception thrown here is caught by the
        // catch below, as is any failure in the query or the uint cast, and each of these ends in
        // the fallback message and a null return.
        if (licenseState == null || (uint) licenseState == 0u)
        {
          throw SingletonHolder0422.Invoke(decoder.Decode(AdvanceSteelModelExporter.DelegateCache.PayloadLoader ?? (AdvanceSteelModelExporter.DelegateCache.PayloadLoader = new System.Func<byte[]>(AdvanceSteelModelExporter.DelegateCache.Instance.GetPayload)), 0, '\0'));
        }
      }
      catch (System.Exception)
      {
        InstanceHolder0463.Invoke(decoder.Decode(AdvanceSteelModelExporter.DelegateCache.FallbackLoader ?? (AdvanceSteelModelExporter.DelegateCache.FallbackLoader = new System.Func<byte[]>(AdvanceSteelModelExporter.DelegateCache.Instance.GetFallbackPayload)), 0, '\0'));
        return null;
      }
      // Tracking is set up only after the license check has passed.
      if (applicationTracking == null)
      {
        applicationTracking = StaticHolder096.Invoke(ResourceStrings.GetString(178));
        InstanceHolder1013.Call(applicationTracking, GetTrackingKey());
      }
      InstanceHolder1073.Call(logger, StaticHolder122.Invoke(GetTrackingKey(), null, 0), null, null);
      return SingletonHolder011.Invoke().GetSelection(firstFlag, secondFlag);
    }
    /// <summary>
    /// Returns null without converting when GetSelection returns null, for example after a failed
    /// license check.
    /// </summary>
    internal ConModeler.Data.ConDataContract GetConnectionData(bool firstFlag = false)
    {
      PrideZa.CADCommon.SelectionDescriptor selection = GetSelection(firstFlag);
      if (selection == null)
      {
        return null;
      }
      return ConvertSelectionToModel(selection);
    }
    internal ConModeler.Data.ConDataContract CollectConnectionData(PrideZa.CADCommon.SelectionDescriptor selection)
    {
      InstanceHolder024.Call(selection, InstanceHolder1232.Invoke());
      // The list enumerator is a struct, so it is passed and advanced by ref; the finally block
      // disposes it even if a call in the loop throws.
      System.Collections.Generic.List<Autodesk.AdvanceSteel.CADLink.Database.ObjectId>.Enumerator enumerator = StaticHolder098.Call(InstanceHolder121.Call(selection));
      try
      {
        while (InstanceHolder1382.Invoke(ref enumerator))
        {
          Autodesk.AdvanceSteel.CADLink.Database.ObjectId objectId = InstanceHolder070.Invoke(ref enumerator);
          System.IntPtr objectPointer = SingletonHolder0013.Call(objectId);
          Autodesk.AdvanceSteel.CADAccess.FilerObject filerObject = InstanceHolder0343.Invoke(objectId);
          // Objects that compare equal to null are skipped.
          if (!StaticHolder116.Invoke(filerObject, null))
          {
            Autodesk.AdvanceSteel.CADAccess.FilerObject.eObjectType objectType = InstanceHolder075.Call(filerObject);
            // Only straight beams, compound straight beams and poly beams are added to the
            // selection, all by the same call; any other object type is ignored.
            switch (objectType)
            {
              case Autodesk.AdvanceSteel.CADAccess.FilerObject.eObjectType.kStraightBeam:
                Autodesk.AdvanceSteel.Modelling.Beam beam = filerObject as Autodesk.AdvanceSteel.Modelling.Beam;
                SingletonHolder006.Call(InstanceHolder1204.Call(selection), beam);
                break;
              case Autodesk.AdvanceSteel.CADAccess.FilerObject.eObjectType.kCompoundStraightBeam:
                Autodesk.AdvanceSteel.Modelling.CompoundStraightBeam compoundBeam = filerObject as Autodesk.AdvanceSteel.Modelling.CompoundStraightBeam;
                SingletonHolder006.Call(InstanceHolder1204.Call(selection), compoundBeam);
                break;
              case Autodesk.AdvanceSteel.CADAccess.FilerObject.eObjectType.kPolyBeam:
                Autodesk.AdvanceSteel.Modelling.PolyBeam polyBeam = filerObject as Autodesk.AdvanceSteel.Modelling.PolyBeam;
                SingletonHolder006.Call(InstanceHolder1204.Call(selection), polyBeam);
                break;
            }
          }
        }
      }
      finally
      {
        enumerator.Dispose();
      }
      return ConvertSelectionToModel(selection);
    }
    internal ConModeler.Data.ConDataContract ConvertSelectionToModel(PrideZa.CADCommon.SelectionDescriptor selection)
    {
      PrideZa.AdvanceSteel.AdvanceSteelToIOM converter = InstanceHolder034.Invoke();
      // Each of the three id tables is set from its own TimerWheel call before any conversion
      // happens.
      converter.ConversionPointIdTable = TimerWheel.Invoke();
      converter.ConversionSelectionIdTable = TimerWheel.Invoke();
      converter.ConversionMemberIdTable = TimerWheel.Invoke();
      // The design code is mapped to a country name, and that name is turned into a CountryCode
      // value through the enum's type handle.
      SyneLin.OpenModel.CountryCode countryCode = (SyneLin.OpenModel.CountryCode) InstanceHolder19.Invoke(InstanceHolder152.Invoke(typeof(SyneLin.OpenModel.CountryCode).TypeHandle), CountryCodeParser.ToCountryName(SingletonHolder0712.Invoke(this)));
      SyneLin.OpenModel.OpenModel openModel = SingletonHolder0673.Call(converter, countryCode);
      SyneLin.OpenModel.Result.OpenModelResult createdResult = SingletonHolder0462.Invoke();
      // createdResult, resultToFill and openModelResult all refer to the same result, so the
      // member results attached through resultToFill are part of the result passed on at the end.
      SyneLin.OpenModel.Result.OpenModelResult resultToFill = createdResult;
      System.Collections.Generic.List<SyneLin.OpenModel.Result.ResultOnMembers> memberResults = InstanceHolder027.Invoke();
      SingletonHolder0413.Call(memberResults, InstanceHolder992.Invoke());
      VoiceAllocator.Call(resultToFill, memberResults);
      SyneLin.OpenModel.Result.OpenModelResult openModelResult = createdResult;
      SingletonHolder0103.Call(converter, openModel, selection);
      System.Collections.Generic.IList<System.Tuple<string, string, string, string>> connectionRows = null;
      System.Collections.Generic.IList<System.Tuple<string, string, string>> connectionItems = null;
      System.Reflection.Assembly serviceAssembly = SingletonHolder1142.Invoke(ResourceStrings.GetString(207));
      // The self-hosted flag is set before the service instance is obtained.
      SyneLin.ConnectionService.Service.ConnectionSrvSingleton.IsSelfHosted = true;
      SyneLin.ConnectionService.Service.ConnectionSrv service = InstanceHolder44.Invoke();
      try
      {
        // Both queries send the open model through the same two calls. The finally block closes
        // the service even if a query throws, and the exception then propagates.
        connectionRows = InstanceHolder0863.Call(service, InstanceHolder009.Call(SingletonHolder0522.Call(openModel)));
        connectionItems = InstanceHolder078.Call(service, InstanceHolder009.Call(SingletonHolder0522.Call(openModel)));
      }
      finally
      {
        if (service != null)
        {
          InstanceHolder322.Call(service);
        }
      }
      // The rows and items returned by the service are merged into the open model before the final
      // conversion.
      openModel = InstanceHolder25.Call(SingletonHolder0053.Invoke(openModel, connectionRows, connectionItems));
      // Zero, nulls and a default American subcode fill the remaining arguments.
      return SingletonHolder0442.Call(SingletonHolder0242.Invoke(), openModel, openModelResult, 0, null, default(SyneLin.WsLibCssService.AmericanSubcode), null);
    }
    /// <summary>
    /// Builds a file path from a directory and the requested assembly's name plus a suffix, and
    /// loads that file only if the existence check passes. Any exception, or a missing file,
    /// returns null so the runtime can go on with its normal resolution failure.
    /// </summary>
    static private System.Reflection.Assembly OnAssemblyResolve(object sender, System.ResolveEventArgs args)
    {
      try
      {
        System.Reflection.AssemblyName assemblyName = StaticHolder130.Invoke(InstanceHolder114.Call(args));
        string assemblyPath = StaticHolder100.Invoke(InstanceHolder0032.Invoke(), SingletonHolder094.Invoke(PageBuffer.Call(assemblyName), ResourceStrings.GetString(244)));
        if (SingletonHolder0122.Invoke(assemblyPath))
        {
          return SingletonHolder0882.Invoke(assemblyPath);
        }
      }
      catch (System.Exception)
      {
      }
      return null;
    }
    /// <summary>
    /// Static, so one value is shared across all exporters.
    /// </summary>
    public static string IdeaInstallDir { get { return ideaInstallDir; } set { ideaInstallDir = value; } }
    public void Dispose()
    {
      Dispose(true);
      // Called only after Dispose(true) has unhooked the handler.
      SingletonHolder1412.Invoke(this);
    }
    private void Dispose(bool disposing)
    {
      // Later calls do nothing once disposed is set.
      if (! disposed)
      {
        if (disposing)
        {
          InstanceHolder0692.Call(InstanceHolder0723.Invoke(), new System.ResolveEventHandler(OnAssemblyResolve));
        }
        disposed = true;
      }
    }
  }
}
