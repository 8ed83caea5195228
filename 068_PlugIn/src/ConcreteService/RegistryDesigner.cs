using System;
using System.Diagnostics;

namespace PlugIn.ConcreteService
{
  /// <summary>
  /// Forwards start-up and licence calls by name to a separately loaded module. The module is
  /// resolved once and then reused for every call.
  /// </summary>
  internal static class RegistryDesigner
  {
    /// <summary>
    /// Holds the resolved module object. It stays null until the first CopyPackage call succeeds,
    /// and nothing shown clears it afterwards.
    /// </summary>
    private static object childPropStore;
    /// <summary>
    /// Lock object for the one-time resolution. It is set once in the static initialiser so every
    /// caller locks on the same instance.
    /// </summary>
    private static readonly object nextData = BookmarkFactory.RegisterOptions();
    [DebuggerStepThrough]
    [DebuggerNonUserCode]
    private static object CopyPackage(string childPropStore, object[] nextData)
    {
      // Checked first without the lock so that calls after the first skip locking. The inner check
      // repeats it, because another thread may finish resolving while this one waits.
      if (RegistryDesigner.childPropStore == null)
      {
        object syncRoot = RegistryDesigner.nextData;
        // Passed by ref so the finally block releases the lock only if it was actually taken. An
        // exception thrown before acquisition therefore does not trigger a release.
        bool lockTaken = false;
        try
        {
          MemoryAttribute.RegisterOptions(syncRoot, ref lockTaken);
          // Second check under the lock. Without it, two threads racing past the outer check would
          // both load the module.
          if (RegistryDesigner.childPropStore == null)
          {
            System.UriBuilder location = AssistantFactory.RegisterOptions(PageToken.RegisterOptions(StubManager.RegisterOptions()));
            string directory = MethodService.RegisterOptions(CommandTable.RegisterOptions(NodeScope.RegisterOptions(ConnectionConverter.RegisterOptions(location), ToolboxSettings.RegisterOptions(location))));
            // Each name getter is created once and cached in its static field through ??=. Later
            // calls reuse the same delegate instead of allocating a new one.
            string alternatePart = ResolveLine(NameProvider.ConnectMemoryGetter ?? (NameProvider.ConnectMemoryGetter = new Func<string>(NameProvider.Instance.ConnectMemory)));
            string sharedPart = ResolveLine(NameProvider.RegisterOptionsGetter ?? (NameProvider.RegisterOptionsGetter = new Func<string>(NameProvider.Instance.RegisterOptions)));
            string primaryPart = ResolveLine(NameProvider.CopyPackageGetter ?? (NameProvider.CopyPackageGetter = new Func<string>(NameProvider.Instance.CopyPackage)));
            System.Reflection.Assembly loadedAssembly;
            // The branch picks one of two name pairs for the module file. Both branches share
            // directory and sharedPart and differ only in the first and last parts.
            if (QueueHelper.RegisterOptions())
            {
              loadedAssembly = AspectEditor.RegisterOptions(CommandSerializer.RegisterOptions(directory, ResolveLine(NameProvider.ResolveLineGetter ?? (NameProvider.ResolveLineGetter = new Func<string>(NameProvider.Instance.ResolveLine))), sharedPart, primaryPart));
            }
            else
            {
              loadedAssembly = AspectEditor.RegisterOptions(CommandSerializer.RegisterOptions(directory, ResolveLine(NameProvider.ResolveTemplateGetter ?? (NameProvider.ResolveTemplateGetter = new Func<string>(NameProvider.Instance.ResolveTemplate))), sharedPart, alternatePart));
            }
            // The module object is stored only after loading succeeds. If any step throws, the
            // field stays null and the next call tries the whole resolution again.
            RegistryDesigner.childPropStore = ResourceType.RegisterOptions(loadedAssembly, StreamAttribute.RegisterOptions(ResolveLine(NameProvider.ReplacePartitionGetter ?? (NameProvider.ReplacePartitionGetter = new Func<string>(NameProvider.Instance.ReplacePartition))), sharedPart, ResolveLine(NameProvider.IncreaseStoreGetter ?? (NameProvider.IncreaseStoreGetter = new Func<string>(NameProvider.Instance.IncreaseStore)))));
          }
        }
        finally
        {
          if (lockTaken)
          {
            FunctionDictionary.RegisterOptions(syncRoot);
          }
        }
      }
      // Runs on every call. The member is looked up as a public static member of the resolved
      // module and invoked with nextData, which the StaCS/StoCS/SDOTF/SDOTFA wrappers pass as
      // null.
      return WindowHelper.RegisterOptions(OutlineHelper.RegisterOptions(PaneOptions.CopyPackage(RegistryDesigner.childPropStore), childPropStore, System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public), RegistryDesigner.childPropStore, nextData);
    }

    /// <summary>
    /// Each wrapper casts the invoked member's result to int. A member that returns anything other
    /// than a boxed int throws InvalidCastException here.
    /// </summary>
    public static int DoInitialize(string product, string ver, string storage)
    {
      return (int)CopyPackage(ResolveLine(NameProvider.SortConditionGetter ?? (NameProvider.SortConditionGetter = new Func<string>(NameProvider.Instance.SortCondition))), new object[] {
        product,
        ver,
        storage
      });
    }
    /// <summary>
    /// The argument order in the array must match the target member's parameter order, because the
    /// arguments are passed positionally.
    /// </summary>
    public static int DoPhdl_SAC(int arg)
    {
      return (int)CopyPackage(ResolveLine(NameProvider.ListPcitureGetter ?? (NameProvider.ListPcitureGetter = new Func<string>(NameProvider.Instance.ListPciture))), new object[] {
        arg
      });
    }
    public static int DoPhdl_StaCS()
    {
      return (int)CopyPackage(ResolveLine(NameProvider.AllocateStoreGetter ?? (NameProvider.AllocateStoreGetter = new Func<string>(NameProvider.Instance.AllocateStore))), null);
    }
    public static int DoPhdl_StoCS()
    {
      return (int)CopyPackage(ResolveLine(NameProvider.FindOptionsGetter ?? (NameProvider.FindOptionsGetter = new Func<string>(NameProvider.Instance.FindOptions))), null);
    }
    public static int DoPhdl_SDOTF()
    {
      return (int)CopyPackage(ResolveLine(NameProvider.SelectMenuItemGetter ?? (NameProvider.SelectMenuItemGetter = new Func<string>(NameProvider.Instance.SelectMenuItem))), null);
    }
    public static int DoPhdl_SDOTFA()
    {
      return (int)CopyPackage(ResolveLine(NameProvider.DeployControlGetter ?? (NameProvider.DeployControlGetter = new Func<string>(NameProvider.Instance.DeployControl))), null);
    }
    /// <summary>
    /// RAIW, RVLIW and RPLIW forward overwrite unchanged. RPLIW also inserts name between msg and
    /// overwrite.
    /// </summary>
    public static int DoPhdl_RAIW(string msg, bool overwrite)
    {
      return (int)CopyPackage(ResolveLine(NameProvider.BatchBuildRegistryGetter ?? (NameProvider.BatchBuildRegistryGetter = new Func<string>(NameProvider.Instance.BatchBuildRegistry))), new object[] {
        msg,
        overwrite
      });
    }
    public static int DoPhdl_RVLIW(string msg, bool overwrite)
    {
      return (int)CopyPackage(ResolveLine(NameProvider.ChangeMemoryGetter ?? (NameProvider.ChangeMemoryGetter = new Func<string>(NameProvider.Instance.ChangeMemory))), new object[] {
        msg,
        overwrite
      });
    }
    public static int DoPhdl_RPLIW(string msg, string name, bool overwrite)
    {
      return (int)CopyPackage(ResolveLine(NameProvider.RebuildGroupGetter ?? (NameProvider.RebuildGroupGetter = new Func<string>(NameProvider.Instance.RebuildGroup))), new object[] {
        msg,
        name,
        overwrite
      });
    }

    [DebuggerStepThrough]
    [DebuggerNonUserCode]
    private static string ResolveLine(Func<string> childPropStore)
    {
      return ContextType.RegisterOptions(childPropStore);
    }

    [Serializable]
    internal sealed class NameProvider
    {
      public static readonly NameProvider Instance = ClientHelper.RegisterOptions();
      public static Func<string> ConnectMemoryGetter;
      public static Func<string> RegisterOptionsGetter;
      public static Func<string> CopyPackageGetter;
      public static Func<string> ResolveLineGetter;
      public static Func<string> ResolveTemplateGetter;
      public static Func<string> ReplacePartitionGetter;
      public static Func<string> IncreaseStoreGetter;
      public static Func<string> SortConditionGetter;
      public static Func<string> ListPcitureGetter;
      public static Func<string> AllocateStoreGetter;
      public static Func<string> FindOptionsGetter;
      public static Func<string> SelectMenuItemGetter;
      public static Func<string> DeployControlGetter;
      public static Func<string> BatchBuildRegistryGetter;
      public static Func<string> ChangeMemoryGetter;
      public static Func<string> RebuildGroupGetter;
      public NameProvider()
      {
      }

      [DebuggerNonUserCode]
      [DebuggerStepThrough]
      internal string ConnectMemory()
      {
        return DirectoryList.RegisterOptions(303);
      }
      [DebuggerNonUserCode]
      [DebuggerStepThrough]
      internal string RegisterOptions()
      {
        return DirectoryList.RegisterOptions(318);
      }
      [DebuggerNonUserCode]
      [DebuggerStepThrough]
      internal string CopyPackage()
      {
        return DirectoryList.RegisterOptions(325);
      }
      [DebuggerStepThrough]
      [DebuggerNonUserCode]
      internal string ResolveLine()
      {
        // ResolveLine and ResolveTemplate read the same entry, 348, so both branches at line 33
        // use the same middle part.
        return DirectoryList.RegisterOptions(348);
      }
      [DebuggerStepThrough]
      [DebuggerNonUserCode]
      internal string ResolveTemplate()
      {
        return DirectoryList.RegisterOptions(348);
      }
      [DebuggerStepThrough]
      [DebuggerNonUserCode]
      internal string ReplacePartition()
      {
        return DirectoryList.RegisterOptions(363);
      }
      [DebuggerStepThrough]
      [DebuggerNonUserCode]
      internal string IncreaseStore()
      {
        return DirectoryList.RegisterOptions(376);
      }
      [DebuggerNonUserCode]
      [DebuggerStepThrough]
      internal string SortCondition()
      {
        return DirectoryList.RegisterOptions(383);
      }
      [DebuggerNonUserCode]
      [DebuggerStepThrough]
      internal string ListPciture()
      {
        return DirectoryList.RegisterOptions(408);
      }
      [DebuggerNonUserCode]
      [DebuggerStepThrough]
      internal string AllocateStore()
      {
        return DirectoryList.RegisterOptions(429);
      }
      [DebuggerNonUserCode]
      [DebuggerStepThrough]
      internal string FindOptions()
      {
        return DirectoryList.RegisterOptions(454);
      }
      [DebuggerNonUserCode]
      [DebuggerStepThrough]
      internal string SelectMenuItem()
      {
        return DirectoryList.RegisterOptions(479);
      }
      [DebuggerNonUserCode]
      [DebuggerStepThrough]
      internal string DeployControl()
      {
        return DirectoryList.RegisterOptions(504);
      }
      [DebuggerStepThrough]
      [DebuggerNonUserCode]
      internal string BatchBuildRegistry()
      {
        return DirectoryList.RegisterOptions(531);
      }
      [DebuggerStepThrough]
      [DebuggerNonUserCode]
      internal string ChangeMemory()
      {
        return DirectoryList.RegisterOptions(554);
      }
      [DebuggerStepThrough]
      [DebuggerNonUserCode]
      internal string RebuildGroup()
      {
        return DirectoryList.RegisterOptions(579);
      }
    }
  }
}
