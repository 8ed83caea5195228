/*
 * Builds a list of named, typed date entries from one delimited text and answers lookups against
 * it. The constructor splits the text into items and keeps those with exactly two parts. From the
 * first part it derives a name and one of two type codes, and from the second a date; it adds an
 * entry only when that date parses. SelectOptions and DeployForm then search the list by name,
 * each under its own type code, and return the stored date or null.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace PlugIn.ConcreteService
{
  internal partial class Bitmap
  {
    #region Constructor
    [DebuggerNonUserCode, DebuggerStepThrough]
    internal Bitmap(string text)
    {
      // Null is treated as empty, which yields an empty list.
      if (text == null)
      {
        text = string.Empty;
      }

      IFormatProvider culture = MemoryOptions.SelectOptions(MenuItemStack.SelectOptions());
      // A fresh list is attached before the loop, which reads the list back through FileDictionary
      // to add entries.
      ContextOptions.SelectOptions(this, new List<StoreFactory>());

      ClientTable decoder = new ClientTable();
      foreach (string item in ConfigToken.SelectOptions(text, new string[] { DomainResolver.SelectOptions(115) }, StringSplitOptions.RemoveEmptyEntries))
      {
        string[] parts = ConfigToken.SelectOptions(item, new string[] { DomainResolver.SelectOptions(118) }, StringSplitOptions.RemoveEmptyEntries);
        // Items without exactly two parts are skipped silently.
        if (parts.Length == 2)
        {
          string name = parts[0];
          string type = DomainResolver.SelectOptions(109);
          // If this check passes, the name is shortened via AssemblySerializer with 2 and takes
          // the type code DeployForm looks for; otherwise it keeps the code SelectOptions looks
          // for.
          if (DriveInfo.SelectOptions(name, DomainResolver.SelectOptions(121)))
          {
            name = AssemblySerializer.SelectOptions(name, 2);
            type = DomainResolver.SelectOptions(112);
          }

          DateTime date = default(DateTime);
          // Two formats are tried with AdjustToUniversal; their delegates are created on first use
          // and cached in ai. A date fitting neither format drops the item.
          if (ConnectionProvider.SelectOptions(parts[1], new string[] { decoder.CleanAspect(Bitmap.ai.FirstFormat ?? (Bitmap.ai.FirstFormat = new Func<byte[]>(Bitmap.ai.Instance.CleanAspect)), 6, '\0'), decoder.CleanAspect(Bitmap.ai.SecondFormat ?? (Bitmap.ai.SecondFormat = new Func<byte[]>(Bitmap.ai.Instance.SelectOptions)), 6, '\0') }, culture, System.Globalization.DateTimeStyles.AdjustToUniversal, ref date))
          {
            List<StoreFactory> list = FileDictionary.SelectOptions(this);
            StoreFactory entry = new StoreFactory();
            // The stored date is not the parsed one: it is derived via ActivityFactory with 1 and
            // then ProjectSerializer with -1.
            DateTime nextDay = ActivityFactory.SelectOptions(ref date, 1d);
            DomainEventArgs.SelectOptions(entry, ProjectSerializer.SelectOptions(ref nextDay, -1d));
            PageStream.SelectOptions(entry, name);
            GroupAttribute.SelectOptions(entry, type);
            AddinToken.SelectOptions(list, entry);
          }
        }
      }
    }
    #endregion

    #region API
    [DebuggerStepThrough, DebuggerNonUserCode]
    internal DateTime? SelectOptions(string name)
    {
      return FindDate(name, DomainResolver.SelectOptions(109));
    }

    [DebuggerNonUserCode, DebuggerStepThrough]
    internal DateTime? DeployForm(string name)
    {
      return FindDate(name, DomainResolver.SelectOptions(112));
    }

    [DebuggerNonUserCode, DebuggerStepThrough]
    private DateTime? FindDate(string name, string type)
    {
      EntryMatcher matcher = new EntryMatcher();
      matcher.name = name;
      matcher.type = type;

      DateTime? result;
      result = null;
      // With no matching entry, result stays null.
      StoreFactory entry = DockingPaneContext.SelectOptions(FileDictionary.SelectOptions(this), new Predicate<StoreFactory>(matcher.Matches));
      if (entry != null)
      {
        DialogProvider.SelectOptions(ref result, MenuItemDesigner.SelectOptions(entry));
      }

      return result;
    }
    #endregion

    #region Fields
    private List<StoreFactory> entries;
    #endregion
    #region Properties
    internal List<StoreFactory> List { [DebuggerNonUserCode, DebuggerStepThrough] get { return entries; } [DebuggerStepThrough, DebuggerNonUserCode] set { entries = value; } }
    #endregion
    #region Nested class
    [Serializable]
    internal sealed partial class ai
    {
      public static Func<byte[]> FirstFormat;
      public static Func<byte[]> SecondFormat;
      public static readonly ai Instance = PluginLayout.SelectOptions();
    }

    private sealed class EntryMatcher
    {
      public string name;
      public string type;

      [DebuggerNonUserCode, DebuggerStepThrough]
      internal bool Matches(StoreFactory entry)
      {
        return CommandConverter.SelectOptions(PluginAttribute.SelectOptions(entry), name) && CommandConverter.SelectOptions(TreeNodeDictionary.SelectOptions(entry), type);
      }
    }

    #endregion

  }
}
