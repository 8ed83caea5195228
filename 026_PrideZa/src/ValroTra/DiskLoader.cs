/*
 * Loads an assembly and resolves an object from it once, then forwards each public Do* wrapper to
 * a public static method of that object by name through reflection. InvokePlugin performs the load
 * on the first call under a lock and keeps the result in the static plugin field, which every
 * wrapper shares. Each wrapper supplies a method-name text and an argument array and casts the
 * returned object to int.
 */
namespace ValroTra;

using System;
using System.Reflection;

internal static class DiskLoader
{
    /// <summary>
    /// Shared by all wrappers; null until the first successful load, and written only inside the
    /// lock.
    /// </summary>
    private static object plugin;
    private static readonly object SyncRoot = new object();

    /// <summary>
    /// Double-checked locking: the outer test skips the lock once plugin is set, and the inner test
    /// stops a thread that waited on the lock from loading a second time. If any step throws,
    /// plugin stays null and the next call tries again.
    /// </summary>
    private static object InvokePlugin(string methodName, object[] args)
    {
        if (DiskLoader.plugin == null)
        {
            lock (SyncRoot)
            {
                if (DiskLoader.plugin == null)
                {
                    UriBuilder uri = PluginLayout.ToggleVector(FormHelper.ToggleVector(ProjectQueue.ToggleVector()));
                    string directory = WindowAttribute.ToggleVector(Toolbox.ToggleVector(PaneManager.ToggleVector(ContextEditor.ToggleVector(uri), ToolboxAttribute.ToggleVector(uri))));
                    string defaultFile = GetText(() => FileAttribute.ToggleVector(42519));
                    string name = GetText(() => FileAttribute.ToggleVector(42534));
                    string alternateFile = GetText(() => FileAttribute.ToggleVector(42541));
                    Assembly assembly;
                    // The branch selects only the file text; directory, the 42564 text and name
                    // are the same in both calls.
                    if (WindowContext.ToggleVector())
                    {
                        assembly = DockingPaneResolver.ToggleVector(ControlType.ToggleVector(directory, GetText(() => FileAttribute.ToggleVector(42564)), name, alternateFile));
                    }
                    else
                    {
                        assembly = DockingPaneResolver.ToggleVector(ControlType.ToggleVector(directory, GetText(() => FileAttribute.ToggleVector(42564)), name, defaultFile));
                    }
                    // Assigned only after the assembly load and lookup return, so a failure leaves
                    // the field null.
                    DiskLoader.plugin = IconLayout.ToggleVector(assembly, FunctionQueue.ToggleVector(GetText(() => FileAttribute.ToggleVector(42579)), name, GetText(() => FileAttribute.ToggleVector(42592))));
                }
            }
        }
        // The method is looked up again on every call with Static and Public flags, and plugin is
        // passed as the target along with args.
        return MethodService.ToggleVector(DeploymentLoader.ToggleVector(NetworkLayout.ToggleVector(DiskLoader.plugin), methodName, BindingFlags.Static | BindingFlags.Public), DiskLoader.plugin, args);
    }

    /// <summary>
    /// The array order product, ver, storage must match the target method's parameter list; a
    /// non-int result makes the cast throw InvalidCastException.
    /// </summary>
    public static int DoInitialize(string product, string ver, string storage)
            => (int)InvokePlugin(GetText(() => FileAttribute.ToggleVector(42599)), new object[] { product, ver, storage });

    public static int DoPhdl_SAC(int arg) => (int)InvokePlugin(GetText(() => FileAttribute.ToggleVector(42624)), new object[] { arg });

    /// <summary>
    /// A null argument array is passed for target methods that take no parameters.
    /// </summary>
    public static int DoPhdl_StaCS() => (int)InvokePlugin(GetText(() => FileAttribute.ToggleVector(42645)), null);

    public static int DoPhdl_StoCS() => (int)InvokePlugin(GetText(() => FileAttribute.ToggleVector(42670)), null);

    public static int DoPhdl_SDOTF() => (int)InvokePlugin(GetText(() => FileAttribute.ToggleVector(42695)), null);

    public static int DoPhdl_SDOTFA() => (int)InvokePlugin(GetText(() => FileAttribute.ToggleVector(42720)), null);

    public static int DoPhdl_RAIW(string msg, bool overwrite) => (int)InvokePlugin(GetText(() => FileAttribute.ToggleVector(42747)), new object[] { msg, overwrite });

    public static int DoPhdl_RVLIW(string msg, bool overwrite) => (int)InvokePlugin(GetText(() => FileAttribute.ToggleVector(42770)), new object[] { msg, overwrite });

    public static int DoPhdl_RPLIW(string msg, string name, bool overwrite) => (int)InvokePlugin(GetText(() => FileAttribute.ToggleVector(42795)), new object[] { msg, name, overwrite });

    /// <summary>
    /// Only invokes the delegate and returns its string.
    /// </summary>
    private static string GetText(Func<string> getter)
    {
        return getter();
    }
}
