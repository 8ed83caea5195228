using static System.Environment;
using System;
using System.Globalization;
using System.Collections.Generic;

using GALVENO.ReinforcedSection;

namespace GALVENO.PrestressUI
{
  /// <summary>
  /// One parsed entry: a name, a kind and a date. It is a plain holder with no checks, so any field
  /// may be null or default.
  /// </summary>
  internal class DeviceSettings
  {
    string lastContainer;
    string fontList;
    DateTime mu;
    internal string Name
    {
      [System.Diagnostics.DebuggerNonUserCode]
      [System.Diagnostics.DebuggerStepThrough]
      get
      {
        return lastContainer;
      }
      [System.Diagnostics.DebuggerStepThrough, System.Diagnostics.DebuggerNonUserCode]
      set
      {
        lastContainer = value;
      }
    }
    internal string Type
    {
      [System.Diagnostics.DebuggerNonUserCode]
      [System.Diagnostics.DebuggerStepThrough]
      get
      {
        return fontList;
      }
      [System.Diagnostics.DebuggerStepThrough, System.Diagnostics.DebuggerNonUserCode]
      set
      {
        fontList = value;
      }
    }
    internal DateTime Date
    {
      [System.Diagnostics.DebuggerNonUserCode]
      [System.Diagnostics.DebuggerStepThrough]
      get
      {
        return mu;
      }
      [System.Diagnostics.DebuggerNonUserCode]
      [System.Diagnostics.DebuggerStepThrough]
      set
      {
        mu = value;
      }
    }
  }

  internal partial class OutlineList
  {
    /// <summary>
    /// Entries are kept in input order and duplicates are not removed, so a lookup returns
    /// whichever match the search helper yields.
    /// </summary>
    List<DeviceSettings> lastContainer; 
    
    [System.Diagnostics.DebuggerNonUserCode]
    [System.Diagnostics.DebuggerStepThrough]
    internal OutlineList(string lastContainer)
    {
      // A null text is treated as empty, which yields no entries.
      lastContainer = lastContainer ?? string.Empty;
      IFormatProvider alignment = LineProvider.FindConfig(WindowInfo.FindConfig());
      Database.FindConfig(this, new List<DeviceSettings>());
      BookmarkSerializer serializer = new BookmarkSerializer();
      // This is reused across lines. A successful parse overwrites it, so only lines that parse
      // add an entry.
      DateTime result = default(DateTime);
      
      // Blank pieces are dropped by RemoveEmptyEntries, so empty lines are skipped rather than
      // failing.
      foreach (string EOperationResult in EditorToken.FindConfig(lastContainer, new string[] { PaneFactory.FindConfig(115) }, StringSplitOptions.RemoveEmptyEntries))
      {
        string[] langpath = EditorToken.FindConfig(EOperationResult, new string[] { PaneFactory.FindConfig(118) }, StringSplitOptions.RemoveEmptyEntries);
        // Only pieces with exactly two fields are used. Anything else is skipped silently.
        if (langpath.Length == 2)
        {
          string hash = langpath[0];
          string FilePath = PaneFactory.FindConfig(109);
          // When the first field passes this check, it is shortened with 2 and the entry gets the
          // second kind. Otherwise it keeps the first kind.
          if (BuilderStream.FindConfig(hash, PaneFactory.FindConfig(121)))
          {
            hash = ConnectionConverter.FindConfig(hash, 2);
            FilePath = PaneFactory.FindConfig(112);
          }
          // The date field must match one of the two strings built here. A line whose date fails
          // is skipped, not reported. Each delegate is created once and cached in q.
          if (ClientSite.FindConfig(langpath[1], new string[] {
            serializer.SplitPath(q.ro ?? (q.ro = new Func<byte[]>(q.rn.SplitPath)), (byte)6, '\0'),
            serializer.SplitPath(q.rq ?? (q.rq = new Func<byte[]>(q.rn.FindConfig)), (byte)6, '\0') },
              alignment, DateTimeStyles.AdjustToUniversal, ref result))
          {
            List<DeviceSettings> owner = ToolbarConverter.FindConfig(this);
            DeviceSettings settings = new DeviceSettings();
            DateTime nextDay = ResourceInfo.FindConfig(ref result, 1d);
            LineScope.FindConfig(settings, StubConverter.FindConfig(ref nextDay, -1d));
            MenuItemSite.FindConfig(settings, hash);
            NetworkCollection.FindConfig(settings, FilePath);
            DirectoryDictionary.FindConfig(owner, settings);
          }
        }
      }
    }
    /// <summary>
    /// Date of the named entry of the first kind, or null when none matches.
    /// </summary>
    [System.Diagnostics.DebuggerNonUserCode]
    [System.Diagnostics.DebuggerStepThrough]
    internal DateTime? SplitPath(string lastContainer) 
    {
      return SplitPath(lastContainer, PaneFactory.FindConfig(109));
    }
    /// <summary>
    /// The same lookup for the second kind.
    /// </summary>
    [System.Diagnostics.DebuggerNonUserCode]
    [System.Diagnostics.DebuggerStepThrough]
    internal DateTime? FindConfig(string lastContainer) 
    {
      return SplitPath(lastContainer, PaneFactory.FindConfig(112));
    }
    [System.Diagnostics.DebuggerStepThrough]
    [System.Diagnostics.DebuggerNonUserCode]
    DateTime? SplitPath(string lastContainer, string fontList)
    {
      var q6 = new ClientLoader();
      q6.name = lastContainer;
      q6.type = fontList;
      DateTime? result;
      result = null;
      DeviceSettings lb = SelectionStream.FindConfig(
        ToolbarConverter.FindConfig(this), new Predicate<DeviceSettings>(q6.SplitPath));
      if (lb != null)
      {
        AssistantList.FindConfig(ref result, PageProvider.FindConfig(lb));
      }
      return result;
    }
    internal List<DeviceSettings> List
    {
      [System.Diagnostics.DebuggerNonUserCode]
      [System.Diagnostics.DebuggerStepThrough]
      get
      {
        return lastContainer;
      }
      [System.Diagnostics.DebuggerNonUserCode]
      [System.Diagnostics.DebuggerStepThrough]
      set
      {
        lastContainer = value;
      }
    }
    
    [Serializable]
    internal sealed partial class q
    {
      public static Func<byte[]> ro;
      public static Func<byte[]> rq;
      public static readonly q rn = StreamSerializer.FindConfig();
      public q() {}
    }
    
    /// <summary>
    /// Predicate state for the search: the wanted name and kind.
    /// </summary>
    sealed class ClientLoader
    {
      public string name;
      public string type;
      [System.Diagnostics.DebuggerStepThrough]
      [System.Diagnostics.DebuggerNonUserCode]
      internal bool SplitPath(DeviceSettings lastContainer)
      {
        if (AssistantService.FindConfig(
          StoreDictionary.FindConfig(lastContainer), name))
        {
          return AssistantService.FindConfig(
            ConfigType.FindConfig(lastContainer), type);
        }
        return false;
      }
    }
  }
}
