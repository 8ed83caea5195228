/*
 * Forwards each public Do* call by reflection to a public static method of a type that lives in a
 * library assembly loaded at run time from the folder of the executing assembly. Every entry point
 * first runs a cached NameProvider delegate to get the target method name, then passes that name
 * and its boxed arguments to ShowMethod(string, object[]). That overload creates the library
 * object once, under a lock, choosing the file by process bitness, and keeps it in nodePosition;
 * later calls reuse it, look the method up on its runtime type, invoke it and return the result,
 * which the entry point unboxes to int. The shared state is nodePosition, the lock object and the
 * delegate caches on NameProvider.
 */
using FrameModeler.DataModel.Holders;
using System;
using SyneLin.OpenModel.Message;
using FrameModeler.GlobalSolution;
using System.Diagnostics;
using System.Reflection;
using PrideZa.Diagnostics;

namespace FrameModeler
{
  static class DiskConverter
  {
    /// <summary>
    /// Holds the object created from the loaded library; it is null until the first successful
    /// load, after which every forwarding call reuses it, and its runtime type is where the target
    /// methods are looked up.
    /// </summary>
    private static object nodePosition;
    /// <summary>
    /// Lock object, a plain new object, guarding the one-time creation of nodePosition; because it
    /// is private, only this class can lock on it.
    /// </summary>
    private static readonly object addressInstance = DomainType.RegisterFile();

    /// <summary>
    /// The initializer.
    /// </summary>
    /// <param name="product">The product.</param>
    /// <param name="ver">The version.</param>
    /// <param name="storage">The path to storage.</param>
    public static int DoInitialize(string product, string ver, string storage)
    {
      // The inner ShowMethod runs the cached delegate to get the method name, the outer one loads
      // the library if needed and invokes that method with the three arguments; unboxing to int
      // throws NullReferenceException on a null result and InvalidCastException on a non-int one.
      return (int)ShowMethod(ShowMethod(NameProvider.ProcessPathCache ?? (NameProvider.ProcessPathCache = new Func<string>(NameProvider.Instance.ProcessPath))), new object[] { product, ver, storage });
    }

    public static int DoPhdl_SAC(int arg)
    {
      // Same path as DoInitialize with one int argument; the delegate is created on the first call
      // and reused afterwards through the ?? assignment.
      return (int)ShowMethod(ShowMethod(NameProvider.ReplaceViewCache ?? (NameProvider.ReplaceViewCache = new Func<string>(NameProvider.Instance.ReplaceView))), new object[] { arg });
    }

    public static int DoPhdl_StaCS()
    {
      // Passes a null argument array, which MethodInfo.Invoke accepts for a method that takes no
      // parameters.
      return (int)ShowMethod(ShowMethod(NameProvider.EnablePartitionCache ?? (NameProvider.EnablePartitionCache = new Func<string>(NameProvider.Instance.EnablePartition))), (object[])null);
    }

    public static int DoPhdl_StoCS()
    {
      // Like DoPhdl_StaCS: no arguments, and the name comes from DetachPciture.
      return (int)ShowMethod(ShowMethod(NameProvider.DetachPcitureCache ?? (NameProvider.DetachPcitureCache = new Func<string>(NameProvider.Instance.DetachPciture))), (object[])null);
    }

    public static int DoPhdl_SDOTF()
    {
      // No arguments; the name comes from ChangeToolbox.
      return (int)ShowMethod(ShowMethod(NameProvider.ChangeToolboxCache ?? (NameProvider.ChangeToolboxCache = new Func<string>(NameProvider.Instance.ChangeToolbox))), (object[])null);
    }

    public static int DoPhdl_SDOTFA()
    {
      // No arguments; the name comes from ChangeOptions.
      return (int)ShowMethod(ShowMethod(NameProvider.ChangeOptionsCache ?? (NameProvider.ChangeOptionsCache = new Func<string>(NameProvider.Instance.ChangeOptions))), (object[])null);
    }

    public static int DoPhdl_RAIW(string msg, bool overwrite)
    {
      // Forwards a message and an overwrite flag; the bool is boxed into the object array, so the
      // target's parameters must be string then bool in that order.
      return (int)ShowMethod(ShowMethod(NameProvider.AttachContextCache ?? (NameProvider.AttachContextCache = new Func<string>(NameProvider.Instance.AttachContext))), new object[] { msg, overwrite });
    }

    public static int DoPhdl_RVLIW(string msg, bool overwrite)
    {
      // Same argument shape as DoPhdl_RAIW, with the name taken from NavigateTreeNode.
      return (int)ShowMethod(ShowMethod(NameProvider.NavigateTreeNodeCache ?? (NameProvider.NavigateTreeNodeCache = new Func<string>(NameProvider.Instance.NavigateTreeNode))), new object[] { msg, overwrite });
    }

    public static int DoPhdl_RPLIW(string msg, string name, bool overwrite)
    {
      // Forwards three arguments, message, name and flag, in that order to the method named by
      // DisconnectActivator.
      return (int)ShowMethod(ShowMethod(NameProvider.DisconnectActivatorCache ?? (NameProvider.DisconnectActivatorCache = new Func<string>(NameProvider.Instance.DisconnectActivator))), new object[] { msg, name, overwrite });
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    private static string ShowMethod(Func<string> nodePosition)
    {
      return CommandSerializer.RegisterFile(nodePosition);
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    private static object ShowMethod(string nodePosition, object[] addressInstance)
    {
      // Fast path: once the library object exists, calls skip the lock entirely.
      if (DiskConverter.nodePosition == null)
      {
        object syncRoot = DiskConverter.addressInstance;
        // lockTaken lets the finally block release the lock only if Monitor.Enter actually
        // acquired it, even when an exception interrupts Enter.
        bool lockTaken = false;
        try
        {
          ProjectOptions.RegisterFile(syncRoot, ref lockTaken);
          // Checked again under the lock so a thread that waited while another thread finished
          // loading does not load a second time.
          if (DiskConverter.nodePosition == null)
          {
            global::System.UriBuilder location = PartitionScope.RegisterFile(StreamContext.RegisterFile(MenuItemContext.RegisterFile()));
            // Path and fragment are rejoined because UriBuilder splits off anything after a '#' in
            // a folder name; unescaping restores characters such as spaces, and GetDirectoryName
            // then drops the file name.
            string basePath = VectorStream.RegisterFile(ActivityInfo.RegisterFile(ActivatorInvoker.RegisterFile(DomainSettings.RegisterFile(location), DeviceDesigner.RegisterFile(location))));
            // Three name pieces come from NameProvider: fallbackName and preferredName compete for
            // the end of the file name, and extension is reused in the type name as well.
            string fallbackName = ShowMethod(NameProvider.ShowMethodCache ?? (NameProvider.ShowMethodCache = new Func<string>(NameProvider.Instance.ShowMethod)));
            string extension = ShowMethod(NameProvider.RegisterFileCache ?? (NameProvider.RegisterFileCache = new Func<string>(NameProvider.Instance.RegisterFile)));
            string preferredName = ShowMethod(NameProvider.AllocateEmulatorCache ?? (NameProvider.AllocateEmulatorCache = new Func<string>(NameProvider.Instance.AllocateEmulator)));
            global::System.Reflection.Assembly assembly;
            // In a 64-bit process the file path is basePath + the QuoteFile piece + extension +
            // preferredName; otherwise the LoadBookmark piece and fallbackName are used, and since
            // QuoteFile and LoadBookmark both read 187, only the last part differs.
            if (EditorManager.RegisterFile())
            {
              // If LoadFrom throws, for example because the file is missing, the finally block
              // releases the lock, nodePosition stays null and the next call tries again.
              assembly = VectorList.RegisterFile(MenuItem.RegisterFile(basePath, ShowMethod(NameProvider.QuoteFileCache ?? (NameProvider.QuoteFileCache = new Func<string>(NameProvider.Instance.QuoteFile))), extension, preferredName));
            }
            else
            {
              assembly = VectorList.RegisterFile(MenuItem.RegisterFile(basePath, ShowMethod(NameProvider.LoadBookmarkCache ?? (NameProvider.LoadBookmarkCache = new Func<string>(NameProvider.Instance.LoadBookmark))), extension, fallbackName));
            }
            // The type name is the DeleteToolbar piece + extension + the ShowAspect piece;
            // CreateInstance returns null for an unknown type, which leaves nodePosition null and
            // makes the lookup below throw NullReferenceException.
            DiskConverter.nodePosition = PageEditor.RegisterFile(assembly, ResourceLayout.RegisterFile(ShowMethod(NameProvider.DeleteToolbarCache ?? (NameProvider.DeleteToolbarCache = new Func<string>(NameProvider.Instance.DeleteToolbar))), extension, ShowMethod(NameProvider.ShowAspectCache ?? (NameProvider.ShowAspectCache = new Func<string>(NameProvider.Instance.ShowAspect)))));
          }
        }
        finally
        {
          if (lockTaken)
          {
            EditorToken.RegisterFile(syncRoot);
          }
        }
      }
      // GetMethod returns null when no public static method has that name, and the call then
      // throws NullReferenceException; the library object is passed as target, though Invoke
      // ignores the target for static methods.
      return DeploymentStream.RegisterFile(BookmarkContext.RegisterFile(DiskSite.RegisterFile(DiskConverter.nodePosition), nodePosition, global::System.Reflection.BindingFlags.Static | global::System.Reflection.BindingFlags.Public), DiskConverter.nodePosition, addressInstance);
    }

    /// <summary>
    /// Supplies every method and file name string: each instance method returns
    /// MenuSerializer.RegisterFile for a fixed number, and each *Cache field holds a delegate bound
    /// to Instance so it is created once and reused.
    /// </summary>
    [Serializable]
    internal sealed class NameProvider
    {
      public static Func<string> ShowMethodCache;
      public static Func<string> RegisterFileCache;
      public static Func<string> AllocateEmulatorCache;
      public static Func<string> QuoteFileCache;
      public static Func<string> LoadBookmarkCache;
      public static Func<string> DeleteToolbarCache;
      public static Func<string> ShowAspectCache;
      public static Func<string> ProcessPathCache;
      public static Func<string> ReplaceViewCache;
      public static Func<string> EnablePartitionCache;
      public static Func<string> DetachPcitureCache;
      public static Func<string> ChangeToolboxCache;
      public static Func<string> ChangeOptionsCache;
      public static Func<string> AttachContextCache;
      public static Func<string> NavigateTreeNodeCache;
      public static Func<string> DisconnectActivatorCache;
      /// <summary>
      /// Created through AspectSet when NameProvider's static fields initialize; every cached
      /// delegate is bound to this one object.
      /// </summary>
      public static readonly NameProvider Instance = AspectSet.RegisterFile();

      /// <summary>
      /// Read as fallbackName, the last file name piece used in a 32-bit process.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      [global::System.Diagnostics.DebuggerStepThroughAttribute()]
      internal string ShowMethod()
      {
        return MenuSerializer.RegisterFile(142);
      }
      /// <summary>
      /// Read as extension, which appears both in the file path and in the type name.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      [global::System.Diagnostics.DebuggerStepThroughAttribute()]
      internal string RegisterFile()
      {
        return MenuSerializer.RegisterFile(157);
      }
      /// <summary>
      /// Read as preferredName, the last file name piece used in a 64-bit process.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      [global::System.Diagnostics.DebuggerStepThroughAttribute()]
      internal string AllocateEmulator()
      {
        return MenuSerializer.RegisterFile(164);
      }
      /// <summary>
      /// Reads the same number as LoadBookmark, so the 64-bit and 32-bit file paths share this
      /// piece.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      [global::System.Diagnostics.DebuggerStepThroughAttribute()]
      internal string QuoteFile()
      {
        return MenuSerializer.RegisterFile(187);
      }
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      [global::System.Diagnostics.DebuggerStepThroughAttribute()]
      internal string LoadBookmark()
      {
        return MenuSerializer.RegisterFile(187);
      }
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      [global::System.Diagnostics.DebuggerStepThroughAttribute()]
      internal string DeleteToolbar()
      {
        return MenuSerializer.RegisterFile(202);
      }
      /// <summary>
      /// DeleteToolbar and ShowAspect sit on either side of extension to form the type name passed
      /// to CreateInstance.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      [global::System.Diagnostics.DebuggerStepThroughAttribute()]
      internal string ShowAspect()
      {
        return MenuSerializer.RegisterFile(215);
      }
      /// <summary>
      /// Names the method DoInitialize forwards to; the methods after it each serve one DoPhdl_*
      /// entry point, in the order those entry points are declared.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      [global::System.Diagnostics.DebuggerStepThroughAttribute()]
      internal string ProcessPath()
      {
        return MenuSerializer.RegisterFile(222);
      }
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      [global::System.Diagnostics.DebuggerStepThroughAttribute()]
      internal string ReplaceView()
      {
        return MenuSerializer.RegisterFile(247);
      }
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      [global::System.Diagnostics.DebuggerStepThroughAttribute()]
      internal string EnablePartition()
      {
        return MenuSerializer.RegisterFile(268);
      }
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      [global::System.Diagnostics.DebuggerStepThroughAttribute()]
      internal string DetachPciture()
      {
        return MenuSerializer.RegisterFile(293);
      }
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      [global::System.Diagnostics.DebuggerStepThroughAttribute()]
      internal string ChangeToolbox()
      {
        return MenuSerializer.RegisterFile(318);
      }
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      [global::System.Diagnostics.DebuggerStepThroughAttribute()]
      internal string ChangeOptions()
      {
        return MenuSerializer.RegisterFile(343);
      }
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      [global::System.Diagnostics.DebuggerStepThroughAttribute()]
      internal string AttachContext()
      {
        return MenuSerializer.RegisterFile(370);
      }
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      [global::System.Diagnostics.DebuggerStepThroughAttribute()]
      internal string NavigateTreeNode()
      {
        return MenuSerializer.RegisterFile(393);
      }
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      [global::System.Diagnostics.DebuggerStepThroughAttribute()]
      internal string DisconnectActivator()
      {
        return MenuSerializer.RegisterFile(418);
      }
    }
  }
}
