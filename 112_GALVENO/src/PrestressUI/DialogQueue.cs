/*
 * Forwards a fixed set of static calls to a type that is located and loaded at run time and then
 * invoked through reflection. The first call to Invoke resolves that type once under a lock and
 * caches it in handlerType. Each public Do method passes its method name and boxed arguments
 * through Invoke and unboxes the result as int. Every name is obtained through ResolveString
 * rather than written inline.
 */
using System;
using System.Reflection;

namespace GALVENO.PrestressUI
{
  internal static class DialogQueue
  {
    /// <summary>
    /// Caches the resolved type after the first successful lookup. It stays null if resolution
    /// throws, so the next call tries again.
    /// </summary>
    private static object handlerType;
    private static readonly object syncRoot = ControlList.ReplaceMenuItem();

    private static object Invoke(
      string methodName,
      object[] arguments)
    {
      // Double-checked locking: the outer test skips the lock once the type is cached, and the
      // inner test stops a thread that waited on the lock from resolving the type a second time.
      if (DialogQueue.handlerType == null)
      {
        lock (DialogQueue.syncRoot)
        {
          if (DialogQueue.handlerType == null)
          {
            UriBuilder uriBuilder = ActivatorEventArgs.ReplaceMenuItem(ProjectToken.ReplaceMenuItem(ResourceOptions.ReplaceMenuItem()));
            string type = ClientTable.ReplaceMenuItem(DomainScope.ReplaceMenuItem(DiskTree.ReplaceMenuItem(StreamList.ReplaceMenuItem(uriBuilder), DatabaseAttribute.ReplaceMenuItem(uriBuilder))));
            string alternateName = DialogQueue.ResolveString(() => StubDictionary.ReplaceMenuItem(245));
            string folderName = DialogQueue.ResolveString(() => StubDictionary.ReplaceMenuItem(260));
            string parameters = DialogQueue.ResolveString(() => StubDictionary.ReplaceMenuItem(267));
            Assembly assembly;
            // The flag chooses which of two name strings goes into DeviceScope; every other input
            // to the assembly lookup is the same in both branches.
            if (DeploymentHelper.ReplaceMenuItem())
              assembly = ViewQueue.ReplaceMenuItem(DeviceScope.ReplaceMenuItem(type, DialogQueue.ResolveString(() => StubDictionary.ReplaceMenuItem(290)), folderName, parameters));
            else
              assembly = ViewQueue.ReplaceMenuItem(DeviceScope.ReplaceMenuItem(type, DialogQueue.ResolveString(() => StubDictionary.ReplaceMenuItem(290)), folderName, alternateName));
            DialogQueue.handlerType = (object) PathLoader.ReplaceMenuItem(assembly, DirectoryEventArgs.ReplaceMenuItem(DialogQueue.ResolveString(() => StubDictionary.ReplaceMenuItem(305)), folderName, DialogQueue.ResolveString(() => StubDictionary.ReplaceMenuItem(318))));
          }
        }
      }
      // Looks up the method by name among the type's public static members only, then passes that
      // method, handlerType and the arguments to ServerTree; the result comes back as an object.
      return ServerTree.ReplaceMenuItem(Disk.ReplaceMenuItem(AssemblyCollection.ReplaceMenuItem(DialogQueue.handlerType), methodName, BindingFlags.Static | BindingFlags.Public), DialogQueue.handlerType, arguments);
    }

    /// <summary>
    /// Each wrapper's int cast requires the target method to return a boxed int; a null or any
    /// other type throws.
    /// </summary>
    public static int DoInitialize(string product, string ver, string storage) => (int) DialogQueue.Invoke(DialogQueue.ResolveString(() => StubDictionary.ReplaceMenuItem(325)), new object[3]
    {
      (object) product,
      (object) ver,
      (object) storage
    });

    public static int DoPhdl_SAC(int arg) => (int) DialogQueue.Invoke(DialogQueue.ResolveString(() => StubDictionary.ReplaceMenuItem(350)), new object[1]
    {
      (object) arg
    });

    /// <summary>
    /// A null argument array is passed for target methods that take no parameters.
    /// </summary>
    public static int DoPhdl_StaCS() => (int) DialogQueue.Invoke(DialogQueue.ResolveString(() => StubDictionary.ReplaceMenuItem(371)), (object[]) null);

    public static int DoPhdl_StoCS() => (int) DialogQueue.Invoke(DialogQueue.ResolveString(() => StubDictionary.ReplaceMenuItem(396)), (object[]) null);

    public static int DoPhdl_SDOTF() => (int) DialogQueue.Invoke(DialogQueue.ResolveString(() => StubDictionary.ReplaceMenuItem(421)), (object[]) null);

    public static int DoPhdl_SDOTFA() => (int) DialogQueue.Invoke(DialogQueue.ResolveString(() => StubDictionary.ReplaceMenuItem(446)), (object[]) null);

    public static int DoPhdl_RAIW(string msg, bool overwrite) => (int) DialogQueue.Invoke(DialogQueue.ResolveString(() => StubDictionary.ReplaceMenuItem(473)), new object[2]
    {
      (object) msg,
      (object) overwrite
    });

    public static int DoPhdl_RVLIW(string msg, bool overwrite) => (int) DialogQueue.Invoke(DialogQueue.ResolveString(() => StubDictionary.ReplaceMenuItem(496)), new object[2]
    {
      (object) msg,
      (object) overwrite
    });

    public static int DoPhdl_RPLIW(string msg, string name, bool overwrite) => (int) DialogQueue.Invoke(DialogQueue.ResolveString(() => StubDictionary.ReplaceMenuItem(521)), new object[3]
    {
      (object) msg,
      (object) name,
      (object) overwrite
    });

    /// <summary>
    /// Passes the delegate itself, not its result, so the lookup runs only when RegistryInfo
    /// invokes it.
    /// </summary>
    private static string ResolveString(Func<string> source) => RegistryInfo.ReplaceMenuItem(source);
  }
}
