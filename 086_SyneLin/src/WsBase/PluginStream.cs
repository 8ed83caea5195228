/*
 * Forwards calls to a plug-in assembly that is loaded at run time from beside this assembly,
 * picking the x64 or x86 file by process bitness. On first use, AppManager loads the assembly
 * under a lock, creates one instance of the plug-in type and caches it in a static field shared by
 * all callers. Each Do method then invokes a public static member of that instance's type by name
 * through reflection, passes its arguments by position and unboxes the result as int. DoInitialize
 * is a wrapper like the others, and the code enforces no call order.
 */
using System;
using System.Linq;
using System.IO;
using SyneLin.WsBaseCore.Documents;
using SyneLin.WsBaseCore;
using SyneLin.WsBasicTypes;

namespace SyneLin.WsBase
{
  internal static class PluginStream
  {
      /// <summary>
      /// Cached plug-in instance; it is null until the first successful load and is then reused for
      /// the life of the process.
      /// </summary>
      private static object m_currentDisableAction;
      /// <summary>
      /// Guards the one-time load, so concurrent first calls create only one instance.
      /// </summary>
      private static readonly object m_lock = new object();

      /// <summary>
      /// The path pieces are joined as folder, part and file below this assembly's directory;
      /// PluginPart also forms the middle of the type name.
      /// </summary>
      private const string PluginFolder = "<plugin-folder>";
      private const string PluginPart = "<plugin-part>";
      private const string PluginFile32 = "<plugin-file-x86>";
      private const string PluginFile64 = "<plugin-file-x64>";
      private const string PluginTypePrefix = "<plugin-type-prefix>";
      private const string PluginTypeSuffix = "<plugin-type-suffix>";

    /// <summary>
    /// The instance serves only to find its runtime type; InvokeMember gets a null target because
    /// the member is static, and the member must return an int for the cast to succeed.
    /// </summary>
    public static int DoInitialize(string product, string ver, string storage)
    {
      return (int)AppManager().GetType().InvokeMember("InitializePhdlInterface", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.InvokeMethod,
                                              null, null, new object[]{product, ver, storage});
    }

    /// <summary>
    /// A missing member or a signature mismatch makes InvokeMember throw MissingMethodException,
    /// and exceptions thrown by the member arrive wrapped in TargetInvocationException.
    /// </summary>
    public static int DoPhdl_SAC(int arg)
    {
      return (int)AppManager().GetType().InvokeMember("Phdl_SAC", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.InvokeMethod,
                        null, null, new object[]{arg});
    }

    /// <summary>
    /// A member without arguments gets null as its argument array.
    /// </summary>
    public static int DoPhdl_StaCS()
    {
      return (int)AppManager().GetType().InvokeMember("Phdl_StaCS", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.InvokeMethod,
                          null, null, null);
    }

    public static int DoPhdl_StoCS()
    {
      return (int)AppManager().GetType().InvokeMember("Phdl_StoCS", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.InvokeMethod,
                          null, null, null);
    }

    public static int DoPhdl_SDOTF()
    {
      return (int)AppManager().GetType().InvokeMember("Phdl_SDOTF", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.InvokeMethod,
                          null, null, null);
    }

    public static int DoPhdl_SDOTFA()
    {
      return (int)AppManager().GetType().InvokeMember("Phdl_SDOTFA", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.InvokeMethod,
                          null, null, null);
    }

    /// <summary>
    /// Arguments are matched by position, so the order msg then overwrite must match the plug-in
    /// member.
    /// </summary>
    public static int DoPhdl_RAIW(string msg, bool overwrite)
    {
      return (int)AppManager().GetType().InvokeMember("Phdl_RAIW", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.InvokeMethod,
                          null, null, new object[]{msg, overwrite});
    }

    public static int DoPhdl_RVLIW(string msg, bool overwrite)
    {
      return (int)AppManager().GetType().InvokeMember("Phdl_RVLIW", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.InvokeMethod,
                          null, null, new object[]{msg, overwrite});
    }

    public static int DoPhdl_RPLIW(string msg, string name, bool overwrite)
    {
      return (int)AppManager().GetType().InvokeMember("Phdl_RPLIW", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.InvokeMethod,
                          null, null, new object[]{msg, name, overwrite});
    }

        /// <summary>
        /// Returns the plug-in object, loading its assembly on first use
        /// </summary>
        /// <returns></returns>
        private static object AppManager()
        {
            // Once the plug-in is loaded this check skips the lock; it is repeated inside the lock
            // because another thread may have finished loading in the meantime.
            if (m_currentDisableAction == null)
            {
                object l = m_lock;
                bool bisLockAcquired = false;
                try
                {
                    // Enter sets the flag only once the lock is held, so the finally releases the
                    // lock only when it was taken.
                    System.Threading.Monitor.Enter(l, ref bisLockAcquired);
                    if (m_currentDisableAction == null)
                    {
                        UriBuilder uri = new UriBuilder(System.Reflection.Assembly.GetExecutingAssembly().CodeBase);
                        string folder = Path.GetDirectoryName(Uri.UnescapeDataString(uri.Path + uri.Fragment));

                        System.Reflection.Assembly assembly;
                        if (Environment.Is64BitProcess)
                        {
                            assembly = System.Reflection.Assembly.LoadFrom(Path.Combine(folder, PluginFolder, PluginPart, PluginFile64));
                        }
                        else
                        {
                            assembly = System.Reflection.Assembly.LoadFrom(Path.Combine(folder, PluginFolder, PluginPart, PluginFile32));
                        }

                        // If the type is not found, CreateInstance returns null, so the field
                        // stays null and the next call tries the load again.
                        m_currentDisableAction = assembly.CreateInstance(string.Concat(PluginTypePrefix, PluginPart, PluginTypeSuffix));
                    }
                }
                finally
                {
                    if (bisLockAcquired) { System.Threading.Monitor.Exit(l); }
                }
            }

            return m_currentDisableAction;
        }
    }
}
